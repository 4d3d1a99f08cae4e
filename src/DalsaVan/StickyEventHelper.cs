/*
 * Empty component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace DalsaVan
{
	public class StickyEventHelper : MonoBehaviour 
	{
		
	}
}
