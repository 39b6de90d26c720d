// Stand-in for the Soomla store: the exceptions its lookups, purchases and equipping throw.
using System;

namespace Soomla.Store
{
	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string lookupBy, string lookupVal)
			: base("Virtual item was not found when searching with " + lookupBy + "=" + lookupVal)
		{
		}
	}

	/// <summary>Thrown when a purchase with a virtual item finds less of that item than the price.</summary>
	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException(string itemId)
			: base("You tried to buy with itemId: " + itemId + " but you don't have enough funds to buy it.")
		{
		}
	}

	/// <summary>Thrown when equipping a good that is not owned.</summary>
	public class NotEnoughGoodsException : Exception
	{
		public NotEnoughGoodsException(string itemId)
			: base("You tried to use virtual good: " + itemId + " but you don't have any of it.")
		{
		}
	}
}
