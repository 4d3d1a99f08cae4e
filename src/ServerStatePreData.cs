using UnityEngine;

/// <summary>
/// 服务器状态表
/// 包括上下限制等等
/// WARNING！！此处定义顺序必须与情报中顺序一致
/// </summary>
public class ServerStatePreData : ScriptableObject
{
	/// <summary>
	/// 场景上限
	/// </summary>
	public int[] limitCount;
}
