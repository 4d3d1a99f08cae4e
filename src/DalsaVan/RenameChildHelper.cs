/*
 * Holds the values startIdx, preName and bits, with no behaviour of its own.
 */
using UnityEngine;

namespace DalsaVan
{
	[ExecuteInEditMode]
	public class RenameChildHelper : MonoBehaviour 
	{
		public int startIdx = 0;
		public string preName = "pre_";
		public int bits = 2;
	}
}
