/*
 * Builds a leaderboard of named generated players plus the local player. InitData loads stored
 * scores as a '/'-separated string from GameData, or generates them when none are stored. On a new
 * day it raises some scores, then pairs each score with a name from RankPlayerNameData; the
 * player's entry uses BestScore. After 1.4 s, WaitShowRank reveals the list and InitRank fills the
 * rows. A BestScore change event calls UpdateRank, which refreshes the rows and the player's own
 * row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankPanel : MonoBehaviour {
    public GameObject rankItemObj;
    public Transform itemParentTrans;
    public List<RankItem> rankItemList = new List<RankItem>();
    public RankItem myItem;
    public UILabel rankLabel;
    public UILabel nameLabel;
    public UILabel scoreLabel;
    private List<int> scoreList;
    private string[] nameArray;
    private RankData playerData;
    public Transform loadingTrans;
    private List<RankData> rankDataList=new List<RankData>();
    public int firstScore = 25632;
    public int bigInterval = 200;
    public  int changeMin = 50;
    public int changeMax = 100;
    public  int rankItemNum=20;
    public  int  changeScorePro=50;
    private void Awake()
    {
        rankLabel.text = GameData.Instance.textArray[4];
        nameLabel.text = GameData.Instance.textArray[5];
        scoreLabel.text = GameData.Instance.textArray[6];
    }

    private void Start() {
        GameData.Instance.GameDataChangeEvent += GameDataChangeRespond;
        GameDataChangeRespond(GameDataType.None);
        InitData();
        StartCoroutine(WaitShowRank());
    }

    void Update() {
    }

    private IEnumerator WaitShowRank()
    {
        yield return new WaitForSeconds(1.4f);
        rankItemObj.SetActive(true);
        myItem.gameObject.SetActive(true);
        loadingTrans.gameObject.SetActive(false);
        InitRank();
        
    }

    private void InitData() {
        playerData=new RankData("You",GameData.Instance.BestScore);
        nameArray = RankPlayerNameData.PlayerNameArray;
        string rankStr = GameData.Instance.GetRankScoreData();
        string[] temScoreStr = rankStr.Split('/');
        // A string with no '/' splits into a single element, which is treated as no saved list, so
        // fresh scores are generated and saved.
        if (temScoreStr.Length == 1) {
            scoreList = SimulateRankScoreData();
        }
        else {
            List<string> tem = new List<string>(temScoreStr);
            scoreList = tem.ConvertAll<int>(int.Parse);
        }

        ChangeScoreList();
        MakeRankDataList();
    }

    private void ChangeScoreList() {
        DateTime dt = DateTime.Now;
        int currentDay = dt.Day;
        int lastOpendDay = GameData.Instance.GetDateStore();
        // Runs only when the day of the month differs from the stored day and the stored day is
        // not 0. Each score then has a changeScorePro in 100 chance to rise by changeMin up to
        // changeMax-1, because int Random.Range excludes the max. The changed list is saved.
        if (currentDay != lastOpendDay&&lastOpendDay!=0) {
            for (int i = 0; i < scoreList.Count; i++) {
                if (UnityEngine.Random.Range(0, 100) < changeScorePro) {
                    scoreList[i] += UnityEngine.Random.Range(changeMin, changeMax);
                }
            }
            StoreScoreList(scoreList);
        }
    }

    private void MakeRankDataList() {
        // Names and scores are paired by index, so scoreList must have at least as many entries as
        // nameArray. The player is appended last.
        for (int i = 0; i < nameArray.Length; i++) {
            rankDataList.Add(new RankData(nameArray[i],scoreList[i]));
        }
        rankDataList.Add(playerData);
    }

    private List<int> SimulateRankScoreData() {
        List<int> returnScoreList = new List<int>();
        int currentScore = firstScore;
        for (int i = 0; i < nameArray.Length; i++) {
            // Score i is firstScore minus bigInterval per place minus a random value from 50 to 99
            // with the defaults. For i = 2 that is 25632 - 400 - r, between 25133 and 25182. Each
            // step of 200 is larger than the 50-wide random spread, so the list comes out
            // descending.
            currentScore = firstScore - bigInterval * i - UnityEngine.Random.Range(changeMin, changeMax);
            returnScoreList.Add(currentScore);
        }

        StoreScoreList(returnScoreList);
        return returnScoreList;
    }

    /// <summary>
    /// Joins the scores with '/' and no trailing separator, the format InitData splits.
    /// </summary>
    private void StoreScoreList(List<int> scoreListTem) {
        string storeStr = string.Empty;
        for (int i = 0; i < scoreListTem.Count; i++) {
            if (i != scoreListTem.Count - 1) {
                storeStr += scoreListTem[i] + "/";
            }
            else {
                storeStr += scoreListTem[i];
            }
        }

        GameData.Instance.SaveRankData(storeStr);
    }

    /// <summary>
    /// Sorts the list by descending score. The template object becomes row 0 and clones fill the
    /// remaining rows up to rankItemNum; each row is reparented and its scale and position are
    /// reset. The list must hold at least rankItemNum entries, and the first three rows get the
    /// top-three look.
    /// </summary>
    private void InitRank() {
        rankDataList.Sort((a, b) => b.Score.CompareTo(a.Score));
        for (int i = 0; i < rankItemNum; i++) {
            GameObject tem=null;
            if (i == 0) {
                tem = rankItemObj;
            }
            else {
                tem=Instantiate(rankItemObj);
            }
            if (tem != null) {
                Transform itemTransTem = tem.transform;
                itemTransTem.parent = itemParentTrans;
                itemTransTem.localScale=Vector3.one;
                itemTransTem.localPosition=Vector3.zero;
                RankItem itemTem = itemTransTem.GetComponent<RankItem>();
                if (itemTem != null) {
                    itemTem.Init(i+1,rankDataList[i].PlayerName,rankDataList[i].Score);
                    rankItemList.Add(itemTem);
                }
            }
        }
        for (int i = 0; i < 3; i++) {
            rankItemList[i].ChangeFirstThreeItem();
        }
         itemParentTrans.GetComponent<UIGrid>().repositionNow = true;
         UpdateMyRankItem();
    }

    /// <summary>
    /// The player's rank is its index in the sorted list. Within the first 20, the real rank is
    /// shown, and the first time this happens an event is sent and IsEnterRank is set to 1. Beyond
    /// 20, the shown rank is 0.6 times the score gap to first place; for example, a gap of 1000
    /// shows rank 600.
    /// </summary>
    private void UpdateMyRankItem() {
        int playerRank = rankDataList.IndexOf(playerData);
            if (playerRank<=19) {
                if (GameData.Instance.IsEnterRank==0) {
                    GameBridge.Instance.OnClickTriggerEvent("G首次进排行",string.Empty);
                    GameData.Instance.IsEnterRank = 1;
                }
                if (playerRank == 0) {
                    myItem.Init(1, rankDataList[playerRank].PlayerName, rankDataList[playerRank].Score);
                }
                else {
                    myItem.Init(playerRank + 1, rankDataList[playerRank].PlayerName, rankDataList[playerRank].Score);
                }
            }
            else {
                int simulateRank = (int) ((rankDataList[0].Score - rankDataList[playerRank].Score) * 0.6f);
                myItem.Init(simulateRank, rankDataList[playerRank].PlayerName, rankDataList[playerRank].Score);
            }
    }

    public void UpdateRank() {
        // Only a BestScore at least equal to the 20th entry can change the visible rows, so only
        // then is the list re-sorted and every row relabelled. Otherwise only the player's score
        // changes.
        if (GameData.Instance.BestScore >= rankDataList[19].Score) {
            playerData.Score = GameData.Instance.BestScore;
            rankDataList.Sort((a, b) => b.Score.CompareTo(a.Score));
            for (int i = 0; i < rankItemList.Count; i++) {
                rankItemList[i].Init(i+1,rankDataList[i].PlayerName,rankDataList[i].Score);
            }
        }
        else {
            
            playerData.Score = GameData.Instance.BestScore;
        }
        UpdateMyRankItem();
    }

    public void OnClickReturnBtn() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("RankPanel", false);
        UIManager.Instance.ShowHidePanel("GameMainPanel", true);
    }

    public void OnClickShare() {
    }


    public void GameDataChangeRespond(GameDataType type) {
        {
            if (type==GameDataType.GameAllTime) {
            }
            else if (type==GameDataType.GameAllDistance) {
            }
            else if (type==GameDataType.BestScore) {
                UpdateRank();
            }
            else if (type==GameDataType.None) {
            }
        }
    }
}
