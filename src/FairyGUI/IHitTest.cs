/*
 * Hit-test contract: can be enabled or disabled, and tests a point local to the container, passed
 * by ref so the implementation may rewrite it.
 */
using UnityEngine;

namespace FairyGUI
{
	public interface IHitTest
	{
		void SetEnabled(bool value);
		bool HitTest(Container container, ref Vector2 localPoint);
	}
}
