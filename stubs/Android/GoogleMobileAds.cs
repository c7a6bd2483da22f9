// Stand-in for Google Mobile Ads (Android.Gms.Ads): no ad network here. Ads load at once and
// showing one only says so on the console.
using System;

namespace Android.Gms.Ads
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdView : Android.Views.View
    {
        public AdView(Android.Content.Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        public override Android.Views.ViewStates Visibility
        {
            get { return base.Visibility; }
            set
            {
                base.Visibility = value;
                Console.WriteLine("Banner ad " + AdUnitId + ": " + value);
            }
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Banner ad " + AdUnitId + ": loaded");
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(Android.Content.Context context)
        {
        }

        public string AdUnitId { get; set; }

        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            // Here IsLoaded turns true at once; the real library loads over the network and
            // reports true only after the ad arrives.
            IsLoaded = true;
        }

        public void Show()
        {
            Console.WriteLine("Interstitial ad " + AdUnitId + ": shown");
            IsLoaded = false;
        }
    }
}
