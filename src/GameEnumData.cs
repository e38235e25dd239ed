// The game's enums and state constants (one state space: GameStateType, GameEnumData.GameState, GameState and StateType share values).

// 游戏状态(GameController.GameState 的取值)
public enum GameStateType { Ready, Running, Pause, Death, End }

public class GameEnumData
{
    // 与 GameStateType 同值
    public enum GameState { Ready, Playing, Pause, Death, End }
}

// PlayerController 用 int 比较的状态
public static class GameState
{
    public const int Revive = (int)GameStateType.Death;
    public const int End = (int)GameStateType.End;
}

// Begin = Ready, Doing = Running; 作为事件类型: InputManager 听 Begin, PlayerCollisionManager 听 GameState
public enum StateType { Begin, Doing, GameState }

// Normal 即平路
public enum RoadType { None, FlatRoad, Normal = FlatRoad, URoad, WaterBall, Tunnel, CurveRoad }

public enum GameDataType { None, Diamond, DiamondAllNum = Diamond, BestScore, Music, GameAllTime, GameAllDistance }

public enum CallBackType { None, VedioFailure, VedioNoLoaded, VedioRevive, VedioOverPanel, VedioSkin, ShareSkin, PayItem }

public enum SoundEffects { ClickBalloon, Death_Flat, Death_Obstacle, GetDiamond, Pop_OnFlat, Pop_WaterBall, PopSkyPro, SignSuccess, GetAddSpeed, GetExtrolScore, ShareSuccess, DropWater, ClickBtn }

// 五个皮肤, 名字即模型名
public enum SkinName { Game_0, Game_1, Game_2, Game_3, Game_4 }

public enum UpdateScoreType { BaseScore, ScoreLine, CollsionScore, PopTimeScore }

public enum DiamondShowType { None, Single, MultiBigInterval, MultiSmallInterval }

public enum PathBigType { DangBan, TanTanWaterBall, Tunnel }

// ShowHidePanel 只对 Scale 做动画
public enum ActionType { None, Scale }
