// Stand-in for the AdColony video ad service: it shows nothing and prints the request.
using System;

public class AdColony
{
	public static void ShowVideoAd(string zone)
	{
		Console.WriteLine("ad: video ad asked for in zone " + zone);
	}
}
