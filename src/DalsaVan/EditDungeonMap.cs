/*
 * An empty subclass of ILaunchpad that adds no members.
 */
using UnityEngine;

namespace DalsaVan
{
    public class EditDungeonMap : ILaunchpad {
    }
}
