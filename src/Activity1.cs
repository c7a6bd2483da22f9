/*
 * Starts the game from Android's launcher and wraps the system services the game asks for.
 * OnCreate builds Game1 and gives it this activity before running it. The two ad objects are made
 * lazily by the first call that needs them, then kept in fields and reused. Network, clipboard and
 * version data are fetched from the system on every call.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.Net;
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// The launcher activity: it creates the game, hands itself to it as mainActivity and runs it.
    /// It also holds what the game asks of Android: the network state, the ads, the clipboard and
    /// the app's version.
    /// </summary>
    [Activity(Label = "Crocs World Construction Kit"
        , MainLauncher = true
        , Icon = "@drawable/icon"
        , Theme = "@style/Theme.Splash"
        , AlwaysRetainTaskState = true
        , LaunchMode = LaunchMode.SingleInstance
        , ScreenOrientation = ScreenOrientation.SensorLandscape
        , ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard | ConfigChanges.ScreenSize)]
    public class Activity1 : AndroidGameActivity
    {
        const string bannerAdUnitId = "ca-app-pub-0000000000000000/0000000000";
        const string interstitialAdUnitId = "ca-app-pub-0000000000000000/1111111111";

        AdView adView;
        InterstitialAd interstitialAd;

        /// <summary>
        /// The versionName of the app's manifest.
        /// </summary>
        public string version
        {
            get { return PackageManager.GetPackageInfo(PackageName, 0).VersionName; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var g = new Game1();
            g.mainActivity = this;
            g.Run();
        }

        public bool IsConnectedToInternet()
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
            NetworkInfo networkInfo = connectivityManager.ActiveNetworkInfo;
            // ActiveNetworkInfo is null when there is no default network, so this gives false
            // instead of a null dereference.
            return networkInfo != null && networkInfo.IsConnected;
        }

        public void CreateBannerAd()
        {
            // The view and its first ad request are made only once; later calls only make the same
            // view visible again, with no new request.
            if (adView == null)
            {
                adView = new AdView(this);
                adView.AdSize = AdSize.SmartBanner;
                adView.AdUnitId = bannerAdUnitId;
                adView.LoadAd(new AdRequest.Builder().Build());
            }
            adView.Visibility = ViewStates.Visible;
        }

        public void HideBannerAd()
        {
            // Before any CreateBannerAd call there is no view, and hiding does nothing.
            if (adView != null)
            {
                adView.Visibility = ViewStates.Gone;
            }
        }

        public bool isInterstitialAvailable()
        {
            // The first call only starts the load, so it returns whatever IsLoaded reports at that
            // moment; later calls reuse the same object.
            if (interstitialAd == null)
            {
                interstitialAd = new InterstitialAd(this);
                interstitialAd.AdUnitId = interstitialAdUnitId;
                interstitialAd.LoadAd(new AdRequest.Builder().Build());
            }
            return interstitialAd.IsLoaded;
        }

        public void ShowInterstitialAd()
        {
            // This check may itself create the ad and start its first load; with no loaded ad
            // nothing is shown.
            if (isInterstitialAvailable())
            {
                interstitialAd.Show();
                // the next one is requested right away
                interstitialAd.LoadAd(new AdRequest.Builder().Build());
            }
        }

        public void copyToClipboard(string text, string label)
        {
            ClipboardManager clipboard = (ClipboardManager)GetSystemService(ClipboardService);
            // Replaces whatever the clipboard held; the label names the clip and the text becomes
            // its one item.
            clipboard.PrimaryClip = ClipData.NewPlainText(label, text);
        }
    }
}
