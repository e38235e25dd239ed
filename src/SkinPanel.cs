// Skin panel: lists the skins, selects owned ones, buys with diamonds or unlocks by videos / shares.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkinPanel : MonoBehaviour
{
    public GameObject skinItemObj;
    public Transform itemParentTrans;

    /// <summary>
    /// Holds one item per skin, in the order of the data list. UpdateSelected and the lookups by ID
    /// walk this list.
    /// </summary>
    private List<SkinItem> skinItemList = new List<SkinItem>();
    // 等待视频/分享回调的格子
    private SkinItem waitItem;

    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable means taps are only handled while the
    /// panel is shown.
    /// </summary>
    void OnEnable()
    {
        EventSender.Instance.SkinSelectEvent += HandleSkinSelectEvent;
    }

    void OnDisable()
    {
        EventSender.Instance.SkinSelectEvent -= HandleSkinSelectEvent;
    }

    void Start()
    {
        InitSkinItem();
        // This subscribes in Start, not OnEnable, so a video or share that finishes while the
        // panel is hidden still reaches HandleCallBackEvent.
        GameBridge.Instance.CallBackEvent += HandleCallBackEvent;
    }

    // 模板本身是第 0 个, 其余复制
    private void InitSkinItem()
    {
        List<SkinData> dataList = DataManager.m_SkinDataManager.GetDataList(1);
        for (int i = 0; i < dataList.Count; i++)
        {
            // The template itself becomes the first item, so one object exists per data entry.
            // With an empty list the template is left as it is.
            GameObject go = i == 0 ? skinItemObj : Instantiate(skinItemObj);
            Transform trans = go.transform;
            // Reparenting keeps the world transform. Scale and local position are reset afterwards
            // so each item sits at the grid origin.
            trans.parent = itemParentTrans;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
            SkinItem item = go.GetComponent<SkinItem>();
            SkinData data = dataList[i];
            item.Init(data.ID, data.SpriteName, GameData.Instance.GetSkinLockState(data.ID), data.DiamondNum, data.Name, data.LockType);
            skinItemList.Add(item);
        }
        UpdateSelected();
        // The grid lays out its children on its next Update, not immediately.
        itemParentTrans.GetComponent<UIGrid>().repositionNow = true;
    }

    private void UpdateSelected()
    {
        int selectedId = GameData.Instance.Skin_SelectedID;
        for (int i = 0; i < skinItemList.Count; i++)
        {
            skinItemList[i].IsBeSelected(skinItemList[i].ID == selectedId);
        }
    }

    public void HandleSkinSelectEvent(object sender, EventArgs args)
    {
        // The sender must be a SkinItem, otherwise the cast throws InvalidCastException.
        SkinItem item = (SkinItem)sender;
        SkinData data = DataManager.m_SkinDataManager.GetData(1, item.ID);
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        // The order matters: an owned skin is just selected. Otherwise lock type 0 buys with
        // diamonds, 1 plays a video, and any other type shares.
        if (item.LockState == 1)
        {
            SelectSkin(item, data);
        }
        else if (item.LockType == 0)
        {
            // 钻石够才买
            if (GameData.Instance.DiamondAllNum >= item.DiamondNum)
            {
                // Subtracting through the property saves the new balance and raises the Diamond
                // change event before the unlock.
                GameData.Instance.DiamondAllNum -= item.DiamondNum;
                Unlock(item, data);
                SelectSkin(item, data);
            }
        }
        else if (item.LockType == 1)
        {
            // Only one pending item is kept. A second tap before the callback replaces it, so only
            // the last tapped skin is credited.
            waitItem = item;
            GameBridge.Instance.VedioBackType = CallBackType.VedioSkin;
            GameBridge.Instance.OnClickPlayVedio();
        }
        else
        {
            waitItem = item;
            GameBridge.Instance.ShareBackType = CallBackType.ShareSkin;
            GameBridge.Instance.OnClickShare();
        }
    }

    private void SelectSkin(SkinItem item, SkinData data)
    {
        // Re-selecting the current skin only refreshes the highlights and does not swap the model.
        if (GameData.Instance.Skin_SelectedID == item.ID)
        {
            UpdateSelected();
            return;
        }
        GameData.Instance.Skin_SelectedID = item.ID;
        UpdateSelected();
        if (StartEffectController.Instance != null)
        {
            StartEffectController.Instance.ChangePlayer(data.PrefabName);
        }
    }

    private void Unlock(SkinItem item, SkinData data)
    {
        GameData.Instance.UnlockSkin(item.ID);
        item.UnlockSkin(data.SpriteName);
    }

    // 视频或分享完成, 计数够了解锁
    public void HandleCallBackEvent(CallBackType type, string info)
    {
        if ((type == CallBackType.VedioSkin || type == CallBackType.ShareSkin) && waitItem != null)
        {
            SkinItem item = waitItem;
            // waitItem is cleared before crediting, so a repeated callback with no new tap is
            // ignored.
            waitItem = null;
            item.CompleteAdsOrShare();
            // For video and share skins, DiamondNum is the number of completions needed. For
            // example, with 3 needed, the third callback brings CurrentLeastNum to 3 and unlocks
            // the skin, but does not select it.
            if (item.CurrentLeastNum >= item.DiamondNum)
            {
                Unlock(item, DataManager.m_SkinDataManager.GetData(1, item.ID));
            }
        }
    }

    public void OnClickReturnBtn()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("SkinPanel", false);
        // 大厅中: 回主面板, 相机降回
        if (GameController.Instance.GameState == (int)GameStateType.Ready)
        {
            UIManager.Instance.ShowHidePanel("GameMainPanel", true);
            StartEffectController.Instance.OpenSkinPanelUpDownCamera(false);
        }
    }
}
