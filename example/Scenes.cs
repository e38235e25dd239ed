// The scenes Unity would load from scene files, composed in code.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds scene contents in code: each builder creates GameObjects and assigns the public fields
/// that scripts would otherwise get from the editor.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before Engine.LoadSceneNow, as Program does. Index 0 is the UI and manager scene;
    /// index 1 is the game world.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, BuildScene0);
        Engine.RegisterScene(1, BuildScene1);
    }

    /// <summary>
    /// Creates the managers first, then UIRoot with one inactive object per panel type, wiring
    /// every referenced child into the panel's fields.
    /// </summary>
    static void BuildScene0()
    {
        new GameObject("GameBridge").AddComponent<GameBridge>();
        GameObject sound = new GameObject("AudioManager");
        // Four AudioSource components are placed on the object before AudioManager is added next
        // to them.
        for (int i = 0; i < 4; i++) sound.AddComponent<AudioSource>();
        AudioManager audio = sound.AddComponent<AudioManager>();
        // Every public AudioClip field of AudioManager receives a clip named after the field, so
        // none is left null.
        foreach (FieldInfo f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(audio, new AudioClip(f.Name));
        audio.backgroundMusicVolume = 0.6f;
        audio.soundEffectsVolume = 1f;
        new GameObject("LoadSceneManager").AddComponent<LoadSceneManager>();
        Transform ui = new GameObject("UIRoot").transform;
        ui.gameObject.AddComponent<UIManager>();

        // Panel makes each panel inactive. LoadingPanel is switched back on here, so it is the
        // only panel showing when the scene starts.
        LoadingPanel loading = Panel<LoadingPanel>(ui);
        loading.gameObject.SetActive(true);
        loading.loSp = Add<UITexture>(loading.transform, "LoadingBar");

        CommonPanel common = Panel<CommonPanel>(ui);
        Transform t = common.transform;
        common.diamondNumLabel = Label(t, "DiamondNum");
        GameObject gift = Child(t, "GiftBtn");
        // The gift button's scale tween runs from 1 to 1.1 over 0.5 seconds and is created
        // disabled, like every tween made here.
        common.giftTweenScale = Grow(gift, 1f, 1.1f, 0.5f);
        common.giftTimeLabel = Label(gift.transform, "GiftTime");
        common.tanHaoSp = Sprite(gift.transform, "TanHao");
        common.giftDiaLabel = Label(gift.transform, "GiftDiamond");
        // The fly sprite is hidden before Move runs, and Move takes its start from the sprite's
        // current local position (zero), heading to (-200,300,0).
        common.giftGetDiamondTweenPos = Move(Off(Sprite(gift.transform, "GiftDiamondFly")).gameObject, new Vector3(-200, 300, 0), 0.8f);
        GameObject tip = Off(Child(t, "AlreadyBuyTip"));
        // The tip starts hidden and, when played, scales up from nothing to full size over 0.3
        // seconds.
        common.tweenScalePopTip = Grow(tip, 0f, 1f, 0.3f);
        common.alredayBuyLabel = Label(tip.transform, "AlreadyBuy");

        GameMainPanel main = Panel<GameMainPanel>(ui);
        main.scoreLabel = Label(main.transform, "BestScore");
        main.playLabel = Label(main.transform, "PlayLabel");
        main.musicCloseSp = Sprite(Child(main.transform, "MusicBtn").transform, "MusicClose");

        InGamePanel game = Panel<InGamePanel>(ui);
        t = game.transform;
        // Only the in-game score label starts with text ("0"); every other label starts empty.
        game.scoreLabel = Label(t, "Score", "0");
        game.bestScoreLabel = Label(t, "BestScore");
        game.diamondNumLabel = Label(t, "DiamondNum");
        // Off returns the label itself, so its tweens are attached to an object that is already
        // inactive.
        game.extraScoreLabel = Off(Label(t, "ExtraScore"));
        game.tweenPos_ExtraScore = Move(game.extraScoreLabel.gameObject, new Vector3(0, 100, 0), 0.6f);
        game.tweenScale_ExtraScore = Grow(game.extraScoreLabel.gameObject, 0.5f, 1.2f, 0.6f);
        game.extra_CollsionLabel = Off(Label(t, "ExtraCollsion"));
        game.tweenPos_Extra_Collsion = Move(game.extra_CollsionLabel.gameObject, new Vector3(0, 80, 0), 0.4f);
        game.popPausePanelTrans = Off(Child(t, "PausePanel")).transform;
        game.dragToGameBtn = Off(Add<UIButton>(t, "DragToGame"));

        RankPanel rank = Panel<RankPanel>(ui);
        t = rank.transform;
        rank.rankLabel = Label(t, "RankTitle");
        rank.nameLabel = Label(t, "NameTitle");
        rank.scoreLabel = Label(t, "ScoreTitle");
        rank.itemParentTrans = Add<UIGrid>(t, "Grid").transform;
        // The row template sits inactive inside the grid, while MyItem hangs directly under the
        // panel, also inactive.
        rank.rankItemObj = Off(RankRow(rank.itemParentTrans, "RankItem")).gameObject;
        rank.myItem = Off(RankRow(t, "MyItem"));
        rank.loadingTrans = Child(t, "Loading").transform;

        SignPanel sign = Panel<SignPanel>(ui);
        t = sign.transform;
        // Five anchors sit 200 apart, at x = -400, -200, 0, 200 and 400.
        sign.signItemPosList = Enumerable.Range(0, 5).Select(i => Child(t, "SignPos" + i, new Vector3(-400 + 200 * i, 0, 0)).transform).ToList();
        SignItem signItem = Add<SignItem>(t, "SignItem");
        signItem.diaNumLabel = Label(signItem.transform, "DiaNum");
        signItem.askSp = Sprite(signItem.transform, "Ask");
        signItem.vedioSp = Sprite(signItem.transform, "Vedio");
        sign.signObj = signItem.gameObject;

        ShopPanel shop = Panel<ShopPanel>(ui);
        // Twelve labels alternate quantity and price by index: i=0 gives Num1, i=1 Price1, i=2
        // Num2, and so on up to i=11 Price6.
        shop.numPriceList = Enumerable.Range(0, 12).Select(i => Label(shop.transform, (i % 2 == 0 ? "Num" : "Price") + (i / 2 + 1))).ToList();

        SetPanel set = Panel<SetPanel>(ui);
        // Six sprites in on/off pairs for music, sound and shake, in that list order.
        set.btnSelectInfoSpList = new[] { "MusicOn", "MusicOff", "SoundOn", "SoundOff", "ShakeOn", "ShakeOff" }.Select(n => Sprite(set.transform, n)).ToList();

        SkinPanel skin = Panel<SkinPanel>(ui);
        skin.itemParentTrans = Add<UIGrid>(skin.transform, "Grid").transform;
        // The skin template row lives under the grid, and its icon children under Price start
        // hidden.
        SkinItem skinItem = Add<SkinItem>(skin.itemParentTrans, "SkinItem");
        t = skinItem.transform;
        skinItem.playerTex = Sprite(t, "PlayerTex");
        skinItem.selectedTex = Off(Sprite(t, "Selected"));
        skinItem.skinName = Label(t, "SkinName");
        skinItem.diamondTex = Sprite(t, "Price");
        skinItem.diamondIcon = Off(Sprite(skinItem.diamondTex.transform, "DiamondIcon"));
        skinItem.adsIocn = Off(Sprite(skinItem.diamondTex.transform, "AdsIcon"));
        skinItem.shareIcon = Off(Sprite(skinItem.diamondTex.transform, "ShareIcon"));
        skinItem.diaNumLabel = Label(skinItem.diamondTex.transform, "PriceLabel");
        skinItem.successEquipSp = Sprite(t, "Equip");
        skinItem.successEquipLabel = Label(skinItem.successEquipSp.transform, "EquipLabel");
        skin.skinItemObj = skinItem.gameObject;

        RevivePanel revive = Panel<RevivePanel>(ui);
        revive.reviveLabel = Label(revive.transform, "ReviveLabel");
        revive.reviveTimeLabel = Label(revive.transform, "ReviveTime");
        revive.calTimeBarSp = Add<UITexture>(revive.transform, "TimeBar");

        OverPanel over = Panel<OverPanel>(ui);
        t = over.transform;
        over.scoreLb = Label(t, "Score");
        over.diamondNumLabel = Label(t, "DiamondNum");
        over.getBestSp = Off(Sprite(t, "NewBest"));
        Transform vedioBtn = Child(t, "VedioBtn").transform;
        over.doubleLabel = Label(vedioBtn, "DoubleLabel");
        over.vedioCoinNumlabel = Label(vedioBtn, "VedioCoinNum");
        UISprite getDia = Off(Sprite(t, "GetDiamond"));
        // The same sprite gets both a 0→1 scale tween and a 1→0 alpha tween, each lasting 0.4
        // seconds.
        over.getDiaTweenScale = Grow(getDia.gameObject, 0f, 1f, 0.4f);
        over.getDiaTweenAlpha = Fade(getDia.gameObject, 1f, 0f, 0.4f);
        over.vedioGetCoinAniLabel = Label(getDia.transform, "GetCoinAni");

        // TipPanel is a bare inactive child of UIRoot, without any panel component.
        Off(Child(ui, "TipPanel"));
    }

    /// <summary>
    /// Builds the game world: platform, player, controllers, cameras, death plane, start triggers
    /// and the inactive prefabs used for road generation.
    /// </summary>
    static void BuildScene1()
    {
        Material roadMaterial = new Material("Road"), lineMaterial = new Material("ScoreLine");
        GameObject lobby = Child(null, "Lobby");
        // The platform's box is 10 × 0.2 × 10, centred on the origin.
        Child(null, "platform").AddComponent<BoxCollider>().size = new Vector3(10, 0.2f, 10);

        GameObject player = Tagged(Child(null, "Player", new Vector3(0, 0.5f, 0)), "Player");
        // Gravity is off, and the downward force of 20 starts disabled, so the player stays put
        // until some script enables it.
        player.AddComponent<Rigidbody>().useGravity = false;
        ConstantForce fall = player.AddComponent<ConstantForce>();
        fall.force = new Vector3(0, -20, 0);
        fall.enabled = false;
        // Skin model 0 stays active under the player, and its avatar is copied onto the player's
        // own Animator.
        Transform model0 = Model(player.transform, 0, true);
        player.AddComponent<Animator>().avatar = model0.GetComponent<Animator>().avatar;
        player.AddComponent<PlayerController>();
        player.AddComponent<PlayerCollisionManager>();
        PlayerAnimatorController looks = player.AddComponent<PlayerAnimatorController>();
        looks.trailObj = Child(player.transform, "Trail");
        looks.swimWaterEffect = Off(Add<ParticleSystem>(player.transform, "SwimWaterEffect"));
        looks.collisionEffect = Off(Add<ParticleSystem>(player.transform, "CollisionEffect"));

        GameController game = Child(null, "GameController").AddComponent<GameController>();
        game.roadMaterial = roadMaterial;
        game.scoreLineMaterial = lineMaterial;
        game.lobbyLight = Add<Light>(null, "LobbyLight").gameObject;
        // The lobby light starts on and the game light off; GameController.ChangeLightCameraFog
        // later swaps them.
        game.gameLight = Off(Add<Light>(null, "GameLight")).gameObject;
        Child(null, "InputManager").AddComponent<InputManager>();

        CameraManager cameras = Child(null, "CameraManager").AddComponent<CameraManager>();
        Transform pivot = Child(null, "CameraPivot", new Vector3(0, 0.6877f, 0)).transform;
        // The lobby camera is a child of the pivot, which is also handed to StartEffectController
        // as rotateTrans below.
        cameras.lobbyCamera = Add<Camera>(pivot, "LobbyCamera", new Vector3(0, 2, -6)).transform;
        // The common and tunnel cameras start inactive; CameraManager switches them on later.
        cameras.commonCamera = Off(Add<Camera>(null, "CommonCamera", new Vector3(0, 4.5f, -8))).transform;
        cameras.tunnelCamera = Off(Add<Camera>(null, "TunnelCamera")).transform;
        cameras.cameraEffect = Off(Child(cameras.commonCamera, "CameraEffect"));

        GameObject deathFlat = Tagged(Child(null, "DeathFlat", new Vector3(0, -30, 0)), "Death");
        // A plain BoxCollider keeps its default centre, so this 200 × 1 × 200 box stays centred on
        // the plane at y = -30.
        deathFlat.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        deathFlat.AddComponent<DeathFlatControl>();

        StartEffectController start = Child(null, "StartEffectController").AddComponent<StartEffectController>();
        start.doorAnimator = Add<Animator>(lobby.transform, "Door");
        // Two boards at x = -3 and x = 3 (i*6-3), each holding a TextMesh child.
        start.scoreTextMeshList = Enumerable.Range(0, 2)
            .Select(i => Add<TextMesh>(Child(lobby.transform, "BestScoreBoard" + i, new Vector3(i * 6 - 3, 2, 4)).transform, "BestScoreText")).ToList();
        start.objArray = new[] { lobby, Child(null, "LobbyBackground") };
        // The black cover starts fully transparent and inactive.
        SpriteRenderer cover = Off(Add<SpriteRenderer>(null, "BlackCover"));
        cover.color = new Color(0, 0, 0, 0);
        start.changeBlackEffect = cover.transform;
        start.ingameCameraMask = Off(Child(cameras.commonCamera, "IngameCameraMask")).transform;
        start.rotateTrans = pivot;
        start.playerModelParent = Child(null, "PlayerModels", new Vector3(0, -2, 0)).transform;
        // Models 1 to 4 are built inactive under PlayerModels; model 0 is the one already under
        // the player.
        for (int i = 1; i < 5; i++) Model(start.playerModelParent, i, false);
        start.currentPlayerModel = model0;
        start.bornTrans = Child(null, "BornPos", new Vector3(0, -1.5f, 0)).transform;
        start.commonPos = Child(null, "CommonPos", player.transform.position).transform;

        // Three trigger zones tagged with their own names, stacked below the lobby at y = -3, -6
        // and -9.
        Trigger(null, "ChangeWhite", "ChangeWhite", new Vector3(0, -3, 0));
        Trigger(null, "ChangeBlack", "ChangeBlack", new Vector3(0, -6, 0));
        Trigger(null, "Start", "Start", new Vector3(0, -9, 0));

        GeneratePath path = Child(null, "GeneratePath").AddComponent<GeneratePath>();
        path.pathManagerAllTrans = Child(null, "PathManager", new Vector3(0, -12, 0)).transform;
        path.uRoadProbability = 100; // no curve road is written: its share would place nothing
        Child(path.pathManagerAllTrans, "Path");
        // Everything under Prefabs is inactive in the hierarchy, so Host's Find and Contact never
        // pick these templates.
        Transform prefabs = Off(Child(null, "Prefabs")).transform;
        path.diamonPrefab = Trigger(prefabs, "Diamond", "Diamond");
        // Flat roads come in widths 2, 3 and 4; the U roads come in widths 3 and 4.
        path.flatRoad_1 = new List<GameObject> { Road(prefabs, "FlatRoad_1", "FlatRoad", 2, roadMaterial, lineMaterial) };
        path.flatRoad_2 = new List<GameObject> { Road(prefabs, "FlatRoad_2", "FlatRoad", 3, roadMaterial, lineMaterial) };
        path.flatRoad_3 = new List<GameObject> { Road(prefabs, "FlatRoad_3", "FlatRoad", 4, roadMaterial, lineMaterial) };
        path.uRoad_1 = new List<GameObject> { Road(prefabs, "URoad_1", "URoad", 3, roadMaterial, lineMaterial) };
        path.uRoad_2 = new List<GameObject> { Road(prefabs, "URoad_2", "URoad", 4, roadMaterial, lineMaterial) };
        GameObject ball = Solid(prefabs, "WaterBall", "WaterBall", new Vector3(2, 2, 2), new Material("WaterBall"));
        // The water ball's end marker sits at z = 1 and starts inactive.
        Off(Child(ball.transform, "PosBase", new Vector3(0, 0, 1))).AddComponent<BoxCollider>();
        path.circleSpecialRoad = new List<GameObject> { ball };
        path.tunnelSpecialRoad = new List<GameObject> { Tunnel(prefabs, path.diamonPrefab, roadMaterial) };
        path.builingPrefabList = new List<GameObject> { Solid(prefabs, "Building", "Untagged", new Vector3(3, 10, 3), new Material("Building")) };
        path.cloundBalloonList = new List<GameObject> { Add<BalloonItem>(prefabs, "Balloon").gameObject };
    }

    /// <summary>
    /// Builds a road template 20 long, starting at its own origin. The end marker PosBase is at z =
    /// 20, the score line at the middle (z = 10), and the PassOver trigger across it.
    /// </summary>
    static GameObject Road(Transform holder, string name, string tag, float width, Material material, Material lineMaterial)
    {
        Transform road = Solid(holder, name, tag, new Vector3(width, 0.2f, 20), material).transform;
        Child(road, "PosBase", new Vector3(0, 0, 20)).AddComponent<BoxCollider>();
        // On a U road the line is shifted to x = -width/3, and its Lane child to +width/3 from the
        // road centre. For width 3, that puts the line at x = -1 and the lane at x = +1.
        GameObject line = Child(road, "ScoreLine", new Vector3(tag == "URoad" ? -width / 3 : 0, 0.05f, 10));
        // The mesh carries only bounds (0.2 wide, 20 long), without vertices.
        line.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(0.2f, 20, 0)) };
        line.AddComponent<MeshRenderer>().sharedMaterial = lineMaterial;
        if (tag == "URoad") Child(line.transform, "Lane", new Vector3(width * 2 / 3, 0, 0));
        Trigger(road, "PassOver", "PassOver", new Vector3(0, 0.5f, 10));
        // The AddSpeed trigger and the Pop box start hidden on every road.
        Off(Trigger(road, "AddSpeed", "AddSpeed", new Vector3(0, 0.3f, 8)));
        Off(Tagged(Child(road, "Pop", new Vector3(0, 0.1f, 12)), "Pop")).AddComponent<BoxCollider>();
        return road.gameObject;
    }

    /// <summary>
    /// The tunnel box is 6 × 6 × 100, raised by 3. Triggers run along it at z = 2, 6, 30, 95 and
    /// 115, and its end marker is at z = 116.
    /// </summary>
    static GameObject Tunnel(Transform holder, GameObject diamond, Material flatMaterial)
    {
        TunnelSetting tunnel = Add<TunnelSetting>(holder, "Tunnel");
        Transform t = tunnel.transform;
        tunnel.diamonPrefab = diamond;
        tunnel.colorTunnel = new[] { new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.6f, 0.9f), new Color(0.5f, 0.8f, 0.4f) };
        tunnel.tunneltrans = Solid(t, "TunnelRoad", "TunnelRoad", new Vector3(6, 6, 100), new Material("Tunnel"), new Vector3(0, 3, 0)).transform;
        Trigger(tunnel.tunneltrans, "PassOver", "PassOver", new Vector3(0, -2.5f, 100));
        Trigger(t, "TunnelDestroy", "TunnelDestroy", new Vector3(0, 1, 2));
        Trigger(t, "ChangeCamera", "ChangeCamera", new Vector3(0, 1, 6));
        Trigger(t, "TunnelGenerate", "TunnelGenerate", new Vector3(0, 1, 30));
        Trigger(t, "TunnelFlatOver", "TunnelFlatOver", new Vector3(0, 1, 95));
        Child(t, StringManager.TunnelCameFollowTrans, new Vector3(0, 1, 95));
        Trigger(t, "OverTunnelCamera", "OverTunnelCamera", new Vector3(0, 1, 115));
        // Three flat pieces, each 6 × 0.2 × 8, start hidden for the tunnel to place.
        tunnel.flatPreList = Enumerable.Range(0, 3).Select(i => Off(Solid(t, "TunnelRoad_Flat" + i, "TunnelRoad_Flat", new Vector3(6, 0.2f, 8), flatMaterial))).ToList();
        tunnel.flatTransFirst = Child(t, "FlatPosFirst", new Vector3(0, 0, 100)).transform;
        tunnel.flatTrans = Child(t, "FlatPos", new Vector3(0, 0, 108)).transform;
        tunnel.tunnelStartPoint = Child(t, "TunnelStart", new Vector3(0, 3, 0)).transform;
        tunnel.tunnelEndPoint = Child(t, "TunnelEnd", new Vector3(0, 3, 100)).transform;
        Child(t, "PosBase", new Vector3(0, 0, 116)).AddComponent<BoxCollider>();
        return tunnel.gameObject;
    }

    /// <summary>
    /// SetParent with worldPositionStays false makes localPos relative to the parent. A null parent
    /// leaves the object at the scene root.
    /// </summary>
    static GameObject Child(Transform parent, string name, Vector3 localPos = default)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = localPos;
        return go;
    }

    static T Add<T>(Transform parent, string name, Vector3 localPos = default) where T : Component => Child(parent, name, localPos).AddComponent<T>();

    /// <summary>
    /// Each panel object is named after its type, for example "ShopPanel", which is the name Host's
    /// Find and Show use.
    /// </summary>
    static T Panel<T>(Transform ui) where T : Component => Off(Add<T>(ui, typeof(T).Name));

    static UILabel Label(Transform parent, string name, string text = "")
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    static UISprite Sprite(Transform parent, string name) => Add<UISprite>(parent, name);

    /// <summary>
    /// Both Off versions return their input so hiding can be chained inside an assignment.
    /// </summary>
    static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static T Off<T>(T component) where T : Component
    {
        component.gameObject.SetActive(false);
        return component;
    }

    static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// The trigger collider keeps BoxCollider's default size and centre.
    /// </summary>
    static GameObject Trigger(Transform parent, string name, string tag, Vector3 localPos = default)
    {
        GameObject go = Tagged(Child(parent, name, localPos), tag);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static GameObject Solid(Transform parent, string name, string tag, Vector3 size, Material material, Vector3 localPos = default)
    {
        GameObject go = Tagged(Child(parent, name, localPos), tag);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        // Shifting the centre by half the depth makes the box span z = 0 to size.z from the
        // object's origin: a depth of 20 gives a centre of 10, covering 0 to 20.
        box.center = new Vector3(0, 0, size.z / 2);
        go.AddComponent<MeshRenderer>().sharedMaterial = material;
        return go;
    }

    static Transform Model(Transform parent, int skin, bool active)
    {
        // The model and its avatar are both named by casting the skin index to SkinName.
        string name = ((SkinName)skin).ToString();
        GameObject model = Child(parent, name);
        model.AddComponent<Animator>().avatar = new Avatar { name = name };
        model.SetActive(active);
        return model.transform;
    }

    static RankItem RankRow(Transform parent, string name)
    {
        RankItem item = Add<RankItem>(parent, name);
        item.rankBgSp = Sprite(item.transform, "Bg");
        item.rankLb = Label(item.transform, "Rank");
        item.nameLb = Label(item.transform, "Name");
        item.scoreLb = Label(item.transform, "Score");
        return item;
    }

    static T Tween<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        // Tweens are created disabled and do nothing until a script enables or plays them.
        tween.enabled = false;
        return tween;
    }

    static TweenPosition Move(GameObject go, Vector3 to, float duration)
    {
        TweenPosition tween = Tween<TweenPosition>(go, duration);
        // The start point is read when Move is called, so any later repositioning does not change
        // it.
        tween.from = go.transform.localPosition;
        tween.to = to;
        return tween;
    }

    static TweenScale Grow(GameObject go, float from, float to, float duration)
    {
        TweenScale tween = Tween<TweenScale>(go, duration);
        // Scales stay uniform: from and to are applied equally on all three axes.
        tween.from = Vector3.one * from;
        tween.to = Vector3.one * to;
        return tween;
    }

    static TweenAlpha Fade(GameObject go, float from, float to, float duration)
    {
        TweenAlpha tween = Tween<TweenAlpha>(go, duration);
        tween.from = from;
        tween.to = to;
        return tween;
    }
}
