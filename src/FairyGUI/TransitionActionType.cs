/*
 * Kinds of transition action, from position and size through color filter and skew, with Unknown
 * as the final catch-all value.
 */
namespace FairyGUI
{
	/// <summary>
	/// Members take implicit values 0 to 14 in declaration order, so inserting or reordering a
	/// member shifts every later value and leaves the numbered summaries out of step.
	/// </summary>
	public enum TransitionActionType
	{
		/// <summary>
		/// 0
		/// </summary>
		XY,

		/// <summary>
		/// 1
		/// </summary>
		Size,

		/// <summary>
		/// 2
		/// </summary>
		Scale,

		/// <summary>
		/// 3
		/// </summary>
		Pivot,

		/// <summary>
		/// 4
		/// </summary>
		Alpha,

		/// <summary>
		/// 5
		/// </summary>
		Rotation,

		/// <summary>
		/// 6
		/// </summary>
		Color,

		/// <summary>
		/// 7
		/// </summary>
		Animation,

		/// <summary>
		/// 8
		/// </summary>
		Visible,

		/// <summary>
		/// 9
		/// </summary>
		Sound,

		/// <summary>
		/// 10
		/// </summary>
		Transition,

		/// <summary>
		/// 11
		/// </summary>
		Shake,

		/// <summary>
		/// 12
		/// </summary>
		ColorFilter,

		/// <summary>
		/// 13
		/// </summary>
		Skew,

		/// <summary>
		/// 14
		/// </summary>
		Unknown
	}
}
