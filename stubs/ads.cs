// Stand-ins for the ad services AppLovin, Chartboost and AdMob and for the EtceteraAndroid review plugin, which
// can't run here: no ad or prompt is shown; each call prints one line naming the service, the call and its arguments.
using System;
using UnityEngine;

static class adcall {
	public static void print (string call, params object [] args) => Console.WriteLine (call + "(" + string.Join (", ", args) + ")");
}

/// <summary>Sends each of its events, a short string naming what was done, to the object named by SetUnityAdListener.</summary>
public static class AppLovin {
	static string listener;

	static void done (string call, string happened) {
		adcall.print ("AppLovin." + call);
		var g = listener == null ? null : GameObject.Find (listener);
		if (g) g.SendMessage ("onAppLovinEventReceived", happened);
	}

	public static void SetUnityAdListener (string name) {
		adcall.print ("AppLovin.SetUnityAdListener", name);
		listener = name;
	}

	public static void InitializeSdk () => done ("InitializeSdk", "sdk initialized");
	public static void PreloadInterstitial () => done ("PreloadInterstitial", "interstitial loaded");
	public static void ShowInterstitial () => done ("ShowInterstitial", "interstitial shown");
	public static void ShowAd () => done ("ShowAd", "banner shown");
}

public static class ChartboostAndroid {
	public static void init (string appid, string appsignature, bool shouldrequestinterstitials) => adcall.print ("ChartboostAndroid.init", appid, appsignature, shouldrequestinterstitials);
	public static void cacheInterstitial (string location) => adcall.print ("ChartboostAndroid.cacheInterstitial", location);
	public static void showInterstitial (string location) => adcall.print ("ChartboostAndroid.showInterstitial", location);
	public static void cacheMoreApps () => adcall.print ("ChartboostAndroid.cacheMoreApps");
	public static void showMoreApps () => adcall.print ("ChartboostAndroid.showMoreApps");
}

public static class AdMobPlugin {
	public enum AdSize { SmartBanner }
	public static void CreateBannerView (string unitid, AdSize size, bool ontop) => adcall.print ("AdMobPlugin.CreateBannerView", unitid, size, ontop);
	public static void RequestBannerAd (bool testing) => adcall.print ("AdMobPlugin.RequestBannerAd", testing);
	public static void ShowBannerView () => adcall.print ("AdMobPlugin.ShowBannerView");
}

public static class EtceteraAndroid {
	public static void askForReviewNow (string title, string message, bool hidenever) => adcall.print ("EtceteraAndroid.askForReviewNow", title, message, hidenever);
}
