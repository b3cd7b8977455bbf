// Stand-in for the ad service: a video is always ready and plays to its end.
using System;
using UnityEngine;

namespace PriveLio
{
    public class AdManager
    {
        public bool IsPossibleToShowVideo() { return true; }

        public void ShowVideo(string _placement, Action<bool> _callback, int _option)
        {
            Debug.Log("(video " + _placement + " played)");
            _callback(true);
        }

        public void SkipInterstitial(float _seconds) { }

        public void Stop() { Debug.Log("(ads stopped)"); }
    }
}
