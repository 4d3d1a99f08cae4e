/*
 * Character ids as the troop cards of a battle result name them.
 */

public static class ItemID
{
    public const WOEObjectID CHAR_WORKER = WOEObjectID.AID_Worker;
    public const WOEObjectID CHAR_ARCHER = WOEObjectID.AID_Archer;
}
