// Stand-in for the native store and ad plugin. It answers unpaid: a purchase ends cancelled, a restore finds nothing.
// Only a test's own call, setting state and sku, may make a purchase succeed.
using System;

public class mobileIntegration
{
	// The states of InAppPayments: 0 paid, 1 pending, 2 cancelled, 3 failed, 4 restored.
	public static int state = 1;
	public static string sku = string.Empty;

	public static string initInapps(string products, string consumables, bool ouya)
	{
		return string.Empty;
	}

	public static void startPurchaseInApp(string product)
	{
		Console.WriteLine("store: " + product + " asked for, not paid");
		state = 2;
		sku = product;
	}

	public static void startPurchaseInAppOUYA(string product)
	{
		startPurchaseInApp(product);
	}

	public static bool purchasedConsume(string product)
	{
		return false;
	}

	public static void restorePurchases()
	{
		state = 4;
		sku = "[]";
	}

	public static int getResponseState()
	{
		return state;
	}

	public static string getSKU()
	{
		return sku;
	}

	public static void unityMessageRead()
	{
		state = 1;
	}

	public static void showInterstitial()
	{
		Console.WriteLine("ad: interstitial asked for");
	}
}
