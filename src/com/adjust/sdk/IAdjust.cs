/*
 * Operations an SDK implementation exposes: start it with a config, track events, pass device
 * token or referrer, and toggle enabled, offline and pause states.
 */
namespace com.adjust.sdk
{
    public interface IAdjust
    {
        bool isEnabled();
        void onPause();
        void onResume();
        void setEnabled(bool enabled);
        void setOfflineMode(bool enabled);
        void start(AdjustConfig adjustConfig);
        void trackEvent(AdjustEvent adjustEvent);
        void setDeviceToken(string deviceToken);
        void setReferrer(string referrer);
    }
}
