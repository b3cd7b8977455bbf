// Stand-ins for the device: sound, the mail composer, quitting and local notifications. What they
// would show the user is written to the console.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BMSoundHelper
{
    private static string bgm;

    public static void Play(string _name, bool _loop = false, float _volume = 1f) { }

    public static void PlayBGM(string _name, int _channel, bool _loop, bool _fade) { bgm = _name; }

    public static void StopBGM(int _channel, bool _fade, float _time) { bgm = null; }

    public static bool IsPlaying(string _name) { return bgm == _name; }
}

namespace BMCommon
{
    public static class Share
    {
        public static void SendFeedback() { Debug.Log("(mail composer opened)"); }
    }
}

namespace PriveLio
{
    public static class NativeInterface
    {
        public static void ApplicationQuit() { Application.Quit(); }
    }

    public static class Alarm
    {
        public static readonly Dictionary<string, string> registered = new Dictionary<string, string>();

        public static void Register(string _id, string _title, string _message, DateTime _time, bool _repeat)
        {
            registered[_id] = _title + " - " + _message + " at " + _time.ToString("yyyy-MM-dd HH:mm");
        }

        public static void Unregister(string _id) { registered.Remove(_id); }
    }
}
