// The lobby: status screen, characters, weapon slots, the prefs-kept weapon toggles and starting a match.
using System.Linq;
using GameSparks;
using Newtonsoft.Json.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class LobbyTests : GameTest
	{
		/// <summary>
		/// Path prefixes that are joined with child names: Char for the character inventory, Up for
		/// the weapon grid entries W01 and on, and Slots for the equip slots Slot1 to Slot4.
		/// </summary>
		const string Char = "InvenChar/", Up = "InvenWeapon/WeaponUpScroll/Grid/", Slots = "EquipWeapon/";

		/// <summary>
		/// The player record in the backend data. A test writes fields into it before ToLobby or
		/// before the title tap, so the lobby shows the changed values; J3 does this with bestKill
		/// = 4.
		/// </summary>
		static JObject Player { get { return (JObject)Backend.Data["player"]; } }

		static bool Enabled(string path) { return Get<UIButton>(path).isEnabled; }
		/// <summary>
		/// Name of the object that carries the lobby hero's SkeletonAnimation, such as
		/// "Hero1(Clone)" for character 0. It tells which hero prefab was spawned.
		/// </summary>
		static string Hero() { return Find("LobbyPlayer").GetComponentInChildren<SkeletonAnimation>().gameObject.name; }
		/// <summary>
		/// Track-0 animation name of the lobby hero. It follows the equipped weapon, for example
		/// wait_sword by default and wait_handgun once W05 is in a slot.
		/// </summary>
		static string HeroAnimation() { return Find("LobbyPlayer").GetComponentInChildren<SkeletonAnimation>().AnimationState.GetCurrent(0).Animation.Name; }
		/// <summary>
		/// Counts the UISprite children under a stat's Grid, which is the number of gauge pips
		/// shown. J4 expects 4, 3, 3 for Ch00 and 5, 4, 6 for Ch01.
		/// </summary>
		static int Gauges(string stat) { return Find("Status/" + stat + "/Grid").GetComponentsInChildren<UISprite>().Length; }
		/// <summary>
		/// Sprite names of MainManager's equipWeaponList in order. This is the list the slot
		/// sprites are compared against.
		/// </summary>
		static string[] Equipped() { return MainManager.instance.equipWeaponList.Select(w => w.SpriteName).ToArray(); }
		/// <summary>
		/// Yields null instead of a sprite name when the slot's Item child is inactive. An emptied
		/// slot therefore reads as null, so slot sequences can mix names and nulls.
		/// </summary>
		static string SlotSprite(int i) { return Active(Slots + "Slot" + i + "/Item") ? Get<UISprite>(Slots + "Slot" + i + "/Item").spriteName : null; }

		// J3: lobby status screen
		[Fact]
		public void J3_LobbyStatusScreen()
		{
			Player["bestKill"] = 4;
			// Sixty frames let the title settle. Two frames after the tap the loader is up and
			// progress is partway, as the next asserts check.
			Run("frames 60", "click TouchScreen", "frames 2");
			Launcher launcher = Get<Launcher>("UI Root");
			Assert.True(launcher.dataLoader.activeSelf);
			Assert.InRange(launcher.progress.value, 0.01f, 0.99f);
			// Sixty more frames finish loading: the loader is hidden and progress is exactly 1.
			Run("frames 60");
			Assert.False(launcher.dataLoader.activeSelf);
			Assert.Equal(1f, launcher.progress.value);
			// AudioSource 0 carries the lobby music.
			Assert.Equal("bgm_lobby", SoundManager.instance.AS[0].clip.name);
			Assert.True(SoundManager.instance.AS[0].isPlaying);

			Assert.Equal("4", Label("Status/BestKill"));
			Assert.Equal("0", Label("Status/AvgKill"));
			Assert.Equal("Coming Soon", Label("Status/Grade"));
			Assert.Equal("500", Label("Status/Gem"));
			Assert.Equal("Welcome to the placeholder server.   A free box opens every 6 hours.   Enter coupon WELCOME100 for 100 gems.   ", Label("Status/Notice"));
			// Count labels show owned amounts. Rotation labels read "Free" on the free-rotation
			// entries Ch01, W02 and W06.
			Assert.Equal("1", Label(Char + "CharUpScroll/Grid/Ch00/Count"));
			Assert.Equal("3", Label(Up + "W01/Count"));
			Assert.Equal("2", Label(Up + "W05/Count"));
			Assert.Equal("Free", Label(Char + "CharUpScroll/Grid/Ch01/Rotation"));
			Assert.Equal("Free", Label(Up + "W02/Rotation"));
			Assert.Equal("Free", Label(Up + "W06/Rotation"));
		}

		// J4: choose a character
		[Fact]
		public void J4_ChooseACharacter()
		{
			ToLobby();
			Assert.Equal("Hero1(Clone)", Hero());
			// The Cover child marks the selected character; it moves to Ch01 after the tap below.
			Assert.True(Active(Char + "CharUpScroll/Grid/Ch00/Cover"));
			Assert.Equal(-260f, Find("LobbyPlayer").transform.localPosition.y, 3);
			Assert.Equal(new[] { 4, 3, 3 }, new[] { Gauges("StatLIFE"), Gauges("StatHP"), Gauges("StatETC") });

			// Tapping Ch01 spawns Hero2, sets LobbyPlayer.HeroType to 1 and changes the stat
			// gauges.
			Run("click Ch01");
			Assert.Equal("Hero2(Clone)", Hero());
			Assert.Equal(1, LobbyPlayer.HeroType);
			Assert.False(Active(Char + "CharUpScroll/Grid/Ch00/Cover"));
			Assert.True(Active(Char + "CharUpScroll/Grid/Ch01/Cover"));
			Assert.Equal(new[] { 5, 4, 6 }, new[] { Gauges("StatLIFE"), Gauges("StatHP"), Gauges("StatETC") });
			Assert.Equal("wait_sword", HeroAnimation());

			// Tapping Ch02 changes nothing: the hero stays Hero2 and HeroType stays 1.
			Run("click Ch02");
			Assert.Equal("Hero2(Clone)", Hero());
			Assert.Equal(1, LobbyPlayer.HeroType);

			// Sending SetPlayer with Ch00 straight to LobbyPlayer also writes HEROTYPE into
			// PlayerPrefs. The default of -1 would show up if the key were missing.
			Run("send LobbyPlayer SetPlayer @Ch00");
			Assert.Equal("Hero1(Clone)", Hero());
			Assert.Equal(0, PlayerPrefs.GetInt("HEROTYPE", -1));
		}

		// J5: equip and unequip weapons
		[Fact]
		public void J5_EquipAndUnequipWeapons()
		{
			ToLobby();
			// Slot 1 starts with weapon1, whose unlimited ammo is shown as ∞.
			Assert.Equal("weapon1", SlotSprite(1));
			Assert.Equal("∞", Label(Slots + "Slot1/BulletCount"));
			Assert.True(Active(Up + "W01/Cover"));
			Assert.Equal(new[] { "weapon1" }, Equipped());

			// W05 goes to the first free slot, slot 2. It shows 5 bullets, covers W05 in the grid,
			// switches the hero to the handgun pose and raises StatDPS to 6 pips.
			Run("click W05");
			Assert.Equal("weapon5", SlotSprite(2));
			Assert.Equal("5", Label(Slots + "Slot2/BulletCount"));
			Assert.True(Active(Up + "W05/Cover"));
			Assert.Equal("wait_handgun", HeroAnimation());
			Assert.Equal(6, Gauges("StatDPS"));
			Assert.Equal(new[] { "weapon1", "weapon5" }, Equipped());

			// Tapping a filled slot unequips it. The sprite and bullet label clear, the W01 cover
			// goes off and the list drops weapon1.
			Run("click Slot1");
			Assert.Null(SlotSprite(1));
			Assert.Equal("", Label(Slots + "Slot1/BulletCount"));
			Assert.False(Active(Up + "W01/Cover"));
			Assert.Equal(new[] { "weapon5" }, Equipped());
		}

		// J6: weapon slots kept in prefs
		[Fact]
		public void J6_WeaponSlotsKeptInPrefs()
		{
			// Prefs key W01 holds slot 1's sprite before the lobby loads, so weapon3 starts in
			// slot 1.
			PlayerPrefs.SetString("W01", "weapon3");
			ToLobby();
			// Shop entries are indexed by weapon number minus one: Slots[2] is weapon3, Slots[4]
			// weapon5 and Slots[6] weapon7. Weapon holds the four slot sprites.
			ToggleButton shop = Object.FindObjectOfType<ToggleButton>();
			// True when entry i shows its Cover, meaning it is equipped.
			System.Func<int, bool> shopCover = i => shop.Slots[i].transform.Find("Cover").gameObject.activeSelf;
			Assert.True(shop.Weapon[0].enabled);
			Assert.Equal("weapon3", shop.Weapon[0].spriteName);
			Assert.True(shopCover(2));
			Assert.Equal("100", shop.Slots[0].GetComponentInChildren<UILabel>().text);
			Assert.Equal("44", shop.weaponProps[0].text);

			// weapon5 fills the next free slot, index 1, and is written to prefs key W02.
			Run("click " + shop.Slots[4].name);
			Assert.Equal("weapon5", shop.Weapon[1].spriteName);
			Assert.Equal("weapon5", PlayerPrefs.GetString("W02"));
			Assert.True(shopCover(4));
			Assert.Equal("5", shop.weaponProps[4].text);
			// Tapping the equipped entry 2 again unequips weapon3. Slot 0 is disabled and W01
			// becomes the literal string "NULL"; the key is not deleted.
			Run("click " + shop.Slots[2].name);
			Assert.False(shop.Weapon[0].enabled);
			Assert.Equal("NULL", PlayerPrefs.GetString("W01"));
			Assert.False(shopCover(2));

			// The equip toggles fill the same four slots; what shows comes back with the next lobby.
			EquipToggleButton toggle = Object.FindObjectOfType<EquipToggleButton>();
			// Slots[6] is weapon7 under the same index rule.
			string e07 = toggle.Slots[6].name;
			// weapon7 takes the freed slot 0 with 15 bullets, writes prefs W01 and gives the
			// sniper pose.
			Run("click " + e07);
			Assert.True(shop.Weapon[0].enabled);
			Assert.Equal("weapon7", shop.Weapon[0].spriteName);
			Assert.Equal("15", toggle.weaponBulletCount[0].text);
			Assert.Equal("weapon7", PlayerPrefs.GetString("W01"));
			Assert.Equal("wait_sniper", HeroAnimation());
			// Tapping the entry's Cover child unequips it again.
			Run("click " + e07 + "/Cover");
			Assert.False(shop.Weapon[0].enabled);
			Assert.Equal("NULL", PlayerPrefs.GetString("W01"));
			Assert.False(toggle.Slots[6].transform.Find("Cover").gameObject.activeSelf);
			// weapon7 is equipped again and the lobby reloaded. The new ToggleButton reads W01 and
			// W02 back from prefs, giving weapon7 then weapon5.
			Run("click " + e07, "load Lobby", "frames 60");
			Assert.Equal(new[] { "weapon7", "weapon5" }, Object.FindObjectOfType<ToggleButton>().Weapon.Select(w => w.enabled ? w.spriteName : null).Take(2));
		}

		// J7: start a match
		[Fact]
		public void J7_StartAMatch()
		{
			// With a nickname already set, BtnPlay skips the nickname popup and sends startGame at
			// once.
			Player["nickName"] = "hero";
			ToLobby();
			Run("click BtnReady", "click BtnPlay", "frames 1");
			Assert.Contains("startGame", Backend.Received);
			// Three frames later Photon is connected under the backend nickname. After ten more,
			// LostWeapon is loaded and weaponSelected1 has been saved as weapon1.
			Run("frames 3");
			Assert.True(PhotonNetwork.connected);
			Assert.Equal("hero", PhotonNetwork.playerName);
			Run("frames 10");
			Assert.Equal("LostWeapon", SceneManager.GetActiveScene().name);
			Assert.Equal("weapon1", (string)Player["weaponSelected1"]);
		}

		/// <summary>
		/// Five kills over zero fights shows "0" rather than dividing by zero. Seven over three is
		/// 2.333…, shown with one decimal as "2.3".
		/// </summary>
		[Theory]
		[InlineData(5, 0, "0")]
		[InlineData(7, 3, "2.3")]
		public void AverageKillsIsOneDecimalAndZeroWithoutFights(int kills, int fights, string shown)
		{
			Player["totalKill"] = kills;
			Player["totalFight"] = fights;
			ToLobby();
			Assert.Equal(shown, Label("Status/AvgKill"));
		}

		[Fact]
		public void OwnedCountZeroDisablesAndRotationFrees()
		{
			// charac3 is selected but not owned, so the lobby falls back to the rotation hero
			// Ch01.
			Player["chaSelected"] = "charac3";
			ToLobby();
			// Unowned entries show an empty count and a disabled button; W03 also has no Rotation
			// text.
			Assert.Equal("", Label(Char + "CharUpScroll/Grid/Ch02/Count"));
			Assert.False(Enabled(Char + "CharUpScroll/Grid/Ch02"));
			Assert.Equal("", Label(Up + "W03/Count"));
			Assert.False(Enabled(Up + "W03"));
			Assert.Equal("", Label(Up + "W03/Rotation"));
			Assert.True(Enabled(Char + "CharUpScroll/Grid/Ch00"));
			Assert.True(Enabled(Up + "W05"));

			// Rotation entries own nothing yet read "Free" and stay enabled.
			foreach (string rotation in new[] { Char + "CharUpScroll/Grid/Ch01", Up + "W02", Up + "W06" })
			{
				Assert.Equal("", Label(rotation + "/Count"));
				Assert.Equal("Free", Label(rotation + "/Rotation"));
				Assert.True(Enabled(rotation));
			}
			// The selected hero is not owned: the rotation hero stands in.
			Assert.Equal("Hero2(Clone)", Hero());
			Assert.True(Active(Char + "CharUpScroll/Grid/Ch01/Cover"));

			// Tapping the disabled W03 equips nothing, so slot 2 stays empty.
			Run("click W03");
			Assert.Null(SlotSprite(2));
		}

		[Fact]
		public void WeaponSlotsFillTheFirstFreeOfFourNeverTwice()
		{
			((JObject)Player["goods"])["weapon7"] = 1;
			// weapon7 is added to goods before the lobby reads them.
			ToLobby();
			// The second W05 changes nothing because it is already equipped. W07 finds all four
			// slots full and stays uncovered.
			foreach (string w in new[] { "W05", "W05", "W02", "W06", "W07" })
				Run("click " + w);
			Assert.Equal(new[] { "weapon1", "weapon5", "weapon2", "weapon6" }, Enumerable.Range(1, 4).Select(SlotSprite));
			Assert.Equal(new[] { "weapon1", "weapon5", "weapon2", "weapon6" }, Equipped());
			Assert.False(Active(Up + "W07/Cover"));

			// Emptying slot 2 leaves a gap in the slot row while the list shrinks to three.
			// Tapping the empty slot again leaves the count at three.
			Run("click Slot2");
			Assert.Null(SlotSprite(2));
			Assert.Equal(new[] { "weapon1", "weapon2", "weapon6" }, Equipped());
			Run("click Slot2");
			Assert.Equal(3, Equipped().Length);

			// The next weapon fills the gap in slot 2, not the end, and shows weapon7's 15
			// bullets.
			Run("click W07");
			Assert.Equal(new[] { "weapon1", "weapon7", "weapon2", "weapon6" }, Enumerable.Range(1, 4).Select(SlotSprite));
			Assert.Equal("15", Label(Slots + "Slot2/BulletCount"));
			Assert.Equal(4, Equipped().Length);
		}

		[Fact]
		public void TappingAnEmptySlotTakesNoWeapon()
		{
			ToLobby();
			// W05 goes into slot 2, then slots 2 and 1 are emptied, and W05 goes into slot 1 as
			// the first free one. Tapping empty slot 2 takes nothing, and the last W05 leaves
			// weapon5 where it is.
			foreach (string target in new[] { "W05", "Slot2", "Slot1", "W05", "Slot2", "W05" })
				Run("click " + target);
			Assert.Equal(new[] { "weapon5", null, null, null }, Enumerable.Range(1, 4).Select(SlotSprite));
			Assert.Equal(new[] { "weapon5" }, Equipped());
		}

		[Fact]
		public void StartGameAsksForNicknameThenForAWeapon()
		{
			// With no nickname, BtnPlay first opens the nickname popup and not the alarm.
			Player["weaponSelected1"] = "none";
			ToLobby();
			Run("click BtnReady", "click BtnPlay", "frames 2");
			Assert.True(PopUpManager.instance.NickName_pop.activeInHierarchy);
			Assert.False(PopUpManager.instance.alarm_panel.activeInHierarchy);

			// Confirming stores the name in gameUser. The next play then stops at the weapon
			// alarm: no startGame is sent and the scene stays on Lobby.
			Run("type NameInput hero", "click BtnNameOk", "frames 3");
			Assert.Equal("hero", MainManager.instance.gameUser.nickName);
			Assert.False(PopUpManager.instance.NickName_pop.activeInHierarchy);
			Run("click BtnPlay", "frames 2");
			Assert.Equal("무기를 선택해 주세요.", Alarm());
			Assert.DoesNotContain("startGame", Backend.Received);
			Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void StartGameBackendErrorShowsInErrorPopup()
		{
			Player["nickName"] = "hero";
			ToLobby();
			((JObject)Player["goods"])["weapon1"] = 0;
			Run("click BtnReady", "click BtnPlay", "frames 3");
			Assert.Contains("startGame", Backend.Received);
			Assert.True(PopUpManager.instance.alarm_panel.activeInHierarchy);
			Assert.Equal("보유하지 않은 무기입니다.", Alarm());
			Assert.False(Get<Launcher>("UI Root").loading.activeSelf);
			Run("frames 10");
			Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
			Assert.False(PhotonNetwork.connected);
		}
	}
}
