using UnityEngine;
using DungeonMap;

namespace DalsaVan
{
    public class EditDungeonMap : ILaunchpad {
    }
}
