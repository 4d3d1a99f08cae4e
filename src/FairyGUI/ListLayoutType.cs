/*
 * List layouts and selection modes, both implicitly numbered from 0, with None last among the
 * selection modes.
 */
using System;

namespace FairyGUI
{
	public enum ListLayoutType
	{
		SingleColumn,
		SingleRow,
		FlowHorizontal,
		FlowVertical,
		Pagination
	}
	
	public enum ListSelectionMode
	{
		Single,
		Multiple,
		Multiple_SingleClick,
		None
	}
}
