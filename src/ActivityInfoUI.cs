/*
 * Opens itself in Init and closes through OnOKClick or CloseDialog.
 */
using UnityEngine;

public class ActivityInfoUI : CocUIBase
{

    public void Init()
    {
        this.Open(true);
    }

    private void OnOKClick()
    {
        this.Close(false);
    }

    public void CloseDialog()
    {
        this.Close(false);
    }
}
