/*
 * Shows the visited player's name, level and achievement points, taken from
 * PlayerManager.Opponent. The experience and empire point objects are hidden while in the world
 * war map. The return button starts a cloud fade and, when it ends, calls
 * CocGameManager.FriendToBuild.
 */
using UnityEngine;
using DalsaVan;
using Conf;
using Gof;

public class FriendUI : MonoBehaviour {
  public UILabel NameTxt;
  public UILabel LevelTxt;
  public UILabel ReputePointTxt;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
    void Update()
    {
    }
	
	public void Init(){
	  float exp = 0;
	  float chance;

		// get the friend status
		PlayerData	player = PlayerManager.instance.Opponent;
		
		NameTxt.text = player.GetNickName();
		
		exp = player.GetExp();
	  // Experience is read as a float and cast to int for the level lookup; the chance output is
	  // not used afterward.
	  LevelTxt.text = WOEUtility.PlayerExp2Level( (int)exp, out chance ).ToString();
		
    ReputePointTxt.text = player.GetAcheivePoint().ToString();
    
    if (VirtualSceneSimulator.Instance.InEWarMap)
    {
      transform.Find("AnchorTopLeft/Exp").gameObject.SetActive(false);
      transform.Find("AnchorTopLeft/EmpirePoint").gameObject.SetActive(false);
    }
    else
    {
      transform.Find("AnchorTopLeft/Exp").gameObject.SetActive(true);
      transform.Find("AnchorTopLeft/EmpirePoint").gameObject.SetActive(true);
    }
	}
	
	void OnClickFriendReturn()
	{
	  CloudFadeUI.instance.FadeIn();
	  // This delegate, set right after FadeIn starts, is what calls CloudFadeInEnd when the fade
	  // finishes.
	  CloudFadeUI.instance.animEndDelegate = CloudFadeInEnd;
	}
	
	void CloudFadeInEnd()
	{
	  CocGameManager.instance.FriendToBuild();
	}
	
}
