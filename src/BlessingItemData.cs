/// <summary>
/// Describes one blessing item: its guid, config code, slot position, the target it is attached to,
/// and protected level, quality and experience.
/// </summary>
public class BlessingItemData
{
    public string item_guid = string.Empty;
    public string item_code = string.Empty;
    public int place = -1;
    public int position = -1;
    public CryptoIntVar level = 0;
    public CryptoIntVar quality = 0;
    public CryptoIntVar exp = 0;
    public string target_id = string.Empty;
}
