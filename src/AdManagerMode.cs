/*
 * Ad type constants; each value is a separate bit, so they can be OR-combined.
 */
using UnityEngine;
using Data;
using Firebase.Analytics;
using Firebase.RemoteConfig;

public static class AdManagerMode
{
    public const int Banner = 1;
    public const int Interstitial = 16;
    public const int Video = 256;
}
