/*
 * Registers one builder per scene name with Engine, so that loading MainPlay or Play by that name
 * runs the matching method. Each builder creates its objects through the small helpers at the
 * bottom, then assigns the new objects, labels and blank assets to the public fields of the game's
 * components. Templates hang under an inactive Prefabs holder so they stay out of play. Settings
 * and Shop are built the same way in both scenes. Only the Play shop is also handed the player and
 * the HUD labels.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as Unity's scene files would: GameObjects carrying the
/// game's own components, with the fields that the scripts read. Art, clips and skeletons are
/// blank placeholders; prefabs are templates under an inactive holder, cloned by Spawn.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match the strings given to SceneManager.LoadScene, as Program.Start
        // does with MainPlay.
        Engine.AddScene("MainPlay", BuildMainPlay);
        Engine.AddScene("Play", BuildPlay);
    }

    static void BuildMainPlay()
    {
        MakeCamera();
        GameObject sound = Obj("SoundManager");
        sound.tag = "sound";
        // The looping music source becomes BackgroundSound only; the two sources added for
        // AudioSources are separate ones on the same object.
        AudioSource music = sound.AddComponent<AudioSource>();
        music.clip = Clip("music");
        music.loop = true;
        SoundManagerController manager = sound.AddComponent<SoundManagerController>();
        manager.BackgroundSound = music;
        manager.AudioSources = new List<AudioSource> { sound.AddComponent<AudioSource>(), sound.AddComponent<AudioSource>() };
        // Sets one public field per SoundTypes name by reflection. Every enum name therefore needs
        // a same-named field on SoundManagerController: GetField returns null otherwise, and
        // SetValue then throws a NullReferenceException.
        foreach (string clip in Enum.GetNames(typeof(SoundTypes)))
            typeof(SoundManagerController).GetField(clip).SetValue(manager, Clip(clip));
        // Kept across scenes by CreatDataJson, so the store keeps the listener it was started with.
        GameObject data = Obj("DataJson");
        data.AddComponent<CreatDataJson>();
        data.AddComponent<UnityIap>();
        GPS gps = Obj("GPS").AddComponent<GPS>();
        // Adds the pairs IdUser0/Score0 to IdUser2/Score2 in step, so index i of both lists is the
        // same row.
        for (int i = 0; i < 3; i++)
        {
            gps.IdUsers.Add(Label("IdUser" + i, gps.gameObject));
            gps.Scores.Add(Label("Score" + i, gps.gameObject));
        }
        Obj("Admob").AddComponent<DemoAdmob>();
        Obj("StartApp").AddComponent<StartAppBackPlugin>();

        // On this canvas PanelMain starts active, while Maplv and the shop panel start hidden.
        GameObject canvas = Ui("Canvas", null);
        GameObject main = Ui("PanelMain", canvas);
        UIControll ui = Obj("UI").AddComponent<UIControll>();
        ui.PanelMain = main;
        // The same Text is later given to the shop as txtCoinMaplv, so both components write one
        // label.
        ui.txtCoinMaplv = Label("TxtCoin", main);
        ui.BtnRemoveAds = MakeButton("BtnRemoveAds", main);
        GameObject fish = Ui("MenuFish", main);
        fish.AddComponent<SkeletonGraphic>();
        fish.AddComponent<SkeletonAnimation>();
        LoadSkeletonDataAsset skins = fish.AddComponent<LoadSkeletonDataAsset>();
        // Four skeleton assets, player1 to player4: the same count as the Skin1 to Skin4 children
        // that Play builds under the player.
        skins.SkeletonDataAssets = new[] { Skeleton("player1"), Skeleton("player2"), Skeleton("player3"), Skeleton("player4") };
        skins.idle = "idle";
        FeedingF1 feeding = fish.AddComponent<FeedingF1>();
        feeding.idle = "idle";
        feeding.attack = "attack";
        feeding.run = "run";
        Ui("Light", main).AddComponent<xoayAnhsang>();
        Settings(canvas);

        // Maplv starts inactive, so its whole subtree of groups, tiles and hom buttons is inactive
        // in hierarchy and Program.Find cannot reach any of it until Maplv is switched on.
        GameObject map = Ui("Maplv", canvas, false);
        map.AddComponent<Image>();
        ui.Maplv = map;
        ui.listImgBg = new List<Sprite> { Art("map1"), Art("map2"), Art("map3") };
        GameObject levels = Ui("Levels", map);
        levels.AddComponent<LevelManager>();
        // Index 0 is the locked art, 1 the current and 2 the cleared, in that order.
        Sprite[] tileArt = { Art("locked"), Art("current"), Art("cleared") };
        GameObject[] groups = new GameObject[3];
        // Builds 3 groups of 10 tiles, 30 in all. Only Group1 starts active (g == 0), so Group2
        // and Group3 are hidden although Levels is active.
        for (int g = 0; g < 3; g++)
        {
            groups[g] = Ui("Group" + (g + 1), levels, g == 0);
            for (int i = 0; i < 10; i++)
            {
                // Every tile is named Tile, so Program.Find("Tile") returns only the first active
                // one in Engine.Objects order.
                GameObject tile = MakeButton("Tile", groups[g]).gameObject;
                Label("Number", tile);
                ChonLevel level = tile.AddComponent<ChonLevel>();
                // All 30 tiles share one array instance, so an element changed through one
                // ChonLevel changes for every tile.
                level.LsSprite = tileArt;
                level.Effect = Ui("Effect", tile);
            }
        }
        ui.Group1 = groups[0];
        ui.Group2 = groups[1];
        ui.Group3 = groups[2];
        ui.hom1 = MakeButton("hom1", map).gameObject;
        ui.hom2 = MakeButton("hom2", map).gameObject;
        ui.hom3 = MakeButton("hom3", map).gameObject;
        ui.hom4 = MakeButton("hom4", map).gameObject;
        // Passing null leaves this shop's Player empty; the Play scene passes the player object.
        ShopManager shop = Shop(canvas, null);
        shop.txtCoinMaplv = ui.txtCoinMaplv;
        ui.PanelShop = shop.gameObject;
    }

    static void BuildPlay()
    {
        GameObject camera = MakeCamera();
        GameObject background = Obj("BackGround");
        // The background is 40 by 20 units.
        background.AddComponent<SpriteRenderer>().size = new Vector2(40, 20);
        background.AddComponent<LayerOrder>().Order = -10;
        GameObject screen = Obj("Screen");
        // The Screen box, 42 by 22, reaches one unit past the background on each side.
        Box(screen, 42, 22);
        screen.AddComponent<CheckrakhoiScreen>();
        // Templates made under this holder keep activeSelf true but are inactive in hierarchy. A
        // clone instantiated without a parent is a root object, so it comes out active.
        GameObject prefabs = Obj("Prefabs", null, 0, 0, false);
        GameObject canvas = Ui("Canvas", null);
        GameObject hud = Ui("Hud", canvas);

        GameObject player = Obj("Player", null, -8, 0);
        player.tag = "player";
        // Distinct layer numbers are used here: 14 for the player, 10 for PlayerCheckvacham, 8 for
        // the fish and 11 for the Saobien riser.
        player.layer = 14;
        Box(player, 1.5f, 1);
        Game_PlayerControl pc = player.AddComponent<Game_PlayerControl>();
        GameObject body = Obj("Body", player);
        // Each of the four skins gets its own SkeletonAnimation and lightning effect, all under
        // one Body child.
        pc.ListChildPlayer = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            pc.ListChildPlayer[i] = Obj("Skin" + (i + 1), body);
            pc.ListChildPlayer[i].AddComponent<SkeletonAnimation>();
            pc.ListChildPlayer[i].AddComponent<_2dxFX_Lightning>();
        }
        pc.Baove = Obj("Baove", player);
        // The spawn shield is on with the ring that Awake shows; Tatbaove drops both.
        pc.vongbaove = true;
        // These four effect children start inactive under the player.
        pc.Giatdien = Obj("Giatdien", player, 0, 0, false);
        pc.bongbong = Obj("bongbong", player, 0, 0, false);
        pc.bongbong_win = Obj("bongbong_win", player, 0, 0, false);
        pc.EffectHutItem = Obj("EffectHutItem", player, 0, 0, false);
        pc.eat = "eat";
        pc.idle = "idle";
        pc.run = "run";
        pc.speedCamera = 0.1f;
        pc.CameraObject = camera;
        pc.BackGround = background;
        // PlayerCheckvacham is a root object, not a child of Player, so it does not move with the
        // player through the hierarchy. Its 3 by 3 box is larger than the player's 1.5 by 1.
        pc.PlayerCheckvacham = Obj("PlayerCheckvacham");
        pc.PlayerCheckvacham.layer = 10;
        Box(pc.PlayerCheckvacham, 3, 3);
        pc.TrialRender = Obj("TrialRender");
        // The respawn point sits at the player's starting x of -8.
        pc.vitrihoisinh = Obj("vitrihoisinh", null, -8, 0);
        GameObject wall = Obj("TransLightning", null, 8, 0);
        wall.tag = "Lightning";
        // A thin wall, 0.5 wide and 20 tall, at x = 8, 16 units to the right of the player's
        // start.
        Box(wall, 0.5f, 20);
        pc.TransLightning = wall.transform;
        pc.crumch = Prefab("crumch", prefabs);
        pc.crumch.AddComponent<SpriteRenderer>();
        // OrderLayer here and LayerOrder on the background are two different component types.
        pc.crumch.AddComponent<OrderLayer>().layer = 5;
        // RecycleObj ids are 0 for EffectDie and ExploNo and 1 for TextShowDiem.
        pc.EffectDie = Effect("EffectDie", prefabs, 0);
        pc.TextShowDiem = Prefab("TextShowDiem", prefabs);
        pc.TextShowDiem.AddComponent<RecycleObj>().id = 1;
        Obj("Text", pc.TextShowDiem).AddComponent<TextMesh>();
        pc.clip = new List<AudioClip> { Clip("music1"), Clip("music2"), Clip("music3"), Clip("music4") };
        pc.StarOn = Art("star on");
        pc.StarOf = Art("star off");

        pc.txtMang = Label("txtMang", hud);
        pc.txtCoin = Label("txtCoin", hud);
        pc.txtLevelManchoi = Label("txtLevelManchoi", hud);
        pc.txtLightning = Label("txtLightning", hud);
        pc.txtSpeedup = Label("txtSpeedup", hud);
        pc.txtProtected = Label("txtProtected", hud);
        pc.txtScore = Label("txtScore", hud);
        pc.imgScale = Ui("imgScale", hud).AddComponent<Image>();
        pc.PopupWin = Ui("PopupWin", canvas, false);
        pc.txtScoreWin = Label("txtScoreWin", pc.PopupWin);
        pc.txtBestScore = Label("txtBestScore", pc.PopupWin);
        pc.txtCoinWin = Label("txtCoinWin", pc.PopupWin);
        pc.star1 = Ui("star1", pc.PopupWin).AddComponent<Image>();
        pc.star2 = Ui("star2", pc.PopupWin).AddComponent<Image>();
        pc.star3 = Ui("star3", pc.PopupWin).AddComponent<Image>();
        pc.PopupLose = Ui("PopupLose", canvas, false);
        pc.txtScoreLose = Label("txtScoreLose", pc.PopupLose);
        pc.txtBestScoreLose = Label("txtBestScoreLose", pc.PopupLose);
        pc.txtCoinLose = Label("txtCoinLose", pc.PopupLose);
        pc.txtLevelLose = Label("txtLevelLose", pc.PopupLose);
        pc.PopupPause = Ui("PopupPause", canvas, false);
        pc.txtCoinPause = Label("txtCoinPause", pc.PopupPause);
        pc.txtLevelPause = Label("txtLevelPause", pc.PopupPause);
        pc.ThongbaohetItem = Notice("ThongbaohetItem", canvas);
        // The dialogue panel and its Text are handed to both the player and CaControler, so both
        // write the same objects.
        GameObject talk = Ui("PanelHoiThoai", canvas, false);
        pc.PanelHoiThoai = talk;
        pc.TextHoithoai = Label("TextHoithoai", talk);
        pc.CanvasMode2 = Ui("CanvasMode2", canvas, false);
        pc.joytick = pc.CanvasMode2.AddComponent<JoytickControl>();
        GameObject touch = Obj("EasyTouch");
        touch.AddComponent<EasyTouch>();
        touch.AddComponent<EasyTouch2Figer>();
        // Unlike the MainPlay shop, this shop gets the player and four of the HUD labels.
        ShopManager shop = Shop(canvas, player);
        shop.txtCoinPlay = pc.txtCoin;
        shop.txtlightningPlay = pc.txtLightning;
        shop.txtspeedupPlay = pc.txtSpeedup;
        shop.txtbaovePlay = pc.txtProtected;
        pc.PanelShop = shop.gameObject;
        Settings(canvas);

        GameObject sea = Obj("CaControler");
        CaControler ca = sea.AddComponent<CaControler>();
        pc.Cacontroler = sea;
        ca.BackGround = background;
        // A serialized list is empty, never null, in a scene.
        ca.listInt = new List<int>();
        ca.PanelHoiThoai = talk;
        ca.TextHoithoai = pc.TextHoithoai;
        ca.txtTime = Label("txtTime", hud);
        // Right, Left, Bottom and Top sit at x = ±19 and y = ±9.5 under a parent at the origin.
        // That is one unit and half a unit inside the background's edges at ±20 and ±10.
        ca.vitri = new List<Transform>
        {
            Obj("Right", sea, 19, 0).transform, Obj("Left", sea, -19, 0).transform,
            Obj("Bottom", sea, 0, -9.5f).transform, Obj("Top", sea, 0, 9.5f).transform
        };
        // Four kinds, two looks each: the player's sizes 2, 4 and 6 eat them in turn; size 7 is never eaten.
        int[] sizes = { 1, 3, 5, 7 };
        // Scores double from one kind to the next: 5, 10, 20, 40.
        float[] scores = { 5, 10, 20, 40 };
        List<GameObject>[] kinds = new List<GameObject>[4];
        for (int k = 0; k < 4; k++)
        {
            kinds[k] = new List<GameObject>();
            for (int v = 0; v < 2; v++)
            {
                // v is only 0 or 1, so "abc"[v] gives 'a' or 'b'; for example k = 2 and v = 1 name
                // the template Fish3b. Every fish has tag ca and layer 8.
                GameObject f = Prefab("Fish" + (k + 1) + "abc"[v], prefabs, "ca", 8);
                // Boxes grow with the kind, from 0.6 by 0.4 for kind 1 to 2.1 by 1.3 for kind 4.
                Box(f, 0.6f + 0.5f * k, 0.4f + 0.3f * k);
                LoaiCaControler fishControl = f.AddComponent<LoaiCaControler>();
                fishControl.size = sizes[k];
                fishControl.scoreca = scores[k];
                fishControl.swing = "swim";
                fishControl.eat = "eat";
                // The second look of each kind, the b one, is the one with isLeft set.
                fishControl.isLeft = v == 1;
                Obj("Skeleton", f).AddComponent<SkeletonAnimation>();
                // An inactive Star child half a unit above the fish.
                Obj("Star", f, 0, 0.5f, false);
                kinds[k].Add(f);
            }
        }
        ca.loai1 = kinds[0];
        ca.loai2 = kinds[1];
        ca.loai3 = kinds[2];
        ca.loai4 = kinds[3];
        // Skeleton lists exist for kinds 1 to 3 only; there is no caloai4.
        ca.caloai1 = new List<SkeletonDataAsset> { Skeleton("fish1a"), Skeleton("fish1b") };
        ca.caloai2 = new List<SkeletonDataAsset> { Skeleton("fish2a"), Skeleton("fish2b") };
        ca.caloai3 = new List<SkeletonDataAsset> { Skeleton("fish3a"), Skeleton("fish3b") };
        ca.c1 = Ui("c1", hud).AddComponent<SkeletonGraphic>();
        ca.c2 = Ui("c2", hud).AddComponent<SkeletonGraphic>();
        ca.c3 = Ui("c3", hud).AddComponent<SkeletonGraphic>();
        ca.LissBoss = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
        {
            // Three boss templates, each with the default tag and layer and a 3 by 2 box.
            GameObject boss = Prefab("Boss" + i, prefabs);
            Box(boss, 3, 2);
            boss.AddComponent<SkeletonAnimation>();
            BossController bossControl = boss.AddComponent<BossController>();
            bossControl.idle = "idle";
            bossControl.eat = "eat";
            ca.LissBoss.Add(boss);
        }
        // Sua is the only riser with big set. Saobien has tag Star and layer 11 and speed 1.2. Xu
        // has speed -1 and gets an extra XuRoiControll.
        ca.SuaGiatDien = Riser("Sua", prefabs, "s", 0, 1, true);
        ca.StarDiem = Riser("Saobien", prefabs, "Star", 11, 1.2f, false);
        ca.Xuroi = Riser("Xu", prefabs, "x", 0, -1, false);
        ca.Xuroi.AddComponent<XuRoiControll>();
        // The bomb falls at speedbom 1.5 and is given the ExploNo effect, which shares id 0 with
        // EffectDie.
        ca.Bomb = Prefab("Bomb", prefabs, "b");
        Box(ca.Bomb, 0.6f, 0.6f);
        Dichuyenroixuong fall = ca.Bomb.AddComponent<Dichuyenroixuong>();
        fall.speedbom = 1.5f;
        fall.ExploNo = Effect("ExploNo", prefabs, 0);
    }

    /// <summary>
    /// Each scene builds its own camera, tagged MainCamera and placed 10 units back on z.
    /// </summary>
    static GameObject MakeCamera()
    {
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>
    /// Builds the settings cluster the same way in both scenes: five buttons in a row to the left
    /// of the Setting root, plus a hidden touch-mode panel.
    /// </summary>
    static void Settings(GameObject canvas)
    {
        GameObject root = Ui("Setting", canvas);
        ButtonSetting setting = root.AddComponent<ButtonSetting>();
        setting.ShareFace = Fan("ShareFace", root, 1);
        setting.MoreGame = Fan("MoreGame", root, 2);
        setting.Rect_Sound = Fan("Rect_Sound", root, 3);
        setting.Rect_Music = Fan("Rect_Music", root, 4);
        setting.Rect_ModeTouch = Fan("Rect_ModeTouch", root, 5);
        // In both lists index 0 is the off art and 1 the on art.
        setting.listImage = new List<Sprite> { Art("music off"), Art("music on") };
        setting.listImage2 = new List<Sprite> { Art("sound off"), Art("sound on") };
        GameObject panel = Ui("PanelTouch", canvas, false);
        // The cast works only because Ui added a RectTransform, which takes the place of the plain
        // Transform. On an object made by Obj alone it would throw InvalidCastException.
        setting.PanelTouch = (RectTransform)panel.transform;
        setting.ButtonMode1 = Ui("ButtonMode1", panel).AddComponent<Image>();
        setting.ButtonMode2 = Ui("ButtonMode2", panel).AddComponent<Image>();
    }

    /// <summary>
    /// Places a settings button 100 units per place to the left; place 3 gives anchoredPosition
    /// (-300, 0), and places 1 to 5 run from -100 to -500.
    /// </summary>
    static RectTransform Fan(string name, GameObject parent, int place)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>();
        RectTransform rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(-100 * place, 0);
        return rect;
    }

    /// <summary>
    /// Builds a hidden shop panel whose ShopManager points back at that same panel through
    /// ShopPanel. player may be null.
    /// </summary>
    static ShopManager Shop(GameObject canvas, GameObject player)
    {
        GameObject panel = Ui("PanelShop", canvas, false);
        ShopManager shop = panel.AddComponent<ShopManager>();
        shop.ShopPanel = panel;
        shop.Player = player;
        shop.lightning = Label("ShopLightning", panel);
        shop.speedup = Label("ShopSpeedup", panel);
        shop.Baoveprotect = Label("ShopProtect", panel);
        shop.txtItemhut = Label("ShopItemhut", panel);
        shop.txtSoluongCoin = Label("ShopCoin", panel);
        shop.ThongbaohetCoin = Notice("ThongbaohetCoin", panel);
        shop.PanelItem = Ui("PanelItem", panel);
        shop.PanelSkin = Ui("PanelSkin", panel, false);
        shop.BtnItem = MakeButton("BtnItem", panel);
        shop.BtnSkin = MakeButton("BtnSkin", panel);
        // The skin labels start with the texts 400, 1000 and 4000; every other shop label starts
        // empty.
        shop.TextSkin1 = Label("TextSkin1", shop.PanelSkin, "400");
        shop.TextSkin2 = Label("TextSkin2", shop.PanelSkin, "1000");
        shop.TextSkin3 = Label("TextSkin3", shop.PanelSkin, "4000");
        // Here index 0 is the tab-on art and 1 the tab-off art, the reverse of the settings lists'
        // off/on order.
        shop.listBtnShop = new[] { Art("tab on"), Art("tab off") };
        return shop;
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent; with a null
    /// parent they are world coordinates. For example, Right is placed 19 units right of
    /// CaControler.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// All the UI helpers below build on this, so every label, button and notice carries a
    /// RectTransform.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject go = Obj(name, parent, 0, 0, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    /// <summary>
    /// Labels are always active. Program.Show prints a label's text only when it is not empty.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Program's click command needs this Button to be present and interactable, on an object that
    /// is active in hierarchy.
    /// </summary>
    static Button MakeButton(string name, GameObject parent)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// Notices start hidden and carry both a Text and an Animator.
    /// </summary>
    static GameObject Notice(string name, GameObject parent)
    {
        GameObject go = Ui(name, parent, false);
        go.AddComponent<Text>();
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// Without arguments a template keeps the default tag Untagged and layer 0.
    /// </summary>
    static GameObject Prefab(string name, GameObject holder, string tag = "Untagged", int layer = 0)
    {
        GameObject go = Obj(name, holder);
        go.tag = tag;
        go.layer = layer;
        return go;
    }

    /// <summary>
    /// Every riser gets the same 0.6 by 0.6 box and a Sprite child with a SpriteRenderer. speed and
    /// big go straight into the move component.
    /// </summary>
    static GameObject Riser(string name, GameObject holder, string tag, int layer, float speed, bool big)
    {
        GameObject go = Prefab(name, holder, tag, layer);
        Box(go, 0.6f, 0.6f);
        Dichuyenhuonglen move = go.AddComponent<Dichuyenhuonglen>();
        move.speedsua = speed;
        move.check = big;
        Obj("Sprite", go).AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// Effect templates carry a RecycleObj id, an Animator and a ReplayAnimation.
    /// </summary>
    static GameObject Effect(string name, GameObject holder, int id)
    {
        GameObject go = Prefab(name, holder);
        go.AddComponent<RecycleObj>().id = id;
        go.AddComponent<Animator>();
        go.AddComponent<ReplayAnimation>();
        return go;
    }

    static void Box(GameObject go, float width, float height) => go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    /// <summary>
    /// The sprite has a name but no texture.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    /// <summary>
    /// 44100 samples at 44100 Hz in one channel make one second of audio, not streamed.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    static SkeletonDataAsset Skeleton(string name)
    {
        // CreateInstance gives a blank asset; only its name is set.
        SkeletonDataAsset asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        asset.name = name;
        return asset;
    }
}
