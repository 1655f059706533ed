// The lobby scene (build index 1): "UI Root" with Launcher, the hero stand, the status screen with BtnManager's
// character, weapon and slot trees, the weapon toggles, PopUpManager's popups and the loot boxes, wired as the editor would.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class LobbyScene
	{
		public static void Build()
		{
			GameObject root = Obj("UI Root", null);
			Launcher launcher = root.AddComponent<Launcher>();
			GameObject dataLoader = Obj("DataLoader", root);
			launcher.dataLoader = dataLoader;
			launcher.progress = Obj("Progress", dataLoader).AddComponent<UISlider>();
			launcher.loading = Off(Obj("Connecting", root));
			Status_look status = Obj("Status", root).AddComponent<Status_look>();
			BtnManager btns = Obj("BtnManager", root).AddComponent<BtnManager>();
			PopUpManager pop = Obj("PopUpManager", root).AddComponent<PopUpManager>();
			LobbyPlayer player = Obj("LobbyPlayer", root).AddComponent<LobbyPlayer>();
			launcher.player = player;
			player.HeroAssets = Prefabs.HeroBodies;

			// The status board: kills, grade, gem count, notices, the free-box timer and the four stat gauges.
			GameObject board = status.gameObject;
			status.kill = Label("BestKill", board);
			status.av = Label("AvgKill", board);
			status.grade = Label("Grade", board);
			status.userGem = Label("Gem", board);
			status.flowMsg = new[] { Label("Notice", board) };
			pop.timeLabel = Label("FreeBoxTime", board);
			foreach (string stat in new[] { "StatDPS", "StatLIFE", "StatHP", "StatETC" })
			{
				GameObject grid = Obj("Grid", Obj(stat, board));
				for (int i = 1; i <= 10; i++)
					Sprite("Guage" + i, grid, "gauge_on");
			}

			// Characters: Ch00..Ch07 in the upper grid, Ch08..Ch15 in the lower one.
			GameObject invenChar = Obj("InvenChar", root);
			GameObject charUp = Obj("Grid", Obj("CharUpScroll", invenChar)), charDown = Obj("Grid", Obj("CharDwonScroll", invenChar));
			player.HeroButtons = new GameObject[16];
			status.charCount = new UILabel[16];
			status.cahrRotation = new UILabel[16];
			for (int i = 0; i < 16; i++)
			{
				GameObject ch = Button(i.ToString("'Ch'00"), i < 8 ? charUp : charDown);
				status.charCount[i] = Label("Count", ch);
				status.cahrRotation[i] = Label("Rotation", ch);
				Off(Sprite("Cover", ch, "cover").gameObject);
				player.HeroButtons[i] = ch;
			}

			// Weapons: W01..W16 in the upper grid, W17..W31 in the lower one, each with its icon named after the weapon.
			GameObject invenWeapon = Obj("InvenWeapon", root);
			GameObject weaponUp = Obj("Grid", Obj("WeaponUpScroll", invenWeapon)), weaponDown = Obj("Grid", Obj("WeaponDownScroll", invenWeapon));
			status.weaponCount = new UILabel[31];
			status.weaponRotation = new UILabel[31];
			status.resetTarget = new GameObject[31];
			status.resetWeapon = new GameObject[31];
			for (int i = 0; i < 31; i++)
			{
				GameObject w = Button((i + 1).ToString("'W'00"), i < 16 ? weaponUp : weaponDown);
				Sprite("WPIcon", w, "weapon" + (i + 1));
				status.weaponCount[i] = Label("Count", w);
				status.weaponRotation[i] = Label("Rotation", w);
				status.resetWeapon[i] = Off(Sprite("Cover", w, "cover").gameObject);
				status.resetTarget[i] = w;
			}

			// The four equip slots: an "Item" sprite shown while filled and the bullet count.
			GameObject equip = Obj("EquipWeapon", root);
			status.useWeapon = new GameObject[4];
			status.useWeaponSprite = new UISprite[4];
			status.useWeaponBulletCount = new UILabel[4];
			status.useWeaponIndex = new int[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject slot = Button("Slot" + (i + 1), equip);
				status.useWeaponSprite[i] = Sprite("Item", slot, "");
				status.useWeapon[i] = Off(status.useWeaponSprite[i].gameObject);
				status.useWeaponBulletCount[i] = Label("BulletCount", slot);
			}

			// PopUpManager's popups, in the order of PopUpManager.PopList: Box, Shop, Option, Ready, Buy, Logout, Alarm.
			GameObject popups = Obj("Popups", root);
			pop.popUp = Off(Obj("PopBack", popups));
			GameObject popBox = Off(Obj("PopBox", popups)), popShop = Off(Obj("PopShop", popups)), popOption = Off(Obj("PopOption", popups));
			GameObject popReady = Off(Obj("PopReady", popups)), popBuy = Off(Obj("PopBuy", popups)), popLogout = Off(Obj("PopLogout", popups));
			GameObject popAlarm = Off(Obj("PopAlarm", popups));
			pop.popList = new[] { popBox, popShop, popOption, popReady, popBuy, popLogout, popAlarm };
			pop.alarm_panel = popAlarm;
			GameObject alarm = Engine.CreateAsset("Alarm");
			Label("comment", alarm);
			Button("btton_on", Obj("btn_ok", alarm));
			pop.alarm = new[] { alarm };

			// Loot popup: the three box effects (free, 200 and 1000 gems), each opened by a tap and closed by its close button,
			// and the five item slots that OpenBox fills.
			GameObject items = Obj("Items", popBox);
			GameObject[] boxItems = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				GameObject frame = Obj("btn_action2_off", boxItems[i] = Off(Obj("Item" + (i + 1), items)));
				Obj("item", frame).AddComponent<SpriteRenderer>();
				Label("lbCount", frame);
			}
			pop.boxList = new GameObject[3];
			string[] effects = { "boxEffect", "box100Effect", "box200Effect" };
			for (int i = 0; i < 3; i++)
			{
				GameObject fx = pop.boxList[i] = Off(Obj(effects[i], popBox));
				Box box = fx.AddComponent<Box>();
				box.boxSprite = fx.AddComponent<UISprite>();
				box.boxSprite.spriteName = box.closeName = "box" + i + "_close";
				box.openName = "box" + i + "_open";
				OpenBox open = fx.AddComponent<OpenBox>();
				open.boxItem = boxItems;
				open.boxEffect = fx;
				open.popBox = popBox;
				open.popUpPanel = pop.popUp;
				On(On(fx.AddComponent<UIButton>().gameObject, open, "boxOpenEvent"), box, "openBox");
				On(Button("BtnClose" + i, fx, open, "closePopBox"), box, "closeBox");
			}

			// Shop: packages cycled by the arrows, gem products, the free-gem offerwall.
			pop.packageName = new[] { "info_market_cha_package_1", "info_market_cha_package_2", "info_market_weapon_package_1", "info_market_weapon_package_2" };
			pop.spPackage = Sprite("Package", popShop, "");
			pop.lbPackagePrice = Label("PackagePrice", popShop);
			Button("BtnLeft", popShop, pop, "btnLeftPackage");
			Button("BtnRight", popShop, pop, "btnRightPackage");
			Button("BtnPackage", popShop, pop, "buy");
			Button("BtnShopClose", popShop, pop, "closeShopPop");
			btns.spr = Sprite("img", popBuy, "");
			Label("goods_title", popBuy);
			Label("goods_comment", popBuy);
			Label("goods_price", Obj("gold", popBuy));
			Button("BtnBuyClose", popBuy, pop, "closebuy");
			btns.btn = new UIButton[5];
			for (int i = 0; i < 5; i++)
				btns.btn[i] = Button(i < 3 ? "BtnGem" + (i + 1) : i == 3 ? "BtnBuy" : "BtnFreeGem", i == 3 ? popBuy : popShop).GetComponent<UIButton>();

			// Options: ids, sound, effect and notification toggles, nickname, coupon, the community links.
			pop.UserID = Label("UserID", popOption);
			pop.NickName = Label("NickName", popOption);
			GameObject sound = Button("BtnSound", popOption, pop, "Sound"), effet = Button("BtnEffet", popOption, pop, "Effet");
			GameObject notif = Button("BtnNotif", popOption, pop, "notif");
			pop.SoundOn = Sprite("SoundOn", sound, "icon_on").gameObject;
			pop.SoundOff = Off(Sprite("SoundOff", sound, "icon_off").gameObject);
			pop.EffetOn = Sprite("EffetOn", effet, "icon_on").gameObject;
			pop.EffetOff = Off(Sprite("EffetOff", effet, "icon_off").gameObject);
			pop.NotificationOn = Sprite("NotificationOn", notif, "icon_on").gameObject;
			pop.NotificationOff = Off(Sprite("NotificationOff", notif, "icon_off").gameObject);
			pop.name_uiInput = Input("NickInput", popOption, pop, "getNick");
			Button("BtnNickCheck", popOption, pop, "Nick_Check");
			pop.uiInput = Input("CouponInput", popOption, pop, "GetCopon");
			Button("BtnCoupon", popOption, pop, "Copon_Check");
			Button("BtnKakao", popOption, pop, "KaKao");
			Button("BtnKaStory", popOption, pop, "KaStory");
			Button("BtnOptionClose", popOption, pop, "closeOptionPop");

			// Ready: the match boosts, then start.
			Button("BtnBuyLife", popReady, pop, "BuyLife");
			Button("BtnBuySpeed", popReady, pop, "BuySpeed");
			Button("BtnAds", popReady, pop, "Ads");
			Button("BtnPlay", popReady, status, "startGame");
			Button("BtnReadyClose", popReady, pop, "closeReadyPop");

			Button("BtnQuit", popLogout, pop, "EndGame");
			Button("BtnCancel", popLogout, pop, "closeend");

			pop.NickName_pop = Popup("PopNickName", popups, "BtnNameOk", pop, "Nick_Check");
			pop.name_ui = Input("NameInput", pop.NickName_pop, pop, "get_Nick");

			// The lobby's own buttons.
			GameObject menu = Obj("Menu", root);
			Button("BtnShop", menu, pop, "openPopBox", popShop);
			Button("BtnOption", menu, pop, "openPopBox", popOption);
			Button("BtnReady", menu, pop, "openPopBox", popReady);
			Button("BtnLeaderboard", menu, pop, "Leaderboard");
			Button("BtnGemPlus", menu, pop, "buyGem");
			Button("BtnFreeBox", menu, pop, "openBox", pop.boxList[0]);
			Button("BtnBox200", menu, pop, "openBox", pop.boxList[1]);
			Button("BtnBox1000", menu, pop, "openBox", pop.boxList[2]);

			// The weapon shop (ToggleButton): prices S01..S31, four slot sprites kept in prefs, the chosen weapon's numbers.
			ToggleButton shop = Obj("WeaponShop", root).AddComponent<ToggleButton>();
			shop.Weapon = new UISprite[4];
			for (int i = 0; i < 4; i++)
				(shop.Weapon[i] = Sprite("ShopSlot" + (i + 1), shop.gameObject, "")).enabled = false;
			shop.Slots = new UIButton[31];
			for (int i = 0; i < 31; i++)
			{
				GameObject s = Button((i + 1).ToString("'S'00"), shop.gameObject);
				On(s, shop, "ToggleWeapon", s);
				Label("Price", s);
				Sprite("Item", s, "weapon" + (i + 1));
				Off(Sprite("Cover", s, "cover").gameObject);
				shop.Slots[i] = s.GetComponent<UIButton>();
			}
			shop.weaponProps = new[] { Label("Power", shop.gameObject), Label("Range", shop.gameObject), Label("Speed", shop.gameObject),
				Label("Reload", shop.gameObject), Label("Bullets", shop.gameObject) };

			// The equip toggles (EquipToggleButton): E01..E31 fill the first free of the shop's four slots (the same
			// prefs keys), their bullet counts on them; a weapon's cover clears it.
			EquipToggleButton toggle = Obj("EquipToggle", root).AddComponent<EquipToggleButton>();
			toggle.Weapon = shop.Weapon;
			toggle.weaponBulletCount = new UILabel[4];
			for (int i = 0; i < 4; i++)
				toggle.weaponBulletCount[i] = Label("Ammo", shop.Weapon[i].gameObject);
			toggle.Slots = new UIButton[31];
			for (int i = 0; i < 31; i++)
			{
				GameObject e = Button((i + 1).ToString("'E'00"), toggle.gameObject);
				On(e, toggle, "ToggleWeapon", e);
				Sprite("WPIcon", e, "weapon" + (i + 1));
				GameObject cover = Off(Button("Cover", e, toggle, "clearWeapon", e));
				cover.AddComponent<UISprite>().spriteName = "cover";
				toggle.Slots[i] = e.GetComponent<UIButton>();
			}
		}

		static GameObject Off(GameObject go) { go.SetActive(false); return go; }

		// A text input whose On Change runs target.method.
		static UIInput Input(string name, GameObject parent, MonoBehaviour target, string method)
		{
			UIInput input = Obj(name, parent).AddComponent<UIInput>();
			input.label = Label("Label", input.gameObject);
			input.onChange.Add(new EventDelegate(target, method));
			return input;
		}
	}
}
