// Stand-in for the AdMob plug-in: there is no ad network here, so the agent reports that the interstitial failed to load.
using UnityEngine;

public class AdmobAd {
	static AdmobAd instance;

	// The first call creates the agent, kept across loads.
	public static AdmobAd Instance() {
		if (instance == null) {
			instance = new AdmobAd();
			GameObject agent = new GameObject("AdmobAdAgent");
			agent.AddComponent<AdmobAdAgent>();
			Object.DontDestroyOnLoad(agent);
		}
		return instance;
	}
}

// The ad network's side invokes these callbacks.
public class AdmobAdAgent : MonoBehaviour {
	public static System.Action OnReceiveAd, OnPresentScreen, OnDismissScreen, OnLeaveApplication;
	public static System.Action OnReceiveAdInterstitial, OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnLeaveApplicationInterstitial;
	public static System.Action OnAdShown, OnAdHidden;
	public static System.Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial;

	void Start() {
		if (OnFailedToReceiveAdInterstitial != null) OnFailedToReceiveAdInterstitial("no ad network");
	}
}
