using UnityEngine;
using Ultilities;

/// <summary>
/// 圣水杯建筑
/// </summary>
public class GemBox : ResourceGarage {
}
