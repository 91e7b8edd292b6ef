// Plain stand-ins for the game's outside services, which cannot be had here:
// - Supersonic (ads): no rewarded video and no interstitial is available; only a test's own call
//   (MakeAvailable) makes one available, and only its own call (DeliverEnd) ends the ad shown.
// - Prime31 in-app billing: there is no store, so every purchase answers unpaid; only a test's own call
//   (PayNextPurchase) makes the next purchase succeed.
// - Google Analytics: the tracker records the screens and events logged to it.
// - Namespaces that src only imports (no type of theirs is used) get one internal type so that they exist.
using System;
using System.Collections.Generic;

public class Supersonic
{
    static readonly Supersonic agent = new Supersonic();
    bool videoAvailable;
    bool interstitialAvailable;
    Action pendingEnd;

    public static Supersonic Agent { get { return agent; } }

    public bool isRewardedVideoAvailable() { return videoAvailable; }
    public bool isInterstitialReady() { return interstitialAvailable; }

    /// <summary>Shows the rewarded video; onRewarded runs when it has been watched to its end.</summary>
    public void showRewardedVideo(Action onRewarded)
    {
        if (!videoAvailable) return;
        videoAvailable = false;
        pendingEnd = onRewarded;
    }

    /// <summary>Shows the interstitial; onClosed runs when it is closed.</summary>
    public void showInterstitial(Action onClosed)
    {
        if (!interstitialAvailable) return;
        interstitialAvailable = false;
        pendingEnd = onClosed;
    }

    /// <summary>Test only: makes an ad available.</summary>
    public void MakeAvailable(bool rewardedVideo, bool interstitial)
    {
        videoAvailable = rewardedVideo;
        interstitialAvailable = interstitial;
    }

    /// <summary>Test only: the ad shown ends.</summary>
    public void DeliverEnd()
    {
        Action end = pendingEnd;
        pendingEnd = null;
        if (end != null) end();
    }
}

namespace Prime31
{
    public static class IAB
    {
        static int paidPurchases;

        /// <summary>Test only: the next purchase is paid.</summary>
        public static void PayNextPurchase() { paidPurchases++; }

        public static void purchaseProduct(string sku, Action<string> succeeded, Action<string, string> failed)
        {
            if (paidPurchases > 0)
            {
                paidPurchases--;
                succeeded(sku);
            }
            else
            {
                failed(sku, "unpaid: no store is available");
            }
        }
    }
}

public class GoogleAnalyticsV3
{
    public readonly List<string> Logged = new List<string>();

    public void LogScreen(string title) { Logged.Add("screen " + title); }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Logged.Add("event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
    }
}

namespace ejoy2dgame { internal static class Namespace { } }
namespace Jayrock.Json { internal static class Namespace { } }
namespace Jayrock.Json.Conversion { internal static class Namespace { } }
namespace P31RestKit { internal static class Namespace { } }
namespace SimpleXML { internal static class Namespace { } }
