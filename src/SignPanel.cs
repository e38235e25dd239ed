/*
 * Runs a two-stage sign-in reward board. At start it places one reward cell per position, and each
 * cell gets a diamond amount picked at random from its row of a fixed table. After a delay the
 * cells turn into question marks and one free pick is allowed. A second delay then marks every
 * other cell for video and allows one more pick. Clicks arrive through an event subscribed only
 * while the panel is enabled, and two flags decide which stage a click counts for.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// 签到界面
/// </summary>
public class SignPanel : MonoBehaviour
{

    public List<Transform> signItemPosList;
    public GameObject signObj;

    private bool isCanClickFirst;
    private bool isCanClickVedio;
    private int currentSelectIndex = 0;
    private List<SignItem> signList = new List<SignItem>();
    private List<int> ranNumList = new List<int>();
    private List<int> vedioNumList = new List<int>();

    /// <summary>
    /// Row i holds the five possible amounts for cell i, and one column is picked at random per
    /// cell, so cell 2 gets one of 30 to 70.
    /// </summary>
    private int[,] diaNumArray = new int[,]{
        {3,5,8,10,15},
        {10,15,20,25,30},
        {30,40,50,60,70},
        {100,120,140,160,180},
        {100,150,200,250,300}

            };

    /// <summary>
    /// 面板开启时修改监听回调
    /// </summary>
    void OnEnable()
    {
        EventSender.Instance.SignSelectEvent += HandleClickSignItemBtnEvent;
    }

    /// <summary>
    /// 关闭修改监听回调
    /// </summary>
    void OnDisable()
    {
        EventSender.Instance.SignSelectEvent -= HandleClickSignItemBtnEvent;
    }

    // Use this for initialization
    void Start()
    {
        InitSkinItem();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始化签到格子
    /// </summary>
    void InitSkinItem()
    {
        // The first cell reuses signObj itself and the rest are clones. Index i also picks the row
        // of diaNumArray, so more than five positions overflow it, while GetSignDiaNum reads five
        // entries of ranNumList; the layout needs exactly five.
        for (int i = 0; i < signItemPosList.Count; i++)
        {
            GameObject go;
            if (i == 0)
            {
                go = signObj;
            }
            else
            {
                go = Instantiate(signObj);
            }

            if (go != null)
            {
                Transform trans = go.transform;
                trans.parent = gameObject.transform;
                trans.localRotation = Quaternion.identity;
                trans.localScale = Vector3.one;
                trans.position = signItemPosList[i].position;

                SignItem signItem = go.GetComponent<SignItem>();
                if (signItem != null)
                {
                    signList.Add(signItem);
                    // The integer overload excludes the upper bound, so temp is 0 to 4.
                    int temp = UnityEngine.Random.Range(0, 5);
                    ranNumList.Add(diaNumArray[i, temp]);
                    signItem.Init(diaNumArray[i, temp],i);
                }
            }
        }
        StartCoroutine(WaitShowAsk());
    }

    /// <summary>
    /// 等待出现问号
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitShowAsk()
    {
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < signList.Count; i++)
        {
            signList[i].ShowAsk();
        }
        // Clicks are ignored until this is set, two seconds after start.
        isCanClickFirst = true;
    }

    /// <summary>
    /// 等待出现视频
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitShowVedio()
    {
        yield return new WaitForSeconds(2f);
        for (int i = 0; i < signList.Count; i++)
        {
            // Skips the cell already picked, so vedioNumList ends up with the other four amounts
            // in cell order.
            if (i != currentSelectIndex)
            {
                signList[i].ShowVedio();
                vedioNumList.Add(ranNumList[i]);
            }
        }
        isCanClickVedio = true;
    }

    /// <summary>
    /// 单个格子按钮点击监听回调
    /// </summary>
    /// <param name="obj">事件源</param>
    /// <param name="arg">事件参数</param>
    public void HandleClickSignItemBtnEvent(object obj, EventArgs arg)
    {
        SignItem signItem = (SignItem)obj;

        int clickDiaNum;
        // This branch clears isCanClickFirst, and isCanClickVedio is only set two seconds later by
        // WaitShowVedio, so a single click never pays twice.
        if (isCanClickFirst)
        {
            AudioManager.Instance.playSoundEffect(SoundEffects.SignSuccess);
            Debug.Log("sdijfo");
            // The amount shown is drawn by the odds in GetSignDiaNum from the whole list, not
            // taken from the clicked cell.
            clickDiaNum = GetSignDiaNum(1);
            signItem.ShowNumLabel(clickDiaNum);
            currentSelectIndex = signItem.Index;
            isCanClickFirst = false;
            StartCoroutine(WaitShowVedio());
            GameData.Instance.DiamondAllNum += clickDiaNum;
        }
        // The cell picked first cannot be chosen again, and clearing the flag allows only one
        // video pick.
        if (isCanClickVedio && signItem.Index != currentSelectIndex)
        {
            AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
            clickDiaNum = GetSignDiaNum(2);
            signItem.ShowNumLabel(clickDiaNum);
            isCanClickVedio = false;
            GameData.Instance.DiamondAllNum += clickDiaNum;
        }



    }

    /// <summary>
    /// 获取签到颗钻石数
    /// </summary>
    /// <returns></returns>
    int GetSignDiaNum(int clickNum)
    {
        // temp runs from 1 to 100, so each branch's chance equals its share of that range. The
        // first pick gives cells 0 to 4 with 75, 10, 10, 4 and 1 percent; for example, temp 90
        // returns ranNumList[2].
        int temp = UnityEngine.Random.Range(1, 101);
        if (clickNum == 1)
        {
            if (temp <= 75)
            {
                return ranNumList[0];
            }
            else if (temp <= 85)
            {
                return ranNumList[1];
            }
            else if (temp <= 95)
            {
                return ranNumList[2];
            }
            else if (temp <= 99)
            {
                return ranNumList[3];
            }
            else
            {
                return ranNumList[4];
            }
        }
        else
        {
            // The video pick gives the four unpicked amounts, in cell order, with 50, 30, 15 and 5
            // percent.
            if (temp <= 50)
            {
                return vedioNumList[0];
            }
            else if (temp <= 80)
            {
                return vedioNumList[1];
            }
            else if (temp <= 95)
            {
                return vedioNumList[2];
            }
            else
            {
                return vedioNumList[3];
            }
        }
    }

    /// <summary>
    /// 返回按钮点击回调
    /// </summary>
    public void OnClickReturnBtn()
    {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        // Hides this panel before showing the main panel.
        UIManager.Instance.ShowHidePanel("SignPanel", false);
        UIManager.Instance.ShowHidePanel("GameMainPanel", true);
    }



}
