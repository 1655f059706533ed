// The lobby's loot boxes, shop, match boosts and Tapjoy: jobs J14, J15, J16, J22 and the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using GameSparks;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Checks the lobby's gem economy through the GameTest harness: loot boxes, the free box timer,
	/// the package shop, one-time match boosts and the offerwall currency calls. Where needed, each
	/// test first sets the backend's player data, then reaches the lobby and clicks through popups
	/// with Run. It compares the status-bar gem label, the backend's stored gems and the list of
	/// request names the backend received. Results from the store, ads and the offerwall library
	/// are read from their recorders (Purchases, Events, Balance) and from the text that Run
	/// returns.
	/// </summary>
	public class ShopTests : GameTest
	{
		/// <summary>
		/// Total count of all owned items across the inventory, used to check that a box adds
		/// exactly what it dropped.
		/// </summary>
		static int Owned() { return MainManager.instance.gameInven.Values.Sum(); }

		// J14: the free box timer runs out, the free box opens (Box swaps its sprite), its items appear one by one, and the timer restarts at 6 h.
		[Fact]
		public void J14_FreeBoxAndLootBoxes()
		{
			// 0.05 minutes is 3 seconds; one second has passed by the first check, so the label
			// reads 00:00:02, and a wait of 3.5 s runs the timer out.
			Backend.Data["player"]["freeBoxMinute"] = 0.05;
			ToLobby();
			Assert.Equal("00:00:02", Label("FreeBoxTime"));
			Run("wait 3.5");
			Assert.Equal("오픈가능", Label("FreeBoxTime"));
			int owned = Owned();

			// The first click on boxEffect opens the lid and plays the select sound; only Item1
			// appears a frame later, and a BtnClose0 pressed mid-reveal leaves the box up.
			Run("click BtnFreeBox", "frames 5");
			Assert.True(Find("PopBox").activeInHierarchy && Find("boxEffect").activeInHierarchy);
			Run("click boxEffect");
			Assert.Equal("box0_open", Get<UISprite>("boxEffect").spriteName);
			Assert.Equal("button_select", SoundManager.instance.AS[1].clip.name);
			Run("frames 1");
			Assert.True(Find("Item1").activeSelf);
			Assert.False(Find("Item2").activeSelf);
			Run("click BtnClose0", "frames 1");
			Assert.True(Find("boxEffect").activeInHierarchy);

			// After 2.2 s all five drops are revealed; each slot shows the drop amount and a
			// sprite named by type prefix and short code, e.g. a charac drop with code 3 uses
			// btl_player_cha3.
			Run("wait 2.2");
			List<LootDrop> drops = GameSparksNetwork.instance.itemList;
			Assert.Equal(5, drops.Count);
			for (int i = 0; i < 5; i++)
			{
				string frame = "Item" + (i + 1) + "/btn_action2_off/";
				Assert.Equal("x" + drops[i].amount, Label(frame + "lbCount"));
				Assert.Equal((drops[i].type == "charac" ? "btl_player_cha" : "weapon") + drops[i].shortCode, Get<SpriteRenderer>(frame + "item").sprite.name);
			}
			// The free box costs no gems and restarts its timer at six hours, which a second of
			// play turns into 05:59:5x.
			Assert.Equal(owned + drops.Sum(d => d.amount), Owned());
			Assert.Equal("500", Label("UI Root/Status/Gem"));
			Assert.StartsWith("05:59:5", Label("FreeBoxTime"));

			// A second BtnClose0 closes the popup and resets the box sprite to closed.
			Run("click BtnClose0", "frames 1");
			Assert.False(Find("boxEffect").activeInHierarchy);
			Assert.False(Find("PopBox").activeInHierarchy);
			Assert.False(Find("Item1").activeSelf);
			Assert.Equal("box0_close", Get<UISprite>("boxEffect").spriteName);
		}

		[Fact]
		public void FreeBoxTimer_RefusesATapBeforeItRunsOut()
		{
			// 125 minutes reads 02:04:59 once a second has ticked; tapping early is refused
			// locally, with no freeBox request sent.
			Backend.Data["player"]["freeBoxMinute"] = 125;
			ToLobby();
			Assert.Equal("02:04:59", Label("FreeBoxTime"));
			Run("click BtnFreeBox", "frames 5");
			Assert.Equal("아직 시간이 남아 있습니다.", Alarm());
			Assert.DoesNotContain("freeBox", Backend.Received);
			Assert.False(Find("PopBox").activeInHierarchy);
		}

		[Fact]
		public void LootBoxes_OpenOnlyWithTheirGems()
		{
			// With 999 gems the 1000-gem box is refused without a request, while the 200-gem box
			// sends firstBox, shows box100Effect and leaves 999 - 200 = 799.
			Backend.Data["player"]["gem"] = 999;
			ToLobby();
			Run("click BtnBox1000", "frames 5");
			Assert.Equal("보석 부족합니다.", Alarm());
			Assert.DoesNotContain("lootDrop", Backend.Received);
			Assert.False(Find("box200Effect").activeSelf);

			Run("click BtnBox200", "frames 5");
			Assert.Contains("firstBox", Backend.Received);
			Assert.True(Find("PopBox").activeInHierarchy && Find("box100Effect").activeInHierarchy);
			Assert.Equal("799", Label("UI Root/Status/Gem"));
		}

		// J15: the shop cycles its four packages, the buy popup describes one, and the store declines an unpaid purchase.
		[Fact]
		public void J15_ShopPackagesAndPurchases()
		{
			ToLobby();
			Run("click BtnShop");
			// The four packages wrap around: two Rights from the first character package reach the
			// first weapon package, and three Lefts from there step back past the start to the
			// last one, weapon package 2.
			Assert.Equal("info_market_cha_package_1", Get<UISprite>("Package").spriteName);
			Assert.Equal("KRW 5,500", Label("PackagePrice"));
			Run("click BtnRight", "click BtnRight");
			Assert.Equal("info_market_weapon_package_1", Get<UISprite>("Package").spriteName);
			Assert.Equal("KRW 3,300", Label("PackagePrice"));
			Run("click BtnLeft", "click BtnLeft", "click BtnLeft");
			Assert.Equal("info_market_weapon_package_2", Get<UISprite>("Package").spriteName);

			// The buy popup replaces the shop and repeats the selected package's image, title,
			// comment and price.
			Run("click BtnPackage");
			Assert.True(Find("PopBuy").activeInHierarchy);
			Assert.False(Find("PopShop").activeInHierarchy);
			Assert.Equal("info_market_weapon_package_2", Get<UISprite>("img").spriteName);
			Assert.Equal("원거리 무기 세트", Label("goods_title"));
			Assert.Equal("해당 무기 5개씩 지급", Label("goods_comment"));
			Assert.Equal("KRW : 3,300", Label("goods_price"));

			// Without payment set, the store reports failure, no purchase request is sent and no
			// purchase is tracked.
			string said = Run("click BtnBuy", "frames 3");
			Assert.Contains("Purchase failed: package_weapon_2", said);
			Assert.Equal("구매가 실패 하였습니다.", Alarm());
			Assert.DoesNotContain("eventPurchasePKG", Backend.Received);
			Assert.Empty(Tapjoy.Purchases);
			Assert.Equal("500", Label("UI Root/Status/Gem"));
		}

		[Fact]
		public void PaidPurchase_GoesToBackendRefreshesAndIsTracked()
		{
			ToLobby();
			// Paid makes the store succeed; the default first package then raises Ch02 and Ch03 to
			// 5 and enables Ch02, and the tracked purchase carries the id, 5500 and KRW.
			StoreStandIn.Paid = true;
			Run("click BtnShop", "click BtnPackage", "click BtnBuy", "frames 5");
			Assert.Contains("eventPurchasePKG", Backend.Received);
			Assert.Equal("5", Label("Ch02/Count"));
			Assert.Equal("5", Label("Ch03/Count"));
			Assert.True(Get<UIButton>("Ch02").enabled);
			Assert.Equal("구매가 완료 되었습니다.", Alarm());
			Assert.Contains("package_cha_1 5500 KRW", Tapjoy.Purchases);

			// gem_2 adds 3000 gems, so 500 becomes 3500.
			Run("click BtnShop", "click BtnGem2", "frames 5");
			Assert.Equal("3500", Label("UI Root/Status/Gem"));
			Assert.Contains("gem_2 5500 KRW", Tapjoy.Purchases);
		}

		// J16: life, speed and the rewarded ad each buy their boost once.
		[Fact]
		public void J16_MatchBoosts()
		{
			ToLobby();
			// Each boost costs 10 gems: life takes 500 to 490, speed takes 490 to 480, and the
			// backend stores 480.
			Run("click BtnReady");
			Assert.True(Find("PopReady").activeInHierarchy);
			Run("click BtnBuyLife", "frames 3");
			Assert.Equal("490", Label("UI Root/Status/Gem"));
			Assert.True(MainManager.instance.buy_life);
			Assert.Equal("구매가 완료 되었습니다.\n (게임종료시 사라집니다.)", Alarm());
			Run("click BtnBuySpeed", "frames 3");
			Assert.Equal("480", Label("UI Root/Status/Gem"));
			Assert.True(MainManager.instance.buy_speed);
			Assert.Equal(480, (int)Backend.Data["player"]["gem"]);

			// The rewarded video costs no gems, and finishing it sets adsFinished.
			string said = Run("click BtnAds", "frames 1");
			Assert.Contains("Unity Ads: rewardedVideo shown", said);
			Assert.True(MainManager.instance.adsFinished);
			Assert.Equal("구매가 완료 되었습니다.\n (게임종료시 사라집니다.)", Alarm());
		}

		[Theory]
		[InlineData("BtnBuyLife")]
		[InlineData("BtnBuySpeed")]
		[InlineData("BtnAds")]
		public void Boosts_SellOnlyOnce(string button)
		{
			ToLobby();
			// After one purchase of a boost, a second click on it is refused, the gem label stays
			// the same, at most one purchase request has gone out and no ad is shown.
			Run("click BtnReady", "click " + button, "frames 3");
			string gem = Label("UI Root/Status/Gem");
			string said = Run("click " + button, "frames 3");
			Assert.Equal("한번만 구매하실수 있습니다.", Alarm());
			Assert.Equal(gem, Label("UI Root/Status/Gem"));
			Assert.True(Backend.Received.Count(k => k == "eventPurchaseItems") <= 1);
			Assert.DoesNotContain("Unity Ads", said);
		}

		[Fact]
		public void Boosts_NeedTenGems()
		{
			// Nine gems is one short of a boost, so both are refused with no request sent and no
			// flag set.
			Backend.Data["player"]["gem"] = 9;
			ToLobby();
			Run("click BtnReady", "click BtnBuyLife", "frames 3");
			Assert.Equal("보석이 부족 합니다.", Alarm());
			Run("click BtnBuySpeed", "frames 3");
			Assert.Equal("보석이 부족 합니다.", Alarm());
			Assert.DoesNotContain("eventPurchaseItems", Backend.Received);
			Assert.False(MainManager.instance.buy_life || MainManager.instance.buy_speed);
			Assert.Equal("9", Label("UI Root/Status/Gem"));
		}

		[Fact]
		public void AdNotReadyIsRefused()
		{
			ToLobby();
			// With no ad fill, the ads button is refused and no ad is shown.
			UnityEngine.Advertisements.Advertisement.NoFill = true;
			string said = Run("click BtnReady", "click BtnAds", "frames 3");
			Assert.Equal("현재 동영상을 시청 하실수 없습니다.", Alarm());
			Assert.DoesNotContain("Unity Ads", said);
			Assert.False(MainManager.instance.adsFinished);
		}

		// J22: the offerwall shows once Tapjoy connects; currency calls answer with the balance; tracking is forwarded.
		[Fact]
		public void J22_TapjoyOfferwallAndCurrency()
		{
			ToLobby();
			// The offerwall opens from BtnFreeGem once the library has connected during the lobby
			// load.
			Assert.Contains("Tapjoy offerwall: Free Gem", Run("click BtnShop", "click BtnFreeGem", "frames 2"));

			List<string> answers = new List<string>();
			System.Action<int, string> answer = (balance, error) => answers.Add(balance + " " + error);
			// Each call answers a frame later with a balance and an error: awarding 50 gives 50,
			// spending 20 gives 30, the read gives 30, and spending 100 against 30 answers 0 with
			// an error.
			AdsMgr.Instance.AwardCurrency(50, answer);
			Run("frames 1");
			AdsMgr.Instance.SpendCurrency(20, answer);
			Run("frames 1");
			AdsMgr.Instance.GetCurrency(answer);
			Run("frames 1");
			AdsMgr.Instance.SpendCurrency(100, answer);
			Run("frames 1");
			Assert.Equal(new[] { "50 ", "30 ", "30 ", "0 Balance too low" }, answers);

			// Events with a null value name and purchases with a null product id are dropped, so
			// only one of each reaches the recorders.
			AdsMgr.Instance.TapjoyTrackEvent("match", "kills", 3);
			AdsMgr.Instance.TapjoyTrackEvent("match", null, 4);
			AdsMgr.Instance.TapJoyTrackPurchase("gem_1", "KRW", 1100, null);
			AdsMgr.Instance.TapJoyTrackPurchase(null, "KRW", 1100, null);
			Assert.Equal(new[] { "match/kills=3" }, Tapjoy.Events);
			Assert.Equal(new[] { "gem_1 1100 KRW" }, Tapjoy.Purchases);
		}

		[Fact]
		public void TapjoyCurrency_NotConnectedBeforeConnect()
		{
			List<string> answers = new List<string>();
			System.Action<int, string> answer = (balance, error) => answers.Add(balance + " " + error);
			// Before the connection, each call answers at once with 0 and not connected, and the
			// balance stays 0; after two frames the connection is up and the answer again comes a
			// frame later.
			AdsMgr.Instance.AwardCurrency(50, answer);
			AdsMgr.Instance.SpendCurrency(20, answer);
			AdsMgr.Instance.GetCurrency(answer);
			Assert.Equal(new[] { "0 not connected", "0 not connected", "0 not connected" }, answers);
			Assert.Equal(0, Tapjoy.Balance);

			Run("frames 2");
			AdsMgr.Instance.GetCurrency(answer);
			Run("frames 1");
			Assert.Equal("0 ", answers.Last());
		}
	}
}
