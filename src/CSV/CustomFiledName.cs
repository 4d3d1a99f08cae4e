/*
 * Delegate type that maps a reflected FieldInfo to a string name.
 */
using System.Reflection;

namespace CSV
{
	public delegate string CustomFiledName(FieldInfo fld);
}
