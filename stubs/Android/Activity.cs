// Stand-in for the Java side of the Android app (the activity): ads, store, analytics, share and
// language. It answers the way the Java side does, through UnitySendMessage at the end of the frame.
using System.Globalization;
using UnityEngine;

namespace Android
{
    public class Activity
    {
        static void UnitySendMessage(string objectName, string method, string arg) =>
            Engine.Later(() => GameObject.Find(objectName)?.SendMessage(method, arg));

        // The ad stand-in plays every video to the end.
        public void ShowVedioAd() { Debug.Log("[android] video ad played"); UnitySendMessage("GameBridge", "VedioComplete", "1"); }
        public void ShowInserAd() { Debug.Log("[android] interstitial shown"); UnitySendMessage("GameBridge", "InserComplete", ""); }
        public void ShowBannerAd() => Debug.Log("[android] banner shown");
        public void HideBannerAd() => Debug.Log("[android] banner hidden");

        // The store stand-in answers unpaid.
        public void PayForItem(string id) { Debug.Log("[android] purchase " + id + ": not paid"); UnitySendMessage("GameBridge", "PayFailed", id); }

        public void TDStartMission(string name) => Debug.Log("[analytics] start mission " + name);
        public void TDMissionFailed(string name) => Debug.Log("[analytics] mission failed " + name);
        public void TDTriggerEvent(string name, string para) => Debug.Log("[analytics] event " + name + " " + para);

        public void FBShare(string url) { Debug.Log("[android] shared"); UnitySendMessage("GameBridge", "ShareSuccess", ""); }

        public string getLanguage() => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }
}
