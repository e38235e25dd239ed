/*
 * Settings panel with toggles for music, sound effects and shake, each stored as a flag in
 * GameData. Start draws the current state, and each click flips the flag and redraws it. Each
 * option owns a pair of sprites in btnSelectInfoSpList: entries 0 and 1 for music, 2 and 3 for
 * sound, 4 and 5 for shake. The first sprite of a pair shows when the option is on and the second
 * when it is off, so the list needs six entries in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class SetPanel : MonoBehaviour {

    public List<UISprite> btnSelectInfoSpList;

    void Start() {
        InitBtnSp();
    }

    void Update() {
    }

    private void InitBtnSp() {
        if (GameData.Instance.IsCanPlayBgm) {
            UpdateMusicBtn(true);
        }
        else {
            UpdateMusicBtn(false);
        }

        if (GameData.Instance.IsCanPlaySounEffect) {
            UpdateSoundBtn(true);
        }
        else {
            UpdateSoundBtn(false);
        }

        if (GameData.Instance.IsCanShake) {
            UpdateShakeBtn(true);
        }
        else {
            UpdateShakeBtn(false);
        }
    }

    private void UpdateMusicBtn(bool boolValue) {
        btnSelectInfoSpList[0].gameObject.SetActive(boolValue);
        btnSelectInfoSpList[1].gameObject.SetActive(!boolValue);
    }

    private void UpdateSoundBtn(bool boolValue) {
        btnSelectInfoSpList[2].gameObject.SetActive(boolValue);
        btnSelectInfoSpList[3].gameObject.SetActive(!boolValue);
    }

    private void UpdateShakeBtn(bool boolValue) {
        btnSelectInfoSpList[4].gameObject.SetActive(boolValue);
        btnSelectInfoSpList[5].gameObject.SetActive(!boolValue);
    }

    /// <summary>
    /// Closing returns to GameMainPanel only while the game is in the Ready state; in any other
    /// state, only this panel is hidden.
    /// </summary>
    public void OnClickReturnBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("SetPanel", false);
        Debug.Log("Setgamestate:" + GameController.Instance.GameState);
        if (GameController.Instance.GameState == (int)GameStateType.Ready) {
            UIManager.Instance.ShowHidePanel("GameMainPanel",true);
        }
    }

    /// <summary>
    /// The flipped value is written to GameData before redrawing, so the sprite pair matches the
    /// stored flag. The sound and shake handlers work the same way.
    /// </summary>
    public void OnClickMusicBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        if (GameData.Instance.IsCanPlayBgm) {
            GameData.Instance.IsCanPlayBgm = false;
            UpdateMusicBtn(false);
        }
        else {
            GameData.Instance.IsCanPlayBgm = true;
            UpdateMusicBtn(true);
        }
    }

    public void OnClickSoundBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        if (GameData.Instance.IsCanPlaySounEffect) {
            GameData.Instance.IsCanPlaySounEffect = false;
            UpdateSoundBtn(false);
        }
        else {
            GameData.Instance.IsCanPlaySounEffect = true;
            UpdateSoundBtn(true);
        }
    }

    public void OnClickShakeBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        if (GameData.Instance.IsCanShake) {
            GameData.Instance.IsCanShake = false;
            UpdateShakeBtn(false);
        }
        else {
            GameData.Instance.IsCanShake = true;
            UpdateShakeBtn(true);
        }
    }
}
