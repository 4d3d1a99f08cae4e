using UnityEngine;

/// <summary>
/// Resource bar.
/// 
/// Notes:
/// This class isn't doing anything on Start() and Update() methods by default.
/// </summary>
public class EmpireChallengeResourceBar : MonoBehaviour
{
	public UIFilledSprite m_Bar;
	public UILabel m_Value;
	public Animation m_Animation;
	public Resource m_Resource;

	void Start()
	{

	}

	void Update()
	{

	}
}
