/*
 * Shows a prompt to buy the stars a player lacks. Init opens the dialog, stores the shortfall and
 * the price, shows one resource icon and fills in the texts. The buy handler closes the dialog and
 * passes the stored shortfall to GuildManager.instance.BuyStar, while the other handlers only
 * close it.
 */
using UnityEngine;

public class BuyResUpgradeEmpireUI : CocUIBase
{
    public int m_lackStarNum = 0;
    public Resource m_res;
    public int m_starPrice = 0;

    public UILabel m_Title;
    public UILabel m_Message;

    public GameObject  m_IconGold;
    public GameObject  m_IconFood;
    public GameObject  m_IconDiamond;
    public GameObject  m_IconIron;

    public UILabel         m_lbl_StarPrice;

	
    /// <summary>
    /// Open runs first, so other open dialogs on this layer start closing before these fields are
    /// set. A resource outside the four checked below leaves every icon hidden.
    /// </summary>
    public void Init( int lackStarNum, Resource res, int starPrice  )
    {
        Open();

        this.m_lackStarNum = lackStarNum;
        m_res = res;
        m_starPrice = starPrice ;

        m_IconGold.SetActive( false );
        m_IconFood.SetActive( false );
        m_IconDiamond.SetActive( false );
        m_IconIron.SetActive( false );

        if( m_res == Resource.RESOURCE_Gold )
        {
            m_IconGold.SetActive( true );
        }else if( m_res == Resource.RESOURCE_Food )
        {
            m_IconFood.SetActive( true );
        }else if( m_res == Resource.RESOURCE_Iron )
        {
            m_IconIron.SetActive( true );
        }else if( m_res == Resource.RESOURCE_Diamond )
        {
            m_IconDiamond.SetActive( true );
        }

        m_lbl_StarPrice.text = m_starPrice.ToString();
        
        m_Title.text = Conf.LangMappingKeys.IET_LackOfStar;
        m_Message.text = string.Format(Conf.LangMappingKeys.IET_DLG_LEVELUP_NEEDSTAR,lackStarNum);
    }

    void OnGOClick( )
    {
        Close( false );
    }

    void OnBuyClick( )
    {
        Close( false );
        GuildManager.instance.BuyStar( m_lackStarNum );
    }

    public void CloseDialog( )
    {
         Close( false );
    }

}
