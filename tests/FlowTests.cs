/*
 * Plays whole game flows end to end through Play: each test seeds saved values with Play.Returning
 * or Play.Start, drives the scene with text commands and timed waits, then checks labels, open
 * objects, PlayerPrefs and the host log. Play.Start gives every test a fresh temporary prefs file,
 * a fixed random seed and a video that is ready and completes, so tests that want no video clear
 * HZIncentivizedAd.Ready after starting. Checks that follow a Wait read the state left once that
 * much simulated time has run.
 */
using System.Linq;
using Heyzap;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

// The game's flows, each played through the example's scene and commands.
public class FlowTests
{
    [Fact]
    public void RingsScoreAndCoinsCount()
    {
        // Five saved coins plus the one picked up gives the 6 checked below, and two rings give a
        // score of 2.
        Play.Returning(coins: 5);
        Play.Do("tap btnStart");
        // The one-second pause lets the start tap take effect before any ring or coin command;
        // Lose and RuleTests' Crash use the same pause.
        Play.Wait(1);
        Play.Do("ring", "ring", "coin");
        Play.Wait(1);
        Assert.Equal("2", Play.Text("lblScore"));
        Assert.Equal("6", Play.Text("lblCoins"));
        // Find searches inactive objects too, so the collected coin is still found here and its
        // check shows it was hidden, not destroyed.
        Assert.False(Play.Find("coin0").activeSelf);
    }

    [Fact]
    public void FinalPanelCountsUpAndCrownsANewBest()
    {
        // With no games played the crash skips the continue offer, as RuleTests shows, and goes
        // straight to the final panel.
        Play.Returning(games: 0);
        // A saved best of 1 is below this game's 3, so the game counts as a new best, which writes
        // 3 to best_score, shows the crown and reports the score.
        PlayerPrefs.SetInt("best_score", 1);
        Play.Lose(3);
        Assert.Equal("3", Play.Text("lblFinalScore"));
        Assert.Equal("3", Play.Text("lblBestText"));
        Assert.True(Play.Open("crown"));
        Assert.True(Play.Logged("[social] score 3 to best_score"));
        Assert.Equal(3, PlayerPrefs.GetInt("best_score"));
    }

    [Fact]
    public void FullStarMeterRestartsAsMinigame()
    {
        // The starting scene is kept so the NotSame check can tell that the star button loaded a
        // new scene.
        GameScene first = Play.Returning(games: 0);
        // The star frame tracks half the meter score: in RuleTests 140 + 10 = 150 gives frame 75,
        // and here 190 + 10 = 200 gives frame 100, the full meter.
        PlayerPrefs.SetInt("minigame_score", 190);
        Play.Lose(10);
        Assert.Equal(100, Play.Find("starAnim").GetComponent<FTRuntime.SwfClip>().currentFrame);
        Assert.True(Play.Logged("[sound] zapolnenie_zvezdy"));
        // The shine clip is taken from the old scene before the tap, so the checks after the
        // reload still look at that same component.
        FTRuntime.SwfClipController shine = Play.Find("shine").GetComponent<FTRuntime.SwfClipController>();
        Play.Do("tap btnStar");
        Play.Wait(0.1f);
        Assert.NotSame(first, GameScene.Current);
        // Stopping the old shine by hand and waiting shows that nothing left over from the old
        // scene starts it playing again.
        shine.isPlaying = false;
        Play.Wait(1.5f);
        Assert.False(shine.isPlaying);
        // The meter is emptied on the way into the minigame, and the model carries the minigame
        // flag into the new scene.
        Assert.Equal(0, PlayerPrefs.GetInt("minigame_score"));
        Assert.True(GameModel.GetInstance().isMinigame);
    }

