/*
 * Hero that attacks by shooting from its animation's attack point, keeps its skill as
 * Shockwave_01, and has idle times set between 3 and 6.
 */
using UnityEngine;
using Conf;

[RequireComponent(typeof(Shockwave_01))]
public class Xiaoqiao : Hero
{
	
	private Shockwave_01 mAurora;
	
	public override void Init (ObjectData data)
	{
		base.Init (data);
		mAttackComponent.Init(this, AttackComponent.AttackType.Shoot, mAnim.AttackPoint);
		mAurora = mSkill as Shockwave_01;
		
		mIdleTimeMin = 3;
		mIdleTimeMax = 6;
	}
}
