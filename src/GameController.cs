// Game-scene controller: the game state, the run's figures, and road, light and fog looks.
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds the game state and the figures of the current run, and switches the shared road and line
/// materials, lights and fog between lobby, normal road and tunnel.
/// </summary>
public class GameController : MonoBehaviour
{
    private static GameController instance;
    public static GameController Instance
    {
        get { return instance; }
    }

    public delegate void GameStateHandle(StateType type);
    public event GameStateHandle GameStateEvent;

    public Material roadMaterial;
    public Color commonRoadColor = Color.white;
    public Color tunnelRoadColor = new Color(0.4f, 0.4f, 0.5f);
    public Material scoreLineMaterial;
    public GameObject lobbyLight;
    public GameObject gameLight;
    public Color commonFogColor = new Color(0.8f, 0.9f, 1f);
    public Color tunnelFogColor = new Color(0.1f, 0.1f, 0.2f);

    // GameStateType 的值; 设置时先发 Begin 再发 GameState
    private int gameState;
    public int GameState
    {
        get { return gameState; }
        set
        {
            gameState = value;
            // Both notifications are raised on every assignment, even if the value did not change.
            // The second null check skips GameState if the Begin handlers left no subscribers.
            if (GameStateEvent != null)
            {
                GameStateEvent(StateType.Begin);
            }
            if (GameStateEvent != null)
            {
                GameStateEvent(StateType.GameState);
            }
        }
    }

    // 本局数据(死亡时由 PlayerCollisionManager 更新)
    public int Score { get; private set; }
    public int DiamondNum { get; private set; }
    public float PopAllTime { get; private set; }
    public float GameTime { get; private set; }
    public int GameDistance { get; private set; }
    public int SkipNum { get; private set; }
    public int SkipWaterBallNum { get; private set; }
    public int PassTunnelNum { get; private set; }
    public int PassObstacleNum { get; private set; }
    public int ContinueScoreLine { get; private set; }
    public bool IsRevive { get; private set; }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Ready is set in Start, after every Awake has run, so its notifications reach handlers
        // subscribed during Awake.
        GameState = (int)GameStateType.Ready;
    }

    public void UpdateGameData(int score, int diamondNum, float popAllTime, float gameTime, int gameDistance, int skipNum, int skipWaterBallNum, int passTunnelNum, int passObstacleNum, int continueScoreLine, bool isRevive)
    {
        // Every figure is overwritten; none of them accumulates across calls.
        Score = score;
        DiamondNum = diamondNum;
        PopAllTime = popAllTime;
        GameTime = gameTime;
        GameDistance = gameDistance;
        SkipNum = skipNum;
        SkipWaterBallNum = skipWaterBallNum;
        PassTunnelNum = passTunnelNum;
        PassObstacleNum = passObstacleNum;
        ContinueScoreLine = continueScoreLine;
        IsRevive = isRevive;
    }

    // 游戏结束: 存最高分, 累计时间和路程(钻石已逐个计入)
    public void UpdateGameDataWhenGameOver()
    {
        // End is raised before the best score is saved, so handlers reacting to End still see the
        // old BestScore.
        GameState = (int)GameStateType.End;
        if (Score > GameData.Instance.BestScore)
        {
            GameData.Instance.BestScore = Score;
        }
        // Time and distance add to the stored totals on every game over.
        GameData.Instance.GameAllTime += GameTime;
        GameData.Instance.GameAllDistance += GameDistance;
    }

    // 赛道颜色: 普通或隧道
    public void ChangeMaterial(bool common)
    {
        // The material is shared, so every road using it changes colour at once.
        roadMaterial.color = common ? commonRoadColor : tunnelRoadColor;
    }

    // 分数线淡入
    public void ChangeScoreLineAlpha()
    {
        // Alpha drops to 0 immediately, then DOFade raises it back to 1 over 0.5 seconds.
        Color color = scoreLineMaterial.color;
        color.a = 0;
        scoreLineMaterial.color = color;
        scoreLineMaterial.DOFade(1, 0.5f);
    }

    // 大厅灯光或游戏灯光, 大厅不开雾
    public void ChangeLightCameraFog(bool lobby)
    {
        lobbyLight.SetActive(lobby);
        gameLight.SetActive(!lobby);
        // Fog is on exactly when the game light is on.
        RenderSettings.fog = !lobby;
    }

    public void ChangeTunnelFog(bool inTunnel)
    {
        // Only the fog colour changes here; whether fog is on is set by ChangeLightCameraFog.
        RenderSettings.fogColor = inTunnel ? tunnelFogColor : commonFogColor;
    }
}