    [Fact]
    public void FinalButtonsRiseAndShopRestarts()
    {
        GameScene first = Play.Returning(games: 0);
        // Play.Start marks the video as ready; clearing it here runs the final view as if no video
        // were available.
        HZIncentivizedAd.Ready = false;
        Play.Lose(3);
        // These are read after Lose's four-second wait: by then the gift has grown to full height
        // and btnShare has risen to -1.79, within two decimals.
        Assert.Equal(1f, Play.Find("gift").transform.localScale.y, 2);
        Assert.Equal(-1.79f, Play.Find("btnShare").transform.localPosition.y, 2);
        Assert.True(Play.Open("btnRestart"));
        Play.Do("tap btnFinalShop");
        Assert.True(Play.Open("shop"));
        Play.Do("tap btnShopClose");
        // Closing a shop opened from the final view reloads the scene instead of only hiding the
        // shop, so a new GameScene is current and the start menu is back.
        Assert.NotSame(first, GameScene.Current);
        Assert.True(Play.Open("startMenu"));
    }

    [Fact]
    public void GiftWheelPaysASmallCellRestartsTheTimerAndTheGamePlaysOn()
    {
        // gift: true sets next_gift an hour in the past, so the gift is already due and its timer
        // reads zero.
        Play.Returning(games: 0, gift: true);
        HZIncentivizedAd.Ready = false;
        Play.Lose(1);
        Assert.Equal("00:00:00", Play.Text("lblTimer"));
        int won = Play.ClaimPrize();
        // With no video ready the win has to be one of the first four prize values; RuleTests
        // shows that only video spins reach index 4 and above.
        Assert.Contains(won, Options.PRIZE_COINS_VALUE.Take(4));
        // Returning starts with no coins, so the balance equals the prize.
        Assert.Equal(won, PlayerPrefs.GetInt("coins"));
        // Claiming restarts the countdown at six hours; ClaimPrize then waits five more seconds,
        // so the label has already dropped to 05:59.
        Assert.StartsWith("05:59", Play.Text("lblTimer"));
        Play.Do("tap btnRestart");
        Assert.True(Play.Open("startMenu"));
        // A normal game after the prize flow still works: the first ring passes ring0 and scores
        // 1.
        Play.Wait(3);
        Play.Do("tap btnStart");
        Play.Wait(1);
        Assert.Equal("through ring0", Play.Do("ring"));
        Assert.Equal(1, GameModel.GetInstance().Score);
    }

    [Fact]
    public void NewPrizeForAVideoSpinsAgain()
    {
        // The video stays ready here, so after the first claim the panel offers a new prize for a
        // video.
        Play.Returning(games: 0, gift: true);
        Play.Lose(1);
        int first = Play.ClaimPrize();
        Assert.True(Play.Open("newPrize"));
        // next_gift is read after the first claim so the test can show that the video spin leaves
        // the gift timer as it was.
        string timer = PlayerPrefs.GetString("next_gift");
        int second = Play.ClaimPrize("btnNewPrize");
        Assert.Equal(first + second, PlayerPrefs.GetInt("coins"));
        Assert.Equal(timer, PlayerPrefs.GetString("next_gift"));
        Assert.False(Play.Open("newPrize"));
    }

    [Fact]
    public void NewBallIsBoughtRevealedAndDropped()
    {
        // 95 coins plus the gift prize are expected to cover the ball price, so btnNewBall shows;
        // the coin check below confirms the exact debit.
        Play.Returning(coins: 95, games: 0, gift: true);
        HZIncentivizedAd.Ready = false;
        Play.Lose(1);
        int won = Play.ClaimPrize();
        Assert.True(Play.Open("btnNewBall"));
        Play.Do("tap btnNewBall");
        Assert.Equal(95 + won - Options.BALL_PRICE, PlayerPrefs.GetInt("coins"));
        Play.Wait(3);
        // Returning opens no ball keys, so the one open id in 1 to 29 is the ball just bought;
        // Single fails if none or several are open.
        int id = Enumerable.Range(1, 29).Single(PrefsManager.isCharOpen);
        // Same requires the very material instance of the bought skin on the shown ball, not an
        // equal copy.
        Assert.Same(WorldBehaviour.Instance.getSkin(id).material, Play.Find("ballView").transform.Find("ball").GetComponent<MeshRenderer>().material);
        Play.Do("tap btnNewBallClose");
        Play.Wait(3);
        Assert.False(Play.Open("newBallPopup"));
        // Once the popup closes, the final view has slid back to x 0 and restart is offered again.
        Assert.Equal(0f, Play.Find("final").transform.localPosition.x);
        Assert.True(Play.Open("btnRestart"));
    }

