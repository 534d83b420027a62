/*
 * Builds the whole game scene in code: a camera, a GUI root carrying the screen manager, audio and
 * every popup, and a World root with the ball, its rings and coins. The constructor makes the
 * camera and GUI root, then calls the Build steps in an order the data needs: BuildTutorial reads
 * player from BuildWorld, BuildFinal and BuildDaily read newBallPopup from BuildNewBallPopup, and
 * BuildShop reads camera. Each step wires component references into GUIManager and into this
 * object's fields, which Program reaches through Current. Small static helpers create named,
 * parented, positioned objects and attach labels, buttons, clips, sprites and box colliders.
 */
using System;
using System.Linq;
using FTRuntime;
using TMPro;
using UnityEngine;

/// <summary>
/// The game's one scene, built as the editor saved it: objects, components, the children the scripts look up by
/// name and the inspector references. Art and sound are blank placeholders.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Key under which Start stores the scene's loader in Host.Loaders.
    /// </summary>
    public const string NAME = "gamescene";
    /// <summary>
    /// Assigned by the registered loader, so it points at the most recently built scene; Program
    /// reads the roots, player, rings and coins from it.
    /// </summary>
    public static GameScene Current;

    /// <summary>
    /// camera, gui and world are the only roots Program searches to find what is on screen, so an
    /// object built without a parent is never found there.
    /// </summary>
    public GameObject camera, gui, world, startMenu, tutorial, continuePopup, final, prizePopup, newBallPopup, daily, videoAd, shop, roulette;
    public Player player;
    /// <summary>
    /// Ring i sits at y = 3 * (i + 1) and is the one Program sends the ball through when the score
    /// equals i.
    /// </summary>
    public BallCollider[] rings;
    /// <summary>
    /// Each entry is the trigger child of a coin, not the coin itself; its coin field leads back to
    /// the Coin.
    /// </summary>
    public CoinCollider[] coins;

    public static void Start()
    {
        // The loader both builds a scene and stores it in Current, so every later call through it
        // replaces Current with a new scene.
        Host.Loaders[NAME] = () => Current = new GameScene();
        Host.Load(NAME, Host.Loaders[NAME]);
    }

    /// <summary>
    /// Parents first, then sets the local position, so x and y are relative to the parent and z is
    /// always 0. An object made inactive stays hidden until a script activates it, and an active
    /// object under an inactive parent is not active in the hierarchy either.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent, bool active = true, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) { go.transform.parent = parent.transform; }
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// With the default empty text the label is left out of Program's show listing, which skips
    /// empty TextMeshPro text.
    /// </summary>
    private static TextMeshPro Label(string name, GameObject parent, string text = "", bool active = true)
    {
        TextMeshPro label = Obj(name, parent, active).AddComponent<TextMeshPro>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Stores the target object and message name that a press delivers; AndroidBackButton sends
    /// messageName to targetObject the same way.
    /// </summary>
    private static tk2dButton Button(GameObject go, GameObject target, string message)
    {
        tk2dButton button = go.AddComponent<tk2dButton>();
        button.targetObject = target;
        button.messageName = message;
        return button;
    }

    /// <summary>
    /// Same, on a new child object; passing active as false builds a button that stays hidden until
    /// a script activates it.
    /// </summary>
    private static tk2dButton Button(string name, GameObject parent, GameObject target, string message, bool active = true)
    {
        return Button(Obj(name, parent, active), target, message);
    }

    /// <summary>
    /// The clip asset is blank except for its name, taken from the object, and its frame count; the
    /// SwfClipController is added beside it so callers can take either component from the returned
    /// clip.
    /// </summary>
    private static SwfClip Clip(GameObject go, int frames)
    {
        go.AddComponent<SwfClip>().clip = new SwfClipAsset { name = go.name, frameCount = frames };
        go.AddComponent<SwfClipController>();
        return go.GetComponent<SwfClip>();
    }

    /// <summary>
    /// Every sprite object gets a tk2dSprite. When T is tk2dSprite that same component is returned
    /// instead of adding a second one; any other T is added next to it, so
    /// Sprite&lt;ColorAnimation&gt; leaves both a tk2dSprite and a ColorAnimation on the object.
    /// </summary>
    private static T Sprite<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<tk2dSprite>();
        return typeof(T) == typeof(tk2dSprite) ? go.GetComponent<T>() : go.AddComponent<T>();
    }

    private static tk2dSpriteAnimationClip AnimClip(string name, int frames) { return new tk2dSpriteAnimationClip { name = name, frames = frames }; }

    /// <summary>
    /// The box is w by h and one unit deep.
    /// </summary>
    private static void Box(GameObject go, float w, float h) { go.AddComponent<BoxCollider>().size = new Vector3(w, h, 1); }

    private GameScene()
    {
        // Placed 10 units back on z, facing the z = 0 plane where Obj puts every object.
        camera = Obj("Main Camera", null, true);
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraControl>();

        gui = Obj("GUI", null);
        GUIManager manager = gui.AddComponent<GUIManager>();
        gui.AddComponent<ScreenCapture>();
        gui.AddComponent<PrizeManager>();
        GameAudio audio = gui.AddComponent<GameAudio>();
        // The first AudioSource added becomes the sound channel and the second the music channel;
        // both sit on the GUI object.
        audio.sound = gui.AddComponent<AudioSource>();
        audio.music = gui.AddComponent<AudioSource>();
        // Reflection gives every public AudioClip field of GameAudio a blank clip named after the
        // field, so a new clip field is filled without touching this code; the prizes array is not
        // an AudioClip and is filled on the next line.
        foreach (var f in typeof(GameAudio).GetFields().Where(f => f.FieldType == typeof(AudioClip))) { f.SetValue(audio, new AudioClip { name = f.Name }); }
        // Seven prize clips, prize1 to prize7, one for each of the seven prize cells built in
        // BuildFinal.
        audio.prizes = Enumerable.Range(1, 7).Select(i => new AudioClip { name = "prize" + i }).ToArray();
        // One click clip, handed to BuildStartMenu for the start button.
        AudioClip click = new AudioClip { name = "click" };
        manager.font_abc = new TMP_FontAsset { name = "abc" };
        manager.font_ierogliph = new TMP_FontAsset { name = "ierogliph" };

        // The backdrop starts hidden; GUIManager.showBG switches it on and
        // finishStartMenuAnimation switches it off again.
        manager.bg = Obj("bg", gui, false);
        ColorAnimation colors = Sprite<ColorAnimation>("bgColor", manager.bg);
        colors.color = new[] { Color.black, Color.gray };
        // Each FPS readout gets a tk2dTextMesh, which Program's show prints even when its text is
        // empty.
        Obj("fps", gui).AddComponent<tk2dTextMesh>().gameObject.AddComponent<HUDFps>();
        Obj("fpsUnscaled", gui).AddComponent<tk2dTextMesh>().gameObject.AddComponent<HUDFpsIgnoreTimeScale>();

        // Hidden until a run starts; the ScoreLabel draws through the TextMeshPro on its own
        // object, which starts at "0".
        ScoreLabel score = Obj("lblScore", gui, false).AddComponent<ScoreLabel>();
        score.text = score.gameObject.AddComponent<TextMeshPro>();
        score.text.text = "0";
        manager.lblScore = score.gameObject;
        CrystalLabel coinsLabel = Obj("lblCoins", gui).AddComponent<CrystalLabel>();
        coinsLabel.text = coinsLabel.gameObject.AddComponent<TextMeshPro>();
        coinsLabel.gameObject.AddComponent<ShakeAnimation>();
        // The coin counter carries its text, a shake animation and a 1.2 by 0.5 box on one object.
        Box(coinsLabel.gameObject, 1.2f, 0.5f);
        Aligner coinsAlign = coinsLabel.gameObject.AddComponent<Aligner>();
        // Pinned to the top right corner with a 0.2 margin on both axes.
        coinsAlign.topRight = true;
        coinsAlign.dx = coinsAlign.dy = 0.2f;
        // A 2 by 0.4 box whose Aligner is added with topCenter set and then left disabled, beside
        // an IphoneXLayer.
        GameObject notch = Obj("iphoneX", gui);
        Box(notch, 2f, 0.4f);
        notch.AddComponent<Aligner>().topCenter = true;
        notch.GetComponent<Aligner>().enabled = false;
        notch.AddComponent<IphoneXLayer>();

        BuildStartMenu(manager, click);
        BuildWorld();
        BuildTutorial(manager);
        BuildContinue(manager);
        BuildNewBallPopup();
        BuildFinal(manager);
        BuildDaily(manager);
        BuildVideoAd(manager);
        BuildShop(manager);
    }

    private void BuildStartMenu(GUIManager manager, AudioClip click)
    {
        // The start menu is built active, unlike the other popups, so it is the first screen that
        // shows.
        startMenu = Obj("startMenu", gui);
        StartAnimation start = startMenu.AddComponent<StartAnimation>();
        manager.startMenu = start;
        start.bg = Obj("menuBg", startMenu);
        // The title sits 2 units above the menu's centre.
        start.title = Obj("title", startMenu, true, 0, 2).AddComponent<TitleBehaviour>();
        // One animated letter per character of "BALL", named letter0 to letter3; letter i gets a
        // 6-frame clip li and a 12-frame clip lifull, so letter2 gets l2 and l2full.
        start.title.letters = "BALL".Select((c, i) =>
        {
            tk2dUISpriteAnimator letter = Sprite<tk2dUISpriteAnimator>("letter" + i, start.title.gameObject);
            letter.clips = new[] { AnimClip("l" + i, 6), AnimClip("l" + i + "full", 12) };
            return letter;
        }).ToArray();
        tk2dUISpriteAnimator logo = Sprite<tk2dUISpriteAnimator>("logoBall", startMenu);
        logo.clips = new[] { AnimClip("bounce", 8) };
        logo.gameObject.AddComponent<FloatAnimation>();
        // Start and shop send startGame and openShop to gui, where GUIManager handles them; the
        // start button also plays the shared click.
        start.btnStart = Button("btnStart", startMenu, gui, "startGame").gameObject;
        start.btnStart.AddComponent<ButtonClick>().sound = click;
        start.btnShop = Button("btnShop", startMenu, gui, "openShop").gameObject;
        // The settings group sits 3 units below the menu's centre.
        start.btnSettings = Obj("settings", startMenu, true, 0, -3);
        start.btnSettings.AddComponent<Settings>();
        GameObject sound = Sprite<SoundButton>("btnSound", start.btnSettings).gameObject;
        // Sound and vibration buttons message their own objects with changeSound and changeState.
        Button(sound, sound, "changeSound");
        GameObject vibro = Sprite<VibroButton>("btnVibro", start.btnSettings).gameObject;
        Button(vibro, vibro, "changeState");
        // Store, Twitter and no-ads buttons all message the settings object.
        Button("btnStore", start.btnSettings, start.btnSettings, "openTrio");
        Button("btnTwitter", start.btnSettings, start.btnSettings, "openTwitter");
        Button("btnNoAds", start.btnSettings, start.btnSettings, "buyNoads").gameObject.AddComponent<NoAdsButton>();
        Obj("appstore", startMenu).AddComponent<AppstoreTestScene>();
    }

    private void BuildWorld()
    {
        // World has its own root, outside the GUI hierarchy.
        world = Obj("World", null);
        WorldBehaviour level = world.AddComponent<WorldBehaviour>();
        // Index of the ball tied to the daily bonus.
        level.dailyBall = 7;
        // Thirty ball entries with skins 0 to 29. A ball is non-static only when i % 3 == 1, the
        // card type cycles with i % 3 and the color shifts from blue toward red; for i = 4 that
        // gives non-static, card type 1 and color (0.13, 0.5, 0.87). Each card clip has 48 frames.
        level.balls = Enumerable.Range(0, 30).Select(i => new WorldBehaviour.BallStruct
        {
            skin = i,
            isStatic = i % 3 != 1,
            color = new Color(i / 30f, 0.5f, 1f - i / 30f),
            card = new SwfClipAsset { name = "card" + i, frameCount = 48 },
            offset = new Vector2(0.1f, 0.05f),
            material = new Material { name = "ball" + i },
            cardType = (WorldBehaviour.CardTypes)(i % 3)
        }).ToArray();
        player = Obj("player", world).AddComponent<Player>();
        // The ball's Player starts disabled, and Program's crash, ring and coin commands refuse to
        // act until it is enabled.
        player.enabled = false;
        Box(player.gameObject, 0.5f, 0.5f);
        level.player = player;
        level.avatar = Obj("avatar", world);
        level.avatar.AddComponent<Avatar>();
        // Ten rings at y = 3, 6, ..., 30, each a 3 by 0.3 box.
        rings = Enumerable.Range(0, 10).Select(i =>
        {
            GameObject ring = Obj("ring" + i, world, true, 0, 3 * (i + 1));
            Box(ring, 3, 0.3f);
            return ring.AddComponent<BallCollider>();
        }).ToArray();
        // Five coins at y = 1.5, 4.5, ..., 13.5, halfway between rings; the box and CoinCollider
        // sit on a child named trigger, so deactivating the coin hides its trigger too.
        coins = Enumerable.Range(0, 5).Select(i =>
        {
            Coin coin = Obj("coin" + i, world, true, 0, 3 * i + 1.5f).AddComponent<Coin>();
            GameObject trigger = Obj("trigger", coin.gameObject);
            Box(trigger, 0.4f, 0.4f);
            CoinCollider collider = trigger.AddComponent<CoinCollider>();
            collider.coin = coin;
            return collider;
        }).ToArray();
    }

    private void BuildTutorial(GUIManager manager)
    {
        tutorial = Obj("tutorial", gui, false);
        TutorialBehaviour help = tutorial.AddComponent<TutorialBehaviour>();
        manager.tutorial = help;
        // Tutorial and player hold references to each other, so player must already exist from
        // BuildWorld.
        help.player = player;
        player.tutorial = help;
        // The help and final messages start hidden; each has a localized label and a button
        // sending hideHelp or hideTutorial to the tutorial.
        help.message = Obj("message", tutorial, false);
        Label("lblHelp", help.message).gameObject.AddComponent<LocalizedLabel>().key = "tutorial_help";
        Button("btnGo", help.message, tutorial, "hideHelp");
        help.finalMessage = Obj("finalMessage", tutorial, false);
        Label("lblFinish", help.finalMessage).gameObject.AddComponent<LocalizedLabel>().key = "tutorial_finish";
        Button("btnFinish", help.finalMessage, tutorial, "hideTutorial");
    }

    private void BuildContinue(GUIManager manager)
    {
        // The continue offer starts hidden; continueGame and skipContinue go to the popup's own
        // object.
        continuePopup = Obj("continue", gui, false);
        ContinueBehaviour offer = continuePopup.AddComponent<ContinueBehaviour>();
        manager.continuePopup = offer;
        offer.btnContinue = Button("btnContinue", continuePopup, continuePopup, "continueGame").gameObject;
        offer.label = Label("lblContinue", continuePopup).gameObject;
        offer.label.AddComponent<LocalizedLabel>().key = "continue";
        Button("btnSkip", continuePopup, continuePopup, "skipContinue");
    }

    private void BuildNewBallPopup()
    {
        newBallPopup = Obj("newBallPopup", gui, false);
        NewBallPopup popup = newBallPopup.AddComponent<NewBallPopup>();
        popup.btnNewBall = Button("btnNewBallClose", newBallPopup, null, string.Empty, false).transform;
        // The card sprite holds a 48-frame animated card and two static card sprites as children.
        popup.card = Sprite<tk2dSprite>("card", newBallPopup).gameObject;
        Clip(Obj("card", popup.card), 48);
        Sprite<tk2dSprite>("staticcard", popup.card);
        Sprite<tk2dSprite>("staticcardgrey", popup.card);
        popup.key = Obj("key", newBallPopup);
        // The ball view starts hidden, with its ball mesh and particles as children.
        popup.ball = Obj("ballView", newBallPopup, false).AddComponent<NewBallBehaviour>();
        popup.ball.ball = Obj("ball", popup.ball.gameObject);
        popup.ball.ball.AddComponent<MeshRenderer>();
        popup.ball.particles = Obj("particles", popup.ball.gameObject).AddComponent<ParticleSystem>();
        popup.bgAnim = Obj("bgAnim", newBallPopup).AddComponent<SpriteRenderer>();
        Label("lblNewBall", newBallPopup).gameObject.AddComponent<LocalizedLabel>().key = "new_ball";
        // The roulette hangs under the hidden ball view, so it is not active in the hierarchy
        // until the ball view is shown.
        roulette = Obj("roulette", popup.ball.gameObject, false);
        NewBallsView balls = roulette.AddComponent<NewBallsView>();
        // The character template is built with no parent, so it stays outside the three roots and
        // Program never lists or taps it; NewBallsView keeps only its transform.
        GameObject character = Obj("characterPrefab", null);
        CharacterView view = character.AddComponent<CharacterView>();
        view.ball = Obj("ball", character);
        view.ball.AddComponent<MeshRenderer>();
        balls.character = character.transform;
    }

    private void BuildFinal(GUIManager manager)
    {
        // The final screen is hidden until GUIManager.loseGame turns it on.
        final = Obj("final", gui, false);
        FinalView view = final.AddComponent<FinalView>();
        manager.final_popup = view;
        // Needs newBallPopup already built.
        view.new_ball_popup = newBallPopup;
        view.imageGIF = Obj("imageGIF", final).AddComponent<UnityEngine.UI.Image>();
        view.shareLocker = Obj("shareLocker", final, false);

        BestScoreBehaviour panel = Sprite<BestScoreBehaviour>("scorePanel", final);
        panel.crown = Sprite<tk2dSpriteAnimator>("crown", panel.gameObject).gameObject;
        panel.crown.GetComponent<tk2dSpriteAnimator>().clips = new[] { AnimClip("crown", 10) };
        // The best-score and coin panels sit 3 units left and right of the score panel's centre.
        panel.lblBest = Obj("lblBest", panel.gameObject, true, -3);
        panel.lblBestText = Label("lblBestText", panel.lblBest);
        panel.lblCoins = Obj("lblCoinsPanel", panel.gameObject, true, 3);
        panel.lblCoinsText = Label("lblCoinsText", panel.lblCoins);
        panel.lblScore = Label("lblFinalScore", panel.gameObject);
        panel.progress = Obj("progress", panel.gameObject).AddComponent<MinigameProgress>();
        panel.progress.gameObject.AddComponent<PulseAnimation>().enabled = false;
        // The star fill clip has 101 frames and the shine 12.
        panel.progress.starAnim = Clip(Obj("starAnim", panel.progress.gameObject), 101);
        panel.progress.shineAnim = Clip(Obj("shine", panel.progress.gameObject), 12).GetComponent<SwfClipController>();
        // The star button starts hidden and sends clickStar to the progress object.
        panel.progress.btnStart = Button("btnStar", panel.progress.gameObject, panel.progress.gameObject, "clickStar", false).gameObject;
        Obj("Sprite0", panel.progress.btnStart);

        GiftButton gift = Obj("gift", final, true, 0, -0.6f).AddComponent<GiftButton>();
        // The gift's y scale is 0, so it has no height until something scales it; its button sends
        // openPrize to final.
        gift.transform.localScale = new Vector3(1, 0, 1);
        Button(gift.gameObject, final, "openPrize");
        Box(gift.gameObject, 3, 1);
        gift.anim = Obj("anim", gift.gameObject).transform;
        // The 20-frame opening clip starts hidden and its JumpAnimation disabled.
        gift.animOpen = Obj("animOpen", gift.gameObject, false).transform;
        Clip(gift.animOpen.gameObject, 20);
        gift.animOpen.gameObject.AddComponent<JumpAnimation>().enabled = false;
        Obj("Sprite2", gift.gameObject);
        gift.lblTimer = Label("lblTimer", gift.gameObject);

        NewBallButton newBall = Obj("newBall", final).AddComponent<NewBallButton>();
        // The new-ball button starts hidden and sends showNewBall to final.
        newBall.button = Button("btnNewBall", newBall.gameObject, final, "showNewBall", false).gameObject;

        view.newPrize = Obj("newPrize", final, false).AddComponent<NewPrizeBehaviour>();
        // A 30-frame prize clip plus three 30-frame assets, prize1 to prize3.
        view.newPrize.clip = Clip(Obj("clip", view.newPrize.gameObject), 30).GetComponent<SwfClipController>();
        view.newPrize.assets = Enumerable.Range(1, 3).Select(i => new SwfClipAsset { name = "prize" + i, frameCount = 30 }).ToArray();
        view.newPrize.lblTitle = Label("lblPrizeTitle", view.newPrize.gameObject).gameObject.AddComponent<LocalizedLabel>();
        Button("btnNewPrize", view.newPrize.gameObject, final, "getNewPrize");

        GameObject next = Obj("btnNextBall", final);
        // The next-ball object messages itself with click and also carries a NextBallButton and a
        // VideoAdButton with coin-label and arrow children.
        Button(next, next, "click");
        next.AddComponent<NextBallButton>();
        VideoAdButton nextLook = next.AddComponent<VideoAdButton>();
        nextLook.lblCoins = Obj("lblCoins", next);
        nextLook.arrow = Obj("arrow", next);

        GameObject shopButton = Button("btnFinalShop", final, final, "openShop").gameObject;
        Clip(Obj("clip", shopButton), 12);
        GameObject shareButton = Obj("btnShare", final);
        ShareButton share = shareButton.AddComponent<ShareButton>();
        manager.shareButton = share;
        // Two buttons share this object, one sending clickShare to the share button itself and one
        // to final; Program's tap presses every button on an object, so one tap delivers both.
        Button(shareButton, shareButton, "clickShare");
        Button(shareButton, final, "clickShare");
        shareButton.AddComponent<PulseAnimation>().enabled = false;
        Clip(Obj("clip", shareButton), 12);
        share.screen = Obj("screen", shareButton, false);
        share.screen.AddComponent<SpriteRenderer>();
        // The preview sits under gui rather than the final view, while its close button sends
        // closeSharingPreview to the share button.
        share.preview = Obj("sharePreview", gui, false);
        share.previewSprite = share.preview.AddComponent<SpriteRenderer>();
        Button("btnClosePreview", share.preview, shareButton, "closeSharingPreview");
        view.buttons = new[] { shopButton, shareButton };

        // Restart sends hide to final; its AndroidBackButton is disabled, so the back key does not
        // press it.
        view.btnStart = Button("btnRestart", final, final, "hide").transform;
        view.btnStart.gameObject.AddComponent<AndroidBackButton>().disabled = true;

        // The prize popup is a hidden child of final, so it can be active in the hierarchy only
        // while final is.
        prizePopup = Obj("prizePopup", final, false);
        PrizePopup prize = prizePopup.AddComponent<PrizePopup>();
        prize.finalPopup = view;
        view.prize_popup = prizePopup;
        prize.bg = Obj("bg", prizePopup);
        prize.particle = Obj("particle", prizePopup, false).AddComponent<ParticleSystem>();
        prize.lblCoins = Label("lblPrizeCoins", prizePopup, "", false).gameObject;
        // The prize button is a hidden sprite sending openPrize to the popup itself.
        prize.btnPrize = Button(Sprite<tk2dSprite>("btnPrize", prizePopup, false).gameObject, prizePopup, "openPrize").gameObject;
        prize.prizeList = Obj("prizeList", prizePopup).AddComponent<PrizeList>();
        // Seven cells, each with icon and back sprites and a label under a labels child.
        prize.prizeList.prizecell = Enumerable.Range(0, 7).Select(i =>
        {
            GameObject cell = Obj("cell" + i, prize.prizeList.gameObject);
            PrizeCell prizeCell = cell.AddComponent<PrizeCell>();
            prizeCell.icon = Sprite<tk2dSprite>("icon", cell);
            prizeCell.back = Sprite<tk2dSprite>("back", cell);
            prizeCell.label = Label("label", Obj("labels", cell));
            return cell.transform;
        }).ToArray();
    }

    private void BuildDaily(GUIManager manager)
    {
        daily = Obj("daily", gui, false);
        DailyBonusBehaviour bonus = daily.AddComponent<DailyBonusBehaviour>();
        manager.dailybonus_popup = bonus;
        // Reads the NewBallPopup from the object BuildNewBallPopup made.
        bonus.newballPopup = newBallPopup.GetComponent<NewBallPopup>();
        Label("lblDailyTitle", daily).gameObject.AddComponent<LocalizedReplacedLabel>().key = "daily_bonus";
        bonus.bonuses = Obj("bonuses", daily);
        // Seven day slots at x = i - 3, from -3 to 3, one per entry of DailyBonusManager.REWARD;
        // day 0 sits at x = -3.
        for (int i = 0; i < 7; i++)
        {
            BonusBehaviour day = Obj("day" + i, bonus.bonuses, true, i - 3).AddComponent<BonusBehaviour>();
            day.dayNum = i;
            day.sprOn = Sprite<tk2dSprite>("on", day.gameObject).gameObject;
            day.sprOff = Obj("off", day.gameObject);
            day.sprCheck = Obj("check", day.gameObject);
            day.sprOver = Obj("over", day.gameObject);
            day.sprBall = Obj("ball", day.gameObject);
            day.sprCoins = Obj("coins", day.gameObject);
            day.lblDay = Label("lblDay", day.gameObject);
            day.lblAmount = Label("lblAmount", day.gameObject);
        }
        // The collect button sends collectBonus to the daily popup and carries a localized label.
        bonus.btnCollect = Button("btnCollect", daily, daily, "collectBonus").gameObject;
        Label("lblCollect", bonus.btnCollect).gameObject.AddComponent<LocalizedLabel>().key = "collect";
        bonus.sunAnim = Obj("sun", daily);
        // A 200-frame sun clip whose controller gets Play(true) at build time, with rotating rays
        // as a child.
        Clip(bonus.sunAnim, 200);
        bonus.sunAnim.AddComponent<DailyAnimationBehaviour>();
        bonus.sunAnim.GetComponent<SwfClipController>().Play(true);
        Obj("rays", bonus.sunAnim).AddComponent<RotateAnimation>();
        // The particles start hidden and carry UnscaledTimeParticle.
        bonus.particles = Obj("particles", daily, false);
        bonus.particles.AddComponent<ParticleSystem>();
        bonus.particles.AddComponent<UnscaledTimeParticle>();
        bonus.arrows = Obj("arrows", daily);
        bonus.coinAnim = CoinAnim(daily);
    }

    /// <summary>
    /// Shared by the daily and video popups: a hidden CoinAnimation with particles, where coinsText
    /// and lblCoins refer to the same label.
    /// </summary>
    private static CoinAnimation CoinAnim(GameObject parent)
    {
        CoinAnimation anim = Obj("coinAnim", parent, false).AddComponent<CoinAnimation>();
        anim.particle = Obj("particle", anim.gameObject).AddComponent<ParticleSystem>();
        anim.coinsText = Label("lblCoinsFly", anim.gameObject);
        anim.lblCoins = anim.coinsText.gameObject;
        return anim;
    }

    private void BuildVideoAd(GUIManager manager)
    {
        // The video-ad popup starts hidden; yes and no send showAd and close to it.
        videoAd = Obj("videoAd", gui, false);
        VideoAdBehaviour popup = videoAd.AddComponent<VideoAdBehaviour>();
        manager.videoAdPopup = popup;
        popup.content = Obj("content", videoAd);
        Label("lblFreeCoins", popup.content).gameObject.AddComponent<LocalizedLabel>().key = "free_coins";
        popup.lblReward = Label("lblReward", popup.content);
        popup.btnYes = Button("btnYes", popup.content, videoAd, "showAd");
        popup.btnNo = Button("btnNo", popup.content, videoAd, "close");
        popup.animation = CoinAnim(videoAd);
    }

    private void BuildShop(GUIManager manager)
    {
        shop = Obj("shop", gui, false);
        ShopView view = shop.AddComponent<ShopView>();
        manager.shop = view;
        GameObject list = Obj("list", shop);
        // The swipe list uses the scene camera, so camera must exist, and a y range of 0 to 10
        // over a 6 by 8 2D box.
        SwipeBehaviour swipe = list.AddComponent<SwipeBehaviour>();
        swipe.cam = camera.GetComponent<Camera>();
        swipe.minYPos = 0;
        swipe.maxYPos = 10;
        list.AddComponent<BoxCollider2D>().size = new Vector2(6, 8);
        GameObject content = Obj("content", list);
        // Thirty shop cards, the same count as the balls in BuildWorld, each with a looping
        // 8-frame fire animation on a child.
        view.cards = Enumerable.Range(0, 30).Select(i =>
        {
            CardIconBehaviour card = Sprite<CardIconBehaviour>("card" + i, content);
            tk2dSpriteAnimationClip fire = AnimClip("fire", 8);
            fire.loop = true;
            Sprite<tk2dSpriteAnimator>("fire", card.gameObject).clips = new[] { fire };
            return card;
        }).ToArray();
        // One hidden no-video message 2 units below, shared by every video button.
        GameObject noVideo = Obj("noAdsMessage", shop, false, 0, -2);
        Label("lblNoVideo", noVideo).gameObject.AddComponent<LocalizedLabel>().key = "no_video";
        // Video buttons for skins 5, 11 and 18, each sending clickAd to itself and showing a count
        // label.
        view.videoButtons = new[] { 5, 11, 18 }.Select(skin =>
        {
            GameObject go = Obj("video" + skin, shop);
            BallForVideoButton button = go.AddComponent<BallForVideoButton>();
            Button(go, go, "clickAd");
            button.count = Label("count", go);
            button.noAdsMessage = noVideo;
            return button;
        }).ToArray();
        // The close button sends close to the shop.
        Button("btnShopClose", shop, shop, "close");
    }
}
