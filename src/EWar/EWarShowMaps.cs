/*
 * Shows a map picker panel, created from a prefab under a given UI root. On start it reads the
 * runtime setting "hasEWar"; when that setting exists with a value of zero or less, it hides the
 * EWar button and lays out the remaining buttons again. Each map button sets the simulator's map
 * mode and index, then starts a cloud fade. When the fade ends, the callback builds the custom
 * map, opens the build card UI, fades back out and destroys the panel. The home root button hides
 * the main button group and shows the home button group.
 */
using UnityEngine;

namespace EWar
{
    public class EWarShowMaps : MonoBehaviour
    {
        public GameObject mainBtns;
        public GameObject homeBtns;

        /// <summary>
        /// Cached on first need in Start, found by the child path "btns/btnEWar".
        /// </summary>
        Transform btnEWar;

        public static void Open(Transform root)
        {
            EWarShowMaps pfb = PrefabAssets.Instance.ewarPfbs.pfbShowMaps;
            EWarShowMaps obj = Instantiate<EWarShowMaps>(pfb);
            obj.transform.SetParent(root);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }

        void Start()
        {
            // If the setting is missing, every button stays visible; the EWar button is hidden
            // only when the setting exists with IntVal <= 0.
            Conf.GameSettingsConfManager.DataCfg ewarSetting = Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.GetRuntimeConfig("hasEWar");
            if (null != ewarSetting && ewarSetting.IntVal <= 0)
            {
                // hide ewar buttons
                if (null == btnEWar)
                {
                    btnEWar = transform.FindChild("btns/btnEWar");
                }

                if (null != btnEWar)
                {                    
                    btnEWar.gameObject.SetActive(false);
                    // Every child of the button row has its UIButtonOffset removed, the hidden
                    // EWar button included, before the row is laid out again.
                    foreach (Transform btnObj in btnEWar.parent)
                    {
                        UIButtonOffset btnHover = btnObj.GetComponent<UIButtonOffset>();
                        if (null != btnHover)
                        {
                            Destroy(btnHover);
                        }
                    }

                    // Reuses a centering grid already on the row, or adds one with 350-unit cells;
                    // repositionNow asks it to space out the buttons that are still active.
                    UICenterGrid btnGrids = btnEWar.parent.GetComponent<UICenterGrid>();
                    if (null == btnGrids)
                    {
                        btnGrids = btnEWar.parent.gameObject.AddComponent<UICenterGrid>();
                        btnGrids.cellWidth = 350f;
                    }
                    btnGrids.repositionNow = true;
                }
            }
        }

        void Update()
        {

        }

        public void OnHomeRootClick()
        {
            if (null != mainBtns)
            {
                mainBtns.SetActive(false);
            }

            if (null != homeBtns)
            {
                homeBtns.SetActive(true);
            }
        }

        public void OnHomeMapClick_1()
        {
            // The three home buttons pass map indices 0, 1 and 2 with Home mode; the EWar button
            // passes index 0 with EWar mode.
            DalsaVan.VirtualSceneSimulator.Instance.SetMapMode(DalsaVan.VirtualSceneSimulator.MapMode.Home, 0);
            ReadyForMapEditor();
        }

        public void OnHomeMapClick_2()
        {
            DalsaVan.VirtualSceneSimulator.Instance.SetMapMode(DalsaVan.VirtualSceneSimulator.MapMode.Home, 1);
            ReadyForMapEditor();
        }
        
        public void OnHomeMapClick_3()
        {
            DalsaVan.VirtualSceneSimulator.Instance.SetMapMode(DalsaVan.VirtualSceneSimulator.MapMode.Home, 2);
            ReadyForMapEditor();
        }

        public void OnEWarMapClick()
        {
            DalsaVan.VirtualSceneSimulator.Instance.SetMapMode(DalsaVan.VirtualSceneSimulator.MapMode.EWar, 0);
            ReadyForMapEditor();
        }

        public void OnClosedClick()
        {
            Destroy(this.gameObject);
        }

        /// <summary>
        /// The end callback is set before FadeIn, so OnEnterMapEditor runs when the fade-in ends
        /// and the map switch happens behind the clouds.
        /// </summary>
        private void ReadyForMapEditor()
        {
            CloudFadeUI.instance.animEndDelegate = OnEnterMapEditor;
            CloudFadeUI.instance.FadeIn();
        }

        /// <summary>
        /// Runs as the fade's end callback; the panel is destroyed only after the fade-out has been
        /// started.
        /// </summary>
        private void OnEnterMapEditor()
        {
            CocGameManager.instance.BuildToCustomMap();
            CocUI.UIBuildCardManager.Open();
            CloudFadeUI.instance.FadeOut();
            Destroy(this.gameObject);
        }
    }
}
