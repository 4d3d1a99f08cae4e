/*
 * Buttons that show the device id read from local storage, or clear it.
 */
using UnityEngine;
using DalsaVan;

public class UILocalStorage : MonoBehaviour {

    public UILabel txtDevice;
    
    public void OnReadClick() {
        string deviceId = LocalStorageUtility.Instance.ReadDeviceFromDoc();
        // A null or empty id shows a fixed message instead.
        if ( string.IsNullOrEmpty(deviceId) ) {
            deviceId = "DeviceID not found!";
        }
		txtDevice.text = deviceId;
    }

    public void OnClearClick()
    {
        LocalStorageUtility.Instance.ClearDeviceID();
    }
}
