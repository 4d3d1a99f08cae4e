/*
 * A provoke dialog that shows the target name and the current provoke horn count, offering Buy
 * when the count is zero and Confirm otherwise. Init stores the name and whether the target is a
 * person. Confirm then sends the provoke to a person or a guild through the chat manager, and Buy
 * opens the shop.
 */
using UnityEngine;
using IxleRia;
using Conf;

public class NewProvokePopupUI : MonoBehaviour
{

	public GameObject m_BtnConfirm;
	public GameObject m_BtnBuy;
	public GameObject m_BtnClose;
	public UILabel Label_Title;
	public UILabel Label_HornNumber;





	string Name;
	bool IsPerson;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void Init (string name, bool isPerson)
	{
		gameObject.SetActive (true);
		this.Name = name;
		IsPerson = isPerson;
		
		string content = LangMappingKeys.IET_INFO_PROVOKE_PERSON;
		content = string.Format (content, name);
		Label_Title.text = content;
		
		// Refreshes the horn count before reading it, so both the label and the button choice
		// reflect the current number.
		SendHornManager.instance.InitHornNumber ();
		int number = SendHornManager.instance.ProvokeHornNumber;
		content = LangMappingKeys.IET_INFO_HORN_NUMBER;
		content = string.Format (content, number.ToString ());
		Label_HornNumber.text = content;
		if (number == 0) {
			m_BtnBuy.SetActive (true);
			m_BtnConfirm.SetActive (false);
		} else {
			m_BtnBuy.SetActive (false);
			m_BtnConfirm.SetActive (true);
		}
	}
	void OnConfirmClick ()
	{
		gameObject.SetActive (false);
		if (IsPerson) {
            NewChatManagerV2.instance.ConfirmSendProvokePerson(Name);
        } else {
            NewChatManagerV2.instance.ConfirmSendProvokeGuild(Name);
        }
    }

    void OnBuyClick()
    {
        gameObject.SetActive(false);
        NewChatManagerV2.instance.goShopUI();
    }
	void OnCloseClick ()
	{
		gameObject.SetActive (false);
	}
}
