/*
 * An item a compound or an enhancement needs: its code, the level it must have and how many.
 */
public class RequiredConfig
{
    public string item_code = string.Empty;
    public CryptoIntVar level = 0;
    public CryptoIntVar number = 0;
}
