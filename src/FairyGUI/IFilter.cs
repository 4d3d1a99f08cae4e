/*
 * Filter contract: bound to a target DisplayObject, with Update and Dispose methods.
 */
namespace FairyGUI
{
	public interface IFilter
	{
		DisplayObject target { get; set; }

		void Update();
		void Dispose();
	}
}
