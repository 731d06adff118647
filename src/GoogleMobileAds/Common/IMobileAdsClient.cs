/*
 * Contract for setup of the whole ads SDK: initialize with an app id, then set app volume or mute.
 */
using System;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(String appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);
    }
}
