using System;
using System.Threading;
using Dordevel.Purchasing;

// Plays the engine's and the store's part: starts the ads, shows them, and answers every purchase unpaid.
public static class Program
{
    public static void Main(string[] args)
    {
        if( args.Length == 0 )
        {
            Console.WriteLine("usage: ITEM [PURCHASE_ID...]");
            return;
        }

        AdData.Init();
        // The engine's frames pass while the banner's ad loads.
        SpinWait.SpinUntil(() => AdData.BannerView.IsShown, 5000);
        AdData.ShowAd();
        AdData.ShowVideoAd(args[0], item => Console.WriteLine("Granted: " + item));

        for( int i = 1; i < args.Length; i++ )
        {
            int id;
            var purchase = int.TryParse(args[i], out id) ? Array.Find(Purchases.list, p => p.id == id) : null;
            if( purchase == null )
            {
                Console.WriteLine("No product " + args[i]);
                continue;
            }
            Console.WriteLine(purchase.title + ": not paid");
            purchase.Fail();
        }

        Console.WriteLine("Ads on: " + AdData.IsEnabled);
    }
}
