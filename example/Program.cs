/*
 * Drives the scene from a console: Main builds it through GameScene.Start, runs one second of
 * frames, then reads commands until quit or end of input. Command routes each line to a tap, a
 * wait, the show listing, the ad flags or a ball hit. Active lists the objects under the camera,
 * GUI and World roots; GetComponentsInChildren skips inactive objects by default, so only shown
 * objects can be tapped or reported. Every command that acts on the scene runs one more frame so
 * its effects land before the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Heyzap;
using TMPro;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene, runs frames at 30 a second and turns typed commands into taps, waits,
/// the ad network's answers and the ball's collisions.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame lasts 1/30 s.
    /// </summary>
    public const float FRAME = 1f / 30f;
    /// <summary>
    /// Names reported under open by show, each only while an active object of that name exists.
    /// </summary>
    private static readonly string[] popups = { "startMenu", "tutorial", "message", "finalMessage", "continue", "final", "gift", "newPrize",
        "btnNewBall", "btnStar", "prizePopup", "btnPrize", "newBallPopup", "daily", "videoAd", "shop", "noAdsMessage", "sharePreview", "shareLocker", "btnRestart" };

    public static void Main(string[] args)
    {
        GameScene.Start();
        Host.Run(1f, FRAME);
        Console.WriteLine("Commands: tap NAME, wait SECONDS, show, ad complete|skip|none, crash, ring, coin, quit");
        while (true)
        {
            Console.Write("> ");
            string line = Console.ReadLine();
            // ReadLine returns null at end of input, which ends the loop like quit.
            if (line == null || line.Trim() == "quit") { break; }
            // An exception from any command prints as an error line, and the loop goes on.
            try { Console.WriteLine(Command(line.Trim())); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) { return string.Empty; }
        string arg = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "tap": return Tap(arg);
            // Parsed with the invariant culture so "0.5" reads the same everywhere; a bad number
            // throws and is caught in Main.
            case "wait": Host.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture), FRAME); return "waited " + arg + " s";
            case "show": return Show();
            case "ad":
                // none clears both flags, complete sets both, and skip or any other word leaves
                // the video ready but not completing.
                HZIncentivizedAd.Ready = arg != "none";
                HZIncentivizedAd.Completes = arg == "complete";
                return "next video: " + arg;
            case "crash": return Hit(player => { player.SendMessage("OnCollisionEnter"); return "crashed"; });
            case "ring": return Hit(Ring);
            case "coin": return Hit(Coin);
            default: return "unknown command: " + words[0];
        }
    }

    private static IEnumerable<GameObject> Active()
    {
        GameScene scene = GameScene.Current;
        return new[] { scene.camera, scene.gui, scene.world }.SelectMany(root => root.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);
    }

    // Taps every button on the first active object of that name, then runs one frame.
    private static string Tap(string name)
    {
        // Searches the camera, then the gui, then the world hierarchy, and takes the first match.
        GameObject go = Active().FirstOrDefault(o => o.name == name && o.GetComponent<tk2dButton>() != null);
        if (go == null) { return "no button " + name + " on screen"; }
        bool pressed = false;
        // Only buttons on the object itself count, not those on its children; the reply says
        // tapped if any one of them answered.
        foreach (tk2dButton button in go.GetComponentsInChildren<tk2dButton>().Where(b => b.gameObject == go)) { pressed |= button.Tap(); }
        Host.Frame(FRAME);
        return pressed ? "tapped " + name : name + " does not answer now";
    }

    private static string Show()
    {
        // TextMeshPro labels with empty text are skipped and newlines are flattened; tk2dTextMesh
        // text is listed even when empty.
        var lines = Active().SelectMany(o => o.GetComponentsInChildren<TextMeshPro>().Where(t => t.gameObject == o && t.text != string.Empty).Select(t => o.name + ": " + t.text.Replace("\n", " ")))
            .Concat(Active().Where(o => o.GetComponent<tk2dTextMesh>() != null).Select(o => o.name + ": " + o.GetComponent<tk2dTextMesh>().text)).ToList();
        lines.Add("open: " + string.Join(", ", popups.Where(p => Active().Any(o => o.name == p))));
        return string.Join(Environment.NewLine, lines);
    }

    private static string Hit(Func<GameObject, string> action)
    {
        Player player = GameScene.Current.player;
        if (!player.enabled) { return "the ball is not rolling"; }
        string said = action(player.gameObject);
        Host.Frame(FRAME);
        return said;
    }

    // The ball rolls through the ring in front of it: in, one frame, out.
    private static string Ring(GameObject player)
    {
        // The ring index is the current score, so at score 0 the ball passes ring0 at y = 3; from
        // score 10 on there is no ring left.
        int next = GameModel.GetInstance().Score;
        if (next >= GameScene.Current.rings.Length) { return "no more rings"; }
        GameObject ring = GameScene.Current.rings[next].gameObject;
        ring.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Host.Frame(FRAME);
        ring.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
        return "through " + ring.name;
    }

    private static string Coin(GameObject player)
    {
        // Takes the first coin still active; Coin.startCollect deactivates a coin only once its
        // rise finishes.
        CoinCollider coin = GameScene.Current.coins.FirstOrDefault(c => c.gameObject.activeInHierarchy);
        if (coin == null) { return "no coin left"; }
        player.SendMessage("OnTriggerEnter", coin.GetComponent<Collider>());
        return "touched " + coin.coin.name;
    }
}
