// The lobby jobs (DESIGN.md section 5: 1-12, 21, 23), run through the start's scenes and host.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// These are prefixes for Play.At paths: Common and Main end in a slash so a child name can be
    /// appended directly, while SkinRoot does not, so its children are reached with GetChild or by
    /// adding "/".
    /// </summary>
    const string Common = "UIRoot/CommonPanel/", Main = "UIRoot/GameMainPanel/", SkinRoot = "UIRoot/SkinPanel/Grid";

    // A later run of the game on the same saved data; the earlier run, disposed after it, only resets the engine again.
    static Play Again(Play old) => new Play(1, old.DataPath);

    /// <summary>
    /// The tests treat source 0 as the music channel and the sources after it as effect channels,
    /// which take effects in turn.
    /// </summary>
    static AudioSource[] Sources() => AudioManager.Instance.GetComponents<AudioSource>();

    /// <summary>
    /// The two-second wait lets the loading panel finish, so every test starting here begins in the
    /// lobby; seed fixes UnityEngine.Random for picks such as the sign-in values.
    /// </summary>
    static Play Lobby(int seed = 1)
    {
        Play play = new Play(seed);
        play.Do("wait 2");
        return play;
    }

    [Fact]
    public void Job01_LoadingLeadsToTheLobby()
    {
        // A bare Play is used here, not Lobby, so the loading panel can be checked before any time
        // passes.
        using var play = new Play(1);
        Assert.True(Play.Shown("UIRoot/LoadingPanel"));
        play.Do("wait 2");
        Assert.False(Play.Shown("UIRoot/LoadingPanel"));
        Assert.True(Play.Shown("UIRoot/CommonPanel"));
        Assert.True(Play.Shown("UIRoot/GameMainPanel"));
        Assert.NotNull(StartEffectController.Instance);
    }

    [Fact]
    public void Job02_LobbyShowsSavedDataMusicScoreBoardsAndIdle()
    {
        using Play first = Lobby();
        // These are written in the first run's saved data; Again reuses its DataPath, so the
        // second run must load them.
        GameData.Instance.BestScore = 321;
        GameData.Instance.DiamondAllNum = 45;
        using Play play = Again(first);
        // Show prints each label as "Name: text", so Contains matches label and value together.
        string shown = play.Do("wait 2\nshow");
        Assert.Contains("DiamondNum: 45", shown);
        Assert.Contains("GiftTime: 00:00", shown);
        Assert.Contains("GiftDiamond: +20", shown);
        Assert.Contains("BestScore: 321", shown);
        Assert.Contains("PlayLabel: Play", shown);
        Assert.True(Play.Shown(Common + "GiftBtn/TanHao"));
        Assert.Equal("bgm_MainPanel", Sources()[0].clip.name);
        Assert.True(Sources()[0].isPlaying);
        // Every score text in the 3D lobby effect shows the loaded best score, not only the first.
        Assert.All(StartEffectController.Instance.scoreTextMeshList, t => Assert.Equal("321", t.text));
        play.Do("wait 5");
        // The trigger name is matched only by its "idle" prefix, so any idle variant passes.
        Assert.Contains(PlayerController.Instance.GetComponent<Animator>().firedTriggers, t => t.StartsWith("idle"));
    }

    [Fact]
    public void Job03_SwipeTurnsTheLobbyCameraWithinItsRangeAndBack()
    {
        using var play = Lobby();
        Transform pivot = StartEffectController.Instance.rotateTrans;
        // A 1000 swipe turns the pivot about 5 to 8 degrees, while 6000 stops near 40 to 45, so
        // the turn is capped rather than proportional.
        play.Do("swipe 1000");
        Assert.InRange(pivot.eulerAngles.y, 5f, 8.1f);
        play.Do("wait 0.5");
        // Precision 3 means three decimal places: half a second is enough for the camera to spring
        // fully back.
        Assert.Equal(0f, pivot.eulerAngles.y, 3);
        play.Do("swipe 6000");
        Assert.InRange(pivot.eulerAngles.y, 40f, 45f);
        play.Do("wait 0.5\nswipe -6000");
        // eulerAngles wraps into 0 to 360, so a turn of about -40 to -45 degrees reads as 315 to
        // 320.
        Assert.InRange(pivot.eulerAngles.y, 315f, 320f);
        play.Do("wait 0.5");
        Assert.Equal(0f, pivot.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void Job04_FreeGiftPaysAfterItsAnimationThenCountsDown()
    {
        using var play = Lobby();
        // The second tap falls inside the first claim's animation; the single payout of 20 below
        // shows it is ignored.
        play.Do("tap CommonPanel OnClickGiftBtn\nwait 0.5\ntap CommonPanel OnClickGiftBtn");
        // Nothing is paid until the animation ends, even after two taps and half a second.
        Assert.Equal(0, GameData.Instance.DiamondAllNum);
        play.Do("wait 1.5");
        Assert.Equal("20", Play.Text(Common + "DiamondNum"));
        // 09:59 right after payment shows a ten-minute countdown has started.
        Assert.Equal("09:59", Play.Text(Common + "GiftBtn/GiftTime"));
        Assert.False(Play.Shown(Common + "GiftBtn/TanHao"));
    }

    [Fact]
    public void GiftCountdownIsLockedKeptAcrossRunsAndEndsClaimable()
    {
        using Play first = Lobby();
        // The second tap, made 126 seconds into the countdown, must pay nothing: diamonds stay at
        // 20.
        first.Do("tap CommonPanel OnClickGiftBtn\nwait 126\ntap CommonPanel OnClickGiftBtn\nwait 1");
        Assert.Equal(20, GameData.Instance.DiamondAllNum);
        Assert.Equal("07:54", Play.Text(Common + "GiftBtn/GiftTime"));
        using Play play = Again(first);
        play.Do("wait 2.5");
        // The restarted run continues the same countdown from saved data: 07:54 becomes 07:52
        // after 2.5 seconds.
        Assert.Equal("07:52", Play.Text(Common + "GiftBtn/GiftTime"));
        // 07:52 is 472 seconds, so this wait runs the countdown exactly to zero.
        play.Do("wait 472");
        Assert.Equal("00:00", Play.Text(Common + "GiftBtn/GiftTime"));
        Assert.True(Play.Shown(Common + "GiftBtn/TanHao"));
        play.Do("tap CommonPanel OnClickGiftBtn\nwait 1");
        Assert.Equal(40, GameData.Instance.DiamondAllNum);
    }

    [Fact]
    public void Job05_RemoveAdsIsAnsweredUnpaidAndTipsWhenOwned()
    {
        using var play = Lobby();
        // Do returns only what these commands printed, so the log holds just this purchase
        // attempt.
        string log = play.Do("tap CommonPanel OnClickRemoveADSBtn\nwait 0.2");
        Assert.Contains("[android] purchase removeads_03: not paid", log);
        Assert.Equal(0, GameData.Instance.IsCanPlayADS);
        Assert.False(Play.Shown(Common + "AlreadyBuyTip"));
        // The bridge is called directly, outside the command host, to report that the purchase
        // went through.
        GameBridge.Instance.PayComplete("removeads_03");
        log = play.Do("tap CommonPanel OnClickRemoveADSBtn\nwait 0.5");
        // Once the item is owned, the button only shows the tip and starts no new purchase.
        Assert.DoesNotContain("[android] purchase", log);
        Assert.Contains("AlreadyBuy: Already bought", play.Do("show"));
        play.Do("wait 1.2");
        // The tip hides on its own: 1.7 seconds after the tap it is gone.
        Assert.False(Play.Shown(Common + "AlreadyBuyTip"));
    }

    [Fact]
    public void Job06_ClearingSavedDataRestoresDefaults()
    {
        using var play = Lobby();
        // This claims the gift (20 diamonds) and turns music off through the main panel's music
        // button, so the clear has values to reset.
        play.Do("tap CommonPanel OnClickGiftBtn\nwait 1\ntap GameMainPanel OnClickSetBtn");
        play.Do("tap CommonPanel OnClickClearBtn");
        Assert.Equal("0", Play.Text(Common + "DiamondNum"));
        Assert.Equal("00:00", Play.Text(Common + "GiftBtn/GiftTime"));
        Assert.True(Play.Shown(Common + "GiftBtn/TanHao"));
        Assert.True(GameData.Instance.IsCanPlayBgm);
        // Clearing restores music as on and also starts it again at once.
        Assert.True(Sources()[0].isPlaying);
        play.Do("tap CommonPanel OnClickGiftBtn\nwait 1");
        Assert.Equal(20, GameData.Instance.DiamondAllNum);
    }

    [Fact]
    public void Job07_MainMusicToggleMutesMusicAndEffectsAndIsSaved()
    {
        using Play first = Lobby();
        // The share tap is only a click to test whether an effect sounds while muted.
        first.Do("tap GameMainPanel OnClickSetBtn\ntap GameMainPanel OnClickShareBtn");
        Assert.True(Play.Shown(Main + "MusicBtn/MusicClose"));
        Assert.False(Sources()[0].isPlaying);
        Assert.False(Sources()[2].isPlaying);
        using Play play = Again(first);
        play.Do("wait 2\ntap GameMainPanel OnClickShareBtn");
        Assert.True(Play.Shown(Main + "MusicBtn/MusicClose"));
        // The mute was saved: after the restart no source plays, even on a click.
        Assert.All(Sources(), s => Assert.False(s.isPlaying));
        play.Do("tap GameMainPanel OnClickSetBtn");
        Assert.False(Play.Shown(Main + "MusicBtn/MusicClose"));
        // Pressing the same button again turns music back on and restarts it.
        Assert.True(Sources()[0].isPlaying);
    }

    [Fact]
    public void Job08_SettingsTogglesAreSavedAndReturnGoesToTheLobby()
    {
        using Play first = Lobby();
        // Tap passes the remaining words as arguments, here opening the settings panel directly.
        first.Do("tap UIRoot ShowHidePanel SetPanel true");
        // Defaults are music on and sound on.
        Assert.True(Play.Shown("UIRoot/SetPanel/MusicOn"));
        Assert.False(Play.Shown("UIRoot/SetPanel/SoundOff"));
        AudioSource[] s = Sources();
        first.Do("tap SetPanel OnClickSoundBtn\ntap GameMainPanel OnClickShareBtn");
        Assert.True(s[0].isPlaying);
        // The sound toggle silences effects alone and leaves music playing.
        Assert.False(s[2].isPlaying); // sound off, music on: no effect
        first.Do("tap SetPanel OnClickSoundBtn\ntap GameMainPanel OnClickShareBtn");
        Assert.Equal("clickBtn", s[2].clip.name);
        // Music, sound and shake are each switched off, with sound going from on back to off.
        first.Do("tap SetPanel OnClickMusicBtn\ntap SetPanel OnClickSoundBtn\ntap SetPanel OnClickShakeBtn");
        Assert.True(Play.Shown("UIRoot/SetPanel/ShakeOff"));
        Assert.False(Play.Shown("UIRoot/SetPanel/ShakeOn"));
        Assert.False(s[0].isPlaying);
        using Play play = Again(first);
        play.Do("wait 2\ntap UIRoot ShowHidePanel SetPanel true");
        foreach (string off in new[] { "MusicOff", "SoundOff", "ShakeOff" })
            Assert.True(Play.Shown("UIRoot/SetPanel/" + off));
        // All three flags were saved off by the first run.
        Assert.False(GameData.Instance.IsCanPlayBgm || GameData.Instance.IsCanPlaySounEffect || GameData.Instance.IsCanShake);
        play.Do("tap SetPanel OnClickSoundBtn");
        Assert.True(GameData.Instance.IsCanPlaySounEffect);
        play.Do("tap SetPanel OnClickReturnBtn");
        Assert.False(Play.Shown("UIRoot/SetPanel"));
        Assert.True(Play.Shown("UIRoot/GameMainPanel"));
    }

    /// <summary>
    /// This reads the first twenty rows of the rank grid; a non-numeric score makes int.Parse throw
    /// and the test fail.
    /// </summary>
    static int[] RowScores() => Enumerable.Range(0, 20)
        .Select(i => int.Parse(Play.At("UIRoot/RankPanel/Grid").GetChild(i).Find("Score").GetComponent<UILabel>().text)).ToArray();

    [Fact]
    public void Job09_LeaderboardRanksThePlayerAmongTwentyRows()
    {
        using var play = Lobby();
        // 22000 is set before the panel opens, placing the player inside the twenty rows.
        GameData.Instance.BestScore = 22000;
        play.Do("tap GameMainPanel OnClickRankBtn\nwait 1.5");
        Transform grid = Play.At("UIRoot/RankPanel/Grid");
        int[] scores = RowScores();
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        // Single demands exactly one row named "You".
        int you = Enumerable.Range(0, 20).Single(i => grid.GetChild(i).Find("Name").GetComponent<UILabel>().text == "You");
        // MyItem shows a 1-based rank, so row index 2 would read "3".
        Assert.Equal((you + 1).ToString(), Play.Text("UIRoot/RankPanel/MyItem/Rank"));
        // Only the first three rows (indices 0 to 2) use the k_qiansan background.
        Assert.Equal("k_qiansan", grid.GetChild(2).Find("Bg").GetComponent<UISprite>().spriteName);
        Assert.NotEqual("k_qiansan", grid.GetChild(3).Find("Bg").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void LeaderboardResortsOnANewBestAndShiftsOnANewDay()
    {
        using Play first = Lobby();
        first.Do("tap GameMainPanel OnClickRankBtn\nwait 1.5");
        Assert.Equal("You", Play.Text("UIRoot/RankPanel/MyItem/Name"));
        // With the default best score of 0, the player ranks below all twenty rows.
        Assert.True(int.Parse(Play.Text("UIRoot/RankPanel/MyItem/Rank")) > 20);
        int[] old = RowScores();
        GameData.Instance.BestScore = 30000;
        // Changing BestScore re-sorts the open board at once, with no command; Find returns the
        // first child named RankItem, used here as the top row.
        Assert.Equal("You", Play.Text("UIRoot/RankPanel/Grid/RankItem/Name"));
        Assert.Equal("1", Play.Text("UIRoot/RankPanel/MyItem/Rank"));
        // The best is reset so the player's own row does not shift the day-change sums.
        GameData.Instance.BestScore = 0;
        // Day % 28 + 1 never equals today: day 5 gives 6, 28 gives 1 and 31 gives 4, so the next
        // run sees a new day.
        PlayerPrefs.SetInt("LastOpenDay", DateTime.Now.Day % 28 + 1);
        using Play play = Again(first);
        play.Do("wait 2\ntap GameMainPanel OnClickRankBtn\nwait 1.5");
        int[] now = RowScores();
        Assert.NotEqual(old, now);
        // Over a new day the twenty scores rise by 1 to 2000 in total, at most 100 a row on
        // average.
        Assert.InRange(now.Sum() - old.Sum(), 1, 20 * 100);
    }

    [Fact]
    public void Job10_SignInPaysTheFirstPickThenTheVideoPick()
    {
        using var play = Lobby(3);
        play.Do("tap GameMainPanel OnClickSignBtn");
        // The five face values are read before any pick, so payouts can be checked against them.
        int[] values = Enumerable.Range(0, 5).Select(i => int.Parse(Tile(i).diaNumLabel.text)).ToArray();
        play.Do("tap SignItem OnClickSignBtn\nwait 2.1");
        // The first tap and 2.1 seconds of reveal pay nothing yet; a second tap is needed to
        // collect.
        Assert.Equal(0, GameData.Instance.DiamondAllNum);
        Assert.True(Tile(3).askSp.gameObject.activeSelf);
        play.Do("tap SignItem OnClickSignBtn");
        int first = GameData.Instance.DiamondAllNum;
        // The payout is one of the shown values and is then written onto tile 0.
        Assert.Contains(first, values);
        Assert.Equal(first.ToString(), Tile(0).diaNumLabel.text);
        // The ":3" suffix picks the clone with that index among objects sharing the name.
        play.Do("tap SignItem(Clone):3 OnClickSignBtn\nwait 2.1");
        Assert.Equal(first, GameData.Instance.DiamondAllNum);
        Assert.True(Tile(4).vedioSp.gameObject.activeSelf);
        Assert.False(Tile(0).vedioSp.gameObject.activeSelf);
        play.Do("tap SignItem(Clone):3 OnClickSignBtn\ntap SignItem(Clone):3 OnClickSignBtn");
        int second = GameData.Instance.DiamondAllNum - first;
        // The video pick pays one of the other values, never the first tile's.
        Assert.Contains(second, values.Skip(1));
        Assert.Equal(second.ToString(), Tile(4).diaNumLabel.text);
    }

    // Tile i: the template is tile 0, its clones follow it under the panel, after the five positions.
    static SignItem Tile(int i) => Play.At("UIRoot/SignPanel").GetChild(5 + i).GetComponent<SignItem>();

    [Fact]
    public void Job11_DiamondShopShowsPricesAndPacksPayOrFail()
    {
        using var play = Lobby();
        string shown = play.Do("tap GameMainPanel OnClickShopBtn\nshow");
        Assert.Contains("Num1: X50", shown);
        Assert.Contains("Price6: $6", shown);
        // All six packs are tapped; the result, a multiple of 50 between 50 and 250, shows some
        // pay and others fail.
        for (int i = 1; i <= 6; i++) play.Do("tap ShopPanel OnClickCoinItem_" + i);
        int diamonds = GameData.Instance.DiamondAllNum;
        Assert.Equal(0, diamonds % 50);
        Assert.InRange(diamonds, 50, 250);
        play.Do("tap ShopPanel OnClickClose");
        Assert.True(Play.Shown("UIRoot/GameMainPanel"));
        Assert.Equal(diamonds.ToString(), Play.Text(Common + "DiamondNum"));
    }

    [Fact]
    public void Job12_SkinsOpenAreBoughtWithDiamondsAndChangeTheModel()
    {
        using var play = Lobby();
        Transform pivot = StartEffectController.Instance.rotateTrans;
        play.Do("tap GameMainPanel OnClickSkinBtn\nwait 0.5\ntap SkinItem(Clone):0 OnClickItemBtn");
        Assert.Equal(5, Play.At(SkinRoot).childCount);
        // The camera pivot drops to 0.3 while the skin panel is open and returns to 0.6877 on
        // leaving.
        Assert.Equal(0.3f, pivot.localPosition.y, 3);
        // With no diamonds, tapping the priced skin selects nothing.
        Assert.Equal(0, GameData.Instance.Skin_SelectedID);
        GameData.Instance.DiamondAllNum = 150;
        play.Do("tap SkinItem(Clone):0 OnClickItemBtn\nwait 1");
        // 150 minus 50 shows the skin costs 100.
        Assert.Equal(50, GameData.Instance.DiamondAllNum);
        Assert.True(PlayerController.Instance.transform.Find("Game_1").gameObject.activeSelf);
        Assert.False(Play.At("PlayerModels/Game_0").gameObject.activeSelf);
        play.Do("tap SkinPanel OnClickReturnBtn\nwait 0.3");
        Assert.True(Play.Shown("UIRoot/GameMainPanel"));
        Assert.Equal(0.6877f, pivot.localPosition.y, 3);
    }

    [Fact]
    public void VideoAndShareSkinsUnlockAtTheirCountAndTheChoiceIsKept()
    {
        using Play first = Lobby();
        first.Do("tap GameMainPanel OnClickSkinBtn");
        // Two rounds of taps bring skin item 2 to 2 of its 3 required counts.
        for (int i = 0; i < 2; i++) first.Do("tap SkinItem(Clone):1 OnClickItemBtn\ntap SkinItem(Clone):2 OnClickItemBtn");
        Assert.Equal(0, GameData.Instance.GetSkinLockState(2));
        Assert.Equal("2/3", Play.At(SkinRoot).GetChild(2).Find("Price/PriceLabel").GetComponent<UILabel>().text);
        first.Do("tap SkinItem(Clone):1 OnClickItemBtn\ntap SkinItem(Clone):2 OnClickItemBtn\nwait 1");
        // The third count unlocks it and selects skin 3 straight away.
        Assert.Equal(1, GameData.Instance.GetSkinLockState(2));
        Assert.Equal(3, GameData.Instance.Skin_SelectedID);
        first.Do("tap SkinItem(Clone):3 OnClickItemBtn");
        Assert.Equal(3, GameData.Instance.Skin_SelectedID);
        using Play play = Again(first);
        play.Do("wait 2\ntap GameMainPanel OnClickSkinBtn");
        Assert.True(PlayerController.Instance.transform.Find("Game_3").gameObject.activeSelf);
        // After the restart the kept choice is both the shown model and the item marked in use.
        Assert.Equal("In use", Play.At(SkinRoot).GetChild(3).Find("Equip/EquipLabel").GetComponent<UILabel>().text);
    }

    [Fact]
    public void Job21_AudioPlaysLobbyAndSkinMusicAndEffectsInTurn()
    {
        using var play = Lobby();
        AudioSource[] s = Sources();
        Assert.Equal("bgm_MainPanel", s[0].clip.name);
        play.Do("tap GameMainPanel OnClickShareBtn\ntap CommonPanel OnClickGiftBtn\ntap GameMainPanel OnClickShareBtn");
        // Successive effects go to sources 1, 2 and 3 in turn, each with its own clip.
        Assert.Equal(new[] { "clickBtn", "signSuccess", "clickBtn" }, s.Skip(1).Select(a => a.clip.name));
        Assert.Equal(0.5f, s[2].volume);
        GameData.Instance.Skin_SelectedID = 4;
        // Starting a game with skin 4 selected switches the music to that skin's background track
        // after 3.5 seconds.
        play.Do("tap GameMainPanel OnClickStartGame\nwait 3.5");
        Assert.Equal("bgm_ComonBg4", s[0].clip.name);
        Assert.True(s[0].isPlaying);
    }

    [Fact]
    public void Job23_ChineseTextsWhenTheMachineSpeaksChinese()
    {
        CultureInfo culture = CultureInfo.CurrentCulture, old = CultureInfo.DefaultThreadCurrentCulture, zh = new CultureInfo("zh-CN");
        // Both the current and the default thread culture are set so game code on any thread sees
        // Chinese; finally restores them even if an assert fails.
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = zh;
        try
        {
            using var play = Lobby();
            Assert.Equal("开始", Play.Text(Main + "PlayLabel"));
            Assert.Equal("已购买", Play.Text(Common + "AlreadyBuyTip/AlreadyBuy"));
            // The rank and skin panels are each opened once so their texts are filled before being
            // read.
            play.Do("tap GameMainPanel OnClickRankBtn\ntap RankPanel OnClickReturnBtn\ntap GameMainPanel OnClickSkinBtn");
            Assert.Equal("排名", Play.Text("UIRoot/RankPanel/RankTitle"));
            Assert.Equal("皮肤1", Play.Text(SkinRoot + "/SkinItem/SkinName"));
            Assert.Equal("使用中", Play.Text(SkinRoot + "/SkinItem/Equip/EquipLabel"));
        }
        finally { CultureInfo.CurrentCulture = culture; CultureInfo.DefaultThreadCurrentCulture = old; }
    }
}
