/*
 * Loads the panel prefab from Resources, places it under the given UI root at zero local position
 * and unit scale, and then runs Init. The entrance click opens the map list under the parent of
 * the shop UI rather than under this panel's root.
 */
using UnityEngine;

namespace EWar
{
    [ExecuteInEditMode]
    public class CustomMapUIController : MonoBehaviour
    {
        public GameObject uiRoot;

        public UIButtonEx btnCustomMapEntrance;

        public static void Open(Transform uiRoot)
        {
            CustomMapUIController prf = Resources.Load<CustomMapUIController>("EWar/CustomMapUIController");
            CustomMapUIController ui = Instantiate(prf);
            ui.transform.SetParent(uiRoot);
            ui.transform.localPosition = Vector3.zero;
            ui.transform.localScale = Vector3.one;
            ui.Init();
        }

        private void Init()
        {

        }

        private void OnEntranceClick()
        {
            Transform root = CocGameManager.instance.ShopUI.transform.parent;
            EWarShowMaps.Open(root);
        }

        private void Update()
        {

        }
    }
}
