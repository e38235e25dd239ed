/*
 * Offers one revive per run with a five-second countdown. OnEnable starts the countdown, or, once
 * the revive is used, resets the count and goes straight to OverPanel. Update counts down,
 * refreshes the label and bar, and switches to OverPanel at zero. A video revive pauses the
 * countdown until CallBackEvent reports success, which revives, or failure, which resumes it.
 */
using UnityEngine;

public class RevivePanel : MonoBehaviour {
    private float timer = 0;
    private float reviveMaxTimeNum = 5;
    private float reviveMaxNum = 1;
    private float currentReviveNum = 0;
    private float currentCrossTimeNum = 5;
    public UILabel reviveTimeLabel;
    public UITexture calTimeBarSp;
    private bool isNeedCalTime = false;
    public UILabel reviveLabel;
    private void Awake()
    {
        reviveLabel.text = GameData.Instance.textArray[7];
    }

    /// <summary>
    /// With reviveMaxNum at 1, the first death after a revive finds currentReviveNum at 1. The
    /// panel then hides itself, shows OverPanel and resets the count for the next run.
    /// </summary>
    private void OnEnable() {
        UIManager.Instance.ShowHidePanel("InGamePanel", false);
        timer = 0;
        if (currentReviveNum >= reviveMaxNum) {
            currentReviveNum = 0;
            UIManager.Instance.ShowHidePanel("RevivePanel", false);
            UIManager.Instance.ShowHidePanel("OverPanel", true);
            isNeedCalTime = false;
        }
        else {
            isNeedCalTime = true;
            currentCrossTimeNum = reviveMaxTimeNum;
            UpdateTimeLabel();
        }
    }

    private void Start() {
        GameBridge.Instance.CallBackEvent += HandleCallBackEvent;
    }

    void Update() {
        if (isNeedCalTime) {
            timer += Time.deltaTime;
            // Time is applied in steps of at least 0.02 s, and each step subtracts the whole
            // accumulated delta, so the countdown keeps pace with real time even at low frame
            // rates.
            if (timer >= 0.02f) {
                currentCrossTimeNum -= timer;
                UpdateTimeLabel();
                if (currentCrossTimeNum <= 0) {
                    ChangeOverPanel();
                    isNeedCalTime = false;
                }

                timer = 0;
            }
        }
    }

    private void ChangeOverPanel() {
        UIManager.Instance.ShowHidePanel("RevivePanel", false);
        UIManager.Instance.ShowHidePanel("OverPanel", true);
    }

    private void UpdateTimeLabel() {
        // The label shows the raw float, so it includes decimals. The bar fill is the fraction
        // left; for example, 2.5 of 5 gives 0.5.
        reviveTimeLabel.text = string.Empty + currentCrossTimeNum;
        calTimeBarSp.fillAmount = currentCrossTimeNum / reviveMaxTimeNum;
    }

    public void OnClickDiamondRevive() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
    }

    public void OnClickShareRevive() {
        Revive();
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
    }

    public void OnClickVedioRevive() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        GameBridge.Instance.VedioBackType = CallBackType.VedioRevive;
        isNeedCalTime = false;
        GameBridge.Instance.OnClickPlayVedio();
        GameBridge.Instance.OnClickTriggerEvent("B播放视频_复活", string.Empty);
    }

    /// <summary>
    /// Counts the revive so the next OnEnable goes to OverPanel, sets the game running and switches
    /// back to InGamePanel.
    /// </summary>
    private void Revive() {
        currentReviveNum++;
        GameController.Instance.GameState = (int)GameStateType.Running;
        UIManager.Instance.ShowHidePanel("RevivePanel", false);
        UIManager.Instance.ShowHidePanel("InGamePanel", true);
    }

    public void OnClickSkip() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        ChangeOverPanel();
    }

    public void HandleCallBackEvent(CallBackType type, string info) {
        if (type == CallBackType.VedioRevive) {
            Revive();
            GameBridge.Instance.OnClickTriggerEvent("B播放视频_复活_成功", string.Empty);
        }
        else if (type == CallBackType.VedioFailure) {
            isNeedCalTime = true;
        }
        else if (type == CallBackType.VedioNoLoaded) {
            isNeedCalTime = true;
        }
    }
}
