using IxleRia;
using UnityEngine;


internal static class WOEIABOperate
{
	internal interface IRequest
	{
		string itemId { get; }
		void Done(bool result);
	}

	internal static void PurchaseDiamond(IRequest request)
	{
		request.Done(true);
		return;
	}
}
