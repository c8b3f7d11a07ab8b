/*
 * Tests Purchases' product list and the Purchase callbacks. Ids follow list order, only Success
 * runs the purchase action, currency packs report to ShopWindow, and the no-ads product switches
 * AdData's ads off and back on. Logged captures console output, where the Debug.Log stub writes,
 * so ShopWindow's messages can be checked.
 */
using System;
using System.IO;
using Dordevel.Purchasing;
using UnityEngine;
using Xunit;

public class PurchasesTests
{
    private static Purchases.Purchase Product(string suffix)
    {
        // Returns the first product whose title ends with the suffix, or null if none matches. A
        // null result makes the calling test throw.
        return Array.Find(Purchases.list, p => p.title.EndsWith(suffix));
    }

    private static string Logged(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restoring in finally puts the real console back even if the action throws, so later
            // tests' output isn't captured.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void ListHasIdsInOrderAndMissingCallbacksDoNothing()
    {
        // Ids run 0 to 15 in list order, so an id also indexes the list.
        Assert.Equal(16, Purchases.list.Length);
        for( int i = 0; i < Purchases.list.Length; i++ )
            Assert.Equal(i, Purchases.list[i].id);

        bool bought = false;
        var purchase = new Purchases.Purchase("test", true, () => bought = true);
        purchase.Fail();
        purchase.FailInit();
        Assert.False(bought);
        purchase.Success();
        Assert.True(bought);

        // With a null action, none of the three calls may throw.
        var bare = new Purchases.Purchase("bare", true, null);
        bare.Success();
        bare.Fail();
        bare.FailInit();
    }

    [Fact]
    public void CurrencyPacksReachShopWindow()
    {
        Assert.Contains("Pack bought: Money", Logged(() => Product("money_pack_500k").Success()));
        Assert.Contains("Pack bought: PremiumMoney", Logged(() => Product("premium_pack_750").Success()));
        Assert.Contains("Pack bought: CurrentFuel", Logged(() => Product("fuel_pack_50").Success()));
        Assert.Contains("Purchase failed", Logged(() => Product("fuel_pack_50").Fail()));
    }

    [Fact]
    public void NoAdsPurchaseTurnsAdsOffAndFailureOn()
    {
        AdDataTests.Launch(0);
        Product("no_ads").Success();
        Assert.False(AdData.IsEnabled);
        Assert.Equal(1, PlayerPrefs.GetInt("AdOff", 0));

        // Failing the no-ads purchase turns ads back on and stores AdOff as 0.
        Product("no_ads").Fail();
        Assert.True(AdData.IsEnabled);
        Assert.Equal(0, PlayerPrefs.GetInt("AdOff", 1));
    }
}
