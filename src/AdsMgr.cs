/*
 * Wraps two ad services for the game: Unity Ads rewarded video, and a Tapjoy offerwall placement
 * with its virtual-currency and event-tracking calls. One instance is kept alive across scene
 * loads and reached through Instance. Rewarded video runs Init, then ShowRewardedVideo, then
 * HandleShowResult, which reports a finished view to MainManager and PopUpManager. Tapjoy events
 * are subscribed while the component is enabled. A connect success creates the placement and
 * preloads its content, and ShowTapjoyOfferwall sets IsRequestShow so the content is shown at once
 * or when it becomes ready. Currency calls store one callback in m_onCurrency, which every
 * currency response or failure answers.
 */
using System;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsMgr : MonoBehaviour
{
	/// <summary>
	/// Passed with IsTestMode to Advertisement.Initialize, which runs only where Unity Ads reports
	/// support.
	/// </summary>
	public string GameId = "YOUR_UNITY_ADS_GAME_ID";
	public bool IsTestMode;
	/// <summary>
	/// The Unity Ads placement opened by ShowRewardedVideo.
	/// </summary>
	public string placementID = "rewardedVideo";

	/// <summary>
	/// Tapjoy placement name used when the placement is first created on a connect success.
	/// </summary>
	private const string PLACEMENT_NAME = "Free Gem";
	/// <summary>
	/// Set by Awake, or lazily by Instance when nothing has set it yet.
	/// </summary>
	private static AdsMgr m_instance = null;

	/// <summary>
	/// Null until the first HandleConnectSuccess, then reused on later connects, so only one
	/// placement object is created.
	/// </summary>
	private TJPlacement mPlacement;

	/// <summary>
	/// Holds the callback from the latest GetCurrency, SpendCurrency or AwardCurrency call. Each
	/// newer call replaces it, and it stays set after answering, so any later currency response is
	/// delivered to it too.
	/// </summary>
	private Action<int, string> m_onCurrency;

	/// <summary>
	/// Looks for an AdsMgr already in the scene first, and creates a new GameObject with the
	/// component only when none is found.
	/// </summary>
	public static AdsMgr Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType<AdsMgr>();
				if (m_instance == null)
				{
					GameObject go = new GameObject("AdsMgr");
					m_instance = go.AddComponent<AdsMgr>();
				}
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Whichever AdsMgr awakes last becomes m_instance, and DontDestroyOnLoad keeps its GameObject
	/// across scene loads.
	/// </summary>
	void Awake()
	{
		m_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	#region 광고

	/// <summary>
	/// Only Unity Ads is started here; Tapjoy state changes arrive through its connect events.
	/// </summary>
	public void Init()
	{
		UnityAdsInit();
	}

	public void UnityAdsInit()
	{
		// On platforms where Unity Ads is not supported, nothing is initialized.
		if (Advertisement.isSupported)
		{
			Advertisement.Initialize(GameId, IsTestMode);
		}
	}

	/// <summary>
	/// IsReady is called without a placement id, so it reports on the SDK's default placement
	/// rather than on placementID.
	/// </summary>
	public bool CheckAds()
	{
		return Advertisement.IsReady();
	}

	/// <summary>
	/// The result arrives asynchronously at HandleShowResult through resultCallback.
	/// </summary>
	public void ShowRewardedVideo()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show(placementID, options);

	}

	/// <summary>
	/// Only a Finished result leads anywhere; skipped or failed views do nothing. While
	/// MainManager.instance.adsFinished is false, adshert(true) is called and Ok_R is shown;
	/// otherwise No_R is shown.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			//보상
			if(!MainManager.instance.adsFinished)
			{
				MainManager.instance.adshert(true);
				
				PopUpManager.instance.Ok_R();
			}
			else
			{
				PopUpManager.instance.No_R();
			}
		}
	}

	#endregion 광고

	#region 태업 오퍼월

	/// <summary>
	/// Starts false, and currency and offerwall calls are refused until HandleConnectSuccess sets
	/// it; a connect failure clears it again.
	/// </summary>
	bool IsConnected { get; set; }

	/// <summary>
	/// Returns false until connected with a placement; after that it asks the placement whether
	/// content is available.
	/// </summary>
	public bool IsReady
	{
		get
		{
			if (!IsConnected || mPlacement == null)
			{
				return false;
			}

			return mPlacement.IsContentAvailable();
		}
	}

	/// <summary>
	/// Records that the user asked for the offerwall, so content that loads later is shown by
	/// HandlePlacementContentReady. Cleared on each connect success and on request failure.
	/// </summary>
	bool IsRequestShow { get; set; }

	/// <summary>
	/// Subscribes to static Tapjoy and TJPlacement events. OnDisable removes the same handlers, so
	/// a disabled or destroyed manager receives no further callbacks.
	/// </summary>
	void OnEnable()
	{
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		Tapjoy.OnConnectFailure += HandleConnectFailure;

		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
		TJPlacement.OnContentReady += HandlePlacementContentReady;
		TJPlacement.OnContentShow += HandlePlacementContentShow;
		TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
		TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
		TJPlacement.OnRewardRequest += HandleOnRewardRequest;

		TJPlacement.OnVideoStart += HandleVideoStart;
		TJPlacement.OnVideoError += HandleVideoError;
		TJPlacement.OnVideoComplete += HandleVideoComplete;

		Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;
		Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;

		Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
	}

	void OnDisable()
	{
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		Tapjoy.OnConnectFailure -= HandleConnectFailure;

		TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
		TJPlacement.OnContentReady -= HandlePlacementContentReady;
		TJPlacement.OnContentShow -= HandlePlacementContentShow;
		TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
		TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
		TJPlacement.OnRewardRequest -= HandleOnRewardRequest;

		TJPlacement.OnVideoStart -= HandleVideoStart;
		TJPlacement.OnVideoError -= HandleVideoError;
		TJPlacement.OnVideoComplete -= HandleVideoComplete;

		Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;
		Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;

		Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
	}

	/// <summary>
	/// Creates the placement once and requests content right away to preload it. IsRequestShow is
	/// false here, so this preload is not shown on its own.
	/// </summary>
	public void HandleConnectSuccess()
	{
		Debug.Log("C#: Handle Connect Success");

		IsConnected = true;
		IsRequestShow = false;

		if (mPlacement == null)
		{
			mPlacement = TJPlacement.CreatePlacement(PLACEMENT_NAME);
		}

		mPlacement.RequestContent();
	}

	public void HandleConnectFailure()
	{
		IsConnected = false;
	}

	/// <summary>
	/// Does nothing before Tapjoy connects. Loaded content is shown now; otherwise a new request is
	/// sent, and HandlePlacementContentReady shows the content when it arrives because
	/// IsRequestShow is set.
	/// </summary>
	public void ShowTapjoyOfferwall()
	{
		if (!IsConnected || mPlacement == null)
		{
			return;
		}

		IsRequestShow = true;

		if (mPlacement.IsContentReady())
		{
			mPlacement.ShowContent();
		}
		else
		{
			mPlacement.RequestContent();
		}
	}

	/// <summary>
	/// When not connected, the callback receives (0, "not connected") immediately and nothing is
	/// sent. Otherwise the balance arrives later as (balance, null), or as (0, error) on failure.
	/// </summary>
	public void GetCurrency(Action<int, string> _callback)
	{
		if (!IsConnected)
		{
			if (_callback != null)
				_callback(0, "not connected");
			return;
		}

		m_onCurrency = _callback;
		Tapjoy.GetCurrencyBalance();
	}

	/// <summary>
	/// Follows the same pattern as GetCurrency; _a is the amount passed to Tapjoy.SpendCurrency,
	/// and the reply carries the balance Tapjoy reports.
	/// </summary>
	public void SpendCurrency(int _a, Action<int, string> _callback)
	{
		if (!IsConnected)
		{
			if (_callback != null)
				_callback(0, "not connected");
			return;
		}

		m_onCurrency = _callback;
		Tapjoy.SpendCurrency(_a);
	}

	/// <summary>
	/// Follows the same pattern, passing _a to Tapjoy.AwardCurrency.
	/// </summary>
	public void AwardCurrency(int _a, Action<int, string> _callback)
	{
		if (!IsConnected)
		{
			if (_callback != null)
				_callback(0, "not connected");
			return;
		}

		m_onCurrency = _callback;
		Tapjoy.AwardCurrency(_a);
	}

	/// <summary>
	/// Acts only on Android. Tapjoy takes a "disabled" flag, so enabling push passes the negation.
	/// </summary>
	public void SetEnablePush(bool _enable)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Tapjoy.SetPushNotificationDisabled(!_enable);
		}
	}

	/// <summary>
	/// Showing is left to HandlePlacementContentReady.
	/// </summary>
	public void HandlePlacementRequestSuccess(TJPlacement placement)
	{
		placement.IsContentAvailable();
	}

	/// <summary>
	/// A failed request drops the pending show, so later content is not shown until
	/// ShowTapjoyOfferwall is called again.
	/// </summary>
	public void HandlePlacementRequestFailure(TJPlacement placement, string error)
	{
		IsRequestShow = false;
	}

	/// <summary>
	/// Preloaded content from HandleConnectSuccess is held here until the user has requested the
	/// offerwall.
	/// </summary>
	public void HandlePlacementContentReady(TJPlacement placement)
	{
		if (placement.IsContentAvailable() && IsRequestShow)
		{
			placement.ShowContent();
		}
	}

	public void HandlePlacementContentShow(TJPlacement placement)
	{
		
	}

	public void HandlePlacementContentDismiss(TJPlacement placement)
	{
		
	}

	private void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
	{
		// Signal unity that the transaction is complete and Tapjoy is good to track and grant rewards.
		request.Completed();
	}

	private void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
	{
		// Signal unity that the reward is complete and Tapjoy is good to track and grant rewards.
		request.Completed();
	}

	/// <summary>
	/// All six currency handlers report to the same m_onCurrency: success passes (balance, null)
	/// and failure passes (0, error), so a caller tells them apart by whether the string is null.
	/// </summary>
	public void HandleAwardCurrencyResponse(string currencyName, int balance)
	{
		if (m_onCurrency != null) m_onCurrency(balance, null);
	}

	public void HandleAwardCurrencyResponseFailure(string error)
	{
		if (m_onCurrency != null) m_onCurrency(0, error);
	}

	public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
	{
		if (m_onCurrency != null) m_onCurrency(balance, null);
	}

	public void HandleGetCurrencyBalanceResponseFailure(string error)
	{
		if (m_onCurrency != null) m_onCurrency(0, error);
	}

	public void HandleSpendCurrencyResponse(string currencyName, int balance)
	{
		if (m_onCurrency != null) m_onCurrency(balance, null);
	}

	public void HandleSpendCurrencyResponseFailure(string error)
	{
		if (m_onCurrency != null) m_onCurrency(0, error);
	}

	/// <summary>
	/// The earned amount is not read here; Tapjoy's default alert is shown instead.
	/// </summary>
	public void HandleEarnedCurrency(string currencyName, int amount)
	{
		Tapjoy.ShowDefaultEarnedCurrencyAlert();
	}

	public void HandleVideoStart(TJPlacement placement)
	{
	}

	public void HandleVideoError(TJPlacement placement, string message)
	{
	}

	public void HandleVideoComplete(TJPlacement placement)
	{
	}
	#endregion

	#region 이벤트 API

	/// <summary>
	/// Each TapjoyTrackEvent overload returns without tracking when eventName is null; its other
	/// arguments are passed on as given.
	/// </summary>
	public void TapjoyTrackEvent(string eventName, long value)
	{
		if(eventName == null) 
		{
			return;
		}

		Tapjoy.TrackEvent(eventName, value);
	}

	public void TapjoyTrackEvent(string category, string eventName, long value)
	{
		if(eventName == null) 
		{
			return;
		}

		Tapjoy.TrackEvent(category, eventName, value);
	}

	public void TapjoyTrackEvent(string category, string eventName, string param1, string param2, long value)
	{
		if(eventName == null) 
		{
			return;
		}

		TapjoyUnity.Tapjoy.TrackEvent (category, eventName, param1, param2, value);
	}

	public void TapjoyTrackEvent(string category, string eventName, string param1, string param2, string value1Name, long value1, string value2Name, long value2, string value3Name, long value3)
	{
		if(eventName == null) 
		{
			return;
		}

		Tapjoy.TrackEvent(category, eventName, param1, param2, value1Name, value1, value2Name, value2, value3Name, value3);
	}

	/// <summary>
	/// A null productId skips tracking; the other arguments are not checked.
	/// </summary>
	public void TapJoyTrackPurchase(string productId, string currencyCode, double productPrice, string campaignId)
	{
		if(productId == null) 
		{
			return;
		}

		Tapjoy.TrackPurchase(productId, currencyCode, productPrice, campaignId);
	}

	/// <summary>
	/// Only skuDetails is checked for null; campaignId defaults to null.
	/// </summary>
	public void TapjoyPurcahseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId = null)
	{
		if(skuDetails == null) 
		{
			return;
		}
		
		Tapjoy.TrackPurchaseInGooglePlayStore(skuDetails, purchaseData, dataSignature, campaignId);
	}

	/// <summary>
	/// The id is passed unchanged, including null.
	/// </summary>
	public void TapjoySetUserId(string userid)
	{
		Tapjoy.SetUserID(userid);
	}

	/// <summary>
	/// Unlike SetEnablePush, this takes the disabled flag directly and calls Tapjoy on every
	/// platform.
	/// </summary>
	public void TapjoyPushNotification(bool disabled)
	{
		Tapjoy.SetPushNotificationDisabled(disabled);
	}

	#endregion
}
