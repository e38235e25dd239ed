/*
 * Shop panel offering six diamond packs. numPriceStr holds amount and price pairs. InitNumPrice
 * labels even entries with X and odd entries with $, and keeps the parts for payouts. Each pack
 * button passes its item id to PayTemp. PaySuccessful maps the id to the amount at the pack's even
 * index and adds it to GameData.DiamondAllNum.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopPanel : MonoBehaviour {
    public List<UILabel> numPriceList = new List<UILabel>();
    private string  numPriceStr="50/6/50/6/50/6/50/6/50/6/50/6";
    private List<string> numPriceStrList=new List<string>();
    private void Awake() {
  
    }
    void Start() {
        InitNumPrice();
    }

    private void InitNumPrice() {
        string[] strTem = numPriceStr.Split('/');
        // Needs one label for each part, twelve for this string. On a mismatch it logs an error
        // and labels nothing.
        if (numPriceList.Count != strTem.Length) {
            Debug.LogError("error");
            return;
        }
        for (int i = 0; i < numPriceList.Count; i++) {
            if (i % 2 == 0) {
                numPriceList[i].text = "X" + strTem[i];
            }
            else {
                numPriceList[i].text = "$" + strTem[i];
            }
            numPriceStrList.Add(strTem[i]);
        }
    }

    public void OnClickClose() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        UIManager.Instance.ShowHidePanel("GameMainPanel",true);
        UIManager.Instance.ShowHidePanel("ShopPanel", false);
    }

    public void OnClickCoinItem_1() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        PayTemp("sw0001");
    }
    public void OnClickCoinItem_2() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        PayTemp("sw0002");
    }
    
    public void OnClickCoinItem_3() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        PayTemp("sw0003");
    }
    
    public void OnClickCoinItem_4() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        PayTemp("sw0004");
    }
    
    public void OnClickCoinItem_5() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        PayTemp("sw0005");
    }
    
    public void OnClickCoinItem_6() {
        AudioManager.Instance.playSoundEffect(SoundEffects.ClickBtn);
        PayTemp("sw0006");
    }

    /// <summary>
    /// On iPhone this returns with no payment result. Elsewhere Random.Range(1,3) gives 1 or 2,
    /// since int Random.Range excludes the max, so about half the calls reach PaySuccessful and the
    /// rest reach PayFailed.
    /// </summary>
    public void PayTemp(string iap)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        
        int ran = Random.Range(1,3);
        if(ran == 1)
        {
            PaySuccessful(iap);
        }
        else
        {
            PayFailed();
        }
    }

    /// <summary>
    /// sw0001 to sw0006 map to parts 0, 2, 4, 6, 8 and 10, which are the amounts; with the current
    /// string each pack adds 50. An unknown id leaves the amount at 0.
    /// </summary>
    public void PaySuccessful(string iap)
    {
        int  coinNumTem = 0;
        switch (iap)
        {
            case "sw0001":
                coinNumTem = int.Parse(numPriceStrList[0]);
                break;
            case "sw0002":
                coinNumTem =int.Parse(numPriceStrList[2]);
                break;
            case "sw0003":
                coinNumTem = int.Parse(numPriceStrList[4]);
                break;
            case "sw0004":
                coinNumTem = int.Parse(numPriceStrList[6]);
                break;
            case "sw0005":
                coinNumTem = int.Parse(numPriceStrList[8]);
                break;
            case "sw0006":
                coinNumTem = int.Parse(numPriceStrList[10]);
                break;
        }
      
        GameData.Instance.DiamondAllNum += coinNumTem;
    }

    public void PayFailed()
    {
    }
}
