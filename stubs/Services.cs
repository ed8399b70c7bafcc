// Stand-ins for the ad services (AdsManager) and the share sheet (SocialNetworks): each prints what
// it was asked for and shows nothing.
using System.Runtime.CompilerServices;
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	static void Ask([CallerMemberName] string ad = null)
	{
		Debug.Log("Ad: " + ad + " asked for, none shown");
	}

	public void showBanner() { Ask(); }
	public void ShowUnityADS() { Ask(); }
	public void ShowInterstitail() { Ask(); }
	public void showHeyzapUnity() { Ask(); }
	public void showUnityAdmob() { Ask(); }
	public void showUnityHeyzap() { Ask(); }
}

public static class SocialNetworks
{
	public static void ShareURL(string title, string url)
	{
		Debug.Log("Share: " + title + " " + url);
	}
}
