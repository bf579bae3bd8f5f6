/*
 * Base for purchase effects: subclasses override the grant, withdrawal and text hooks, while the
 * defaults do nothing and return empty strings.
 */
using UnityEngine;


public class PurchaseBase : MonoBehaviour
{
	public virtual void purchaseSuccessful (int quantity) {}
	public virtual void purchaseWithdraw (int quantity) {}
	public virtual string desc
	{
		get
		{
			return string.Empty;
		}
	}
	
	public virtual string displayName
	{
		get
		{
			return string.Empty;
		}
	}
}
