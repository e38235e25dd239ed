// Jobs 22 (GameBridge on the Android stand-in), 24 (Bezier), 25 (TouchEventArgs), 26 (debug scripts).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class BridgeTests
{
    /// <summary>
    /// These commands go from a started game to a death. The leading newline lets the script be
    /// appended to another one. The Start trigger is entered before Death so that the run is going
    /// when the ball dies.
    /// </summary>
    const string Die = "\nwait 5\nenter Start\nwait 2\nenter Death\nwait 1";
    /// <summary>
    /// This adds a skip on the revive panel, so the run ends on the over panel one second later.
    /// </summary>
    const string ToOver = Die + "\ntap RevivePanel OnClickSkip\nwait 1";

    // Job 22: the revive video answered "1" revives; after the one revive, the over panel's video doubles and its share goes out.
    [Fact]
    public void VideoAnswersReachTheCallersType()
    {
        using var play = new Play(1);
        string log = play.Do("wait 2\ntap GameMainPanel OnClickStartGame" + Die + "\ntap RevivePanel OnClickVedioRevive");
        Assert.Contains("[android] video ad played", log);
        Assert.Contains("[analytics] event B播放视频_复活_成功 事件触发", log);
        Assert.True(Play.Shown("UIRoot/InGamePanel"));
        Assert.False(Play.Shown("UIRoot/RevivePanel"));

        // The second death of the same run is handled straight from the over panel. Doubling the
        // reward hides the panel's video button.
        log = play.Do(Die + "\ntap OverPanel OnClickVedioGetCoinBtn\ntap OverPanel OnClickShareBtn");
        Assert.Contains("B播放视频_结算界面_成功", log);
        Assert.False(Play.Shown("UIRoot/OverPanel/VedioBtn"));
        Assert.Contains("[android] shared", log);
        Assert.Contains("[analytics] event D分享_结算 事件触发", log);
    }

    // Job 22: answers the activity stand-in never gives: "0" failure, "2" not loaded with the tip, others nothing.
    [Fact]
    public void VideoFailureAndNotLoaded()
    {
        using var play = new Play(1);
        play.Do("wait 2\ntap GameMainPanel OnClickStartGame" + Die);
        var got = new List<CallBackType>();
        // The handler is added after the run has started, so it records only the answers fed in
        // below. VedioBackType is set by hand to the revive case.
        GameBridge.Instance.CallBackEvent += (type, info) => got.Add(type);
        GameBridge.Instance.VedioBackType = CallBackType.VedioRevive;
        GameBridge.Instance.VedioComplete("0");
        GameBridge.Instance.VedioComplete("3");
        Assert.False(Play.Shown("UIRoot/TipPanel"));
        GameBridge.Instance.VedioComplete("2");
        // Three answers give only two events: "0" gives VedioFailure, "3" gives nothing and "2"
        // gives VedioNoLoaded. The tip panel appears only after "2".
        Assert.Equal(new[] { CallBackType.VedioFailure, CallBackType.VedioNoLoaded }, got);
        Assert.True(Play.Shown("UIRoot/TipPanel"));
        Assert.True(Play.Shown("UIRoot/RevivePanel"));
        // Left unanswered, the revive panel stays up and ends in the over panel within nine
        // seconds.
        play.Do("wait 9");
        Assert.True(Play.Shown("UIRoot/OverPanel"));
    }

    // Job 22: the store answers unpaid; once paid (by the test), banner and interstitials stop, also after a restart.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AdsStopOnceRemoved(bool paid)
    {
        using var play = new Play(1);
        string log = play.Do("wait 2\ntap CommonPanel OnClickRemoveADSBtn\nwait 1");
        Assert.Contains("[android] purchase removeads_03: not paid", log);
        Assert.Equal(0, GameData.Instance.IsCanPlayADS);
        // PayComplete is called by hand with the same product id the purchase used, which gives
        // the paid answer.
        if (paid) GameBridge.Instance.PayComplete("removeads_03");
        log = play.Do("tap GameMainPanel OnClickStartGame" + ToOver);
        // There are four runs in all, one start and three play-agains, each ending on the over
        // panel. The death event count of 4 shows that every run took place, paid or not.
        for (int i = 0; i < 3; i++) log += play.Do("tap OverPanel OnClickPlayAgainBtn" + ToOver);
        // Unpaid, each run shows one banner, four in total. Paid, none are shown, and
        // interstitials stop as well.
        Assert.Equal(paid ? 0 : 4, Count(log, "[android] banner shown"));
        Assert.Equal(paid, Count(log, "[android] interstitial shown") == 0);
        Assert.Equal(4, Count(log, "[analytics] event A死亡位置"));

        // A new Play on the same data path reads the saved preferences, so the paid state carries
        // over to the restart.
        using var again = new Play(1, play.DataPath);
        log = again.Do("wait 2\ntap GameMainPanel OnClickStartGame\nwait 5\nenter Start");
        Assert.Equal(paid ? 0 : 1, Count(log, "[android] banner shown"));
    }

    /// <summary>
    /// This counts log lines that begin with the text, so extra details after it on the same line
    /// still match.
    /// </summary>
    static int Count(string log, string line) => log.Split('\n').Count(l => l.StartsWith(line));

    // Job 22: the language is the machine's; ReturnLanguage swaps the texts.
    [Fact]
    public void Language()
    {
        using var play = new Play(1);
        CultureInfo was = CultureInfo.CurrentCulture;
        try
        {
            // The culture changes only inside try, and finally restores it for later tests. zh-CN
            // yields the two-letter code zh.
            CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
            Assert.Equal("zh", GameBridge.Instance.GetLanguage());
        }
        finally { CultureInfo.CurrentCulture = was; }
        GameBridge.Instance.ReturnLanguage("zh");
        // Entry 9 of textArray changes with each ReturnLanguage call.
        Assert.Equal("开始", GameData.Instance.textArray[9]);
        GameBridge.Instance.ReturnLanguage("en");
        Assert.Equal("Play", GameData.Instance.textArray[9]);
    }

    // Job 24: SEGMENT_COUNT points per cubic curve, each curve ending on its last control point.
    [Fact]
    public void BezierPathPoints()
    {
        using var play = new Play();
        Bezier bezier = new GameObject("Path").AddComponent<Bezier>();
        bezier.SEGMENT_COUNT = 10;
        // Seven control points at (i, i², 0) make two cubic curves, from point 0 to 3 and from
        // point 3 to 6, sharing point 3.
        bezier.controlPoints = Enumerable.Range(0, 7).Select(i => new GameObject("P" + i).transform).ToArray();
        for (int i = 0; i < 7; i++) bezier.controlPoints[i].position = new Vector3(i, i * i, 0);
        Engine.Frame();
        List<Vector3> points = bezier.GetPathPoints();
        // Each curve gets ten points with its first control point left out, so point 4 lies at t =
        // 0.5. There x = (0 + 3·1 + 3·2 + 3)/8 = 1.5 and y = (0 + 3·1 + 3·4 + 9)/8 = 3.
        Assert.Equal(20, points.Count);
        Assert.True(points[4] == new Vector3(1.5f, 3f, 0));
        Assert.True(points[9] == bezier.controlPoints[3].position);
        Assert.True(points[19] == bezier.controlPoints[6].position);

        Bezier six = new GameObject("Six").AddComponent<Bezier>(); // a leftover point is ignored
        six.SEGMENT_COUNT = 10;
        six.controlPoints = bezier.controlPoints.Take(6).ToArray();
        Engine.Frame();
        // Six points hold one full curve and a leftover, so this path equals the first ten points
        // of the seven-point path.
        Assert.Equal(points.Take(10), six.GetPathPoints());
        Assert.Empty(Engine.Errors);
    }

    // Job 25
    [Fact]
    public void TouchEventArgsText() =>
        Assert.Equal("touchedPos: (1.5, -2.0)\t twoMvDis: 12", new TouchEventArgs(new Vector2(1.5f, -2), 12).ToString());

    // Job 26
    [Fact]
    public void DebugScripts()
    {
        using var play = new Play();
        GameObject probe = new GameObject("Probe");
        probe.AddComponent<TestCollision>();
        probe.AddComponent<TestInput>();
        GameObject parent = new GameObject("Parent");
        Transform point = new GameObject("Point").transform;
        point.SetParent(parent.transform);
        point.gameObject.AddComponent<FollowPointControl>();
        Engine.Frame();
        // After one frame, the log must hold a cosine line ending in -1 and a line with
        // Mathf.Cos(90f), which reads 90 as radians.
        Assert.Contains("mathCos:-1\n", play.Log.ToString());
        Assert.Contains("mathCos:" + Mathf.Cos(90f), play.Log.ToString());
        // The messages are sent by name. The log must end with the collision line followed by the
        // trigger line.
        probe.SendMessage("OnCollisionEnter", new Collision(parent));
        probe.SendMessage("OnTriggerEnter", parent.AddComponent<BoxCollider>());
        Assert.EndsWith("collision\ntrigger\n", play.Log.ToString());
        // Each of three frames turns the parent a further (10, 40, 5) degrees. The child point
        // must still keep the identity world rotation, so FollowPointControl has to cancel the
        // parent's turn every frame.
        for (int i = 0; i < 3; i++)
        {
            parent.transform.Rotate(new Vector3(10, 40, 5));
            Engine.Frame();
            Assert.True(point.rotation == Quaternion.identity);
        }
    }
}
