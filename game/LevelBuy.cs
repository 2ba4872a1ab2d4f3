/*
 * Static helpers that record purchases in PlayerPrefs and read them back. On success, PayStatus
 * sets the level and ad flags, hides the banner and calls LevelSelect.AfterUnlock.
 */
using UnityEngine;

[System.Serializable]
public class LevelBuy : MonoBehaviour{
	public LevelBuy(){
	}
	public static void  PayStatus (bool result){
		if (result) {
			SetLevelAvariable (1);
			DisableAds(1);	
			MobclixDemolitionBanner.HideBanner();
			LevelSelect.AfterUnlock();			
		}
	}	
	public static bool GetLevelAvariable (){
		int	result	=	PlayerPrefs.GetInt("Level Unlocked");
		// Returns false once the flag is 1, and true otherwise, including when the key was never
		// set and GetInt gives 0.
		return (result==1?false:true);
	}
	public static void SetLevelAvariable(int unlock){
		// Only the value 1 is stored; any other argument leaves the prefs unchanged.
		if (unlock==1) {
			PlayerPrefs.SetInt("Level Unlocked", unlock);
			PlayerPrefs.SetInt("am_d3d_like",1);	
		}
	}
	public static void DisableAds(int disable){
		if (disable==1) {
			PlayerPrefs.SetInt("dm3_ads_show_disable",1);
		}
	}
	public static bool GetAdsStatus(){
		int	result	=	PlayerPrefs.GetInt("dm3_ads_show_disable");
		// True only when stored as 1; an unset key reads as 0.
		return (result==1?true:false);
	}
	public virtual void Main (){
		
	}
}
