/*
 * Gear contracts: an animation target exposes playing and frame, a color target its color, and a
 * text color target adds a stroke color.
 */
using UnityEngine;

namespace FairyGUI
{
	public interface IAnimationGear
	{
		bool playing { get; set; }
		int frame { get; set; }
	}

	public interface IColorGear
	{
		Color color { get; set; }
	}

	public interface ITextColorGear : IColorGear
	{
		Color strokeColor { get; set; }
	}
}
