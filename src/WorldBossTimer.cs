using System;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using Forms = System.Windows.Forms;

public class WorldBossSettings
{
    public bool Enabled = false;
    public int Minutes = 5;
    public int[] ReminderMinutes;
    /// <summary>
    /// Starts empty rather than null so a settings object built in code has an empty list here;
    /// only ReminderMinutes is left null until something assigns it.
    /// </summary>
    public int[] SentReminderMinutes = new int[0];
    public long ReminderSpawnTicks = 0;
    public long LastNotifiedTicks = 0;
    public long[] SpawnTicks = new long[0];
    public bool SecondReminder = false;
    public long LastSecondNotifiedTicks = 0;
    public int NotificationSeconds = 5;
    public bool NotificationSound = true;
    public long SkippedSpawnTicks;
    public System.DateTime LastCheckedUtc;
    public int SpawnMessageSeconds = 30;
    /// <summary>
    /// Starts as an empty array, so code reading a fresh instance can loop over it without a null
    /// check.
    /// </summary>
    public BossEvent[] Events = new BossEvent[0];
    public bool RemindersCollapsed = false;
    public bool UpcomingCollapsed = false;
    public bool AlwaysOnTop = false;
    public int DisplayMode = 0;
}

public class BossEvent
{
    public long Ticks;
    public string Name;
    public string Location;
}
