using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.SceneManagement;
public class GameBridge : MonoBehaviour
{

	/// <summary>
	/// The info argument carries the purchased item id for PayItem callbacks and is string.Empty
	/// for every other callback raised in this class.
	/// </summary>
	public delegate void CallBackHandle(CallBackType type, string info);
	public event CallBackHandle CallBackEvent;
	/// <summary>
	/// "__Internal" resolves these functions against code linked into the iOS app binary, so each
	/// is called only on the IPhonePlayer branch.
	/// </summary>
	[DllImportAttribute("__Internal", EntryPoint = "PaymentRequest")]
	private static extern void PaymentRequest(string id);
	[DllImportAttribute("__Internal", EntryPoint = "TDCustomEventTwo")]
	private static extern void TDCustomEventTwo(string eventStr, string paraStr);
	[DllImportAttribute("__Internal", EntryPoint = "AdShowVedio")]
	private static extern void AdShowVedio();
	[DllImportAttribute("__Internal", EntryPoint = "AdShowInsertAd")]
	private static extern void AdShowInsertAd();
	[DllImportAttribute("__Internal", EntryPoint = "AdShowBanner")]
	private static extern void AdShowBanner();
	[DllImportAttribute("__Internal", EntryPoint = "AdHideBanner")]
	private static extern void AdHideBanner();
	[DllImportAttribute("__Internal", EntryPoint = "ShareLink")]
	private static extern void ShareLink(string linkStr);
	[DllImportAttribute("__Internal", EntryPoint = "GetCurrentLanguage")]
	private static extern void GetCurrentLanguage();

	/// <summary>
	/// Java class whose static currentActivity field yields the Android activity that receives
	/// every CallStatic request below.
	/// </summary>
	static string UNITY_CLASS = "com.unity3d.player.UnityPlayer";

	/// <summary>
	/// Filled in Awake on Android; every Android branch re-fetches both fields first if
	/// currentActivity is still null.
	/// </summary>
	AndroidJavaClass unityClass;
	AndroidJavaObject currentActivity;

	/// <summary>
	/// Passed unchanged to the native share call on both Android and iOS.
	/// </summary>
	private string shareUrl = "https://image.baidu.com/search/detail?ct=503316480&z=0&ipn=d&word=yezi&hs=2&pn=1&spn=0&di=212653463440&pi=0&rn=1&tn=baiduimagedetail&is=0%2C0&ie=utf-8&oe=utf-8&cl=2&lm=-1&cs=108951881%2C697333436&os=3864784765%2C3260745692&simid=3432287160%2C456746889&adpicid=0&lpn=0&ln=30&fr=ala&fm=&sme=&cg=&bdtype=0&oriquery=yezi&objurl=http%3A%2F%2Fb-ssl.duitang.com%2Fuploads%2Fitem%2F201602%2F01%2F20160201171024_C32u5.jpeg&fromurl=ippr_z2C%24qAzdH3FAzdH3Fooo_z%26e3B17tpwg2_z%26e3Bv54AzdH3Fks52AzdH3F%3Ft1%3Dcdbmabdbm&gsm=0&islist=&querylist=";

	/// <summary>
	/// Assigned in Awake, so Instance is null until a GameBridge has awoken, and the most recently
	/// awoken one wins.
	/// </summary>
	private static GameBridge instance;
	public static GameBridge Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Reported by VedioComplete("1"); set it before requesting a video so listeners can tell which
	/// request succeeded.
	/// </summary>
	private CallBackType vedioBackType;
	public CallBackType VedioBackType
	{
		get { return vedioBackType; }
		set { vedioBackType = value; }
	}

	/// <summary>
	/// Reported by ShareSuccess; set it before sharing, the same way as VedioBackType.
	/// </summary>
	private CallBackType shareBackType;
	public CallBackType ShareBackType
	{
		get { return shareBackType; }
		set { shareBackType = value; }
	}

