/*
 * One wave of a dungeon's defenders: the soldiers it sends and the star it belongs to.
 */
using System.Collections.Generic;

namespace DalsaVan
{
    public class DungeonWaveData
    {
        public int star;
        public List<ArmyData> solider_list = new List<ArmyData>();
    }
}
