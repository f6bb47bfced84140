// Stand-in for the Google Mobile Ads plug-in, an ad service that is not rebuilt here: it shows no
// ad, and a banner asked for prints one line naming it.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdSize
    {
        public readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
    }

    public enum AdPosition { BottomLeft }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request) =>
            Console.WriteLine($"[ad] banner {adUnitId} {size.width}x{size.height} at {position} asked for (stand-in: no ad shown)");
    }
}
