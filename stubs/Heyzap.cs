// Stand-in for the Heyzap ads SDK: no ad service is reached. A fetched format stays ready, as the
// service loads the next ad itself, and each call writes what the phone would show.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        /// <summary>Set by a test: no ad of any format is ready.</summary>
        public static bool NoFill;

        public static void Start(string publisherId, int options) => Console.WriteLine("Heyzap: started for " + publisherId);
        public static void ShowMediationTestSuite() => Console.WriteLine("Heyzap: mediation test suite shown");
    }

    sealed class AdFormat
    {
        readonly string name;
        bool fetched;

        public AdFormat(string name) => this.name = name;

        public void Fetch() => fetched = true;
        public bool IsAvailable => fetched && !HeyzapAds.NoFill;

        public bool Show()
        {
            Console.WriteLine(IsAvailable ? $"Heyzap: {name} ad shown" : $"Heyzap: no {name} ad ready");
            return IsAvailable;
        }
    }

    public static class HZInterstitialAd
    {
        static readonly AdFormat ad = new AdFormat("interstitial");
        public static void Fetch() => ad.Fetch();
        public static bool IsAvailable() => ad.IsAvailable;
        public static void Show() => ad.Show();
    }

    public static class HZVideoAd
    {
        static readonly AdFormat ad = new AdFormat("video");
        public static void Fetch() => ad.Fetch();
        public static bool IsAvailable() => ad.IsAvailable;
        public static void Show() => ad.Show();
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static readonly AdFormat ad = new AdFormat("incentivized");
        static AdDisplayListener listener;

        public static void Fetch() => ad.Fetch();
        public static bool IsAvailable() => ad.IsAvailable;
        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        /// <summary>A shown ad is watched to its end.</summary>
        public static void Show()
        {
            if (ad.Show()) listener?.Invoke("incentivized_result_complete", "");
        }
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) => Console.WriteLine("Heyzap: banner shown at the " + options.Position);
    }
}
