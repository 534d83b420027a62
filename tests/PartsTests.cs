/*
 * Checks the game's smaller parts one at a time: aligners and camera size, animation components,
 * sprite tweens, frame-rate labels, ring triggers, the shop's swipe list, the ball roulette,
 * platform helpers and utility classes. Each test loads the scene with Play and then works on
 * objects directly, by sending Unity messages, by setting Input, Screen and Time fields, or by
 * building throwaway GameObjects. Tests that change the screen size or Time.timeScale set them
 * back before they end, so later tests see a 1080 by 1920 screen and normal time.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's smaller parts, each through the scene that holds it.
public class PartsTests
{
    [Fact]
    public void AlignersPlaceByTheScreenAndIphoneXLayerSwitchesOn()
    {
        Play.Returning();
        Vector3 coins = Play.Find("lblCoins").transform.localPosition;
        // With orthographic size 5 on 1080 by 1920 the camera's half width is 5 × 1080 / 1920 =
        // 2.8125, and the label sits two offsets in from that edge; y comes in the same way from
        // the half height of 5.
        Assert.Equal(2.8125f - 0.6f - 0.2f, coins.x, 3);
        Assert.Equal(5f - 0.25f - 0.2f, coins.y, 3);
        Assert.False(Play.Find("iphoneX").GetComponent<Aligner>().enabled);
        try
        {
            // A 1125 by 2436 screen is taken as an iPhone X: the camera shrinks to size 4 and the
            // iphoneX aligner places its layer.
            Screen.width = 1125;
            Screen.height = 2436;
            Play.Returning();
            Assert.Equal(4f, Play.Find("Main Camera").GetComponent<Camera>().orthographicSize);
            Assert.Equal(new Vector3(0, 3.8f, 0).ToString(), Play.Find("iphoneX").transform.localPosition.ToString());
        }
        finally
        {
            Screen.width = 1080;
            Screen.height = 1920;
            // Besides the screen size, finally clears the static iPhone X flag so the reload below
            // runs as a normal screen again.
            ScreenManager.IsIphoneX = false;
        }
        // Loading through ScreenManager records the scene being left as the previous one, here the
        // same scene, and the camera is back at size 5.
        ScreenManager.loadScene(GameScene.NAME);
        Play.Wait(0.1f);
        Assert.Equal(GameScene.NAME, ScreenManager.getPrevScene());
        Assert.Equal(5f, Play.Find("Main Camera").GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void AnimationComponentsMoveTheirObjects()
    {
        Play.Start();
        GUIManager.Instance.showBG(null);
        Play.Wait(0.5f);
        Assert.Equal(0.25f, Play.Find("bgColor").GetComponent<tk2dSprite>().color.r, 1);
        Assert.True(Play.Find("logoBall").GetComponent<tk2dUISpriteAnimator>().Playing);
        float z = Play.Find("rays").transform.localEulerAngles.z;
        // After half a second the rays have turned by 20 to 30 degrees either way.
        Assert.InRange(Mathf.Abs(z), 20f, 30f);
        GameObject jump = new GameObject("jump");
        // A bare object with JumpAnimation rises above 0.1 within 1.1 seconds and lands back at 0
        // by 1.6 seconds.
        jump.AddComponent<JumpAnimation>().deltaX = 0.5f;
        Play.Wait(1.1f);
        Assert.True(jump.transform.localPosition.y > 0.1f);
        Play.Wait(0.5f);
        Assert.Equal(0f, jump.transform.localPosition.y, 2);
        Transform coins = Play.Find("lblCoins").transform;
        float x = coins.localPosition.x;
        coins.GetComponent<ShakeAnimation>().play();
        Play.Wait(0.1f);
        // The shake moves the label more than 0.05 within 0.1 seconds and puts it back exactly at
        // its start 0.2 seconds later.
        Assert.True(Mathf.Abs(coins.localPosition.x - x) > 0.05f);
        Play.Wait(0.2f);
        Assert.Equal(x, coins.localPosition.x);
        // By now the background colour has moved from 0.25 to 0.2 in red.
        Assert.Equal(0.2f, Play.Find("bgColor").GetComponent<tk2dSprite>().color.r, 1);
        Play.Wait(7);
        FTRuntime.SwfClipController sun = Play.Find("sun").GetComponent<FTRuntime.SwfClipController>();
        Assert.True(sun.isPlaying);
        Assert.InRange(sun.clip.currentFrame, 160, 199);
        ParticleSystem particles = Play.Find("daily").transform.Find("particles").GetComponent<ParticleSystem>();
        // With time stopped, the daily particles still advance 0.5 seconds, so they run on
        // unscaled time, while the jump object stays put.
        Time.timeScale = 0;
        Play.Wait(0.5f);
        Time.timeScale = 1;
        Assert.Equal(0.5f, particles.time, 2);
        Assert.Equal(0f, jump.transform.localPosition.y);
    }

    [Fact]
    public void SpriteTweensWriteTheSpriteAndRefuseTheRest()
    {
        Play.Returning();
        GameObject go = new GameObject("sprite");
        tk2dSprite sprite = go.AddComponent<tk2dSprite>();
        // setSprite makes the scale tween write tk2dSprite.scale, so the transform's own scale
        // stays at one.
        LeanTween.scale(go, new Vector3(2, 2, 1), 0.5f).setSprite(sprite);
        tk2dTextMesh text = go.AddComponent<tk2dTextMesh>();
        // setText lets the alpha tween fade the text mesh colour.
        LeanTween.alpha(go, 0f, 0.5f).setText(text);
        Play.Wait(0.6f);
        Assert.Equal(new Vector3(2, 2, 1).ToString(), sprite.scale.ToString());
        Assert.Equal(Vector3.one.ToString(), go.transform.localScale.ToString());
        Assert.Equal(0f, text.color.a);
        // Each of these must throw UnityException: a move tween, a second setSprite, a delayed
        // call with no object, and a null sprite.
        Assert.Throws<UnityException>(() => LeanTween.moveLocalX(go, 1, 1).setSprite());
        Assert.Throws<UnityException>(() => LeanTween.alpha(go, 1, 1).setSprite().setSprite());
        Assert.Throws<UnityException>(() => LeanTween.delayedCall(1, () => { }).setSprite());
        Assert.Throws<UnityException>(() => LeanTween.alpha(go, 1, 1).setSprite(null));
    }

    [Fact]
    public void FpsLabelsReadTheFrameRateAtAnyTimeScale()
    {
        Play.Returning();
        // Both labels still read 30.00 at half time scale, so neither reading scales with
        // Time.timeScale.
        Assert.Equal("30.00 FPS", Play.Find("fps").GetComponent<tk2dTextMesh>().text);
        Time.timeScale = 0.5f;
        Play.Wait(0.6f);
        Time.timeScale = 1;
        Assert.Equal("30.00 FPS", Play.Find("fps").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("30.00 FPS", Play.Find("fpsUnscaled").GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void RingScoresOnlyWhenCurrentAndLeftByEverything()
    {
        GameScene scene = Play.Returning();
        Play.Do("tap btnStart");
        Play.Wait(1);
        GameObject ring0 = scene.rings[0].gameObject, ring1 = scene.rings[1].gameObject;
        Collider ball = scene.player.GetComponent<Collider>(), coin = scene.coins[0].GetComponent<Collider>();
        // A ball passing ring1 scores nothing, because only the current ring, ring0, counts.
        ring1.SendMessage("OnTriggerEnter", ball);
        ring1.SendMessage("OnTriggerExit", ball);
        Assert.Equal(0, GameModel.GetInstance().Score);
        ring0.SendMessage("OnTriggerEnter", ball);
        ring0.SendMessage("OnTriggerEnter", coin);
        // With the coin still inside ring0 the ball's exit does not score; only when the last
        // collider leaves does the score reach 1.
        ring0.SendMessage("OnTriggerExit", ball);
        Assert.Equal(0, GameModel.GetInstance().Score);
        ring0.SendMessage("OnTriggerExit", coin);
        Assert.Equal(1, GameModel.GetInstance().Score);
        Play.Do("coin");
        Play.Wait(0.6f);
        Assert.False(scene.coins[0].coin.gameObject.activeSelf);
        // The coin hides within 0.6 seconds and adds one coin to the save.
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void SwipeListFollowsTheDragAndStaysInBounds()
    {
        Play.Returning();
        Play.Do("tap btnShop");
        Transform content = Play.Find("list").transform.Find("content");
        Input.mousePosition = new Vector3(540, 960, 0);
        Input.mouseDown = true;
        Play.Wait(Program.FRAME);
        // A 192 pixel drag on a 1920 pixel screen with half height 5 is 192 × 10 / 1920 = 1 unit,
        // so the content follows to y 1.
        Input.mousePosition = new Vector3(540, 1152, 0);
        Play.Wait(Program.FRAME);
        Assert.Equal(1f, content.localPosition.y, 2);
        Input.mouseUp = true;
        Play.Wait(1);
        // After release the list keeps a position inside its bounds, here between 1 and 10.
        Assert.InRange(content.localPosition.y, 1f, 10f);
        Input.mousePosition = new Vector3(540, 960, 0);
        Input.mouseDown = true;
        Play.Wait(Program.FRAME);
        // Dragging 960 pixels down would push the content 5 units below its start, so after
        // release it settles back at the lower bound 0.
        Input.mousePosition = new Vector3(540, 0, 0);
        Play.Wait(Program.FRAME);
        Input.mouseUp = true;
        Play.Wait(3);
        Assert.Equal(0f, content.localPosition.y, 2);
    }

    [Fact]
    public void RouletteStopsOnTheChosenBallAndShowsIt()
    {
        // The balance is exactly the ball price, so starting the roulette by hand spends it all,
        // down to 0.
        GameScene scene = Play.Returning(coins: Options.BALL_PRICE);
        scene.newBallPopup.SetActive(true);
        Play.Find("ballView").SetActive(true);
        scene.roulette.SetActive(true);
        Play.Wait(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        int id = Enumerable.Range(1, 29).Single(PrefsManager.isCharOpen);
        // After a 12 second spin the chosen ball's slot on the roulette hides its ball, and
        // ballView shows that ball's skin.
        Play.Wait(12);
        Assert.False(scene.roulette.transform.Find("ball" + id).GetComponent<CharacterView>().ball.activeSelf);
        Assert.Same(WorldBehaviour.Instance.getSkin(id).material, Play.Find("ballView").transform.Find("ball").GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void AppStorePageOpensTheMarket()
    {
        Play.Returning();
        // The page's button click with ViewApp opens the store page through the logged URL.
        Play.Find("appstore").SendMessage("OnButtonClick", "ViewApp");
        Assert.True(Play.Logged("[url] market://details?id=com.example.app"));
    }

    [Fact]
    public void PromoCallsTheAndroidHelperOnce()
    {
        Play.Returning();
        // showCount is static and private, so reflection sets it to 0 to make the test independent
        // of earlier requests; two requests then make one call.
        typeof(TelbetorPromo).GetField("showCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
        TelbetorPromo.RequestTelbetorPromo();
        TelbetorPromo.RequestTelbetorPromo();
        Assert.Single(Host.Log, l => l == "[android] com.telbetor.promotion.Unity3d.Unity3dHelper.showPromotion()");
    }

    [Fact]
    public void UtilitiesShuffleJoinConvertWaitAndOverlap()
    {
        Play.Returning();
        // The seed fixes the shuffle, so both shuffles change the order while keeping the same 20
        // numbers.
        UnityEngine.Random.InitState(1);
        int[] numbers = Enumerable.Range(0, 20).ToArray();
        ArrayUtil.ShuffleArray(numbers);
        Assert.NotEqual(Enumerable.Range(0, 20), numbers);
        Assert.Equal(Enumerable.Range(0, 20), numbers.OrderBy(n => n));
        var list = Enumerable.Range(0, 20).ToList();
        ArrayUtil.shuffleList(list);
        Assert.NotEqual(Enumerable.Range(0, 20), list);
        Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(n => n));
        Assert.Equal("1,2,3", ArrayUtil.IntToString(new[] { 1, 2, 3 }));
        Assert.Equal(string.Empty, ArrayUtil.IntToString(new int[0]));
        // Hex 80 is 128, so #FF800080 gives (255, 128, 0, 128); a 0x form with six digits gets
        // alpha 255, and colorToHex drops alpha.
        Color32 c = ColorUtil.hexToColor("#FF800080");
        Assert.Equal((255, 128, 0, 128), (c.r, c.g, c.b, c.a));
        Assert.Equal(255, ((Color32)ColorUtil.hexToColor("0xFF8000")).a);
        Assert.Equal("FF8000", ColorUtil.colorToHex(new Color32(255, 128, 0, 10)));
        Assert.ThrowsAny<System.Exception>(() => ColorUtil.hexToColor("FFF"));
        // With time stopped, 0.5 seconds of real time at 0.1 second steps yields 5 or 6 times
        // before the wait ends.
        IEnumerator wait = CoroutineUtil.WaitForRealSeconds(0.5f);
        Time.timeScale = 0;
        int frames = 0;
        while (wait.MoveNext()) { frames++; Play.Wait(0.1f); }
        Time.timeScale = 1;
        Assert.InRange(frames, 5, 6);
        BoxCollider2D area = new GameObject("area").AddComponent<BoxCollider2D>();
        area.size = new Vector2(4, 4);
        BoxCollider2D inside = new GameObject("inside").AddComponent<BoxCollider2D>();
        // The 4 by 4 area spans -2 to 2, and default 1 by 1 boxes at (2, -2) and (3, 0) span 1.5
        // to 2.5 and 2.5 to 3.5, so only the first overlaps.
        inside.transform.position = new Vector3(2, -2, 0);
        BoxCollider2D outside = new GameObject("outside").AddComponent<BoxCollider2D>();
        outside.transform.position = new Vector3(3, 0, 0);
        Collider2D[] found = PhysicUtil.OverlapAreaAll(area);
        Assert.Contains(inside, found);
        Assert.DoesNotContain(outside, found);
    }
}
