/*
 * One cell of a skin list. Init sets the sprite, name and lock display. A locked skin shows its
 * cost, and lock types 1 and 2 also show progress read from GameData against the required count.
 * An unlocked skin shows the equipped marker and, except for skin 0, a sprite whose name has 1
 * appended. A click sends this item through EventSender's skin-select event, and IsBeSelected,
 * UnlockSkin and CompleteAdsOrShare update the item afterwards.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkinItem : MonoBehaviour {
    private int id;
    private int lockState;
    private int diamondNum;
    private int lockType;
    private int currentLeastNum;
    public UISprite playerTex;
    public UISprite selectedTex;
    public UISprite diamondTex;
    public UISprite diamondIcon;
    public UISprite adsIocn;
    public UISprite shareIcon;
    public UILabel diaNumLabel;
    public UISprite successEquipSp;
    public UILabel successEquipLabel;
    public UILabel skinName;
    public int ID
    {
        get { return id; }
    }

    public int LockState
    {
        get { return lockState; }
    }

    public int DiamondNum {
        get { return diamondNum; }
        set { diamondNum = value; }
    }

    public int LockType {
        get { return lockType; }
        set { lockType = value; }
    }

    public int CurrentLeastNum
    {
        get { return currentLeastNum; }
        set { currentLeastNum = value; }
    }


    private void Awake() {
        successEquipLabel.text = GameData.Instance.textArray[13];
    }

    private void Start() {
    }

    void Update() {
    }


    public void Init(int idTem, string playerTexName, int lockStateTem, int diaNum, string name, int lockTypeTem) {
        id = idTem;
        playerTex.spriteName = playerTexName;
        lockState = lockStateTem;
        // The name is text entry 1 followed by id + 1, so id 0 reads as number 1.
        skinName.text = GameData.Instance.textArray[1] + (id + 1);

        if (lockState == 0) {
            lockType = lockTypeTem;

            successEquipSp.gameObject.SetActive(false);
            diamondTex.gameObject.SetActive(true);
            diamondNum = diaNum;
            currentLeastNum = GameData.Instance.GetSkinLockAddNum(id);
            // Lock type 1 shows the ads icon and type 2 the share icon, both with progress such as
            // 2/5. Any other type shows the diamond icon and the price alone.
            if (lockType == 1) {
                adsIocn.gameObject.SetActive(true);
                diaNumLabel.text = currentLeastNum + "/" + diamondNum.ToString();
            }
            else if (lockType == 2) {
                shareIcon.gameObject.SetActive(true);
                diaNumLabel.text = currentLeastNum + "/" + diamondNum.ToString();
            }
            else {
                diamondIcon.gameObject.SetActive(true);
                diaNumLabel.text = diamondNum.ToString();
            }
        }
        else if (lockState == 1) {
            if (id != 0) {
                // Appending the int 1 to the name selects the unlocked sprite: base name X becomes
                // X1. Skin 0 keeps its base sprite.
                playerTex.spriteName = playerTexName + 1;
            }
            successEquipSp.gameObject.SetActive(true);
            diamondTex.gameObject.SetActive(false);
        }
    }

    public void OnClickItemBtn() {
        EventSender.Instance.TriggerSkinSelectEvent(this, null);
    }

    public void IsBeSelected(bool boolValue) {
        selectedTex.gameObject.SetActive(boolValue);
        if (boolValue) {
            skinName.color = Color.black;
            successEquipLabel.text = GameData.Instance.textArray[2];
        }
        else {
            skinName.color = Color.white;
            successEquipLabel.text = GameData.Instance.textArray[13];
        }
    }

    public void UnlockSkin(string playTexName) {
        lockState = 1;
        playerTex.spriteName = playTexName + 1;
        successEquipSp.gameObject.SetActive(true);
        diamondTex.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds one step of ad or share progress, redraws the count and saves it in GameData under this
    /// skin's id.
    /// </summary>
    public void CompleteAdsOrShare() {
        currentLeastNum++;
        diaNumLabel.text = currentLeastNum + "/" + diamondNum;
        GameData.Instance.SaveSkinLockAddNum(ID, currentLeastNum);
    }
}
