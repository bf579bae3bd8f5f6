// Stand-in for the HSP SDK's HSPCoin: the coin ledger of the local member (per coin type, free and paid coins,
// kept across a restart by HSPStandIn) and buying coins with real money (billing). A spend larger than the
// balance is refused (free coins are spent first). Billing answers unpaid unless a test calls
// HSPStandIn.SetBillingPaid(true).
public class HSPCoin
{
	public interface HSPQueryCoinBalanceCB
	{
		void OnQueryCoinBalance(long freeCoinBalance, long paidCoinBalance, long totalCoinBalance, HSPResult result);
	}

	public delegate void HSPCoinCB(long freeCoinBalance, long paidCoinBalance, long totalCoinBalance, HSPResult result);
	public delegate void HSPPurchaseCB(HSPResult result);

	public static void QueryCoinBalance(string coinType, HSPQueryCoinBalanceCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			long[] c = HSPStandIn.GetCoins(coinType);
			cb.OnQueryCoinBalance(c[0], c[1], c[0] + c[1], new HSPResult(HSPResult.SUCCESS));
		});
	}

	/// <summary>Gives the member free coins (earned in the game).</summary>
	public static void AddFreeCoin(string coinType, long amount, HSPCoinCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			long[] c = HSPStandIn.GetCoins(coinType);
			c[0] += amount;
			HSPStandIn.SetCoins(coinType, c);
			cb(c[0], c[1], c[0] + c[1], new HSPResult(HSPResult.SUCCESS));
		});
	}

	/// <summary>Spends coins on an item (itemCode names it); refused when amount is more than the balance.</summary>
	public static void UseCoin(string coinType, long amount, string itemCode, HSPCoinCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			long[] c = HSPStandIn.GetCoins(coinType);
			if (amount > c[0] + c[1])
			{
				cb(c[0], c[1], c[0] + c[1], new HSPResult(HSPResult.COIN_NOT_ENOUGH, itemCode));
				return;
			}
			long fromFree = System.Math.Min(amount, c[0]);
			c[0] -= fromFree;
			c[1] -= amount - fromFree;
			HSPStandIn.SetCoins(coinType, c);
			cb(c[0], c[1], c[0] + c[1], new HSPResult(HSPResult.SUCCESS));
		});
	}

	/// <summary>Buys the store product productId with real money; when paid, the ledger gets paidCoin paid and freeCoin free coins.</summary>
	public static void PurchaseCoin(string productId, string coinType, long paidCoin, long freeCoin, HSPPurchaseCB cb)
	{
		HSPCallbackQueue.Post(delegate
		{
			if (!HSPStandIn.billingPaid)
			{
				cb(new HSPResult(HSPResult.PURCHASE_NOT_PAID, productId));
				return;
			}
			long[] c = HSPStandIn.GetCoins(coinType);
			c[0] += freeCoin;
			c[1] += paidCoin;
			HSPStandIn.SetCoins(coinType, c);
			cb(new HSPResult(HSPResult.SUCCESS));
		});
	}

	/// <summary>Writes the ledger out now (it is also written after every change).</summary>
	public static void SaveTransactionQueue()
	{
		HSPStandIn.Save();
	}

	/// <summary>Ends the payment session; the stand-in holds none open.</summary>
	public static void ClosePaymentService()
	{
	}
}
