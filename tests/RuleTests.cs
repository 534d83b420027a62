/*
 * Pins down the rules under the flows: when a continue is offered, how each video flow ends
 * without a completed video, prize cell motion and payout, star meter steps, the model's coin and
 * best score keeping, the new-ball card, daily bonus indexing, restart timing and localized keys.
 * Crash ends a game after a set number of rings but, unlike Play.Lose, does not wait afterwards,
 * so tests can check what comes straight after the crash. Many tests start the game several times,
 * each on a fresh save and scene.
 */
using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the game's flows rest on.
public class RuleTests
{
    /// <summary>
    /// Same start as Play.Lose without its closing four-second wait.
    /// </summary>
    private static void Crash(int rings = 1)
    {
        Play.Do("tap btnStart");
        Play.Wait(1);
        for (int i = 0; i < rings; i++) { Play.Do("ring"); }
        Play.Do("crash");
    }

    [Fact]
    public void ContinueIsOfferedOnlyFromTheSecondGameWithAVideoAndEndsOnSkipOrTimeout()
    {
        // Four cases: no game played, no video, a skip tap, and a timeout; only the timeout waits
        // for the offer to close by itself.
        Play.Returning(games: 0);
        Crash();
        Assert.True(Play.Open("final"));
        Play.Returning();
        HZIncentivizedAd.Ready = false;
        Crash();
        Assert.True(Play.Open("final"));
        Play.Returning();
        Crash();
        Play.Do("tap btnSkip");
        Assert.True(Play.Open("final"));
        Play.Returning();
        Crash();
        // The offer is still open 2.8 seconds after the crash and gone by 3.1 seconds.
        Play.Wait(2.8f);
        Assert.True(Play.Open("continue"));
        Play.Wait(0.3f);
        Assert.True(Play.Open("final"));
    }

    [Fact]
    public void UnwatchedVideoEndsEachFlowItsOwnWay()
    {
        Play.Returning();
        Crash();
        // ad skip ends the next video unwatched, so the continue tap falls through to the final
        // view.
        Play.Do("ad skip", "tap btnContinue");
        Play.Wait(0.1f);
        Assert.True(Play.Open("final"));
        Play.Returning(coins: 10, games: 0);
        Play.Do("tap btnShop", "ad skip", "tap video5");
        Play.Wait(0.2f);
        // A reward event sent by hand after the skipped video does not count: video5 still shows 1
        // and the shop can still be closed.
        LeanTween.dispatchEvent(GameEvents.VIDEO_REWARD_SHOP);
        Assert.Equal("1", Play.Find("video5").transform.Find("count").GetComponent<TMPro.TextMeshPro>().text);
        Assert.True(Play.Find("btnShopClose").GetComponent<tk2dButton>().enabled);
        Play.Do("tap btnShopClose");
        Play.Lose(1);
        Play.Do("tap btnNextBall", "tap btnYes");
        Play.Wait(3);
        LeanTween.dispatchEvent(GameEvents.VIDEO_REWARD);
        Play.Wait(3);
        // The coins stay at 10, so the skipped video paid nothing even when the reward event
        // arrives later.
        Assert.Equal(10, PlayerPrefs.GetInt("coins"));
        Play.Returning(games: 0, gift: true);
        Play.Lose(1);
        Play.ClaimPrize();
        Play.Do("ad skip", "tap btnNewPrize");
        Play.Wait(3);
        // A skipped new-prize video closes the prize popup and returns to the final view's
        // buttons.
        Assert.False(Play.Open("prizePopup"));
        Assert.True(Play.Open("btnRestart"));
    }

    [Fact]
    public void PrizeCellsWrapAndWinOnlyAtTheCentre()
    {
        Play.Returning(gift: true);
        PrizeCell cell = Play.Find("cell0").GetComponent<PrizeCell>();
        // init sets the label to 5 and the cell at x 4.
        cell.init(5, 4, 0);
        Assert.Equal("5", cell.label.text);
        Assert.Equal(4f, cell.transform.localPosition.x);
        cell.move(9.5f);
        // Moving 9.5 from x 4 lands at 8.5 rather than 13.5, so positions wrap, and the cell at
        // that edge has zero width.
        Assert.Equal(8.5f, cell.transform.localPosition.x, 3);
        Assert.Equal(0f, cell.transform.localScale.x);
        cell.isPrize = true;
        cell.move(8.46f);
        // Only a cell marked as the prize and near the centre wins: after 8.46 it wins, 0.1
        // further it does not, and an unmarked cell never does.
        Assert.True(cell.checkPrize());
        cell.move(0.1f);
        Assert.False(cell.checkPrize());
        cell.isPrize = false;
        cell.move(-0.06f);
        Assert.False(cell.checkPrize());
    }

