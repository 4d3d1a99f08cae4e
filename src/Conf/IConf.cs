/*
 * Configuration contract: an object reports whether it is complete and decodes its own data.
 */
using UnityEngine;

using LuaInterface;
using CSV;

namespace Conf{
	public interface IConf{
		bool IsComplete ();
		void Decode();
	}
}
