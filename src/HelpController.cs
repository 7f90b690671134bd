using UnityEngine;
using GoogleMobileAds.Api;

public class HelpController : MonoBehaviour {
    private BannerView bannerView;

	// Use this for initialization
	private void Start () {
        LoadAdBanner();
	}

    private void LoadAdBanner(){


        string adBannerId = "YOUR_BANNER_AD_UNIT_ID";
        // The banner docks at the bottom, as on the game screen.
        bannerView = new BannerView(adBannerId, AdSize.SmartBanner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

    }

    void OnDestroy()
    {
        bannerView.Destroy();
    }
	
	/// <summary>
	/// Returns to scene 0, whereas the game screen's back path loads scene 1.
	/// </summary>
	public void BackPressed () {
		Application.LoadLevel(0);
	}
}
