/*
 * UI source contract: a file name, a loaded flag, and Load taking a completion callback.
 */
namespace FairyGUI
{
	public delegate void UILoadCallback();

	public interface IUISource
	{
		string fileName { get; set; }
		bool loaded { get; }

		void Load(UILoadCallback callback);
	}
}
