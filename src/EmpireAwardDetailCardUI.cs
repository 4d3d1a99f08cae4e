/*
 * Fills one row of an award table: a row number, five diamond amounts formatted with the same
 * language string, and a background tint that alternates by row parity.
 */
using UnityEngine;

public class EmpireAwardDetailCardUI : EmpireDetailCardUI
{
    public UILabel m_Index;
    public UILabel m_CaeserAward;
    public UILabel m_PraetorAward;
    public UILabel m_GoddessAward;
    public UILabel m_ElderAward;
    public UILabel m_KnightAward;
    public UISprite m_Background;
    private static readonly Color kOddColor = new Color( 0xFF / 255.0f, 0xAC / 255.0f, 0x68 / 255.0f );
    private static readonly Color kEvenColor = new Color( 0xFF / 255.0f, 0xD0 / 255.0f, 0xAA / 255.0f );
    /// <summary>
    /// Reads five consecutive entries starting at start, so start 10 shows awards[10] to
    /// awards[14], and the array must hold at least start + 5 items. An even index picks kEvenColor
    /// and an odd one kOddColor.
    /// </summary>
    public void Init(int[] awards, int start, int index)
    {
        m_Index.text = index.ToString();
        m_CaeserAward.text = string.Format(Conf.LangMappingKeys.IET_AWARD_DIAMOND_AWARD, awards[start]);
        m_PraetorAward.text = string.Format(Conf.LangMappingKeys.IET_AWARD_DIAMOND_AWARD, awards[start + 1]);
        m_GoddessAward.text = string.Format(Conf.LangMappingKeys.IET_AWARD_DIAMOND_AWARD, awards[start + 2]);
        m_ElderAward.text = string.Format(Conf.LangMappingKeys.IET_AWARD_DIAMOND_AWARD, awards[start + 3]);
        m_KnightAward.text = string.Format(Conf.LangMappingKeys.IET_AWARD_DIAMOND_AWARD, awards[start + 4]);
        m_Background.color = (index % 2 == 0) ? kEvenColor : kOddColor;
    }
}
