/*
 * Plays the game's jobs end to end, one test per job, using the Play base class's helpers Run,
 * Find, Text, Sandbox, AtPlayer, StartLevel and Wait. A test usually writes PlayerPrefs first,
 * then starts the game, a level or a sandbox, and feeds Run script lines such as call Class.Method
 * with an argument, click, touch, release, key and wait. It then checks what those steps left
 * behind: objects found by name, UI texts, PlayerPrefs values, component state, Time.timeScale and
 * lines in the captured log.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in shared/JOBS.md, through the scenes as example/ builds them.</summary>
public class JobTests : Play
{
    [Fact]
    public void StartAndMainMenu()
    {
        // Coins and skin are written before Program.Start, so the menu comes up already showing
        // them.
        PlayerPrefs.SetInt("_coin", 400);
        PlayerPrefs.SetInt("skinplayer", 2);
        Program.Start(saves);
        Assert.True(Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        // The shop table is read back from JSON in PlayerPrefs, so Start must have written
        // DataShopPlayer, and its entry 3 must carry a giatien of 4000.
        Assert.Equal(4000, JsonHelper.FromJson<DataPlayerShop>(PlayerPrefs.GetString("DataShopPlayer"))[3].giatien);
        Assert.True(Social.localUser.authenticated);
        Assert.Equal("400", Text("TxtCoin"));
        // Saved skin 2 shows the skeleton named player3, and choosing skin 1 below gives player2,
        // so the asset number runs one above the saved index.
        Assert.Equal("player3", Find("MenuFish").GetComponent<SkeletonGraphic>().skeletonDataAsset.name);
        Run("call UIControll.btnShop", "call ShopManager.ButtonSkin", "call ShopManager.ButtonMuaSkin 1", "call ShopManager.btnTatShop");
        Run("call UIControll.btnPlay", "call UIControll.btnBack");
        Assert.Equal("player2", Find("MenuFish").GetComponent<SkeletonGraphic>().skeletonDataAsset.name);
    }

    [Fact]
    public void Settings()
    {
        // btnSetting toggles the panel: after half a second ShareFace is at full scale, and a
        // second press brings it back to zero.
        Run("call ButtonSetting.btnSetting", "wait 0.5");
        Assert.Equal(Vector3.one, Find("ShareFace").transform.localScale);
        Run("call ButtonSetting.btnSetting", "wait 0.5");
        Assert.Equal(Vector3.zero, Find("ShareFace").transform.localScale);
        // btnBgMusic writes bgMusic 1 and stops the background source, and btnMusic writes Sound
        // 1.
        Run("call ButtonSetting.btnBgMusic", "call ButtonSetting.btnMusic");
        Assert.Equal(1, PlayerPrefs.GetInt("bgMusic"));
        Assert.False(Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        // Choosing control mode 1 is saved as Chonkieuchoi 1 and turns ButtonMode2 white.
        Run("call ButtonSetting.btnPanelTouch", "call ButtonSetting.Chonkieudichuyen 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Chonkieuchoi"));
        Assert.Equal(Color.white, Find("ButtonMode2").GetComponent<Image>().color);
        Run("call ButtonSetting.btnRateGame", "call UIControll.btnMoregame", "call ButtonSetting.btnShareFace");
        // The three presses must leave exactly two Play Store Open URL lines in the log and one
        // Facebook share line that names a Play Store link.
        Assert.Equal(2, Regex.Matches(log.ToString(), "Open URL: https://play.google.com/store/apps/").Count);
        Assert.Contains("Facebook share: https://play.google.com", log.ToString());
    }

    [Fact]
    public void LevelMap()
    {
        // With Maxlv 12, btnPlay must bring up a map that has no Group1 but does have a button
        // named 12, whose first child's Text reads 12.
        PlayerPrefs.SetFloat("Maxlv", 12);
        Run("call UIControll.btnPlay");
        Assert.Null(Find("Group1"));
        Assert.Equal("12", Find("12").transform.GetChild(0).GetComponent<Text>().text);
        Run("call UIControll.btnMap2_3");
        Assert.NotNull(Find("30"));
        // Paging back through the maps and pressing btnBack must remove Maplv and leave PanelMain.
        Run("call UIControll.btnMap3_2", "call UIControll.btnMap2_1", "call UIControll.btnMap1_2", "call UIControll.btnBack");
        Assert.Null(Find("Maplv"));
        Assert.NotNull(Find("PanelMain"));
        // Clicking the button named 12 stores 12 as the float _level and shows 12 in
        // txtLevelManchoi.
        Run("call UIControll.btnPlay", "click 12");
        Assert.Equal(12, PlayerPrefs.GetFloat("_level"));
        Assert.Equal("12", Text("txtLevelManchoi"));
    }

    [Fact]
    public void Shop()
    {
        // From 430 coins, one each of lightning, itemhut and protect leaves 400, so the three cost
        // 30 together.
        PlayerPrefs.SetInt("_coin", 430);
        Run("call UIControll.btnShop", "call ShopManager.btnLightning", "call ShopManager.btnItemhut", "call ShopManager.btnProtect");
        Assert.Equal(new[] { 400, 1, 1, 1 }, new[] { "_coin", "lightning", "itemhut", "protect" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal("400", Text("ShopCoin"));
        Run("call ShopManager.ButtonSkin", "call ShopManager.ButtonMuaSkin 1");
        Assert.Equal(1, PlayerPrefs.GetInt("skinplayer"));
        Assert.Equal(1, JsonHelper.FromJson<DataPlayerShop>(PlayerPrefs.GetString("DataShopPlayer"))[1].active);
        Assert.Equal("Done", Text("TextSkin1"));
        // Lightning cost at most 30 and now fails for lack of coin, so buying skin 1 must have
        // taken the 400 below that price.
        Run("call ShopManager.ButtonItem", "call ShopManager.btnLightning");
        Assert.Equal("You have not enough coin!", Text("ThongbaohetCoin"));
        // Closing the shop takes PanelShop out of Find's reach and sets Time.timeScale back to 1.
        Run("call ShopManager.btnTatShop");
        Assert.Null(Find("PanelShop"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelStartsAndFills()
    {
        PlayerPrefs.SetFloat("Maxlv", 1);
        Run("call UIControll.btnPlay", "click 1");
        Assert.StartsWith("Welcome", Text("TextHoithoai"));
        // Each btnSkip moves the dialogue on; after three skips it shows the items hint, and no
        // object tagged ca is active yet.
        Run("call CaControler.btnSkip", "call CaControler.btnSkip", "call CaControler.btnSkip");
        Assert.Equal("Using the items to power up!", Text("TextHoithoai"));
        Assert.DoesNotContain(Engine.Objects, o => o.tag == "ca" && o.activeInHierarchy);
        // A fourth skip and three seconds close PanelHoiThoai; Sea.listInt must then hold this
        // exact 16-entry pattern, and a Fish1b clone must be active.
        Run("call CaControler.btnSkip", "wait 3");
        Assert.Null(Find("PanelHoiThoai"));
        Assert.Equal(new[] { 2, 1, 1, 0, 1, 1, 0, 0, 1, 1, 0, 0, 1, 1, 0, 0 }, Sea.listInt);
        Assert.Contains(Engine.Objects, o => o.name == "Fish1b(Clone)" && o.activeInHierarchy);
    }

    [Fact]
    public void MovingTheFish()
    {
        Sandbox();
        float start = Player.transform.position.x;
        // 1280, 360 is the right edge at mid height of the stub's 1280 by 720 screen; ten seconds
        // of touching there must move the fish more than 5 units right.
        Run("touch 1280 360", "wait 10");
        Assert.True(Player.transform.position.x > start + 5);
        // After those ten seconds the camera x must lie between 10 and 11.12 and the fish x
        // between 10 and 20.01.
        Assert.InRange(Find("Main Camera").transform.position.x, 10, 11.12f);
        Assert.InRange(Player.transform.position.x, 10, 20.01f);
        // Mode 1 brings up CanvasMode2, where a 100-pixel drag left from the centre must move the
        // fish more than half a unit left within half a second.
        Run("release", "call ButtonSetting.Chonkieudichuyen 1");
        Assert.NotNull(Find("CanvasMode2"));
        Vector3 before = Player.transform.position;
        Run("touch 640 360", "touch 540 360", "wait 0.5");
        Assert.True(Player.transform.position.x < before.x - 0.5f);
        // A fresh touch after a release sets speedMode2 to 3, and 0.4 seconds later it has dropped
        // to 1.5.
        Run("release", "touch 640 360");
        Assert.Equal(3, Player.speedMode2);
        Run("wait 0.4");
        Assert.Equal(1.5f, Player.speedMode2);
    }

    [Fact]
    public void EatingAndGrowing()
    {
        PlayerPrefs.SetInt("skinplayer", 1);
        Sandbox();
        // With skinplayer 1, eating a loai1 fish scores 6 and spawns a TextShowDiem clone whose
        // child reads +6.
        AtPlayer(Sea.loai1[0]);
        Wait(0.1f);
        Assert.Equal(6, Player.scoreplayer);
        Assert.Equal("+6", Engine.Objects.First(o => o.name == "TextShowDiem(Clone)").transform.GetChild(0).GetComponent<TextMesh>().text);
        // A StarDiem adds 10 (6 to 16), and a Xuroi adds one coin to _coin.
        AtPlayer(Sea.StarDiem);
        Wait(0.1f);
        Assert.Equal(16, Player.scoreplayer);
        AtPlayer(Sea.Xuroi);
        Wait(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("_coin"));
        // A SuaGiatDien disables the Player component, which is enabled again within three
        // seconds.
        AtPlayer(Sea.SuaGiatDien);
        Wait(0.1f);
        Assert.False(Player.enabled);
        Wait(3);
        Assert.True(Player.enabled);
    }

    [Fact]
    public void LivesAndLosing()
    {
        Sandbox();
        // A loai4 fish leaves the player with 3 lives and its GameObject inactive.
        GameObject big = AtPlayer(Sea.loai4[0]);
        Wait(0.1f);
        Assert.Equal(3, Player.somang);
        Assert.False(Player.gameObject.activeSelf);
        // Once the big fish is recycled, the player returns within a second with vongbaove set,
        // and vongbaove is cleared 5.1 seconds later.
        big.Recycle();
        Wait(1);
        Assert.True(Player.gameObject.activeSelf);
        Assert.True(Player.vongbaove);
        Wait(5.1f);
        Assert.False(Player.vongbaove);
        // With one life left, a Bomb brings up PopupLose with Level 1 Defeate! and txtMang reading
        // x0.
        Player.somang = 1;
        AtPlayer(Sea.Bomb);
        Wait(0.1f);
        Assert.NotNull(Find("PopupLose"));
        Assert.Equal("Level 1 Defeate!", Text("txtLevelLose"));
        Assert.Equal("x0", Text("txtMang"));
    }

    [Fact]
    public void WinningAndProgress()
    {
        Sandbox();
        // One loai1 fish with the default skin adds 5, taking 119 to 124 and winning level 1, so
        // _level and Maxlv become 2 and bestscore becomes 124.
        Player.scorekinhnghiem = Player.scoreplayer = 119;
        AtPlayer(Sea.loai1[0]);
        Wait(0.1f);
        Assert.Equal(new[] { 2f, 2f, 124f }, new[] { "_level", "Maxlv", "bestscore" }.Select(k => PlayerPrefs.GetFloat(k)));
        // The first entry in LevelSave, read through ReadWriteFile, must hold three stars.
        Assert.Equal(3, ReadWriteFile.ReadList<System.Collections.Generic.List<LevelInfor>>("LevelSave")[0].NumStar);
        Wait(2.1f);
        Assert.Equal("Score      124", Text("txtScoreWin"));
        // LoadSeenPlay closes PopupWin and starts level 2 with the score back at 0.
        Run("call Game_PlayerControl.LoadSeenPlay");
        Assert.Null(Find("PopupWin"));
        Assert.Equal("2", Text("txtLevelManchoi"));
        Assert.Equal(0, Player.scoreplayer);
    }

    [Fact]
    public void ItemsInPlay()
    {
        PlayerPrefs.SetInt("lightning", 1);
        PlayerPrefs.SetInt("itemhut", 1);
        PlayerPrefs.SetInt("protect", 1);
        Sandbox();
        // GiatDien disables a nearby loai4 fish's LoaiCaControler and shows its second child for
        // about three seconds.
        GameObject big = AtPlayer(Sea.loai4[0], 6);
        Wait(0.1f);
        Run("call Game_PlayerControl.GiatDien");
        Assert.False(big.GetComponent<LoaiCaControler>().enabled);
        Assert.True(big.transform.GetChild(1).gameObject.activeSelf);
        Wait(3);
        Assert.True(big.GetComponent<LoaiCaControler>().enabled);
        big.Recycle();
        // HutEnemy pulls in a loai1 fish and a Xuroi at offsets 3 and -3 within a second: the fish
        // scores 5 and the Xuroi gives one coin.
        AtPlayer(Sea.loai1[0], 3);
        AtPlayer(Sea.Xuroi, -3);
        Run("call Game_PlayerControl.HutEnemy", "wait 1");
        Assert.Equal(5, Player.scoreplayer);
        Assert.Equal(1, PlayerPrefs.GetInt("_coin"));
        Run("call Game_PlayerControl.BatBaove");
        Assert.True(Player.vongbaove);
        // The single lightning has been spent, so a second GiatDien shows the no-item notice.
        Run("call Game_PlayerControl.GiatDien");
        Assert.Equal("You have not this item!", Text("ThongbaohetItem"));
    }

    [Fact]
    public void PauseHomeAndShopInPlay()
    {
        Sandbox();
        // Pausing stops time and names the level Level1, and ClosePause restores timeScale 1.
        Run("call Game_PlayerControl.ShowPopupPause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Level1", Text("txtLevelPause"));
        Run("call Game_PlayerControl.ClosePause");
        Assert.Equal(1, Time.timeScale);
        // Escape during play opens PopupPause again.
        Run("key Escape");
        Assert.NotNull(Find("PopupPause"));
        // BatShop opens the shop over the level with isPause set and time stopped, and btnTatShop
        // clears isPause.
        Run("call Game_PlayerControl.ClosePause", "call Game_PlayerControl.BatShop");
        Assert.NotNull(Find("PanelShop"));
        Assert.True(Player.isPause);
        Assert.Equal(0, Time.timeScale);
        Run("call ShopManager.btnTatShop");
        Assert.False(Player.isPause);
        Run("call Game_PlayerControl.BackHome");
        Assert.NotNull(Find("PanelMain"));
    }

    [Fact]
    public void ReviveAndRewards()
    {
        // Level 11 is started with 60 coins, and vongbaove is cleared before the bomb so that the
        // bomb takes the last life.
        PlayerPrefs.SetInt("_coin", 60);
        StartLevel(11);
        Player.somang = 1;
        Player.vongbaove = false;
        AtPlayer(Sea.Bomb);
        // A paid revive takes 50 coins (60 to 10), shows 10 in txtCoin and brings the player back
        // with one life.
        Run("wait 0.1", "call Game_PlayerControl.btnHoiSinh");
        Assert.Equal(10, PlayerPrefs.GetInt("_coin"));
        Assert.Equal("10", Text("txtCoin"));
        Assert.True(Player.gameObject.activeSelf);
        Assert.Equal(1, Player.somang);
        Wait(6.1f);
        AtPlayer(Sea.Bomb);
        // With only 10 coins left, a second paid revive fails with the not-enough-coin notice.
        Run("wait 0.1", "call Game_PlayerControl.btnHoiSinh");
        Assert.Equal("You have not enough coin!", Text("ThongbaohetItem"));
        // The video revive restores 3 lives and closes PopupLose, and the video reward adds 50
        // coins (10 to 60).
        Run("call Game_PlayerControl.btnVideoAdsHoiSinh");
        Assert.Equal(3, Player.somang);
        Assert.Null(Find("PopupLose"));
        Run("call Game_PlayerControl.btnVideoAdsCongCoin");
        Assert.Equal(60, PlayerPrefs.GetInt("_coin"));
        Run("call Game_PlayerControl.TestCongCoin");
        Assert.Equal(40000, PlayerPrefs.GetInt("_coin"));
    }

    [Fact]
    public void EnemyFishAndBosses()
    {
        Sandbox();
        // A loai2 and a loai1 fish are placed together at offset 6; within 0.1 seconds the loai1
        // is inactive.
        GameObject big = AtPlayer(Sea.loai2[0], 6), small = AtPlayer(Sea.loai1[0], 6);
        Wait(0.1f);
        Assert.False(small.activeSelf);
        // A SuaGiatDien there disables the loai2 fish's LoaiCaControler until some time within the
        // next four seconds.
        AtPlayer(Sea.SuaGiatDien, 6);
        Wait(0.1f);
        Assert.False(big.GetComponent<LoaiCaControler>().enabled);
        Wait(4);
        Assert.True(big.GetComponent<LoaiCaControler>().enabled);
        // Two seconds after being placed at offset 5, a boss must sit 4.5 to 4.9 units right of
        // the player with an x scale of 1.
        GameObject boss = AtPlayer(Sea.LissBoss[0], 5);
        Wait(2);
        Assert.InRange(boss.transform.position.x - Player.transform.position.x, 4.5f, 4.9f);
        Assert.Equal(1, boss.transform.localScale.x);
    }

    [Fact]
    public void ThingsInTheSea()
    {
        Sandbox();
        GameObject star = AtPlayer(Sea.StarDiem, 5);
        Assert.InRange(star.transform.GetChild(0).localScale.x, 0.3f, 1);
        // A bomb is placed 4 units above the star; after one second the star must be at y 1.2 and
        // the bomb at 2.5, each within 0.05.
        GameObject bomb = Sea.Bomb.Spawn(star.transform.position + new Vector3(0, 4, 0));
        Wait(1);
        Assert.Equal(1.2f, star.transform.position.y, 0.05f);
        Assert.Equal(2.5f, bomb.transform.position.y, 0.05f);
        // A loai4 fish on the bomb makes both inactive and activates an ExploNo clone, which goes
        // inactive again after three seconds.
        GameObject fish = Sea.loai4[0].Spawn(bomb.transform.position);
        Wait(0.1f);
        Assert.False(bomb.activeSelf);
        Assert.False(fish.activeSelf);
        GameObject blast = Engine.Objects.First(o => o.name == "ExploNo(Clone)");
        Assert.True(blast.activeSelf);
        Wait(3);
        Assert.False(blast.activeSelf);
        // The blast found once above turns active again, so the second explosion reuses the same
        // ExploNo object.
        Sea.Bomb.Spawn(fish.transform.position);
        Sea.loai4[0].Spawn(fish.transform.position);
        Wait(0.1f);
        Assert.True(blast.activeSelf);
        Wait(3);
        Assert.False(blast.activeSelf);
        // Raised to y 10.9, the star goes inactive within half a second.
        star.transform.position = new Vector3(0, 10.9f, 0);
        Wait(0.5f);
        Assert.False(star.activeSelf);
        Assert.Equal(-10, Find("BackGround").GetComponent<Renderer>().sortingOrder);
    }

    [Fact]
    public void Leaderboards()
    {
        // GPS must already be signed in, and the two buttons must log the leaderboard with its id
        // and the achievements view.
        Assert.True(GPS.Ins.Authenticated);
        Run("call UIControll.btnLeaderBoard", "call UIControll.btnAtrischment");
        Assert.Contains("Leaderboard LEADERBOARD_ID_PLACEHOLDER", log.ToString());
        Assert.Contains("Achievements", log.ToString());
        // Posting 300 and then 200 to one board leaves a single row for the local user at 300 and
        // a blank Score1, while the other board keeps its own 200.
        GPS.Ins.PostToLeaderboard(300, "board");
        GPS.Ins.PostToLeaderboard(200, "board");
        Run("call GPS.LoadListScore board");
        Assert.Equal(new[] { "local", "300", "" }, new[] { Text("IdUser0"), Text("Score0"), Text("Score1") });
        GPS.Ins.PostToLeaderboard(200, "other");
        Run("call GPS.LoadListScore other");
        Assert.Equal("200", Text("Score0"));
    }

    [Fact]
    public void AdsAndTheStore()
    {
        // Counts interstitial lines in the log, so each check compares against a count taken
        // before the step.
        int Ads() => Regex.Matches(log.ToString(), "Interstitial ad shown").Count;
        int shown = Ads();
        // Without a payment, remove-ads leaves its button interactable.
        Run("click BtnRemoveAds");
        Assert.True(Find("BtnRemoveAds").GetComponent<Button>().interactable);
        Sandbox();
        Run("call Game_PlayerControl.ShowPopupPause");
        Assert.Equal(shown + 1, Ads());
        Run("call Game_PlayerControl.BackHome");
        // With PaysInTest set, the purchase turns the button off; after that, Escape on the menu
        // shows no interstitial and sets quitRequested.
        UnityEngine.Purchasing.UnityPurchasing.PaysInTest = true;
        Run("click BtnRemoveAds");
        Assert.False(Find("BtnRemoveAds").GetComponent<Button>().interactable);
        shown = Ads();
        Run("key Escape");
        Assert.Equal(shown, Ads());
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Sound()
    {
        SoundManagerController sound = SoundManagerController.Instance;
        // Three quick presses play three sources at once; after 1.1 seconds another press leaves
        // one playing, and the count stays at three, so no source is added.
        Run("call ButtonSetting.btnSetting", "call ButtonSetting.btnSetting", "call ButtonSetting.btnSetting");
        Assert.Equal(3, sound.AudioSources.Count(s => s.isPlaying));
        Run("wait 1.1", "call ButtonSetting.btnSetting");
        Assert.Equal(1, sound.AudioSources.Count(s => s.isPlaying));
        Assert.Equal(3, sound.AudioSources.Count);
        Run("wait 1.1", "call ButtonSetting.btnMusic", "call ButtonSetting.btnSetting");
        Assert.Equal(1, sound.AudioSources.Count(s => s.isPlaying));
        // btnBgMusic stops the background source, and a second press starts it again.
        Run("call ButtonSetting.btnBgMusic");
        Assert.False(sound.BackgroundSound.isPlaying);
        Run("call ButtonSetting.btnBgMusic");
        Assert.True(sound.BackgroundSound.isPlaying);
    }
}
