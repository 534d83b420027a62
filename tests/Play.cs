using System.IO;
using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, on saved values of the test's own, and plays it through the example's commands.
public static class Play
{
    public static readonly string Today = System.DateTime.Today.ToString("yyyy-MM-dd");

    // A returning player: tutorial done, bonus taken today, a few games played, no gift due.
    public static GameScene Returning(int coins = 0, int games = 3, bool gift = false)
    {
        return Start(("tutorial", 1), ("daily_date", Today), ("playing_game", games), ("coins", coins),
            ("next_gift", System.DateTime.UtcNow.AddHours(gift ? -1 : 1).ToString("o")));
    }

    public static GameScene Start(params (string key, object value)[] saved)
    {
        Host.Reset();
        PlayerPrefs.FilePath = Path.GetTempFileName();
        foreach (var (key, value) in saved)
        {
            if (value is int i) { PlayerPrefs.SetInt(key, i); } else { PlayerPrefs.SetString(key, (string)value); }
        }
        HZIncentivizedAd.Ready = HZIncentivizedAd.Completes = true;
        UnityEngine.Random.InitState(7);
        GameScene.Start();
        Host.Run(1f, Program.FRAME);
        return GameScene.Current;
    }

    public static string Do(params string[] commands) { return string.Join("\n", commands.Select(Program.Command)); }

    public static void Wait(float seconds) { Host.Run(seconds, Program.FRAME); }

    // On the final view: opens the gift, lets the wheel stop and claims the prize; gives the coins won.
    public static int ClaimPrize(string button = "gift")
    {
        Do("tap " + button);
        Wait(13);
        int won = PrizeManager.Instance.prize.getReward();
        Do("tap btnPrize");
        Wait(5);
        return won;
    }

    public static GameObject Find(string name)
    {
        GameScene s = GameScene.Current;
        return new[] { s.camera, s.gui, s.world }.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).First(t => t.name == name).gameObject;
    }

    public static bool Open(string name) { return Find(name).activeInHierarchy; }

    public static string Text(string name) { return Find(name).GetComponent<TMPro.TextMeshPro>().text; }

    public static bool Logged(string line) { return Host.Log.Any(l => l.Contains(line)); }

    // Rolls a game to the given score, crashes and waits for the final view's buttons.
    public static void Lose(int score)
    {
        Do("tap btnStart");
        Wait(1);
        for (int i = 0; i < score; i++) { Do("ring"); }
        Do("crash");
        Wait(4);
    }
}
