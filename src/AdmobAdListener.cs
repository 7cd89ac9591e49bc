/*
 * Logs the ad agent's banner and interstitial callbacks and, for interstitials, reports the
 * outcome to the GUIs component on the object tagged "Controlls". Awake keeps the listener alive
 * across scene loads and fetches the GUIs reference once. OnEnable and OnDisable add and remove
 * the same twelve handlers on AdmobAdAgent's static events, so callbacks reach the listener only
 * while it is enabled.
 */
using UnityEngine;

public class AdmobAdListener : MonoBehaviour {
	
	private GameObject guiObj;
	private GUIs guiScr;
	
	/// <summary>
	/// Gates every log line in the handlers; setting it false silences logging without changing the
	/// interstitial flag updates.
	/// </summary>
	private bool _debug = true;
	
    void Awake() {
		
		// Passing the component keeps its whole GameObject across scene loads, so the
		// subscriptions made in OnEnable persist with it.
		DontDestroyOnLoad(this);

        AdmobAd.Instance();
		
		// FindWithTag returns null when no object carries the tag, and the next line would then
		// throw, so the GUI object must exist when this Awake runs.
		guiObj = GameObject.FindWithTag("Controlls");
		guiScr = guiObj.GetComponent<GUIs>();
		
	}
	
	void OnEnable() {

		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen += OnPresentScreen;
        AdmobAdAgent.OnDismissScreen += OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;		

        AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;


        AdmobAdAgent.OnAdShown += OnAdShown;
        AdmobAdAgent.OnAdHidden += OnAdHidden;
    }

    /// <summary>
    /// Each removal mirrors one subscription in OnEnable; without it the static events would keep
    /// calling into a disabled or destroyed listener.
    /// </summary>
    void OnDisable() {
		
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
        AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;		
		
        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;

        AdmobAdAgent.OnAdShown -= OnAdShown;
        AdmobAdAgent.OnAdHidden -= OnAdHidden;

    }
				
	void OnReceiveAd() {
        if (_debug) Debug.Log(GetType() + " - OnReceiveAd() Fired.");		
    }
	
    void OnFailedToReceiveAd( string err) {
        if (_debug) Debug.Log(GetType() + " - OnFailedToReceiveAd() Fired. Error: " + err);
    }
	
    void OnPresentScreen() {
        if (_debug) Debug.Log(GetType() + " - OnPresentScreen() Fired.");
    }
	
    void OnDismissScreen() {
        if (_debug) Debug.Log(GetType() + " - OnDismissScreen() Fired.");
    }
	
    void OnLeaveApplication() {
        if (_debug) Debug.Log(GetType() + " - OnLeaveApplication() Fired.");
    }
	
	
	
	void OnReceiveAdInterstitial() {
        if (_debug) Debug.Log(GetType() + " - OnReceiveAdInterstitial() Fired.");
		// The flag is set here and also on failure, so it ends up true whether or not an
		// interstitial arrived.
		guiScr.adsIsOk = true;
    }
	
    void OnFailedToReceiveAdInterstitial( string err) {
        if (_debug) Debug.Log(GetType() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
		FlurryAndroid.logEvent("Interstitial AD FAILED");
		guiScr.adsIsOk = true;
    }
	
    void OnPresentScreenInterstitial() {
        if (_debug) Debug.Log(GetType() + " - OnPresentScreenInterstitial() Fired.");
    }
	
    void OnDismissScreenInterstitial() {
        if (_debug) Debug.Log(GetType() + " - OnDismissScreenInterstitial() Fired.");
    }
	
    void OnLeaveApplicationInterstitial() {
        if (_debug) Debug.Log(GetType() + " - OnLeaveApplicationInterstitial() Fired.");
    }
	
	public bool adsIsVisibled;
	
    void OnAdShown() {
        if (_debug) Debug.Log(GetType() + " - OnAdShown() Fired.");
    }
	
    void OnAdHidden() {
        if (_debug) Debug.Log(GetType() + " - OnAdHidden() Fired.");
    }
}
