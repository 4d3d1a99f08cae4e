/*
 * Where the player's items are kept; the home storage is the bag, item place 0.
 */

public enum StorageType
{
    STORAGE_TYPE_HOME = 0,
}
