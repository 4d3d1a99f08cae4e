using UnityEngine;

/// <summary>
/// 圣水杯建筑
/// </summary>
public class GemBox : ResourceGarage {
}
