/*
 * A currency item whose constructor puts it in the wallet by setting place to 2.
 */
using Inv ;

namespace Inv
{
	public class Cash : Item
	{
		public Cash()
		{
			this.place = 2 ;
		}
	}
}
