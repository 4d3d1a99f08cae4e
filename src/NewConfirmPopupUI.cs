/*
 * A confirmation dialog that activates itself and shows one of three labels: a block notice, a
 * prohibition notice or an invitation-sent notice. The block and invitation texts format the given
 * name into a language-mapped template, and confirm only hides the dialog.
 */
using UnityEngine;
using IxleRia;
using Conf;

public class NewConfirmPopupUI : MonoBehaviour
{

	public GameObject m_BtnConfirm;
	public UILabel Label_Sheild;
	public UILabel Label_Prohibit;
	public UILabel Label_Invitation;


	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void showSheild (string name)
	{
		gameObject.SetActive (true);
		Label_Sheild.gameObject.SetActive (true);
		Label_Prohibit.gameObject.SetActive (false);
		Label_Invitation.gameObject.SetActive (false);
		
		string content = LangMappingKeys.IET_INFO_BLOCK;
		// string.Format puts the name into the template's placeholder, replacing any earlier text
		// on the label.
		content = string.Format (content, name);
		Label_Sheild.text = content;
	}

	public void showProhibit ()
	{   
		gameObject.SetActive (true);
		Label_Sheild.gameObject.SetActive (false);
		Label_Prohibit.gameObject.SetActive (true);
		Label_Invitation.gameObject.SetActive (false);
	}

	public void showInvitation (string name)
	{
		gameObject.SetActive (true);
		Label_Sheild.gameObject.SetActive (false);
		Label_Prohibit.gameObject.SetActive (false);
		Label_Invitation.gameObject.SetActive (true);
		
		string content = LangMappingKeys.IET_INFO_SENT_INVITATION;
		content = string.Format (content, name);
		Label_Invitation.text = content;
	}
	void OnConfirmClick ()
	{
		gameObject.SetActive (false);
	}
}
