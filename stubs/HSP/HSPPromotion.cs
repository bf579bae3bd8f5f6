// Stand-in for the HSP SDK's promotion and web-view parts (news banner, offer wall / CPI, gift box, notice,
// help and web pages). The stand-in has no ads or offers and opens no web view: each call is logged and shows
// nothing. The gifts are the gift lines of HSPStandIn's data file.
using System.Collections.Generic;
using UnityEngine;

public static class HSPPromotion
{
	public delegate void QueryGiftsCB(List<string> giftItemCodes, HSPResult result);

	public static void InitModule()
	{
		Debug.Log("HSP: promotion module ready");
	}

	public static void ShowNewsBanner(bool show)
	{
		Debug.Log("HSP: news banner " + (show ? "shown" : "hidden") + " (none here)");
	}

	public static void RequestCPI()
	{
		Debug.Log("HSP: CPI offers requested (none here)");
	}

	public static void ShowOfferScreen()
	{
		Debug.Log("HSP: offer screen (none here)");
	}

	/// <summary>The gifts waiting for the member (item codes), handed over once.</summary>
	public static void QueryGifts(QueryGiftsCB cb)
	{
		HSPCallbackQueue.Post(delegate { cb(HSPStandIn.Take(HSPStandIn.gifts), new HSPResult(HSPResult.SUCCESS)); });
	}

	public static void ShowNotice()
	{
		Debug.Log("HSP: notice (none here)");
	}

	public static void ShowHelp()
	{
		Debug.Log("HSP: help page (not shown here)");
	}

	public static void LaunchWebPage(string url)
	{
		Debug.Log("HSP: web page " + url + " (not shown here)");
	}
}
