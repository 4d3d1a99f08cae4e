/*
 * The reinforcements housed in a player's empire castle. The castle works on this list directly;
 * IsDirty marks it for the next upload of the role data.
 */
using System.Collections;
using System.Collections.Generic;
using SgJson;

public class PlayerCastleArmy
{
    public List<ReinforceArmy> militaryList = new List<ReinforceArmy>();
    public bool IsDirty = false;

    // Takes the server's castle_soldiers array; the list object stays the one the castle holds.
    public void SetMilitaryList(object data)
    {
        militaryList.Clear();
        ArrayList arr = data as ArrayList;
        if (arr != null)
        {
            List<ReinforceArmy> armies = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<ReinforceArmy>>(arr);
            if (armies != null)
                militaryList.AddRange(armies);
        }
        IsDirty = false;
    }
}
