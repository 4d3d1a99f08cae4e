using UnityEngine;

/// <summary>
/// Base of a window script (LuckyHeroPanel).
/// </summary>
public class WindowBase : MonoBehaviour
{
}
