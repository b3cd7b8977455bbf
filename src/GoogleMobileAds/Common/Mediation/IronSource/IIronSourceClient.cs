#if UNITY_ANDROID && !UNITY_EDITOR


using UnityEngine;

namespace GoogleMobileAds.Common.Mediation.IronSource
{
    public interface IIronSourceClient
    {
        void SetConsent(bool consent);
    }
}
#endif
