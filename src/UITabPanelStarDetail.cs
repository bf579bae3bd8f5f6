/*
 * Tab panel that shows the free and paid coin balances: enabling it sets placeholder text and
 * queries HSP, and the callback writes the balances or RETRY.
 */
using UnityEngine;

public class UITabPanelStarDetail : UITabPanel
{
	public bool isCoco = false;
	public SpriteText _paidValue;
	public SpriteText _freeValue;

	public override void OnEnablePanel()
	{
		_paidValue.Text = "Loading";
		_freeValue.Text = "Loading";
		HSPHelper.Instance.QueryCoin(isCoco, new HSPListener.CoinBalance(OnCoinBalance));
	}

	private void OnCoinBalance(long freeCoinBalance, long paidCoinBalance, long totalCoinBalance, HSPResult result)
	{
		if (result.IsSuccess())
		{
			// Uses thousands separators and prints 0 for zero; 12345 becomes 12,345.
			_paidValue.Text = paidCoinBalance.ToString("#,#;-#,#;0");
			_freeValue.Text = freeCoinBalance.ToString("#,#;-#,#;0");
		}
		else
		{
			_paidValue.Text = "RETRY";
			_freeValue.Text = "RETRY";
		}

		// Clearing the field drops every handler on it, so later balance events do not reach this
		// panel.
		HSPListener.onCoinBalance = null;
	}
}
