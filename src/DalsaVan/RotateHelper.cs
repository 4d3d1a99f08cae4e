/*
 * Every frame, in edit mode too, steps angle by 45 degrees, wrapping at 360, and swings
 * AttackPoint around OrgPoint about the vertical axis to that angle.
 */
using UnityEngine;

namespace DalsaVan
{
	[ExecuteInEditMode]
	public class RotateHelper : MonoBehaviour 
	{
		public Transform AttackPoint;
		public Transform OrgPoint;
		public int angle = 0;
		
		// Use this for initialization
		void Start () 
		{
	
		}
		
		// Update is called once per frame
		void Update () 
		{
			angle += 45;
			// 315 plus 45 gives 360, which wraps to 0.
			angle = angle % 360;
	
			RotateAttackPoint(angle);
		}
		
		void RotateAttackPoint(float targetAngle)
		{
			var curAngle = AttackPoint.localEulerAngles.y;
			var rotAngle = targetAngle - curAngle;
			AttackPoint.RotateAround(OrgPoint.position, new Vector3(0, 1, 0), rotAngle);
	
		    var euler = AttackPoint.localEulerAngles;
		    // After the swing, sets the local yaw to exactly the target angle.
		    euler.y = targetAngle;
		    AttackPoint.localEulerAngles = euler;
		}
	}
}
