// Stand-in for FairyGUI's runtime: UIPackage, the packages of FairyGUI screens; none is loaded here, so no item is found.
namespace FairyGUI
{
    public class UIPackage
    {
        /// <summary>Notes the package by its asset path; its screens are not loaded.</summary>
        public static UIPackage AddPackage(string assetPath)
        {
            UnityEngine.Debug.Log("FairyGUI package " + assetPath + " is not loaded.");
            return new UIPackage();
        }

        /// <summary>The URL of a package's item: null, as no item is loaded.</summary>
        public static string GetItemURL(string pkgName, string resName) { return null; }

        /// <summary>A package item's asset: null, as no item is loaded.</summary>
        public static object GetItemAsset(string pkgName, string resName) { return null; }
    }
}
