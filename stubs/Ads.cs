// Stand-in for the game's ad service (AdMob banners and interstitials, Unity Ads): no ad is shown;
// each call prints which ad would show.
using System;

public class Ads
{
	public static Ads instance = new Ads();

	public void ShowAdmobBannerAd() { Console.WriteLine("ad: AdMob banner"); }

	public void ShowAdmobInterstitialAd() { Console.WriteLine("ad: AdMob interstitial"); }

	public void ShowUnityAd() { Console.WriteLine("ad: Unity Ads"); }
}
