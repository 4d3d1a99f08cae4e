using UnityEngine;

/// <summary>
/// The check against unattended play: it shows a number that the player must key in with the
/// number buttons. The right number closes it and starts the next check period; a wrong one
/// brings a new number.
/// </summary>
public class AntiCheatUI : MonoBehaviour
{
    /// <summary>
    /// The check's settings as the game settings table gives them, with AntiCheatAssets' defaults.
    /// </summary>
    public class AntiCheatConf : AntiCheatAssets
    {
    }

    public UILabel txtCode;
    public UILabel txtInput;
    public int codeLength = 4;

    private string mCode = string.Empty;
    private string mInput = string.Empty;

    public void Open()
    {
        gameObject.SetActive(true);
        NewCode();
    }

    public void InsertNum(int num)
    {
        mInput += num.ToString();
        RefreshUI();
        if (mInput.Length < mCode.Length)
        {
            return;
        }

        if (mInput == mCode)
        {
            string guid = PlayerManager.instance.Player.GUID;
            PlayerPrefs.SetInt(guid + "startCheckTime", (int)DalteRen.instance.GetServerTime());
            PlayerPrefs.SetInt(guid + "canAttackedTimeCount", 0);
            PlayerPrefs.SetInt(guid + "antiCheatUiShowTimes", 0);
            WOECamera.instance.buildSceneManager.delAntiCheatUI();
        }
        else
        {
            NewCode();
        }
    }

    private void NewCode()
    {
        mCode = string.Empty;
        for (int i = 0; i < codeLength; i++)
        {
            mCode += Random.Range(1, 10).ToString();
        }
        mInput = string.Empty;
        RefreshUI();
    }

    private void RefreshUI()
    {
        if (null != txtCode)
            txtCode.text = mCode;
        if (null != txtInput)
            txtInput.text = mInput;
    }
}
