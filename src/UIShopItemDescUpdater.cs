/*
 * Fills a shop description block from a ShopItemInfo or from raw strings. It writes the name,
 * price and description text and a coin sprite animation into child components that are found once
 * at start.
 */
using UnityEngine;

[AddComponentMenu("Updater/Item Desc")]
public class UIShopItemDescUpdater : MonoBehaviour {

	protected SpriteText _name;
	
	protected PackedSprite _coin;
	protected SpriteText _price;
	
	protected SpriteText _desc;
	protected SpriteText _expired;
	
	protected Vector3 _pricePos;	
	protected Vector3 _priceAlterPos;

	// Use this for initialization
	protected void Start () {
		
		Transform tr = transform;
		// Only direct children are scanned, and names are matched by substring in this order, so a
		// child whose name contains both "Name" and "Price" becomes _name; a later child of the
		// same kind replaces an earlier one.
		for(int i=0; i<tr.GetChildCount(); ++i){
			Transform child = tr.GetChild(i);
				
			if( child.name.Contains("Name")){
				_name = child.GetComponent<SpriteText>();
			}
			else if( child.name.Contains("Coco")){
				_coin = child.GetComponent<PackedSprite>();
			}
			else if( child.name.Contains("Desc")){
				_desc = child.GetComponent<SpriteText>();
			}
			else if( child.name.Contains("Price")){
				_price = child.GetComponent<SpriteText>();
			}
			else if(child.name.Contains("ExpiredTime")){
				_expired = child.GetComponent<SpriteText>();
			}
		}
		
		// The alternate price position keeps the price's y and z but takes the description's x; if
		// either child is missing, both positions stay zero.
		if( null != _price && null != _desc ){
			_pricePos = _price.transform.localPosition;
			_priceAlterPos = _pricePos;
			_priceAlterPos.x = _desc.transform.localPosition.x;
		}
		
		Reset();
	}
	
	// Update is called once per frame
	void Update (){
	}
	
	public virtual void Refresh( UIListItem item) {
		ShopItemInfo itemInfo = (ShopItemInfo)item.data;
		Refresh(itemInfo);
	}
	
	public virtual void Reset() {
		if( null != _name ){
			_name.Text = string.Empty;
		}
		if( null != _coin ){
			_coin.PlayAnim(2);
		}
		if( null != _price ){
			_price.Text = string.Empty;
		}
		if( null != _desc ){
			_desc.Text = string.Empty;
		}
		if( null != _expired ){
			_expired.Text = string.Empty;
		}
	}
	
	public void Refresh(string name, string price, bool purchasable, bool coco, string desc) {
		if (null != _name) {
			_name.Text = name;
		}
		
		if ( null != _coin) {
			_coin.PlayAnim( GetCoinAnimIndex(purchasable,coco) );
		}
		
		if (null != _price) {
			if (purchasable) {
				_price.Text = price;
				_price.transform.localPosition = _pricePos;
			} else {
				_price.Text = price;
				_price.transform.localPosition = _priceAlterPos;
			}
		}
		
		if (null != _desc) {
			_desc.Text = desc;
		}
	}
	
	public void Refresh(ShopItemInfo item) {
		if (item == null) {
			Reset();
			return;
		}
				
		if( null != _name ){
			_name.Text = item.displayName;
		}
			
		if( null != _coin){
			_coin.PlayAnim( GetCoinAnimIndex(item) );
		}
				
		if( null != _price ){
			_price.Text = item.priceText;
			// A set-only item is treated as not purchasable here and in GetCoinAnimIndex; for
			// example, purchasable true with setOnly true gives the alternate position and coin
			// animation 2.
			_price.transform.localPosition = ( item.purchasable && false == item.setOnly ) ? _pricePos : _priceAlterPos;
		}
		
		if( null != _desc ){
			_desc.Text = item.desc;
		}
	}
	
	/// <summary>
	/// Returns animation 2 for anything not purchasable, otherwise 1 when coco is true and 0 when
	/// it is false; Reset also plays 2, and the ShopItemInfo overload passes item.cash as coco.
	/// </summary>
	protected int GetCoinAnimIndex(bool purchasable, bool coco) {
		if( false == purchasable){
			return 2;
		}
		return coco ? 1 : 0;
	}
	
	protected int GetCoinAnimIndex(ShopItemInfo item) {
		bool purchasable = ( item.purchasable && false == item.setOnly );
		return GetCoinAnimIndex(purchasable, item.cash);
	}
	
}
