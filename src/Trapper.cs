/*
 * Plain and timed trap classes that add nothing to their bases.
 */
using UnityEngine;
using Gof;

public class Trapper : TrapBase
{
	public Trapper()
	{
	}
}

public class TrapperTime : TrapTime
{
	public TrapperTime()
	{
	}
}
