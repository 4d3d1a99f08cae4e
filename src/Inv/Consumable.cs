/*
 * A consumable Item tagged with an EConfig.CType kind through its Type property.
 */
using System ;
using Inv ;

namespace Inv
{
	public class Consumable : Item 
	{
		EConfig.CType mType ;

		CryptoIntVar mPositive = 0 ;
		CryptoIntVar mDuration = 0 ;
		public EConfig.CType Type
		{
			get { return  mType; }
			set { mType = value ;}
		}
	}
}
