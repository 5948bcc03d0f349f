// Stand-in for the Adjust SDK (com.adjust.sdk.Adjust, AdjustConfig, AdjustEvent,
// AdjustAttribution): the calls the game's AdAdjust makes. There is no tracking server here: the
// calls are accepted and nothing is sent, shown or called back.
// AdjustEnvironment and AdjustLogLevel are enums of src/com/adjust/sdk, which this stand-in cannot
// see, so the members taking them take System.Enum.
using System;

namespace com.adjust.sdk
{
    public static class Adjust
    {
        /// <summary>Would start the tracker with the config; does nothing here.</summary>
        public static void start(AdjustConfig adjustConfig)
        {
        }

        /// <summary>Would send the event; does nothing here.</summary>
        public static void trackEvent(AdjustEvent adjustEvent)
        {
        }
    }

    /// <summary>The tracker's settings; accepted and not used.</summary>
    public class AdjustConfig
    {
        /// <param name="environment">A com.adjust.sdk.AdjustEnvironment value.</param>
        public AdjustConfig(string appToken, Enum environment)
        {
        }

        public void setStartAutomatically(bool startAutomatically)
        {
        }

        /// <param name="logLevel">A com.adjust.sdk.AdjustLogLevel value.</param>
        public void setLogLevel(Enum logLevel)
        {
        }

        /// <summary>Accepted; the delegate is never called, as no attribution arrives here.</summary>
        public void setAttributionChangedDelegate(Action<AdjustAttribution> attributionChangedDelegate, string sceneName = "Adjust")
        {
        }
    }

    /// <summary>An event to track; accepted and not sent.</summary>
    public class AdjustEvent
    {
        public AdjustEvent(string eventToken)
        {
        }

        public void setRevenue(double amount, string currency)
        {
        }
    }

    /// <summary>The install's attribution; each field may be null.</summary>
    public class AdjustAttribution
    {
        public string trackerName { get; set; }
        public string trackerToken { get; set; }
        public string network { get; set; }
        public string campaign { get; set; }
        public string adgroup { get; set; }
        public string creative { get; set; }
    }
}
