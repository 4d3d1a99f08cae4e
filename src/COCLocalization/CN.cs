/*
 * The language type that L.SetLanguage("CN") finds by name and L.GetStringCN reads from. It carries
 * no texts: SetLanguage finds no field here for any of L's names, so each of L's fields keeps the
 * text it held, and GetStringCN returns null for every key.
 */
namespace COCLocalization
{
    public static class CN
    {
    }
}
