/*
 * Keeps one persistent ad object across scenes. It starts the Google Mobile Ads SDK and loads a
 * bottom-left banner.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class adManager : MonoBehaviour
{
    private static adManager _instance;
    public static adManager Instance { get { return _instance; } }
    private void Awake()
    {
        // The object survives scene loads. A copy that arrives later while an instance already
        // exists destroys itself, so only the first instance stays in Instance.
        DontDestroyOnLoad(gameObject);
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
        }
    }
    public void Start()
    {
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");
        RequestBanner();
    }

    void RequestBanner()
    {
        // The banner has a fixed 200 by 50 size. It is loaded with a default request and not kept
        // anywhere else.
        BannerView bannerView = new BannerView("YOUR_ADMOB_APP_ID", new AdSize(200, 50), AdPosition.BottomLeft);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);

    }
}
