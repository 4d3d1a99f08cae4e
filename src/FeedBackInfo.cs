/*
 * Represents one selectable title row in the feedback history list. It keeps its index and owning
 * object, and on click sends FeedbackInfoClick with that index to the owner through SendMessage.
 */
using UnityEngine;

public class FeedBackInfo : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel newLabel;
	private int titleIndex;	
	private GameObject parentObject;
    private string mTitle = string.Empty;

	public void InitTitle(int index, string title, bool isRead, bool isDealed, GameObject parent)
	{	
		bool isNew = false;
		// The new marker shows only for entries that have been dealt with but not yet read.
		if(isRead == false && isDealed == true)
			isNew = true;
		
		titleIndex = index;
		titleLabel.text = title;
        mTitle = title;
		parentObject = parent;
		
		if(isNew)
			newLabel.gameObject.SetActive(true);
		else
			newLabel.gameObject.SetActive(false);
		
	}
	
	public void ChangeTextColor(bool isSelect)
	{
		if(isSelect) {
            titleLabel.text = mTitle;
		}
		else {
            titleLabel.text = "[777777]" + mTitle + "[-]";
		}
	}
	
	void OnSelectClick()
	{
		parentObject.SendMessage("FeedbackInfoClick", titleIndex);
		newLabel.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