    [Fact]
    public void StarMeterStepsToItsShareAndShowsTheButtonsWhenShort()
    {
        Play.Returning(games: 0);
        PlayerPrefs.SetInt("minigame_score", 140);
        // 140 + 10 = 150 stops the star at frame 75, half the score, with the meter short of full,
        // so restart shows and btnStar does not.
        Play.Lose(10);
        Assert.Equal(75, Play.Find("starAnim").GetComponent<FTRuntime.SwfClip>().currentFrame);
        Assert.False(Play.Open("btnStar"));
        Assert.Equal(150, PlayerPrefs.GetInt("minigame_score"));
        Assert.True(Play.Open("btnRestart"));
        Play.Returning(games: 0);
        PlayerPrefs.SetInt("minigame_score", 250);
        // From 250 a one-ring game leaves the saved value at 250 and shows btnStar, so a full
        // meter is not added to.
        Play.Lose(1);
        Assert.Equal(250, PlayerPrefs.GetInt("minigame_score"));
        Assert.True(Play.Open("btnStar"));
    }

    [Fact]
    public void ModelKeepsBestCoinsAndBallPrice()
    {
        Play.Returning(coins: Options.BALL_PRICE - 1);
        GameModel game = GameModel.GetInstance();
        int told = -1;
        System.Action<int> listen = v => told = v;
        game.CrystalBinding += listen;
        Assert.False(game.newCharAvailable());
        // debitCrystals(1) raises the balance one step to the price and reports it through
        // CrystalBinding, after which a new ball is affordable.
        game.debitCrystals(1);
        game.CrystalBinding -= listen;
        Assert.Equal(Options.BALL_PRICE, told);
        Assert.True(game.newCharAvailable());
        PlayerPrefs.SetInt("best_score", 2);
        game.Score = 2;
        // A score equal to the saved best is not a new best; only 3 passes 2 and is saved.
        Assert.False(game.newBest);
        game.Score = 3;
        Assert.True(game.newBest);
        Assert.Equal(3, PlayerPrefs.GetInt("best_score"));
        for (int i = 1; i < 30; i++) { game.openCharByID(i); }
        Assert.False(game.newCharAvailable());
        // With balls 1 to 29 all open nothing is left to buy, and the random id falls back to 0.
        Assert.Equal(0, game.getRandomCharID());
    }

