using UnityEngine;
using Xunit;

// The store's side: the test calls buyItem on the scene's ItemShop object, as the store
// does when a purchase completes.
public class ShopTests
{
	[Fact]
	public void StorePurchaseCreditsItsProduct() { Isolated.Run(typeof(ShopTests), nameof(PurchaseBody)); }

	static void PurchaseBody()
	{
		Game.Start();
		ItemShop shop = GameObject.Find("ItemShop").GetComponent<ItemShop>();
		int bombs = Data.GetBombCount();
		int honey = Data.GetHoneyCount();
		int tickets = Data.GetRetryTicketCount();
		Assert.False(Data.GetPayUser());

		shop.buyItem("unknown.product");
		Assert.Equal(bombs, Data.GetBombCount());
		Assert.False(Data.GetPayUser());

		shop.buyItem(Property.BundleIdentifier + ".bomb3");
		Assert.Equal(bombs + 3, Data.GetBombCount());
		Assert.True(Data.GetPayUser());
		shop.buyItem(Property.BundleIdentifier + ".memory500");
		Assert.Equal(honey + 500, Data.GetHoneyCount());
		shop.buyItem(Property.BundleIdentifier + ".retryck2");
		Assert.Equal(tickets + 2, Data.GetRetryTicketCount());
	}
}
