/*
 * Keeps one banner GUITexture across scene loads and lets static calls show, hide or tap it. Awake
 * stores the instance in _this, and each static method acts only while _this is set. _visible
 * decides in Update whether the texture gets its scaled inset or an empty rect.
 */
using UnityEngine;

[System.Serializable]
public class MobclixDemolitionBanner : MonoBehaviour{
	[System.NonSerialized]
	private static  MobclixDemolitionBanner _this;
	[System.NonSerialized]
	private static  bool _visible;
	public MobclixDemolitionBanner(){
	}
	static MobclixDemolitionBanner(){
	}
	public virtual void Awake (){
		_this	=	this;
		Object.DontDestroyOnLoad (base.gameObject);
	}
	public virtual void OnDestroy (){
		_this	=	null;
	}
	public static bool  RemoveAds (Vector2 position){
		// A hit stops camera updates and starts the no-ads purchase, and the method returns true
		// whatever the purchase result.
		if ((_this!=null) && _this.guiTexture.HitTest (position)) {
			GameMenu.SetCanCameraUpdate (false);
			DM3D_Purchase.BuyItem (DM3D_ITEM.DEMOLITION3D_NO_ADS, delegate(bool result){
				Debug.Log ("NO_ADS " + result);
				if (result) {
					LevelBuy.DisableAds (1);
					HideBanner ();
				}
			});
			return true;
		} else {
			return false;
		}
	}
	public virtual void Update (){
		// At a screen width of 960 the scale is 2, giving an inset at x 320, y -50, sized 70 by 50
		// pixels.
		float	bannerScale	=	Screen.width / 480f;
		if (bannerScale > 0 && _visible) {
			this.guiTexture.pixelInset = new Rect (160 * bannerScale, -25 * bannerScale, 35 * bannerScale, 25 * bannerScale)	;
		} else {
			this.guiTexture.pixelInset = new Rect (0, 0, 0, 0);
		}
	}
	public static void  ShowBanner (){
		if (_this!=null) {
			// If ads are already disabled, the banner object is destroyed instead of shown.
			if (LevelBuy.GetAdsStatus ()) {
				Debug.Log ("AdMob >>> hideBanner");
				Destroy (_this.gameObject);
			} else {
				Debug.Log ("AdMob >>> createBanner");
				_visible	=	true;
			}
		}
	}
	public static void  HideBanner (){
		if (_this!=null) {
			Debug.Log ("AdMob >>> hideBanner");
			if (LevelBuy.GetAdsStatus ()) {
				Destroy (_this.gameObject);
			}
			_visible	=	false;
		}
	}
}
