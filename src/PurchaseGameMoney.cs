/*
 * Purchase effect that grants or takes back game money, choosing one of two currencies with _coco.
 * Each unit counts the paid and free amounts together, and the balance is saved right after each
 * change.
 */
using UnityEngine;

public class PurchaseGameMoney : PurchaseBase
{
	public bool 	_coco = false;
	public int 		_money = 0;
	public int 		_freeMoney = 0;

	public bool isCoCo
	{
		get { return _coco; }
	}

	public int paidMoney
	{
		get { return _money; }
	}	

	public int freeMoney
	{
		get { return _freeMoney; }
	}

	public int money
	{
		get { return _money + _freeMoney; }
	}

	public override void purchaseSuccessful (int quantity) 
	{
		// Example: _money 100, _freeMoney 20 and quantity 2 add 240 to the selected balance.
		SaveData.SetMoney(isCoCo, SaveData.GetMoney(isCoCo) + (_money + _freeMoney) * quantity);
		PlayerPrefsX.instance.Save();
	}

	public override void purchaseWithdraw (int quantity) 
	{
		SaveData.SetMoney(isCoCo, SaveData.GetMoney(isCoCo) - (_money + _freeMoney) * quantity);
		PlayerPrefsX.instance.Save();
	}

	public override string desc
	{
		get
		{
			// The "#,#" format groups thousands and yields an empty string for zero.
			return money.ToString("#,#");
		}
	}
	
	public override string displayName
	{
		get
		{
			StringTable.StringId sid = (isCoCo == true ) ? StringTable.StringId.Common_GameCashName : StringTable.StringId.Common_GameMoneyName;
			return string.Format("{0} {1}", StringTable.instance.GetItem(sid), money.ToString("#,#"));
		}
	}
}
