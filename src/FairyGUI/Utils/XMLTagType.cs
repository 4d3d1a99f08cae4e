/*
 * XML tag kinds: start, end, void, CDATA, comment or processing instruction, numbered 0 to 5.
 */
using System;

namespace FairyGUI.Utils
{
	public enum XMLTagType
	{
		Start,
		End,
		Void,
		CDATA,
		Comment,
		Instruction
	}
}
