// Jobs 13–20: a game from the door to the game-over panel, run through the start's typed commands.
// The start has no physics: where a rolling ball would reach a road, a sign or a trigger, the test
// puts the ball there before the contact command.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    // The ball drops through the door and passes the lobby triggers.
    const string Begin = "wait 2\ntap GameMainPanel OnClickStartGame\nwait 1.3\nenter ChangeWhite\nenter ChangeBlack\nenter Start";
    /// <summary>
    /// This is the path prefix of the in-game panel's children, used with Play.Text and Play.Shown.
    /// </summary>
    const string Game = "UIRoot/InGamePanel/";

    static PlayerController P => PlayerController.Instance;
    static Vector3 Pos => P.transform.position;
    static Vector3 Vel => P.GetComponent<Rigidbody>().velocity;
    static int State => GameController.Instance.GameState;
    /// <summary>
    /// Every road piece in the scene is found by its RoadItem component, not by its name or tag.
    /// </summary>
    static RoadItem[] Roads => Engine.AllGameObjects().Select(g => g.GetComponent<RoadItem>()).Where(r => r != null).ToArray();
    /// <summary>
    /// Single throws unless exactly one piece has that group and number. A test therefore fails
    /// early if a group is missing or built twice.
    /// </summary>
    static RoadItem Road(int g, int n) => Roads.Single(r => r.groupIndex == g && r.numIndex == n);
    /// <summary>
    /// The true argument includes inactive children. First throws if the road has no part with the
    /// tag.
    /// </summary>
    static Transform Part(RoadItem r, string tag) => r.GetComponentsInChildren<Transform>(true).First(t => t.tag == tag);
    static int Count(string name) => Engine.AllGameObjects().Count(g => g.name == name);
    static void Put(Vector3 at) => P.transform.position = at;

    /// <summary>
    /// Only active objects count, and the one closest to the ball wins. First throws if none is
    /// active.
    /// </summary>
    static Transform Nearest(string tag) => GameObject.FindGameObjectsWithTag(tag).Where(g => g.activeInHierarchy)
        .OrderBy(g => Vector3.Distance(g.transform.position, Pos)).First().transform;

    // The ball lands on a road dx beside its score line (its second lane on a U road).
    static void Land(Play play, RoadItem r, float dx, bool lane = false)
    {
        Transform line = r.GetScoreLineTrans();
        // x comes from the score line, or from its first child for a U road's second lane, plus
        // dx. y and z are the road's own, so dx alone decides how far from the line the ball
        // lands.
        Put(new Vector3((lane ? line.GetChild(0) : line).position.x + dx, r.transform.position.y, r.transform.position.z));
        play.Do("exit PassOver\nhit " + r.tag);
    }

    // The ball rolls over the path signs at the ends of these pieces of a group.
    static void Pass(Play play, int g, params int[] nums)
    {
        foreach (int n in nums)
        {
            // The signs are visited in the order given, and each exit is sent while the ball sits
            // on that sign.
            Put(Part(Road(g, n), "PathSign").position);
            play.Do("exit PathSign");
        }
    }

    [Fact]
    public void StartingAGameOpensTheDoorDropsTheBallBuildsTwoGroupsAndRunsOnTheStartTrigger()
    {
        using var play = new Play(1);
        play.Do("wait 2\ntap GameMainPanel OnClickStartGame\nwait 0.7");
        // 0.7 s after the tap, the door has fired only its open trigger and the ball hangs without
        // gravity. Gravity is on 0.2 s later.
        Assert.Equal(new[] { "OpenDoor" }, StartEffectController.Instance.doorAnimator.firedTriggers);
        Assert.False(Play.Shown("UIRoot/GameMainPanel"));
        Assert.False(P.GetComponent<Rigidbody>().useGravity);
        play.Do("wait 0.2");
        Assert.True(P.GetComponent<Rigidbody>().useGravity);
        // One group of twenty pieces exists while the ball drops. By 2.9 s after the tap the panel
        // shows and there are forty pieces.
        Assert.Equal(20, Roads.Length);
        SpriteRenderer cover = StartEffectController.Instance.changeBlackEffect.GetComponent<SpriteRenderer>();
        play.Do("wait 1.8");
        // At 2.7 s the black cover is nearly opaque and the game panel is still hidden. Both
        // change within the next 0.2 s.
        Assert.True(cover.color.a > 0.9f);
        Assert.False(Play.Shown("UIRoot/InGamePanel"));
        play.Do("wait 0.2");
        Assert.True(Play.Shown("UIRoot/InGamePanel"));
        Assert.Equal(40, Roads.Length);
        play.Do("wait 2");
        Assert.False(cover.gameObject.activeSelf);
        Assert.Equal("0", Play.Text(Game + "Score"));
        play.Do("enter ChangeWhite\nenter ChangeBlack\nenter Start\nwait 1");
        Assert.Equal((int)GameStateType.Running, State);
        // One second of running after the start trigger gives 250 points, the same gain per second
        // that the pause test checks.
        Assert.Equal("250", Play.Text(Game + "Score"));
    }

    [Fact]
    public void SwipesSteerTheBallClampedOnAURoadWhereGravityFollowsTheSideRule()
    {
        using var play = new Play(1);
        play.Do(Begin);
        float x = Pos.x;
        play.Do("swipe 100");
        // A 100-unit swipe moves the ball 1.28 on open road, which is 0.0128 per unit.
        Assert.Equal(x + 1.28f, Pos.x, 3);
        Transform road = Nearest("URoad");
        play.Do("hit URoad");
        // side is +1 to the right of the U road's centre and -1 to the left, so the next swipe
        // aims away from the centre.
        float side = Pos.x > road.position.x ? 1 : -1;
        // away from the centre: clamped to 1.6 a step, and weightless after the first step
        (x, float vy) = (Pos.x, Vel.y);
        play.Do($"swipe {side * 1000}");
        // 9.6 is 6 × 1.6, short of the 12.8 that 1000 units would give at the rate of the first
        // swipe.
        Assert.Equal(x + side * 9.6f, Pos.x, 3);
        // The vertical speed may drop by less than 1.1 across this swipe, against more than 3.9 on
        // the way back.
        Assert.True(Vel.y - vy > -1.1f, "fell " + (Vel.y - vy));
        // back toward the centre (not reaching it): gravity stays on
        vy = Vel.y;
        play.Do($"swipe {-side * 300}");
        Assert.True(Vel.y - vy < -3.9f, "fell " + (Vel.y - vy));
    }

    [Fact]
    public void LandingsPayTheScoreLineStreakOrTheCollisionScoreAndPickupsActOnTheBall()
    {
        using var play = new Play(11); // seed 11: the second group is water balls
        play.Do(Begin + "\nwait 2");
        string Bonus(int n, float dx, bool lane = false)
        {
            RoadItem r = Road(1, n);
            Land(play, r, dx, lane);
            // A kept streak shows in ExtraScore and a plain collision shows in ExtraCollsion, so
            // which label is read depends on the landing.
            return Play.Text(Game + (PlayerCollisionManager.Instance.IsContinueScoreLine ? "ExtraScore" : "ExtraCollsion"));
        }
        int before = PlayerCollisionManager.Instance.Score;
        string[] bonuses = { Bonus(1, 0), Bonus(2, 0.15f), Bonus(3, 1), Bonus(4, 0), Bonus(5, 0) };
        // On the line the streak pays 500 and then 1000, and 0.15 off still counts as on the line.
        // 1.0 off pays the collision's 150 and breaks the streak, which restarts at 500 and then
        // 1000.
        Assert.Equal(new[] { "+500", "+1000", "+150", "+500", "+1000" }, bonuses);
        // The five bonuses sum to 3150, and the range allows up to 50 more.
        Assert.InRange(PlayerCollisionManager.Instance.Score - before, 3150, 3200);
        RoadItem u = Roads.First(r => r.groupIndex == 1 && r.numIndex > 5 && r.roadType == RoadType.URoad);
        Land(play, u, 0, true);
        // The third landing of the restarted streak, on the U road's second lane, doubles 1000 to
        // 2000.
        Assert.Equal("+2000", Play.Text(Game + "ExtraScore"));
        play.Do("wait 0.7");
        // After 0.7 s the shown score has caught up with the stored one.
        Assert.Equal(PlayerCollisionManager.Instance.Score, int.Parse(Play.Text(Game + "Score")));

        float vy = Vel.y;
        play.Do("hit Pop");
        // Pop sets the speed to 10.5 and adds more than 1.4 of upward speed.
        Assert.Equal(10.5f, P.speed);
        Assert.True(Vel.y > vy + 1.4f);
        play.Do("enter AddSpeed\nhit WaterBall");
        // AddSpeed and a water ball bring the speed to 11.5, and two jump triggers have fired by
        // this point.
        Assert.Equal(11.5f, P.speed);
        Assert.Equal(2, P.GetComponent<Animator>().firedTriggers.Count(t => t == "jumpTrigger"));
        int diamonds = Count("Diamond(Clone)");
        play.Do("enter Diamond");
        // Collecting a diamond removes one clone and counts it on the panel.
        Assert.Equal(diamonds - 1, Count("Diamond(Clone)"));
        Assert.Equal("1", Play.Text(Game + "DiamondNum"));
        // The count is already in the preferences file, stored as an int with its i: prefix.
        Assert.Contains("\"DiamondAllNum\":\"i:1\"", File.ReadAllText(Path.Combine(play.DataPath, "playerprefs.json")));
    }

    [Fact]
    public void WaterSwapsTheTrailForTheSwimEffectUntilTheBallLeavesIt()
    {
        using var play = new Play(1);
        play.Do(Begin + "\nwait 2");
        // The pond is placed at the ball so that the Water contact has an object there.
        new GameObject("Pond") { tag = "Water" }.transform.position = Pos;
        PlayerAnimatorController looks = P.GetComponent<PlayerAnimatorController>();
        play.Do("enter Water");
        // In water the swim effect is on and the trail is off. 0.2 s after leaving, the two are
        // swapped back.
        Assert.True(looks.swimWaterEffect.gameObject.activeSelf && !looks.trailObj.activeSelf);
        play.Do("exit Water\nwait 0.2");
        Assert.True(!looks.swimWaterEffect.gameObject.activeSelf && looks.trailObj.activeSelf);
    }

    [Fact]
    public void PathSignsStreamTheRoadGroupByGroupAndDestroyTheGroupBehind()
    {
        using var play = new Play(1);
        play.Do(Begin + "\nwait 2");
        Assert.Equal(40, Roads.Length);
        // Each road's PathSign must be its direct child.
        Assert.All(Roads, r => Assert.Equal(r.transform, Part(r, "PathSign").parent));
        RoadItem moving = Roads.First(r => r.isCanMoveLeftRight);
        float x = moving.transform.position.x;
        int buildings = Count("Building(Clone)");
        Assert.True(buildings > 0 && Count("Diamond(Clone)") > 0);
        play.Do("wait 1");
        // Within one second, a road that can move sideways has changed its x.
        Assert.NotEqual(x, moving.transform.position.x);

        // Passing signs inside group 1 builds nothing more, so forty pieces remain. The death
        // floor sits 15 below the group's last piece.
        Pass(play, 1, 0, 10, 19);
        Assert.Equal(40, Roads.Length);
        Assert.Equal(Road(1, 19).transform.position.y - 15, DeathFlatControl.Instance.transform.position.y, 3);
        Pass(play, 2, 0);
        // At group 2's first sign, group 1 is gone: every remaining piece belongs to group 2,
        // numbered 0 to 19 in order. Some buildings were removed along with it.
        Assert.Equal(Enumerable.Range(0, 20), Roads.Select(r => r.groupIndex == 2 ? r.numIndex : -1));
        Assert.True(Count("Building(Clone)") < buildings);
        Pass(play, 2, 9);
        // The sign on piece 9 builds nothing. The sign on piece 10 builds group 3, taking the
        // count from 20 to 40.
        Assert.Equal(20, Roads.Length);
        Pass(play, 2, 10);
        Assert.Equal(40, Roads.Length);
        Pass(play, 2, 19);
        Pass(play, 3, 0);
        // every group has twenty pieces, so the piece under the ball survives
        Assert.Equal(Enumerable.Range(0, 20), Roads.Select(r => r.groupIndex == 3 ? r.numIndex : -1));
        Assert.Equal(12f, P.speed); // faster every second group
    }

    [Fact]
    public void TheTunnelGetsDiamondsItsCameraAndFogAndTheSwipeOrbitsInside()
    {
        using var play = new Play(1);
        play.Do(Begin + "\nwait 2");
        // Crossing groups 1 to 6 by the signs on their first, tenth and last pieces brings up the
        // single tunnel road.
        for (int g = 1; g <= 6; g++) Pass(play, g, 0, 10, Road(g, 0).groupRoadNum - 1);
        RoadItem tunnel = Roads.Single(r => r.roadType == RoadType.Tunnel);
        Transform At(string tag) { Transform t = Part(tunnel, tag); Put(t.position); return t; }
        At("TunnelDestroy");
        play.Do("exit TunnelDestroy");
        // Leaving the destroy trigger clears every other piece, so the tunnel is the only road
        // left.
        Assert.Equal(new[] { tunnel }, Roads);
        Assert.Equal(46, tunnel.GetComponent<TunnelSetting>().tunnelEndPoint.childCount);
        At("ChangeCamera");
        play.Do("enter ChangeCamera");
        // Input stays off from the camera change until 0.1 s after the ball touches the tunnel
        // road. The road material then takes the tunnel colour.
        Assert.False(InputManager.Instance.gameObject.activeSelf);
        play.Do("hit TunnelRoad\nwait 0.1");
        Assert.True(InputManager.Instance.gameObject.activeSelf);
        Assert.Equal(GameController.Instance.tunnelRoadColor, GameController.Instance.roadMaterial.color);
        play.Do("swipe 400");
        // Inside the tunnel a 400-unit swipe turns the ball 6.4 degrees about z, which is 0.016
        // per unit, and moves it right of the centre.
        Assert.Equal(6.4f, P.transform.eulerAngles.z, 1);
        Assert.True(Pos.x > 0.2f);

        At("TunnelGenerate");
        play.Do("exit TunnelGenerate");
        // The generate trigger builds the next group, so twenty pieces next to the tunnel make 21.
        Assert.Equal(21, Roads.Length);
        At("TunnelFlatOver");
        play.Do("enter TunnelFlatOver");
        // The flat end switches to the tunnel camera and tunnel fog. The camera trigger after it
        // gives back the common camera and common fog.
        Assert.True(CameraManager.Instance.tunnelCamera.gameObject.activeSelf);
        Assert.Equal(GameController.Instance.tunnelFogColor, RenderSettings.fogColor);
        At("OverTunnelCamera");
        play.Do("exit PassOver\nenter OverTunnelCamera");
        Assert.True(CameraManager.Instance.commonCamera.gameObject.activeSelf);
        Assert.False(CameraManager.Instance.tunnelCamera.gameObject.activeSelf);
        Assert.Equal(GameController.Instance.commonFogColor, RenderSettings.fogColor);
        play.Do("wait 0.3");
        (float x, Quaternion turn) = (Pos.x, P.transform.rotation);
        // Back on open road, a 100-unit swipe moves the ball 1.28 again and no longer turns it.
        play.Do("swipe 100");
        Assert.Equal(x + 1.28f, Pos.x, 3);
        Assert.Equal(turn, P.transform.rotation);
        float speed = P.speed;
        Pass(play, 8, 0, 1, 2, 3); // from the tunnel into the next group: one group crossed, one raise
        Assert.Equal(speed + 1f, P.speed);
    }

    [Fact]
    public void TunnelsComeSevenTwelveAndEighteenGroupsAfterTheOneBefore()
    {
        using var play = new Play(1);
        play.Do(Begin + "\nwait 2");
        // from marks the log's length before the calls, so only lines written by these 45
        // generations are searched.
        int from = play.Log.GetStringBuilder().Length;
        for (int i = 0; i < 45; i++) GeneratePath.Instance.GenerateGroupPath(P.speed);
        var tunnels = System.Text.RegularExpressions.Regex.Matches(play.Log.ToString().Substring(from), @"currentGroup:(\d+)");
        // The tunnels fall at 6, then 6 + 7 = 13, 13 + 12 = 25 and 25 + 18 = 43.
        Assert.Equal(new[] { 6, 13, 25, 43 }, tunnels.Select(m => int.Parse(m.Groups[1].Value)));
    }

    [Fact]
    public void PauseFreezesTheRunTheDragHintResumesItAndRestartOrReturnReloadTheScene()
    {
        using var play = new Play(1);
        play.Do(Begin + "\nwait 2\nuidrag DragToGame 30"); // a first game's hint only hides itself
        Assert.False(Play.Shown(Game + "DragToGame"));
        play.Do("tap InGamePanel OnClickPauseBtn");
        Assert.True(Play.Shown(Game + "PausePanel"));
        // While paused the ball stands still, and one second later neither the score nor the
        // position has changed.
        Assert.Equal(Vector3.zero, Vel);
        (string score, Vector3 at) = (Play.Text(Game + "Score"), Pos);
        play.Do("wait 1");
        Assert.Equal((score, at), (Play.Text(Game + "Score"), Pos));
        play.Do("tap InGamePanel OnClickGoOnBtn");
        Assert.False(Play.Shown(Game + "PausePanel"));
        // Go on only closes the panel. The state stays Pause until the drag hint is dragged.
        Assert.Equal((int)GameStateType.Pause, State);
        play.Do("uidrag DragToGame 30\nwait 1");
        Assert.Equal((int)GameStateType.Running, State);
        Assert.Equal(10f, Vel.z);
        // Running again at 10, the score gains 250 in that second.
        Assert.Equal(int.Parse(score) + 250, int.Parse(Play.Text(Game + "Score")));

        play.Do("tap InGamePanel OnClickPauseBtn\ntap InGamePanel OnClickRestart\nwait 0.1");
        // A restart skips the door: no trigger fires and gravity is on at once. The game panel
        // takes 2 s to show, with the score at 0.
        Assert.Empty(StartEffectController.Instance.doorAnimator.firedTriggers);
        Assert.True(P.GetComponent<Rigidbody>().useGravity);
        Assert.False(Play.Shown("UIRoot/InGamePanel"));
        play.Do("wait 2");
        Assert.True(Play.Shown("UIRoot/InGamePanel"));
        Assert.Equal("0", Play.Text(Game + "Score"));
        play.Do("enter ChangeWhite\nenter ChangeBlack\nenter Start\nwait 1\ntap InGamePanel OnClickPauseBtn\ntap InGamePanel OnClickReturnMainPanel\nwait 0.2");
        Assert.True(Play.Shown("UIRoot/GameMainPanel") && Play.Shown("UIRoot/CommonPanel"));
        Assert.False(Play.Shown("UIRoot/InGamePanel"));
        // Returning to the main panel sets the state to Ready and puts the ball back at (0, 0.5,
        // 0).
        Assert.Equal((int)GameStateType.Ready, State);
        Assert.Equal(new Vector3(0, 0.5f, 0), Pos);
    }

    [Fact]
    public void DeathOffersARevivePanelWhoseVideoPutsTheBallBackOnTheLastSignOnceARun()
    {
        using var play = new Play(1);
        play.Do(Begin + "\nwait 2");
        Pass(play, 1, 0, 1);
        play.Do("hit Death\nwait 1");
        Assert.True(Play.Shown("UIRoot/RevivePanel"));
        Assert.False(Play.Shown("UIRoot/InGamePanel"));
        // The countdown is parsed in the invariant culture so it still reads on a machine that
        // uses a comma for decimals. One second after the death it shows between 4 and 4.99.
        float left = float.Parse(Play.Text("UIRoot/RevivePanel/ReviveTime"), System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(left, 4f, 4.99f);
        play.Do("tap RevivePanel OnClickVedioRevive");
        Assert.True(Play.Shown("UIRoot/InGamePanel"));
        Assert.False(Play.Shown("UIRoot/RevivePanel"));
        Assert.Equal((int)GameStateType.Running, State);
        Vector3 back = Road(1, 1).transform.position + Vector3.up * 10;
        // The ball is back 10 above the road of the last sign passed, piece 1 of group 1. y is
        // compared with no decimals because the ball may already have begun to fall.
        Assert.Equal((back.x, back.z), (Pos.x, Pos.z));
        Assert.Equal(back.y, Pos.y, 0);
        Assert.Equal(0f, Vel.z);
        play.Do("wait 2.1");
        // The ball stands still until about 2 s after the revive, then runs at 10 again.
        Assert.Equal(10f, Vel.z);
        play.Do("hit Death");
        // The run's second death skips the revive offer and shows the over panel.
        Assert.True(Play.Shown("UIRoot/OverPanel"));
        Assert.False(Play.Shown("UIRoot/RevivePanel"));
    }

    [Fact]
    public void APauseInTheReviveWaitStillGivesTheCameraBackAfterTheResume()
    {
        using var play = new Play(1);
        play.Do(Begin + "\nwait 2\nuidrag DragToGame 30");
        Pass(play, 1, 0, 1);
        play.Do("hit Death\nwait 1\ntap RevivePanel OnClickVedioRevive\nwait 1\ntap InGamePanel OnClickPauseBtn");
        play.Do("tap InGamePanel OnClickGoOnBtn\nuidrag DragToGame 30\nwait 2.1");
        // A pause 1 s into the post-revive wait, followed by a resume, must still switch the
        // camera effect on after 2.1 s more. The common camera must then sit at the ball's z plus
        // its follow offset.
        Assert.True(CameraManager.Instance.cameraEffect.activeSelf);
        Assert.Equal(Pos.z + CameraManager.Instance.followOffset.z, CameraManager.Instance.commonCamera.position.z, 3);
    }

    [Theory]
    [InlineData("tap RevivePanel OnClickShareRevive", "InGamePanel")]
    [InlineData("tap RevivePanel OnClickSkip", "OverPanel")]
    [InlineData("wait 4.5", "RevivePanel")]
    [InlineData("wait 9", "OverPanel")]
    public void AnObstacleStopsTheBallAndTheRevivePanelEndsAsChosen(string command, string panel)
    {
        using var play = new Play(1);
        play.Do(Begin + "\nwait 2");
        GameObject rock = new GameObject("Rock") { tag = "Obstacle" };
        rock.transform.position = Pos;
        play.Do("hit Obstacle");
        Assert.Equal(0f, Vel.z);
        Vector3 at = Pos;
        play.Do(command);
        // Exactly one of the three panels must be shown; Single throws otherwise.
        Assert.Equal(panel, new[] { "InGamePanel", "RevivePanel", "OverPanel" }.Single(p => Play.Shown("UIRoot/" + p)));
        // Only the share revive resumes the run; the other cases stop here.
        if (panel != "InGamePanel") return;
        Assert.Equal(at.z - 4, Pos.z, 3); // 0.4 × speed back from the obstacle
        play.Do("wait 2.1");
        Assert.Equal(10f, Vel.z);
    }

    [Fact]
    public void GameOverShowsTheRunDoublesItsDiamondsOnceAndPlaysAgainWithoutTheDoor()
    {
        using var play = new Play(1);
        // One diamond is collected before the death, so the over panel's video offers 1 and the
        // diamond count reads 1.
        play.Do(Begin + "\nwait 2\nenter Diamond\nwait 1\nhit Death\ntap RevivePanel OnClickSkip");
        string over = "UIRoot/OverPanel/";
        int score = PlayerCollisionManager.Instance.Score;
        Assert.Equal(score.ToString(), Play.Text(over + "Score"));
        // The first run's score is a new best and is saved as BestScore.
        Assert.True(Play.Shown(over + "NewBest"));
        Assert.Equal(score, GameData.Instance.BestScore);
        Assert.Equal(("1", "1"), (Play.Text(over + "VedioBtn/VedioCoinNum"), Play.Text(over + "DiamondNum")));
        play.Do("tap OverPanel OnClickVedioGetCoinBtn\nwait 1.5");
        // The video doubles the one diamond to 2, and its button hides.
        Assert.Equal("2", Play.Text(over + "DiamondNum"));
        Assert.False(Play.Shown(over + "VedioBtn"));
        Assert.Contains("[android] shared", play.Do("tap OverPanel OnClickShareBtn"));
        // The skin panel opens from the over panel and returns to it.
        play.Do("tap OverPanel OnClickSkinBtn");
        Assert.True(Play.Shown("UIRoot/SkinPanel"));
        play.Do("tap SkinPanel OnClickReturnBtn");
        Assert.True(Play.Shown("UIRoot/OverPanel"));

        string ads = "";
        for (int i = 0; i < 3; i++)
        {
            // Play again skips the door, and after 3 s the game panel shows the earlier best.
            play.Do("tap OverPanel OnClickPlayAgainBtn\nwait 3");
            Assert.Empty(StartEffectController.Instance.doorAnimator.firedTriggers);
            Assert.Equal(score.ToString(), Play.Text(Game + "BestScore"));
            ads += play.Do("enter ChangeWhite\nenter ChangeBlack\nenter Start\nhit Death\ntap RevivePanel OnClickSkip");
            // A run that dies at once sets no new best, and each over panel offers the video
            // again.
            Assert.False(Play.Shown(over + "NewBest"));
            Assert.True(Play.Shown(over + "VedioBtn"));
        }
        // At least one of the three deaths showed an interstitial.
        Assert.Contains("interstitial shown", ads);
        play.Do("tap OverPanel OnClickReturnMainBtn\nwait 0.5");
        Assert.True(Play.Shown("UIRoot/GameMainPanel"));
        // The main panel shows the first run's score as the best.
        Assert.Equal(score.ToString(), Play.Text("UIRoot/GameMainPanel/BestScore"));
    }
}
