/*
 * Keeps a list of timed boss events and decides when the nearest upcoming one should trigger a
 * reminder, with DueReminder building on Coming. A self-test and a standalone window both call
 * them with the current UTC tick count. The window loads settings from a JSON file in the working
 * directory, refreshes a countdown every second, and on a due reminder shows a tooltip, optionally
 * beeps, records the event and saves the settings back.
 */
using System;
using System.IO;
using System.Linq;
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
    public int[] SentReminderMinutes = new int[0];
    public long ReminderSpawnTicks = 0;
    /// <summary>
    /// Ticks of the last announced event; DueReminder skips any event whose Ticks equal this value.
    /// </summary>
    public long LastNotifiedTicks = 0;
    public long[] SpawnTicks = new long[0];
    public bool SecondReminder = false;
    public long LastSecondNotifiedTicks = 0;
    public int NotificationSeconds = 5;
    public bool NotificationSound = true;
    public long SkippedSpawnTicks;
    public DateTime LastCheckedUtc;
    public int SpawnMessageSeconds = 30;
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

public static class WorldBossTimerApp
{
    const string SettingsFile = "WorldBossTimer.json";

    public static BossEvent[] Coming(WorldBossSettings s, long now)
    {
        // Strictly later than now, so an event at exactly now is dropped; ascending order puts the
        // nearest event first.
        return s.Events.Where(e => e.Ticks > now).OrderBy(e => e.Ticks).ToArray();
    }

    public static BossEvent DueReminder(WorldBossSettings s, long now)
    {
        var next = Coming(s, now).FirstOrDefault();
        // Due only when enabled, the nearest event is at most Minutes ahead (inclusive), and it
        // was not already announced.
        return s.Enabled && next != null && next.Ticks - now <= s.Minutes * TimeSpan.TicksPerMinute && next.Ticks != s.LastNotifiedTicks ? next : null;
    }

    public static int RunWorldBossTests()
    {
        long now = DateTime.UtcNow.Ticks, min = TimeSpan.TicksPerMinute;
        BossEvent soon = new BossEvent { Ticks = now + 4 * min }, later = new BossEvent { Ticks = now + 60 * min };
        var s = new WorldBossSettings { Enabled = true, Events = new[] { later, new BossEvent { Ticks = now - 2 * min }, soon } };
        int failed = 0;
        Action<bool> check = ok => { if (!ok) failed++; };
        check(Coming(s, now).SequenceEqual(new[] { soon, later }));
        // With the default Minutes of 5, stepping back one minute leaves soon exactly 5 minutes
        // away and due, while one more tick makes it too far.
        check(DueReminder(s, now - min) == soon && DueReminder(s, now - min - 1) == null);
        s.Enabled = false;
        check(DueReminder(s, now) == null);
        s.Enabled = true;
        s.LastNotifiedTicks = soon.Ticks;
        check(DueReminder(s, now) == null);
        Console.WriteLine("{0} passed, {1} failed", 4 - failed, failed);
        // Returns 0 only when all four checks pass.
        return failed == 0 ? 0 : 1;
    }

    public static int RunWorldBossStandalone()
    {
        var json = new JavaScriptSerializer();
        var s = File.Exists(SettingsFile) ? json.Deserialize<WorldBossSettings>(File.ReadAllText(SettingsFile)) : new WorldBossSettings();
        var form = new Forms.Form { Text = "World Boss Timer", TopMost = s.AlwaysOnTop };
        var list = new Forms.Label { Dock = Forms.DockStyle.Fill };
        form.Controls.Add(list);
        var tip = new Forms.ToolTip();
        var timer = new Forms.Timer { Interval = 1000, Enabled = true };
        timer.Tick += delegate
        {
            long now = DateTime.UtcNow.Ticks;
            // Integer division truncates, so 90.9 seconds remaining shows as 90s.
            list.Text = string.Join("\n", Coming(s, now).Select(e => e.Name + "  " + e.Location + "  " + (e.Ticks - now) / TimeSpan.TicksPerSecond + "s"));
            var due = DueReminder(s, now);
            if (due == null) return;
            tip.Show(due.Name + " spawns soon", form, s.NotificationSeconds * 1000);
            if (s.NotificationSound) System.Media.SystemSounds.Exclamation.Play();
            // Recording the ticks before saving stops the next tick from announcing this event
            // again, even after a restart.
            s.LastNotifiedTicks = due.Ticks;
            File.WriteAllText(SettingsFile, json.Serialize(s));
        };
        // Blocks until the window closes.
        Forms.Application.Run(form);
        return 0;
    }
}
