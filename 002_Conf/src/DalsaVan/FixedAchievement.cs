using UnityEngine;
using AchPanel_NSP;

namespace DalsaVan
{
    public class FixedAchievement : ILaunchpad {
    }
}
