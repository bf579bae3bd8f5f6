/*
 * Adds no members, so it behaves exactly as UIShopItemPanel under a separate type.
 */
using UnityEngine;
 
public class UIShopSetItemPanel : UIShopItemPanel
{
}
