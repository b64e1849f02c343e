/*
 * Returns the exit code of either the world boss tests or the standalone run.
 */
using System;
using System.Linq;

public static class WorldBossTimerEntryPoint
{
    [STAThread]
    public static int Main(string[] args)
    {
        // The flag must match exactly, but it can appear at any argument position.
        if (args.Contains("--world-boss-test"))
        {
            return WorldBossTimerApp.RunWorldBossTests();
        }

        return WorldBossTimerApp.RunWorldBossStandalone();
    }
}
