using UnityEngine;
using GoogleMobileAds.Api;
public class DemoAdmob : MonoBehaviour
{
    BannerView bannerView;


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
        // The banner is kept so that OnDestroy takes it down with the scene.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }


    void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        InterstitialAd interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += (sender, args) => interstitial.Show();
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        // LoadAd is asynchronous, so right after the request the ad is usually not yet loaded;
        // OnAdLoaded shows it once it is.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    void OnDestroy()
    {
        bannerView.Destroy();
    }
}