	/// <summary>
	/// A value of 1 makes the insert-ad, banner and buy requests return early; the property setter
	/// also writes the value into GameData.
	/// </summary>
	private int isCanPlayAds;
	public int IsCanPlayAds
	{
		get { return isCanPlayAds; }
		set
		{
			isCanPlayAds = value;
			GameData.Instance.IsCanPlayADS = value;
		}
	}
	private void Awake()
	{
		vedioBackType = CallBackType.None;
		shareBackType = CallBackType.None;
		instance = this;
		// Keeps the bridge alive across scene loads, so the singleton and its cached Android
		// handles stay valid.
		GameObject.DontDestroyOnLoad(this.gameObject);

		if (Application.platform == RuntimePlatform.Android)
		{
			unityClass = new AndroidJavaClass(UNITY_CLASS);
			currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}


	private void Start()
	{
		// Reads the stored flag through the field rather than the property, so GameData is not
		// written back on startup.
		isCanPlayAds = GameData.Instance.IsCanPlayADS;
	}

	// Update is called once per frame
	void Update()
	{

	}


	public void OnClickPlayVedio()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			currentActivity.CallStatic("ShowVedioAd");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			AdShowVedio();
		}
		else
		{
			// With no native ad SDK, reports an immediate success, which raises CallBackEvent with
			// the current vedioBackType.
			VedioComplete("1");
		}
	}

	public void OnClickPlayInserAd()
	{
		// Ads are suppressed once ad removal is bought; the analytics event below is sent only
		// after a native request.
		if (isCanPlayAds == 1)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			currentActivity.CallStatic("ShowInserAd");
			OnClickTriggerEvent("C播放插屏", string.Empty);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			AdShowInsertAd();
			OnClickTriggerEvent("C播放插屏", string.Empty);
		}
		else
		{
			Debug.Log("play Inser");
		}
	}

	public void OnClickShowBanner()
	{
		if (isCanPlayAds == 1)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			currentActivity.CallStatic("ShowBannerAd");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			AdShowBanner();
		}
		else
		{
			Debug.Log("show banner");
		}
	}

	public void OnClickHideBanner()
	{
		if (isCanPlayAds == 1)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			currentActivity.CallStatic("HideBannerAd");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			AdHideBanner();
		}
		else
		{
			Debug.Log("hide bannaer");
		}
	}

	/// <summary>
	/// Android and iOS request different product ids. On other platforms PayComplete runs at once
	/// with the Android id, which sets IsCanPlayAds to 1.
	/// </summary>
	public void OnClickBuy()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (isCanPlayAds == 1)
			{
				return;
			}
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			currentActivity.CallStatic("PayForItem", "removeads_03");
			OnClickTriggerEvent("F去广告", string.Empty);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (isCanPlayAds == 1)
			{
				return;
			}
			PaymentRequest("removeads_01");
			OnClickTriggerEvent("F去广告", string.Empty);
		}
		else
		{
			Debug.Log("PayForItem");
			PayComplete("removeads_03");
		}
	}

	public void OnClickStartMission(string eventName)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			currentActivity.CallStatic("TDStartMission", eventName);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{

		}
		else
		{
			Debug.Log("TDStartMission");
		}
	}

	public void OnClickMissionFailure(string eventName)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			currentActivity.CallStatic("TDMissionFailed", eventName);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{

		}
		else
		{
			Debug.Log("TDMissionFailed");
		}
	}

	public void OnClickTriggerEvent(string eventName, string paraName)
	{
		// Only an empty string is replaced with the default label; a null paraName passes through
		// unchanged.
		if (paraName == string.Empty)
		{
			paraName = "事件触发";
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			currentActivity.CallStatic("TDTriggerEvent", eventName, paraName);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			TDCustomEventTwo(eventName, paraName);
		}
		else
		{
			Debug.Log("TDTriggerEvent");
		}
	}

	public void OnClickShare()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			currentActivity.CallStatic("FBShare", shareUrl);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			ShareLink(shareUrl);
		}
		else
		{
			Debug.Log("FBShare");
			ShareSuccess();
		}

	}

	/// <summary>
	/// Android returns the native string synchronously. iOS only triggers the native call and
	/// returns string.Empty, and other platforms return "en".
	/// </summary>
	public string GetLanguage()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (currentActivity == null)
			{
				unityClass = new AndroidJavaClass(UNITY_CLASS);
				currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return currentActivity.CallStatic<string>("getLanguage");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GetCurrentLanguage();
			return string.Empty;
		}
		else
		{
			return "en";
		}
	}

	/// <summary>
	/// Status codes: "0" reports VedioFailure, "1" reports vedioBackType, and "2" reports
	/// VedioNoLoaded and opens TipPanel with argument 3. Any other string is ignored. With no
	/// listeners nothing happens, not even the TipPanel.
	/// </summary>
	public void VedioComplete(string vedioInfo)
	{
		if (CallBackEvent != null)
		{
			if (vedioInfo == "0")
			{
				CallBackEvent(CallBackType.VedioFailure, string.Empty);
			}
			else if (vedioInfo == "1")
			{
				CallBackEvent(vedioBackType, string.Empty);
			}
			else if (vedioInfo == "2")
			{
				CallBackEvent(CallBackType.VedioNoLoaded, string.Empty);
				UIManager.Instance.ShowHidePanel("TipPanel", true, 3);
			}
		}
	}

	public void InserComplete()
	{

	}

	/// <summary>
	/// Raises PayItem with the item id, then sets IsCanPlayAds through the property so GameData is
	/// updated. It logs the success event even when no listener is attached.
	/// </summary>
	public void PayComplete(string Str)
	{
		if (CallBackEvent != null)
		{
			CallBackEvent(CallBackType.PayItem, Str);
		}
		IsCanPlayAds = 1;
		OnClickTriggerEvent("F去广告_成功", string.Empty);
	}

	public void PayFailed(string Str)
	{

	}

	/// <summary>
	/// Echoes whatever shareBackType the caller set before sharing; None if it was never set.
	/// </summary>
	public void ShareSuccess()
	{
		if (CallBackEvent != null)
		{
			CallBackEvent(shareBackType, string.Empty);
		}
	}

	/// <summary>
	/// Replaces the whole text table in GameData with the one LanguageData builds for lanStr.
	/// </summary>
	public void ReturnLanguage(string lanStr)
	{
		GameData.Instance.textArray = LanguageData.GetTextData(lanStr);
	}
}
