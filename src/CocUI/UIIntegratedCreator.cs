/*
 * Runs a single tabbed panel with Info, Train and Magic tabs, loaded from Resources and parented
 * beside the shop UI. Open builds the instance only while none exists, wiring every tab checkbox
 * to OnTabStateChanged. Each call then checks the requested checkbox, which fires the callback
 * into OpenUI. OpenUI activates that tab's content and lazily fetches its view component. Close
 * hides the panel and backgrounds the summary view, and OnDestroy clears the static instance so
 * the next Open rebuilds it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CocUI
{
	public class UIIntegratedCreator : MonoBehaviour
	{
		public enum IntegratedTab
		{
			Info,
			Train,
			Magic
		}
		/// <summary>
		/// Used both as the prefab path and as the name of the spawned object.
		/// </summary>
		private const string cResName = "UIIntegratedCreator";

		/// <summary>
		/// Indexed by the IntegratedTab value cast to int, so the order must be Info, Train, Magic;
		/// each box's goDisplays[0] holds that tab's content.
		/// </summary>
		public List<UICheckboxEx> ckGroups;
		public GameObject goMagicBg;

		private SummaryTrainingUI mSummaryUI = null;

		private IntegratedTrainingUI mTrainUI = null;

		private MagicTrainingUI mMagicUI = null;


		/// <summary>
		/// Null until the first Open and again after the object is destroyed.
		/// </summary>
		public static UIIntegratedCreator sInstance = null;

		// 打开当前UITab
		public static UIIntegratedCreator Open(IntegratedTab tab)
		{
			if (null == sInstance)
			{
				Transform root = CocGameManager.instance.ShopUI.transform.parent;
				UIIntegratedCreator res = Resources.Load<UIIntegratedCreator>(cResName);
				sInstance = GameObject.Instantiate<UIIntegratedCreator>(res);
				sInstance.gameObject.name = cResName;
				sInstance.transform.SetParent(root);
				sInstance.transform.localPosition = Vector3.zero;
				sInstance.transform.localScale = Vector3.one;

				// 初始所有节点，确保每次进入页面打开相应的节点
				sInstance.InitCheckStates(tab);
			}

			sInstance.gameObject.SetActive(true);

			// 进行相应节点显示
			sInstance.Init(tab);

			// Training settings are re-initialised on every Open, after the tab is shown, and
			// skipped when there is no data.
			CocData.IntegratedTrainingData data = IntegratedTrainingManager.Instance.Data;
			if (data != null)
			{
				data.InitTrainingSettings();
			}

			return sInstance;
		}

		public static void Close()
		{
			if (null == sInstance)
			{
				return ;
			}

			if (sInstance != null)
			{
				sInstance.gameObject.SetActive(false);
				sInstance.CheckSummaryUI(IntegratedTab.Info);
			}
		}

		void OnDestroy()
		{
			sInstance = null;
		}

		void CheckSummaryUI(IntegratedTab tab)
		{
			if (tab != IntegratedTab.Info)
			{
                return;
			}
			if (null != mSummaryUI)
			{
				mSummaryUI.SetToBackground();
			}
		}

		//------------UI回调交互------

		public void OnCloseClick()
		{
			UIIntegratedCreator.Close();
		}

		//------------UI交互--------

		public void Init(IntegratedTab tab)
		{
            // Magic tab visibility is refreshed on every Init, before any tab is checked.
            CheckMagicState();
			int itab = (int)tab;

			ckGroups[itab].IsChecked = true;	// 这样会自动显示内容（监控到OnTabStateChanged）
		}

		private void InitCheckStates(IntegratedTab tab)
		{
			int itab = (int)tab;
			InitCheckStartStates(itab);
			// Runs only when the panel is created, so each handler is attached once.
			for (int i = 0; i < ckGroups.Count; i++)
			{
				ckGroups[i].onStateChanged = OnTabStateChanged;
			}
		}

		/// <summary>
		/// Only the requested tab starts checked; for Train (1), ckGroups[1] is true and
		/// ckGroups[0] and ckGroups[2] are false.
		/// </summary>
		private void InitCheckStartStates(int iiTab)
		{
			for (int i = 0; i < ckGroups.Count; i++)
			{
				if (iiTab == i)
				{
					ckGroups[i].startsChecked = true;
				}
				else
				{
					ckGroups[i].startsChecked = false;
				}
			}
		}

		private void OnTabStateChanged(UICheckboxEx ck)
		{
			// Unchecking fires this too; only the newly checked box opens content.
			if (!ck.IsChecked)
			{
				return;
			}

			int index = ckGroups.IndexOf(ck);

			IntegratedTab it = (IntegratedTab)index;

			OpenUI(it);

			// Moving to Train or Magic pushes the summary view to the background.
			if (it != IntegratedTab.Info)
			{
				CheckSummaryUI(IntegratedTab.Info);
			}
		}

		public void OpenUI(IntegratedTab tab)
		{
            int itab = (int)tab;
			GameObject target = ckGroups[itab].goDisplays[0];
			target.SetActive(true);

			switch (tab)
			{
			case IntegratedTab.Info:
				OpenSummary(target);
				break;

			case IntegratedTab.Train:
				OpenTrain(target);
				break;

			case IntegratedTab.Magic:
				OpenMagic(target);
				break;
			}
		}

        private void CheckMagicState()
        {
            int itab = (int)IntegratedTab.Magic;
            var go = ckGroups[itab];
            BoxCollider collider = go.GetComponent<BoxCollider>();
            // Without a BoxCollider the magic tab's visibility is left as it was.
            if(null == collider)
            {
                return;
            }
            List<WOEObject> buildings = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_AlchemyFactory);
            bool bFound = buildings.Count  > 0 ? true : false;
            go.gameObject.SetActive(bFound);
            goMagicBg.SetActive(bFound);
        }
		private void OpenSummary(GameObject go)
		{
			// The component is fetched once and reused on later opens.
			if (null == mSummaryUI)
			{
				mSummaryUI = go.GetComponent<SummaryTrainingUI>();
			}
			mSummaryUI.InitViews();
		}

		private void OpenTrain(GameObject go)
	    {
			if (null == mTrainUI)
			{
				mTrainUI = go.GetComponent<IntegratedTrainingUI>();
			}

			// 初始化 UI与基础数据
			CocData.IntegratedTrainingData data = IntegratedTrainingManager.Instance.Data;

			// With no data the train content is active but not initialised.
			if (data != null)
			{
				mTrainUI.InitView(data);
			}
		}

		private void OpenMagic(GameObject go)
		{
			List<WOEObject> list = WOECamera.instance.buildSceneManager.GetBuilding(WOEObjectID.BID_AlchemyFactory);

			// Checked again here, so the magic content is hidden if no alchemy factory exists.
			if (list.Count <= 0)
			{
				go.SetActive(false);
				return;		// 检测是否已经建立魔法施法
			}

			if (null == mMagicUI)
			{
				mMagicUI = go.GetComponent<MagicTrainingUI>();
			}

            // The first factory found feeds the view and becomes the build scene's selection.
            var obj = list[0] as AlchemyFactory;
            mMagicUI.Init(obj);

            WOECamera.instance.buildSceneManager.Selected = obj.gameObject;
	    }
	}
}