    [Fact]
    public void DailyBonusPaysOnceADay()
    {
        // With nothing saved there is no daily_date, so the daily panel opens on its first day.
        Play.Start();
        Assert.True(Play.Open("daily"));
        Assert.Equal("Day 1", Play.Find("day0").transform.Find("lblDay").GetComponent<TMPro.TextMeshPro>().text);
        Play.Do("tap btnCollect");
        Play.Wait(3);
        // Coins start at zero, so the balance equals the first day's reward.
        Assert.Equal(DailyBonusManager.REWARD[0], PlayerPrefs.GetInt("coins"));
        Assert.Equal(Play.Today, PlayerPrefs.GetString("daily_date"));
        Assert.False(GameModel.GetInstance().dailyBonus.bonusAvailable());
    }

    [Fact]
    public void SixthDayGivesTheDailyBall()
    {
        // A bonus taken yesterday at index 4 makes today index 5, shown as day5, which carries a
        // ball instead of coins; the checks expect index 5 saved and no coins paid.
        Play.Start(("daily_date", System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")), ("daily_index", 4));
        Assert.True(Play.Find("day5").transform.Find("ball").gameObject.activeSelf);
        Play.Do("tap btnCollect");
        Assert.True(Play.Open("newBallPopup"));
        Assert.True(PrefsManager.isCharOpen(WorldBehaviour.Instance.getDailyBall()));
        Play.Wait(3);
        Play.Do("tap btnNewBallClose");
        Assert.False(Play.Open("daily"));
        Assert.Equal(5, PlayerPrefs.GetInt("daily_index"));
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void ContinueForAVideoRollsOnOnce()
    {
        // Unlike the games: 0 tests, Returning's three played games and the ready video make the
        // crash offer a continue.
        Play.Returning();
        Play.Do("tap btnStart");
        Play.Wait(1);
        Play.Do("ring", "crash");
        Assert.True(Play.Open("continue"));
        Play.Do("tap btnContinue");
        Play.Wait(0.2f);
        Assert.True(GameScene.Current.player.enabled);
        // A second crash in the same game gets no offer, so continuing is once per game, and the
        // score carries over: 1 + 1 = 2.
        Play.Do("ring", "crash");
        Assert.False(Play.Open("continue"));
        Assert.True(Play.Open("final"));
        Assert.Equal(2, GameModel.GetInstance().Score);
    }

    [Fact]
    public void CoinsForAVideoOfferTheNewBall()
    {
        // The video reward adds 25: 80 + 25 = 105, a balance at which the new ball is offered.
        Play.Returning(coins: 80, games: 0);
        Play.Lose(1);
        Play.Do("tap btnNextBall");
        Assert.True(Play.Open("videoAd"));
        Play.Do("tap btnYes");
        Play.Wait(3);
        Assert.Equal(105, PlayerPrefs.GetInt("coins"));
        Assert.False(Play.Open("videoAd"));
        Assert.True(Play.Open("btnNewBall"));
    }

    [Fact]
    public void ShopVideosCountDownAndOpenTheSkin()
    {
        Play.Returning();
        // One tap on video5 with a completing video is enough to hide the button and open skin 5.
        Play.Do("tap btnShop", "tap video5");
        Play.Wait(0.5f);
        Assert.False(Play.Open("video5"));
        Assert.True(PrefsManager.isCharOpen(5));
        // The ad none command makes the next video unavailable, so the no-ads message shows and
        // video11 keeps its count of 5.
        Play.Do("ad none", "tap video11");
        Assert.True(Play.Open("noAdsMessage"));
        Assert.Equal("5", Play.Find("video11").transform.Find("count").GetComponent<TMPro.TextMeshPro>().text);
        Play.Wait(3);
        Assert.False(Play.Open("noAdsMessage"));
        // Restarting on saved cardN and charN values shows the shop reads them from prefs: char5
        // keeps video5 hidden, and card11 = 3 shows as 3.
        Play.Start(("card5", 0), ("char5", 1), ("card11", 3));
        Play.Do("tap btnShop");
        Assert.False(Play.Open("video5"));
        Assert.Equal("3", Play.Find("video11").transform.Find("count").GetComponent<TMPro.TextMeshPro>().text);
    }

    [Fact]
    public void StoreRefusesUnpaidAndRestoresPaid()
    {
        Play.Returning();
        // Without SetPaid the store refuses the purchase, which is logged, and no-ads stays off.
        Play.Do("tap btnNoAds");
        Play.Wait(0.1f);
        Assert.True(Play.Logged("[store] buy rotator_noads: not paid"));
        Assert.False(PrefsManager.isNoAds());
        // Play.Start does not touch these paid flags, so finally clears them for the tests that
        // follow.
        try
        {
            Billing.SetPaid(BillingManager.NOADS, true);
            Billing.SetPaid("rotator_character", true);
            GameModel.GetInstance().billingManager.RestoreCompletedTransactions();
            Play.Wait(0.1f);
            Assert.True(PrefsManager.isNoAds());
            // Restoring the paid character opens one ball, and buyCharacter opens a second: 1 + 1
            // = 2.
            Assert.Equal(1, Enumerable.Range(1, 29).Count(PrefsManager.isCharOpen));
            GameModel.GetInstance().billingManager.buyCharacter();
            Play.Wait(0.1f);
            Assert.Equal(2, Enumerable.Range(1, 29).Count(PrefsManager.isCharOpen));
        }
        finally
        {
            Billing.SetPaid(BillingManager.NOADS, false);
            Billing.SetPaid("rotator_character", false);
        }
        // Reloading shows the scene reads the saved no-ads state and hides the button.
        UnityEngine.SceneManagement.SceneManager.LoadScene(GameScene.NAME);
        Play.Wait(0.1f);
        Assert.False(Play.Open("btnNoAds"));
    }

    [Fact]
    public void SettingsSwitchSoundVibrationAndOpenLinks()
    {
        Play.Returning();
        // On a fresh save btnVibro turns vibration off, so the crash below logs no vibration,
        // while the start tap still clicks.
        Play.Do("tap btnVibro", "tap btnStart");
        Assert.True(Play.Logged("[sound] click"));
        Play.Wait(1);
        Play.Do("crash");
        Assert.False(Play.Logged("[vibrate]"));
        // Returning resets the log and the prefs, so the checks that follow see only this second
        // run.
        Play.Returning();
        Play.Do("tap btnSound", "tap btnVibro", "tap btnStore", "tap btnTwitter");
        Assert.Equal(0, PrefsManager.getSound());
        // The sound button shows its off sprite once sound is switched off.
        Assert.Equal("sounds0002", Play.Find("btnSound").GetComponent<tk2dSprite>().spriteName);
        Assert.Equal(0, PrefsManager.getVibro());
        Assert.False(Play.Logged("[vibrate]"));
        Assert.True(Play.Logged("[url] market://details?id=com.example.trio"));
        Assert.True(Play.Logged("[url] http://twitter.com/examplestudio"));
        // Turning vibration back on vibrates once right away, and the muted sound keeps the click
        // out of the log; the crash adds the second vibration, making 2.
        Play.Do("tap btnVibro", "tap btnStart");
        Assert.True(Play.Logged("[vibrate]"));
        Assert.False(Play.Logged("[sound] click"));
        Play.Wait(1);
        Play.Do("crash");
        Assert.Equal(2, Host.Log.Count(l => l == "[vibrate]"));
    }

    [Fact]
    public void ShareShowsPreviewSharesAndUnlocks()
    {
        Play.Returning(games: 0);
        Play.Lose(1);
        Assert.True(Play.Logged("[sound] share_priletaet"));
        Play.Do("tap btnShare");
        Assert.True(Play.Open("sharePreview"));
        Assert.True(Play.Open("shareLocker"));
        // While the locker is up, taps on the final view are refused, and Do returns the refusal
        // text.
        Assert.Equal("btnRestart does not answer now", Play.Do("tap btnRestart"));
        Play.Wait(1);
        // The shared screenshot has the test screen's size, 1080 by 1920.
        Assert.True(Play.Logged("[share] screen 1080x1920"));
        Assert.False(Play.Open("shareLocker"));
        Assert.True(Play.Find("btnFinalShop").GetComponent<tk2dButton>().enabled);
        Play.Do("tap btnClosePreview");
        Assert.False(Play.Open("sharePreview"));
    }

    [Fact]
    public void TutorialHelpsThenFinishes()
    {
        // Only daily_date is saved, so the daily panel stays shut but the tutorial key is missing
        // and the tutorial runs.
        Play.Start(("daily_date", Play.Today));
        Play.Do("tap btnStart");
        Play.Wait(3);
        Assert.True(Play.Open("message"));
        // The ball stands still while the tutorial message shows: its distance does not change
        // over a second.
        float standing = GameScene.Current.player.distance;
        Play.Wait(1);
        Assert.Equal(standing, GameScene.Current.player.distance);
        // The ring passed during the tutorial does not score, so the score is still 0 once it
        // finishes.
        Play.Do("tap btnGo", "ring", "tap btnFinish");
        Assert.True(PrefsManager.tutorialShowed());
        Assert.True(Play.Open("lblScore"));
        Assert.Equal(0, GameModel.GetInstance().Score);
        Assert.True(Play.Logged("[sound] roll (loop)"));
    }

    [Fact]
    public void TitleFadesInAndStartMenuSlidesBack()
    {
        Play.Returning();
        tk2dSprite letter = Play.Find("letter0").GetComponent<tk2dSprite>();
        Assert.Equal(1f, letter.color.a);
        Assert.True(letter.GetComponent<tk2dUISpriteAnimator>().Playing);
        Play.Wait(1.5f);
        // After 1.5 seconds the start menu has slid in to x 0.
        Assert.Equal(0f, Play.Find("btnStart").transform.localPosition.x, 3);
        Play.Do("tap btnStart");
        Play.Wait(0.6f);
        // The start tap fades the title letters out fully within 0.6 seconds and closes the start
        // menu.
        Assert.Equal(0f, letter.color.a);
        Assert.False(Play.Open("startMenu"));
    }

    [Fact]
    public void LabelsFollowTheLocale()
    {
        // The locale is set on the model before Play.Start, and finally puts english back because
        // later tests expect english text.
        Locale locale = GameModel.GetInstance().locale;
        try
        {
            locale.CurrentLocale = "japanese";
            Play.Start();
            TMPro.TextMeshPro collect = Play.Find("lblCollect").GetComponent<TMPro.TextMeshPro>();
            Assert.Equal("受け取る", collect.text);
            // Japanese text switches both the label and the day labels to the ideogram font.
            Assert.Same(GUIManager.Instance.font_ierogliph, collect.font);
            Assert.Same(GUIManager.Instance.font_ierogliph, Play.Find("day0").transform.Find("lblDay").GetComponent<TMPro.TextMeshPro>().font);
            // replace swaps part of the localized title for other text, and the shown title takes
            // the change.
            Play.Find("lblDailyTitle").GetComponent<LocalizedReplacedLabel>().replace("ボーナス", "!");
            Assert.Equal("デイリー!", Play.Text("lblDailyTitle"));
        }
        finally { locale.CurrentLocale = "english"; }
    }
}
