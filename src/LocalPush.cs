/*
 * Schedules one local notification, with a random message, for 18:00 on the following day, but
 * only when notifications are enabled in the saved game record. Unregister cancels it by the same
 * id.
 */
using System;
using UnityEngine;
using PriveLio;
using Data;

public static class LocalPush
{
	private static string[] notifications = new string[]
	{
		"Do not miss your reward today!",
		"Are you ready to roll the block?"
	};

    public static void Register()
    {
        if (!DataContainer<Root>.Data.gameData.record.isNotificationOn)
            return;

        string title = "BLOXORZ: Roll the Block";
        // Random.Range with integers excludes the maximum, so this picks index 0 or 1.
        string msg = notifications[UnityEngine.Random.Range(0, notifications.Length)];

        DateTime datetime = DateTime.Now.AddDays(1);
        // Replaces the time of day with 18:00:00. Example: a call at 23:30 schedules 18:00 the
        // next day.
        datetime = new DateTime(datetime.Year, datetime.Month, datetime.Day, 18, 0, 0);

        // The same id is used by Unregister.
        Alarm.Register("BloxorzAlarm", title, msg, datetime, false);
    }

    public static void Unregister()
    {
        Alarm.Unregister("BloxorzAlarm");
    }
}
