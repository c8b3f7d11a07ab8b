/*
 * Holds a fixed catalogue of in-app purchase entries, each pairing a product identifier string and
 * a consumable flag with actions to run on success or failure. Each Purchase takes a sequential id
 * from a static counter shared by all instances. The static list builds its entries in array
 * order, so their ids run 0 to 15 if no other Purchase is constructed first. Success, Fail and
 * FailInit each run their matching action only when one was supplied, so a null action is simply
 * skipped.
 */
namespace Dordevel.Purchasing
{
	using System;
	
	public class Purchases
	{
		public class Purchase
		{
			/// <summary>
			/// Shared by every Purchase instance, so ids are unique across the whole process rather
			/// than per list.
			/// </summary>
			private static int currentId = 0;

			public int id;

			public string title;
			public Action callback;
			public Action failCallback;
			public Action failInitCallback;
			/// <summary>
			/// Stays empty until SetPrice stores a price string; the string is kept as given and
			/// never parsed.
			/// </summary>
			public string priceStr = string.Empty;
			/// <summary>
			/// True for currency and fuel packs; the no-ads entry is the only one in the list
			/// marked false.
			/// </summary>
			public bool consumable;

			/// <summary>
			/// The two failure actions are optional, and no entry in the list supplies
			/// failInitCallback, so FailInit does nothing for any listed entry.
			/// </summary>
			public Purchase (string title, bool consumable, Action callback, Action failCallback = null, Action failInitCallback = null)
			{
				this.title = title;
				this.consumable = consumable;
				this.callback = callback;
				this.failCallback = failCallback;
				this.failInitCallback = failInitCallback;
				// Post-increment: the first Purchase gets 0 and the counter moves to 1.
				id = currentId++;
			}

			public void SetPrice (string price)
			{
				priceStr = price;
			}

			public void Success ()
			{
				if (callback != null) {
					callback ();
				}
			}
			
			public void Fail ()
			{
				if (failCallback != null) {
					failCallback ();
				}
			}
			
			public void FailInit ()
			{
				if (failInitCallback != null) {
					failInitCallback ();
				}
			}
		}
		
		/// <summary>
		/// The five money packs, one no-ads entry, five premium packs and five fuel packs give
		/// sixteen entries, with ids 0 to 15 in this order.
		/// </summary>
		public static Purchase[] list = {
			new Purchase ("com.welvenex.zombie.plane.money_pack_5000k", 
				true, 
				() => {
					// Only the currency kind is passed, not the pack size, so all five money packs
					// make the same call.
					ShopWindow.PackBuyed (PlayerInfo.Param.Money);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.money_pack_1000k", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.Money);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.money_pack_500k", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.Money);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.money_pack_250k", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.Money);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.money_pack_50k", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.Money);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.no_ads", 
				false, 
				() => {
					// Success passes false and failure passes true.
					AdData.AdReInit (false);
				},
				() => {
					AdData.AdReInit (true);
				}),
			new Purchase ("com.welvenex.zombie.plane.premium_pack_10k", 
				true, 
				() => {
					// The premium packs use the same shop calls as the money packs but pass
					// PremiumMoney.
					ShopWindow.PackBuyed (PlayerInfo.Param.PremiumMoney);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.premium_pack_4k", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.PremiumMoney);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.premium_pack_1500", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.PremiumMoney);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.premium_pack_750", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.PremiumMoney);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.premium_pack_250", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.PremiumMoney);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.fuel_pack_500", 
				true, 
				() => {
					// The fuel packs pass CurrentFuel to the same shop calls.
					ShopWindow.PackBuyed (PlayerInfo.Param.CurrentFuel);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.fuel_pack_150", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.CurrentFuel);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.fuel_pack_50", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.CurrentFuel);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.fuel_pack_20", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.CurrentFuel);
				},
				() => {
					ShopWindow.PackFail ();
				}),
			new Purchase ("com.welvenex.zombie.plane.fuel_pack_10", 
				true, 
				() => {
					ShopWindow.PackBuyed (PlayerInfo.Param.CurrentFuel);
				},
				() => {
					ShopWindow.PackFail ();
				})
		};
	}
}
