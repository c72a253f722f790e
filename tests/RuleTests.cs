/*
 * Each test starts from Play's fresh launch, sets a level, the shop or the player's fields through
 * PlayerPrefs or reflection, spawns prefabs at the player and lets time pass with Wait before
 * reading fields, the saved level list, PlayerPrefs and UI texts. Most begin with Sandbox or
 * StartLevel, and the Waits must come between a spawn or call and its assertions, since the game
 * reacts only while time runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void SizeDecidesWhoEats_ExperienceShrinksAndTheFishGrows()
    {
        Sandbox();
        GameObject bigger = AtPlayer(Sea.loai2[0]);
        Wait(0.1f);
        Assert.Equal(3, Player.somang);
        // The fish that took a life is removed, and the pause lets the player recover before it is
        // fed again.
        bigger.Recycle();
        Run("wait 1.1");
        Player.scorekinhnghiem = 20;
        // At 20 experience a loai1 adds 5 and the size reaches 4; at 70 it adds only 2.5, so the
        // gain per fish shrinks as experience grows.
        AtPlayer(Sea.loai1[0]);
        Wait(0.1f);
        Assert.Equal((25f, 4), (Player.scorekinhnghiem, Player.size));
        // The same kind that took a life at the start is now eaten, because the player has grown.
        AtPlayer(Sea.loai2[0]);
        Wait(0.1f);
        Assert.Equal((30f, 4), (Player.scorekinhnghiem, Player.size));
        Player.scorekinhnghiem = 70;
        AtPlayer(Sea.loai1[0]);
        Wait(0.1f);
        Assert.Equal((72.5f, 6), (Player.scorekinhnghiem, Player.size));
        AtPlayer(Sea.loai3[0]);
        Wait(0.1f);
        Assert.Equal(72.5f + 20f / 3, Player.scorekinhnghiem, 3);
        Assert.Equal(40, Player.scoreplayer);
    }

    [Theory]
    [InlineData(4, 3)]
    [InlineData(3, 2)]
    [InlineData(2, 1)]
    [InlineData(1, 0)]
    public void StarsFollowTheLivesLeft(int lives, int stars)
    {
        Sandbox();
        Player.somang = lives;
        // At 119 experience one small fish ends level 1, so lives 4 to 1 give 3 to 0 stars, saved
        // only in the first entry of LevelSave and shown as lit stars.
        Player.scorekinhnghiem = 119;
        AtPlayer(Sea.loai1[0]);
        Wait(0.1f);
        List<LevelInfor> saved = ReadWriteFile.ReadList<List<LevelInfor>>("LevelSave");
        Assert.Equal(stars, saved[0].NumStar);
        Assert.Equal(0, saved.Skip(1).Sum(l => l.NumStar));
        Assert.Equal(stars, new[] { Player.star1, Player.star2, Player.star3 }.Count(s => s.sprite == Player.StarOn));
    }

    [Fact]
    public void TheShieldSavesALife_AtTheStartAndAfterAnEarlyRestart_TheBossTakesOne()
    {
        // With the shield bought, the bomb met at the start leaves all 4 lives.
        PlayerPrefs.SetInt("protect", 1);
        StartLevel(1, false);
        AtPlayer(Sea.Bomb);
        Wait(2);
        Assert.Equal(4, Player.somang);
        Run("call Game_PlayerControl.RestartPlay", "wait 4");
        Assert.True(Player.vongbaove);
        // After the restart's shield wears off, BatBaove raises it again, so a second bomb also
        // takes nothing; the boss, met past the shield, takes one life.
        Run("wait 1.1", "call Game_PlayerControl.BatBaove");
        AtPlayer(Sea.Bomb);
        Wait(0.1f);
        Assert.Equal(4, Player.somang);
        Wait(5.1f);
        AtPlayer(Sea.LissBoss[0]);
        Wait(0.1f);
        Assert.Equal(3, Player.somang);
    }

    [Fact]
    public void ShopPrices_OwnedSkinsAreFree_AndTheListSurvivesARestart()
    {
        PlayerPrefs.SetInt("_coin", 10);
        Run("call UIControll.btnShop", "call ShopManager.btnItemhut");
        // The 10 coins buy exactly one speed-up item, which leaves nothing for the shield or skin
        // 2.
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("_coin"), PlayerPrefs.GetInt("itemhut")));
        Assert.Equal("1", Text("ShopSpeedup"));
        Run("call ShopManager.btnProtect", "call ShopManager.ButtonMuaSkin 2");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("protect"), PlayerPrefs.GetInt("skinplayer")));
        Assert.Equal("You have not enough coin!", Text("ThongbaohetCoin"));
        PlayerPrefs.SetInt("_coin", 1000);
        // Skin 2 takes all 1000 coins; choosing skin 0 and then skin 2 again costs nothing, so the
        // coins stay at 0.
        Run("call ShopManager.ButtonMuaSkin 2", "call ShopManager.ButtonMuaSkin 0", "call ShopManager.ButtonMuaSkin 2");
        Assert.Equal((0, 2), (PlayerPrefs.GetInt("_coin"), PlayerPrefs.GetInt("skinplayer")));
        // A restart reloads the skin list from its saved file, with skins 0 and 2 owned.
        Program.Start(saves);
        Assert.Equal(new[] { 1, 0, 1, 0 }, CreatDataJson.player.Select(p => p.active));
    }

    [Fact]
    public void TilesShowClearedCurrentAndLocked_ALockedTileStartsNothing()
    {
        PlayerPrefs.SetFloat("Maxlv", 3);
        Run("call UIControll.btnPlay");
        // With Maxlv 3, tile 2 is cleared, 3 is current and 4 is locked; only the cleared tile
        // shows its second child.
        Assert.Equal(new[] { "cleared", "current", "locked" }, new[] { "2", "3", "4" }.Select(n => Find(n).GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { true, false }, new[] { "2", "3" }.Select(n => Find(n).transform.GetChild(1).gameObject.activeSelf));
        // A locked tile leaves the map open and sets no level.
        Run("click 4");
        Assert.NotNull(Find("Maplv"));
        Assert.Equal(0, PlayerPrefs.GetFloat("_level"));
    }

    [Fact]
    public void EveryLevelFileNamesPrefabsTheSceneHolds()
    {
        Sandbox();
        int[] total = new int[31];
        for (int n = 1; n <= 30; n++)
        {
            Sea.CreatLevel(n);
            Assert.Equal(16, Sea.listInt.Count);
            List<GameObject>[] kinds = { Sea.loai1, Sea.loai2, Sea.loai3, Sea.loai4 };
            // Entries 1, 3, 5 and so on index the four kinds, two pairs each: pairs 0 and 1 use
            // loai1, pairs 6 and 7 use loai4.
            for (int i = 0; i < 16; i += 2)
                Assert.InRange(Sea.listInt[i + 1], 0, kinds[i / 4].Count - 1);
            // The even entries, summed, must be larger for level 30 than for level 1.
            total[n] = Enumerable.Range(0, 8).Sum(i => Sea.listInt[2 * i]);
        }
        Assert.True(total[30] > total[1]);
    }

    [Fact]
    public void WalledLevelsKeepTheFishBehindTheWall_AndTheSeaSwimsLeft_AtOneRateAfterARestart()
    {
        StartLevel(3);
        Assert.Equal(0, PlayerPrefs.GetInt("chedochoi"));
        // A touch at the right edge pulls the player right for 2 seconds, but the player stays
        // between x 7 and the wall.
        Run("touch 1280 360", "wait 2");
        Assert.InRange(Player.transform.position.x, 7, Player.TransLightning.position.x);
        Assert.True(Player.checkset);
        Assert.Equal(2, Player.ChildPlayer.GetComponent<_2dxFX_Lightning>()._Value2);
        GameObject fish = Engine.Objects.First(o => o.tag == "ca" && o.activeInHierarchy);
        float x = fish.transform.position.x;
        Wait(0.5f);
        Assert.True(fish.transform.position.x < x);
        Run("call Game_PlayerControl.RestartPlay");
        // The fish left after the restart are removed, so whatever is counted later was spawned
        // afresh.
        foreach (GameObject o in Engine.Objects.Where(o => o.tag == "ca" && o.activeInHierarchy)) o.Recycle();
        Wait(3.05f);
        Assert.InRange(Engine.Objects.Count(o => o.tag == "ca" && o.activeInHierarchy), 1, 10);
        Program.Start(saves);
        StartLevel(4);
        Assert.Equal(1, PlayerPrefs.GetInt("chedochoi"));
        Assert.Null(Find("TransLightning"));
    }

    [Theory]
    [InlineData(5, false)]
    [InlineData(6, true)]
    public void BombsFallOnlyPastLevelFive(int level, bool bombs)
    {
        StartLevel(level);
        // Zeroing the private random field makes the next spawn take the branch that drops items,
        // so level 5 shows no bombs while level 6 does.
        typeof(CaControler).GetField("random", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Sea, 0);
        Wait(1.1f);
        Assert.Equal(bombs, Engine.Objects.Any(o => o.name == "Bomb(Clone)"));
        Assert.Contains(Engine.Objects, o => o.name == "Sua(Clone)");
    }

    [Fact]
    public void TheBossOfLevelTenAppearsAtARandomHeight_OnceAfterAVideoRevive_AndNotInLevelEleven()
    {
        StartLevel(10);
        GameObject boss = Find("Boss1(Clone)");
        Assert.NotEqual(0, boss.transform.position.y);
        Assert.InRange(boss.transform.position.y, -10, 10);
        Player.somang = 1;
        Player.vongbaove = false;
        AtPlayer(Sea.Bomb);
        // One life, no shield and a bomb bring up the lose screen; after the video revive there is
        // still just one boss.
        Run("wait 0.1", "call Game_PlayerControl.btnVideoAdsHoiSinh");
        Assert.Single(Engine.Objects, o => o.name == "Boss1(Clone)" && o.activeInHierarchy);
        // One fish short of MaxScoreLv, the next fish wins; level 11 then starts without the boss.
        Player.scorekinhnghiem = Player.MaxScoreLv - 1;
        AtPlayer(Sea.loai1[0]);
        Run("wait 0.1", "call Game_PlayerControl.LoadSeenPlay", "call CaControler.btnSkip");
        Assert.Equal(11, PlayerPrefs.GetFloat("_level"));
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Boss1(Clone)" && o.activeInHierarchy);
    }

    [Fact]
    public void OnlyAHigherScoreIsPosted()
    {
        // Only 250, lower than the 300 already posted, is refused and logged.
        foreach (int score in new[] { 100, 200, 300, 250 })
            GPS.Ins.PostToLeaderboard(score, "rows");
        Assert.Single(Regex.Matches(log.ToString(), "Not reporting score"));
        Assert.Contains("250 <= 300", log.ToString());
    }

    [Theory]
    [InlineData(10, "king of sea")]
    [InlineData(20, "dead ocean")]
    [InlineData(30, "Nothing can stop you")]
    public void ADialogueComesBeforeLevelsElevenAndTwentyOne_AndAfterThirty(int level, string words)
    {
        StartLevel(level);
        // Winning level 10, 20 or 30 loads the dialogue that belongs after it.
        Player.scorekinhnghiem = Player.MaxScoreLv - 1;
        AtPlayer(Sea.loai1[0]);
        Run("wait 0.1", "call Game_PlayerControl.LoadSeenPlay");
        Assert.Contains(words, Text("TextHoithoai"));
    }

    [Fact]
    public void ReplayingAWonLevelStaysOnIt_AndEscapeDoesNotPauseTheLoseScreen_ButDoesAfterAVideoRevive()
    {
        Sandbox();
        Player.scorekinhnghiem = 119;
        AtPlayer(Sea.loai1[0]);
        // Restarting after a win keeps level 1 rather than moving on.
        Run("wait 0.1", "call Game_PlayerControl.RestartPlay");
        Assert.Equal(1, PlayerPrefs.GetFloat("_level"));
        Assert.Equal("1", Text("txtLevelManchoi"));
        Player.somang = 1;
        Wait(5.1f);
        AtPlayer(Sea.Bomb);
        // On the lose screen Escape opens no pause, but after a video revive it does.
        Run("wait 0.1", "key Escape");
        Assert.Null(Find("PopupPause"));
        Assert.NotNull(Find("PopupLose"));
        Run("call Game_PlayerControl.btnVideoAdsHoiSinh", "key Escape");
        Assert.NotNull(Find("PopupPause"));
    }
}
