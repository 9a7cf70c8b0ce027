// Plain stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), an ad service that cannot
// be had here: LoadAd makes the interstitial loaded, Show prints "ad ID" and uses it up,
// and so does Destroy, without a print.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void Show()
        {
            if (loaded)
            {
                Console.WriteLine("ad " + adUnitId);
                loaded = false;
            }
        }
    }
}
