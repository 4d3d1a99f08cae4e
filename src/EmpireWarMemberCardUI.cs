/*
 * Shows one member's row in the war member list: rank, name, attacks used per day against each
 * day's maximum, and stars. Init fills the labels and decides whether the buy button is shown. The
 * button's click picks a diamond price and passes a BuyAttackChance to the gem prompt, whose
 * Confirm sends the purchase for that member.
 */
using CustomAttributes;
using UnityEngine;

public class EmpireWarMemberCardUI : MonoBehaviour
{
    public UILabel m_Rank;
    public UILabel m_PlayerName;
    public UILabel[] m_Days;
    public UILabel m_Star;
    public GameObject m_BtnBuyAttackChance;

    private EmpireWarUI mMessageReceiver;
    private EWarEvent.MemberInfo mMemberInfo;

    public void Init(EmpireWarUI root, EWarEvent.MemberInfo memberInfo)
    {
        mMessageReceiver = root;
        mMemberInfo = memberInfo;

        int day = EWarEvent.Data.sInstance.mDay;

        m_Rank.text = memberInfo.mRank.ToString();
        m_PlayerName.text = memberInfo.mName;

        // Writes one label per day entry, so m_Days must hold at least as many labels as
        // mAttackStatus has entries.
        for (int i = 0; i != memberInfo.mAttackStatus.Length; ++i)
        {
            m_Days[i].text = memberInfo.mAttackStatus[i].mAttackCount + "/" + memberInfo.mAttackStatus[i].MaxAttackCount;
        }

        m_Star.text = memberInfo.mAttackedStar.ToString();

        PlayerData player = PlayerManager.instance.Player;
        // Shown when the player's guild job is 4 and this member has fewer than 2 Caeser purchases
        // today, or when the card is the player's own and no self purchase was made today.
        m_BtnBuyAttackChance.SetActive(
            (player.GuildInfo.Job == 4 && memberInfo.mAttackStatus[day].mBoughtAttackCountCaeser < 2) ||
            (player.GUID == memberInfo.mUid && memberInfo.mAttackStatus[day].mBoughtAttackCountSelf < 1));
    }

    void OnBuyAttackChanceClick()
    {
        const int costForSelf = 20;
        const int costForCaesar = 50;

        int cost = 99999999;
        int day = EWarEvent.Data.sInstance.mDay;

        // The price comes from this member's counts for today only: self count 0 gives 20, and
        // self count 1 with Caeser count 1 gives 50.
        if (mMemberInfo.mAttackStatus[day].mBoughtAttackCountSelf < 1)
        {
            cost = costForSelf;
        }
        else if (mMemberInfo.mAttackStatus[day].mBoughtAttackCountCaeser < 2)
        {
            cost = costForCaesar;
        }

        CocGameManager.instance.gemPrompUI.ConfirmUseDiamond(new BuyAttackChance(mMemberInfo.mUid, cost));
    }

    [PayByServerInterface]
    private class BuyAttackChance : GemPromptBox.IConfirmUseDiamond
    {
        string mUid;
        CryptoIntVar mDiamond = 0;

        public BuyAttackChance(string uid, int diamond)
        {
            mDiamond = diamond;
            mUid = uid;
        }

        public void Confirm()
        {
            ProcessingMask.Show();
            new EWarEvent.BuyAttackChance(mUid);
        }

        public CryptoIntVar payDiamondCount
        {
            get { return mDiamond; }
        }
    }
}
