using UnityEngine;
using GoogleMobileAds.Api;
public class DemoAdmob : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        RequestBanner();
        RequestInterstitial();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        // The banner reference is kept only locally, so this script cannot hide or destroy it
        // later.
        BannerView bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }


    void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        InterstitialAd interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        // LoadAd is asynchronous, so right after the request the ad is usually not yet loaded and
        // this show may not happen.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
