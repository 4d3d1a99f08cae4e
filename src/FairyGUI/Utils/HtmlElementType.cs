/*
 * HTML element kinds; Text is explicitly 0 and the rest follow in order, so LinkEnd is 6.
 */
using System;

namespace FairyGUI.Utils
{
	public enum HtmlElementType
	{
		Text = 0,

		Link,

		Image,

		Input,

		Select,

		Object,

		LinkEnd
	}
}
