// Stand-in for the AdMob ad plug-in, which can't be had here: each call logs what was asked of the
// network; no ad is fetched or shown.
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { Universal_SmartBanner }
	public enum AdLayout { Bottom_Centered }

	static readonly AdmobAd instance = new AdmobAd();
	public static AdmobAd Instance() => instance;

	public void LoadBannerAd(BannerAdType type, AdLayout layout) => Debug.Log($"AdMob LoadBannerAd {type} {layout}");
	public void ShowBannerAd() => Debug.Log("AdMob ShowBannerAd");
	public void HideBannerAd() => Debug.Log("AdMob HideBannerAd");
	public void LoadInterstitialAd(bool option) => Debug.Log("AdMob LoadInterstitialAd " + option);
}
