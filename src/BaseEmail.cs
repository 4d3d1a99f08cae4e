/*
 * Shared base for the email panels: it checks the typed email and password, builds the WWWForm
 * posted to the email server, and reads from PlayerPrefs whether an email was recorded as bound.
 * Subclasses call CheckEmail first and only then GetBaseForm. They override Close so that a failed
 * feature check can hide their own UI.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

public class BaseEmail : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key. Its presence alone decides IsEnroll, and EnrollEmail reads the stored
    /// address from it.
    /// </summary>
    public const string EnrollKey = "EnrollEmail";

    protected const string EPattern = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
	/// <summary>
	/// Eleven digits starting with 1, e.g. 13800000000; IsValidEmail accepts this as an alternative
	/// to an email address.
	/// </summary>
	protected const string PhonePattern = @"^[1][0-9]{10}$";

	/// <summary>
	/// CheckEmail calls this when binding is switched off; the base version does nothing.
	/// </summary>
	protected virtual void Close()
    {
    }

	/// <summary>
	/// Returns true only if every check passes. Each failure after the first check pushes exactly
	/// one tip and stops, so the user sees one message at a time.
	/// </summary>
	protected bool CheckEmail(string email, string pw, string twicePw)
    {
		// When both binding flags in the game settings are off, the subclass UI is closed and no
		// tip is shown.
		if (!Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.NewBinding && !Conf.BaseConf<Conf.GameSettingsConfManager>.Instance.bindingEMail)
        {
            Close();
            return false;
        }
		
		// Callers trim before calling, so this catches spaces inside the address.
		if( email.Contains(" ") )
		{
			string itemval = Conf.BaseConf<Conf.LangConfManager>.Instance.GetString("IET_EMailWithEmptyChars");
			DalteRen.instance.popupTips.PushTip(itemval);
			return false;
		}
		
		if( pw.Contains(" ") )
		{
			string itemval = Conf.BaseConf<Conf.LangConfManager>.Instance.GetString("IET_PasswordWithEmptyChars");
			DalteRen.instance.popupTips.PushTip(itemval);
			return false;
		}
		
        // The mismatch test comes before the emptiness test, so two empty passwords pass here and
        // are rejected by the empty check below.
        if (pw != twicePw)
        {
            DalteRen.instance.popupTips.PushTip(COCLocalization.L.ITEM_DifferentPassword);
            return false;
        }

        if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(pw))
        {
            DalteRen.instance.popupTips.PushTip(COCLocalization.L.ITEM_EmailOrPasswordIsEmpty);
            return false;
        }

        if (!IsValidEmail(email))
        {
            DalteRen.instance.popupTips.PushTip(COCLocalization.L.ITEM_InvalidEmail);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Needs a loaded platform config. The fields are the platform code, the plain email, the
    /// hashed password, the device id and the site id.
    /// </summary>
    protected WWWForm GetBaseForm(string email, string password)
    {
        string deviceIdentifier = null;
        int site_id = ServerConfig.IntSiteID;
        PlatformConfig pCfg = null;

        WWWForm form = new WWWForm();

        pCfg = AssetsHelper.Instance.SvConfig.platformCf;

        //平台id
        form.AddField("platform", pCfg.platform_code);
        //email
        form.AddField("email", email);

        string md5Hash = getMd5Hash(email + password);
        form.AddField("password", md5Hash);

        deviceIdentifier = SystemInfo.deviceUniqueIdentifier;
        form.AddField("device_id", deviceIdentifier);
        form.AddField("site_id", site_id);

        return form;
    }

    //邮箱是否已经绑定游戏
    public bool IsEnroll
    {
        get {
            // True as soon as the key exists, even if the stored value is empty.
            return PlayerPrefs.HasKey(EnrollKey);
        }
    }

    //绑定游戏的邮箱
    public string EnrollEmail
    {
        get
        {
            if (PlayerPrefs.HasKey(EnrollKey))
            {
                return PlayerPrefs.GetString(EnrollKey);
            }
            else
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Tries the email pattern first and falls back to the phone pattern.
    /// </summary>
    protected bool IsValidEmail(string email)
    {
        bool ret = Regex.IsMatch(email, EPattern);
        if (!ret)
        {
            ret = Regex.IsMatch(email, PhonePattern);
        }

        return ret;
    }

    /// <summary>
    /// Hashes the string's bytes in Encoding.Default and returns 32 lowercase hex characters, two
    /// for each byte of the 16-byte digest.
    /// </summary>
    protected string getMd5Hash(string argInput)
    {
        MD5 md5Hash = MD5.Create();

        // Convert the input string to a byte array and compute the hash.
        byte[] data = md5Hash.ComputeHash(System.Text.Encoding.Default.GetBytes(argInput));

        // Create a new StringBuilder to collect the bytes
        // and create a string.
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder(data.Length * 2);

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string.
        return sBuilder.ToString();
    }
}
