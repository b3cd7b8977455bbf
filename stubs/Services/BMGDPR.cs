// Stand-in for the consent service: a dialog the user answers with the agree or disagree button;
// the answer is saved as Platform.IsGDPRAgreed.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class BMGDPR
{
    private static readonly string[] eu = "AT BE BG HR CY CZ DK EE FI FR DE GR HU IE IT LV LT LU MT NL PL PT RO SK SI ES SE".Split(' ');
    private static Action<bool> pending;

    public static bool IsAsking { get { return pending != null; } }

    public static bool IsEU() { return eu.Contains(RegionInfo.CurrentRegion.TwoLetterISORegionName); }

    public static void ShowGDPR(object _parent, Action<bool> _callback) { pending = _callback; }

    public static void Answer(bool _agreed)
    {
        Action<bool> t_callback = pending;
        pending = null;
        PriveLio.Platform.IsGDPRAgreed = _agreed;
        t_callback(_agreed);
    }
}

namespace PriveLio
{
    public static class Platform
    {
        public static bool IsGDPRAgreed
        {
            get { return PlayerPrefs.GetInt("GDPRAgreed") == 1; }
            set { PlayerPrefs.SetInt("GDPRAgreed", value ? 1 : 0); }
        }
    }
}