    [Fact]
    public void NewBallPopupShownAgainShowsEachBallsOwnCardInPlace()
    {
        // Ball 7, the daily ball, is animated; of the balls left to buy, 9 is static and 10 animated.
        Play.Start(new (string, object)[] { ("tutorial", 1), ("coins", 200), ("daily_date", System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")), ("daily_index", 4) }
            .Concat(Enumerable.Range(1, 29).Where(i => i != 7 && i != 9 && i != 10).Select(i => ("char" + i, (object)1))).ToArray());
        // Collecting the daily ball opens the popup card before any purchase, so the card is
        // checked straight after the tap.
        Transform card = Play.Find("newBallPopup").transform.Find("card");
        void Shows(int id)
        {
            WorldBehaviour.BallStruct ball = WorldBehaviour.Instance.getSkin(id);
            Assert.Equal(!ball.isStatic, card.Find("card").gameObject.activeSelf);
            Assert.Equal(ball.isStatic, card.Find("staticcard").gameObject.activeSelf);
            // A static ball shows only the static card; an animated one shows the animated card at
            // that ball's own x offset.
            Assert.True(ball.isStatic || Mathf.Abs(card.Find("card").localPosition.x - ball.offset.x) < 0.001f);
        }
        Play.Do("tap btnCollect");
        Shows(7);
        Play.Wait(3);
        Play.Do("tap btnNewBallClose");
        Play.Lose(1);
        Play.ClaimPrize();
        Play.Do("tap btnNewBall");
        // The first purchase opens either 9 or 10, so the second must open the other: 9 + 10 = 19,
        // which gives 19 - first.
        int first = PrefsManager.isCharOpen(9) ? 9 : 10;
        Shows(first);
        Play.Wait(3);
        Play.Do("tap btnNewBallClose");
        Play.Wait(3);
        Play.Do("tap btnNextBall", "tap btnYes");
        Play.Wait(3);
        Play.Do("tap btnNewBall");
        Shows(19 - first);
    }

    [Fact]
    public void DailyIndexStepsAfterYesterdayUpToTheLastAndElseStartsOver()
    {
        string Day(int offset) => System.DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd");
        Play.Start(("daily_date", Day(-1)), ("daily_index", 6));
        // Yesterday at the last index, 6, keeps index 6 with day5 checked, instead of stepping
        // past the end.
        Assert.Equal(6, GameModel.GetInstance().dailyBonus.getBonusIndex());
        Assert.True(Play.Find("day6").transform.Find("on").gameObject.activeSelf);
        Assert.True(Play.Find("day5").transform.Find("check").gameObject.activeSelf);
        Play.Start(("daily_date", Day(-2)), ("daily_index", 3));
        // A gap of two days starts the series over at 0.
        Assert.Equal(0, GameModel.GetInstance().dailyBonus.getBonusIndex());
        Play.Start(("daily_date", Day(0)));
        Assert.False(Play.Open("daily"));
    }

    [Fact]
    public void VideoSpinsReachBigCellsAPrizeIsPaidOnceAndAGiftSpinRestartsTheTimer()
    {
        Play.Returning(gift: true);
        PrizeManager.Prize prize = PrizeManager.Instance.prize;
        // Fifty video draws include at least one index of 4 or more, cells the gift draws in
        // FlowTests do not reach.
        Assert.Contains(Enumerable.Range(0, 50).Select(i => prize.getPrizeNumber(false)), n => n >= 4);
        prize.setReward(6);
        PrizeManager.Instance.collectReward();
        // A second collect pays nothing, so the balance holds a single PRIZE_COINS_VALUE[6].
        PrizeManager.Instance.collectReward();
        Assert.Equal(Options.PRIZE_COINS_VALUE[6], PlayerPrefs.GetInt("coins"));
        Assert.True(prize.giftEnable);
        prize.getPrizeNumber(true);
        prize.addReward();
        // A gift draw followed by addReward restarts the timer at almost six hours.
        Assert.InRange(prize.timeLeft().TotalHours, 5.99, 6);
    }

    [Fact]
    public void RestartButtonAnswersOnlyOnceItHasSpunIn()
    {
        GameScene first = Play.Returning(games: 0);
        HZIncentivizedAd.Ready = false;
        Play.Do("tap btnStart");
        Play.Wait(1);
        Play.Do("crash");
        // 2.3 seconds after the crash the restart button is visible but still refuses taps.
        Play.Wait(2.3f);
        Assert.True(Play.Open("btnRestart"));
        Assert.Equal("btnRestart does not answer now", Play.Do("tap btnRestart"));
        // Escape before the button has spun in does not restart; a second later the same key loads
        // a new scene.
        Input.keyDown = KeyCode.Escape;
        Play.Wait(0.1f);
        Assert.Same(first, GameScene.Current);
        Play.Wait(1);
        Input.keyDown = KeyCode.Escape;
        Play.Wait(0.1f);
        Assert.NotSame(first, GameScene.Current);
    }

    [Fact]
    public void EmptyKeyClearsALabelAndUnknownKeysShowThemselves()
    {
        Play.Start();
        LocalizedLabel label = Play.Find("lblCollect").GetComponent<LocalizedLabel>();
        label.setKey("no_video");
        // A known key shows its text, an unknown key shows the key itself, and an empty key clears
        // the label.
        Assert.Equal("No video now,\ntry later", Play.Text("lblCollect"));
        label.setKey("missing");
        Assert.Equal("missing", Play.Text("lblCollect"));
        label.setKey(string.Empty);
        Assert.Equal(string.Empty, Play.Text("lblCollect"));
    }
}
