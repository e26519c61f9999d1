// A plain stand-in for the game's ad services: no ad is shown; each call logs the ad it would show.
using UnityEngine;

public class ads : MonoBehaviour
{
	public void AdmobInterStatial() { Debug.Log("Ad: AdMob interstitial"); }
	public void showApplovinAd() { Debug.Log("Ad: AppLovin"); }
	public void unityAds() { Debug.Log("Ad: Unity Ads video"); }
}
