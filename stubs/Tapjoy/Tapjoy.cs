// Stand-in for the Tapjoy Unity SDK (TapjoyUnity): connects on start, offers content for any placement, keeps a currency balance.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<string, int> OnAwardCurrencyResponse, OnSpendCurrencyResponse, OnGetCurrencyBalanceResponse, OnEarnedCurrency;
		public static event Action<string> OnAwardCurrencyResponseFailure, OnSpendCurrencyResponseFailure, OnGetCurrencyBalanceResponseFailure;

		public const string CurrencyName = "Gems";
		public static bool IsConnected { get; private set; }
		public static int Balance;
		public static string UserId { get; private set; }
		public static bool PushDisabled { get; private set; }
		public static List<string> Events { get; private set; } = new List<string>();
		public static List<string> Purchases { get; private set; } = new List<string>();
		static List<Action> later = new List<Action>();

		static Tapjoy()
		{
			Engine.Frame += Tick;
			Engine.Resetting += () => {
				OnConnectSuccess = null; OnConnectFailure = null; OnEarnedCurrency = null;
				OnAwardCurrencyResponse = OnSpendCurrencyResponse = OnGetCurrencyBalanceResponse = null;
				OnAwardCurrencyResponseFailure = OnSpendCurrencyResponseFailure = OnGetCurrencyBalanceResponseFailure = null;
				IsConnected = false; Balance = 0; UserId = null; PushDisabled = false;
				Events.Clear(); Purchases.Clear(); later.Clear();
				TJPlacement.Clear();
			};
		}

		// The SDK connects by itself when the app starts: the first frame someone listens.
		static void Tick()
		{
			if (!IsConnected && OnConnectSuccess != null)
			{
				IsConnected = true;
				OnConnectSuccess();
			}
			List<Action> now = new List<Action>(later);
			later.Clear();
			foreach (Action a in now) a();
		}

		internal static void Later(Action a) { later.Add(a); }

		public static void GetCurrencyBalance()
		{
			Later(() => { if (OnGetCurrencyBalanceResponse != null) OnGetCurrencyBalanceResponse(CurrencyName, Balance); });
		}

		public static void SpendCurrency(int amount)
		{
			Later(() => {
				if (amount < 0 || amount > Balance) { if (OnSpendCurrencyResponseFailure != null) OnSpendCurrencyResponseFailure("Balance too low"); return; }
				Balance -= amount;
				if (OnSpendCurrencyResponse != null) OnSpendCurrencyResponse(CurrencyName, Balance);
			});
		}

		public static void AwardCurrency(int amount)
		{
			Later(() => {
				if (amount < 0) { if (OnAwardCurrencyResponseFailure != null) OnAwardCurrencyResponseFailure("Invalid amount"); return; }
				Balance += amount;
				if (OnAwardCurrencyResponse != null) OnAwardCurrencyResponse(CurrencyName, Balance);
			});
		}

		public static void ShowDefaultEarnedCurrencyAlert() { Engine.Tell("Tapjoy: you earned " + CurrencyName); }
		public static void SetUserID(string id) { UserId = id; }
		public static void SetPushNotificationDisabled(bool disabled) { PushDisabled = disabled; }

		/// <summary>
		/// Tracked events are only recorded in Events here; the SDK sends them to Tapjoy's servers.
		/// </summary>
		public static void TrackEvent(string name, long value) { Events.Add(name + "=" + value); }
		public static void TrackEvent(string category, string name, long value) { Events.Add(category + "/" + name + "=" + value); }
		public static void TrackEvent(string category, string name, string p1, string p2, long value) { Events.Add(category + "/" + name + "(" + p1 + "," + p2 + ")=" + value); }
		public static void TrackEvent(string category, string name, string p1, string p2, string n1, long v1, string n2, long v2, string n3, long v3)
		{
			Events.Add(category + "/" + name + "(" + p1 + "," + p2 + ") " + n1 + "=" + v1 + " " + n2 + "=" + v2 + " " + n3 + "=" + v3);
		}

		public static void TrackPurchase(string productId, string currencyCode, double price, string campaignId)
		{
			Purchases.Add(productId + " " + price + " " + currencyCode);
		}

		public static void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId)
		{
			Purchases.Add(skuDetails);
		}
	}

	public class TJActionRequest
	{
		/// <summary>
		/// Completed does nothing in this stub; the SDK uses it to tell the placement the action
		/// has been handled.
		/// </summary>
		public void Completed() { }
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess, OnContentReady, OnContentShow, OnContentDismiss, OnVideoStart, OnVideoComplete;
		public static event Action<TJPlacement, string> OnRequestFailure, OnVideoError;
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

		public string Name { get; private set; }
		bool ready;

		internal static void Clear()
		{
			OnRequestSuccess = OnContentReady = OnContentShow = OnContentDismiss = OnVideoStart = OnVideoComplete = null;
			OnRequestFailure = OnVideoError = null; OnPurchaseRequest = null; OnRewardRequest = null;
		}

		public static TJPlacement CreatePlacement(string name) { return new TJPlacement { Name = name }; }

		/// <summary>
		/// Content counts as available whenever connected, even before any request; the SDK reports
		/// it only once a request has found content.
		/// </summary>
		public bool IsContentAvailable() { return Tapjoy.IsConnected; }
		public bool IsContentReady() { return ready; }

		public void RequestContent()
		{
			Tapjoy.Later(() => {
				if (!Tapjoy.IsConnected) { if (OnRequestFailure != null) OnRequestFailure(this, "not connected"); return; }
				if (OnRequestSuccess != null) OnRequestSuccess(this);
				ready = true;
				if (OnContentReady != null) OnContentReady(this);
			});
		}

		public void ShowContent()
		{
			if (!ready) return;
			ready = false;
			Engine.Tell("Tapjoy offerwall: " + Name);
			// Only OnContentShow follows here; the SDK's offerwall also raises OnContentDismiss
			// when the user closes it.
			if (OnContentShow != null) OnContentShow(this);
		}
	}
}
