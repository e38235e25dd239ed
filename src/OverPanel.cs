/*
 * Runs the game-over screen. Each time the panel is enabled, it shows the score, a new-best badge
 * and a video reward equal to the run's diamonds, and it may play an interstitial ad. A reward
 * video is requested through GameBridge, and the result comes back through CallBackEvent into
 * HandleCallBackEvent, which starts the reward animation and hides the double button. The diamond
 * total label follows GameData.GameDataChangeEvent. isCanDoubleCoin is set again in OnEnable and
 * cleared on success, so each showing allows one video reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OverPanel : MonoBehaviour {
    public TweenAlpha getDiaTweenAlpha;
    public TweenScale getDiaTweenScale;
    public UILabel diamondNumLabel;
    public UILabel scoreLb;

    public UISprite getBestSp;
    public UILabel doubleLabel;
    public UILabel vedioCoinNumlabel;
    public UILabel vedioGetCoinAniLabel;
    /// <summary>
    /// Counts game overs since the last interstitial; JudgeIsPopInsAds increments it and resets it
    /// to 0 whenever an ad plays.
    /// </summary>
    private int gameOverNum = 0;
    private int vedioGetCoinNum = 50;
    private bool isCanDoubleCoin = true;

    private void Awake() {
        doubleLabel.text = GameData.Instance.textArray[8];
        if (LanguageData.isEnglish) {
            getBestSp.spriteName = "logo_xinjiluE";
        }
    }

    void Start() {
        GameData.Instance.GameDataChangeEvent += GameDataChangeRespond;
        GameDataChangeRespond(GameDataType.None);
        GameBridge.Instance.CallBackEvent += HandleCallBackEvent;
    }

    void Update() {
    }

    private void OnEnable() {
        doubleLabel.transform.parent.gameObject.SetActive(true);
        isCanDoubleCoin = true;
        vedioGetCoinNum = GameController.Instance.DiamondNum;
        vedioCoinNumlabel.text = vedioGetCoinNum.ToString();
        vedioGetCoinAniLabel.text = "+" + vedioGetCoinNum;
        int score = GameController.Instance.Score;
        // BestScore is read before UpdateGameDataWhenGameOver is called below, so the comparison
        // uses the value held at this point; a score equal to it shows no badge.
        if (score > GameData.Instance.BestScore) {
            getBestSp.gameObject.SetActive(true);
        }
        else {
            getBestSp.gameObject.SetActive(false);
        }

        scoreLb.text = score.ToString();
        UIManager.Instance.ShowHidePanel("InGamePanel", false);
        GameController.Instance.UpdateGameDataWhenGameOver();
        GameBridge.Instance.OnClickHideBanner();
        JudgeIsPopInsAds();
        GameBridge.Instance.OnClickTriggerEvent("A死亡位置", "GroupIndex" + PlayerCollisionManager.Instance.GroupIndex);
    }

    private void InitMusicBg() {
        if (GameData.Instance.IsCanPlayBgm) {
            UpdateMusicBtn(false);
        }
        else {
            UpdateMusicBtn(true);
        }
    }


    private void UpdateMusicBtn(bool value) {
    }

    /// <summary>
    /// The ad chance grows with each game over. Call 1 sets the count to 1 and shows nothing. Call
    /// 2 sets 2 and shows an ad when Random.Range(0,100) gives 0..60, which is 61 in 100. Call 3
    /// raises that to 0..80, which is 81 in 100. Call 4 always shows one through the ==4 branch,
    /// and the reset to 0 then skips the second check.
    /// </summary>
    private void JudgeIsPopInsAds() {
        gameOverNum++;
        if (gameOverNum == 4) {
            GameBridge.Instance.OnClickPlayInserAd();
            gameOverNum = 0;
        }

        if (gameOverNum > 1) {
            int viewPro = Random.Range(0, 100);
            if (viewPro <= (60 + 20 * (gameOverNum - 2))) {
                GameBridge.Instance.OnClickPlayInserAd();
                gameOverNum = 0;
            }
        }
    }

    public void OnClickShareBtn() {
        GameBridge.Instance.ShareBackType = CallBackType.None;
        GameBridge.Instance.OnClickShare();
        GameBridge.Instance.OnClickTriggerEvent("D分享_结算", string.Empty);
    }

    public void OnClickReturnMainBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        LoadSceneManager.Instance.LoadEasyScene(1, "CommonPanel");
        UIManager.Instance.ShowHidePanel("OverPanel", false);
        UIManager.Instance.ShowHidePanel("SkinPanel", false);
    }

    public void OnClickVedioGetCoinBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        // After a successful video in this showing, the button does nothing until OnEnable sets
        // the flag again.
        if (!isCanDoubleCoin) {
            return;
        }

        // No reward is given here; it comes later, when CallBackEvent reports VedioOverPanel to
        // HandleCallBackEvent. RevivePanel listens to the same event but reacts to VedioRevive.
        GameBridge.Instance.VedioBackType = CallBackType.VedioOverPanel;
        GameBridge.Instance.OnClickPlayVedio();
        GameBridge.Instance.OnClickTriggerEvent("B播放视频_结算界面", string.Empty);
    }


    private void VedioSuccess() {
        StartCoroutine(WaitUpdateDia());
    }

    /// <summary>
    /// The reward animation takes about 1.2 s. After 0.4 s the scale tween plays while the alpha
    /// tween is held at its start. After another 0.4 s the diamonds are added and the fade plays.
    /// After a final 0.4 s the effect is hidden.
    /// </summary>
    private IEnumerator WaitUpdateDia() {
        yield return new WaitForSeconds(0.4f);
        getDiaTweenScale.gameObject.SetActive(true);
        getDiaTweenScale.ResetToBeginning();
        getDiaTweenAlpha.ResetToBeginning();
        getDiaTweenAlpha.enabled = false;
        getDiaTweenScale.PlayForward();
        AudioManager.Instance.playSoundEffect(SoundEffects.SignSuccess);
        yield return new WaitForSeconds(0.4f);
        GameData.Instance.DiamondAllNum += vedioGetCoinNum;
        getDiaTweenAlpha.enabled = true;
        getDiaTweenAlpha.PlayForward();
        yield return new WaitForSeconds(0.4f);
        getDiaTweenScale.gameObject.SetActive(false);
    }

    public void OnClickSetBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        if (GameData.Instance.IsCanPlayBgm) {
            GameData.Instance.IsCanPlayBgm = false;
            UpdateMusicBtn(true);
        }
        else {
            GameData.Instance.IsCanPlayBgm = true;
            UpdateMusicBtn(false);
        }
    }

    public void OnClickSkinBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("SkinPanel", true);
    }


    /// <summary>
    /// Sets isRestart and reloads scene 1 with an empty panel name, unlike the return button, which
    /// passes CommonPanel.
    /// </summary>
    public void OnClickPlayAgainBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        GameController.Instance.ChangeMaterial(true);
        GameData.Instance.isRestart = true;
        UIManager.Instance.ShowHidePanel("OverPanel", false);
        UIManager.Instance.ShowHidePanel("SkinPanel", false);
        LoadSceneManager.Instance.LoadEasyScene(1, string.Empty);
    }


    /// <summary>
    /// Start calls this with None to fill the label. Later GameData changes call it too, and only
    /// None and DiamondAllNum refresh the text.
    /// </summary>
    public void GameDataChangeRespond(GameDataType type) {
        if (type == GameDataType.None) {
            diamondNumLabel.text = string.Empty + GameData.Instance.DiamondAllNum;
        }
        else if (type == GameDataType.DiamondAllNum) {
            diamondNumLabel.text = string.Empty + GameData.Instance.DiamondAllNum;
        }
    }

    /// <summary>
    /// Success marks the reward as taken and hides the double button. VedioFailure and
    /// VedioNoLoaded leave the button usable for another try.
    /// </summary>
    public void HandleCallBackEvent(CallBackType type, string info) {
        if (type == CallBackType.VedioOverPanel) {
            VedioSuccess();
            GameBridge.Instance.OnClickTriggerEvent("B播放视频_结算界面_成功", string.Empty);
            isCanDoubleCoin = false;
            doubleLabel.transform.parent.gameObject.SetActive(false);
        }
        else if (type == CallBackType.VedioFailure) {
            //跳过
        }
        else if (type == CallBackType.VedioNoLoaded) {
            //跳过
        }
    }
}
