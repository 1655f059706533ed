// The match (scene "LostWeapon") as a player reaches it: title, lobby, start; other players are the host's `remote` commands.
using System.Globalization;
using System.Linq;
using GameSparks;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test reaches LostWeapon through the real lobby flow. Other players come from remote
	/// commands: join takes a name, a hero index (3 spawns Hero4) and a weapon number; state, rpc,
	/// rpcmine and leave act on that player.
	/// </summary>
	public class MatchTests : GameTest
	{
		// Title -> lobby (then the given lobby taps) -> ready -> play, naming the player "hero1" on the way; returns the own hero.
		internal static Hero EnterMatch(params string[] lobby)
		{
			ToLobby();
			Run(lobby);
			// The first BtnPlay opens the nickname popup. After naming hero1 and waiting 30
			// frames, a second BtnPlay starts the match.
			Run("click BtnReady", "click BtnPlay", "type NameInput hero1", "click BtnNameOk", "frames 30", "click BtnPlay");
			// Steps one frame at a time, for up to 300 frames, until the own Player-tagged hero
			// exists.
			for (int i = 0; i < 300 && GameObject.FindWithTag("Player") == null; i++)
				Run("frames 1");
			return GameObject.FindWithTag("Player").GetComponent<Hero>();
		}

		internal static string Anim(Hero hero)
		{
			// Track-0 animation of the SkeletonAnimation on the hero's Body child.
			return hero.GetComponentInChildren<Body>().GetComponent<SkeletonAnimation>().state.GetCurrent(0).Animation.Name;
		}

		static Hero Other(string name)
		{
			// Single throws unless exactly one hero not owned by this client has that name.
			return GameManager.Players.Single(h => h.PlayerName == name && !h.photonView.isMine);
		}

		static int Hearts()
		{
			Transform hearts = Find("HUD/Hearts").transform;
			// Counts only active children of HUD/Hearts; lost hearts are hidden, not removed.
			return Enumerable.Range(0, hearts.childCount).Count(i => hearts.GetChild(i).gameObject.activeSelf);
		}

		// A remote player with the given weapon stands dx from the hero, facing it, and plays an attack.
		static void Attack(Hero me, string foe, float dx, string anim, int frames = 30)
		{
			// InvariantCulture keeps the decimal point a dot in the command. The flag is "true"
			// exactly when dx is positive. One frame lets the state apply before the attack RPC,
			// then frames (30 by default) let the hit resolve.
			Run(string.Format(CultureInfo.InvariantCulture, "remote state {0} {1} {2} {3}", foe, me.transform.position.x + dx, me.transform.position.y, dx > 0 ? "true" : "false"),
				"frames 1", "remote rpc " + foe + " PlayAction " + anim, "frames " + frames);
		}

		// J8: move in a match
		[Fact]
		public void J8_MoveInAMatch()
		{
			Hero hero = EnterMatch();
			Run("frames 20");
			Assert.True(hero.photonView.isMine);
			Assert.Equal(hero.transform, Camera.main.GetComponent<tk2dTileMapDemoFollowCam>().target);
			Assert.Equal(3, Hearts());
			Assert.Equal(100f, hero.Energy);
			Assert.Equal("wait_sword", Anim(hero));

			// Walk to the platform at x 0, then jump up through it and land on top of it.
			float x = hero.transform.position.x;
			// Walks toward x 0 for 25 frames. At 3 units/s and 0.02 s per frame that is 1.5 units,
			// hence the 1.4 to 1.6 range.
			Run(string.Format("hold {0} 25", x < 0 ? "RightArrow" : "LeftArrow"));
			Assert.Equal("walk_sword", Anim(hero));
			Assert.InRange(System.Math.Abs(hero.transform.position.x - x), 1.4f, 1.6f);
			x = hero.transform.position.x;
			// Frames needed to reach x 0 are distance / 3 / 0.02. From x 4.5 that is 75 frames;
			// two extra frames let the walk animation end.
			Run(string.Format("hold {0} {1}", x < 0 ? "RightArrow" : "LeftArrow", (int)(System.Math.Abs(x) / 3f / 0.02f)), "frames 2");
			Assert.InRange(hero.transform.position.x, -0.2f, 0.2f);
			Assert.Equal("wait_sword", Anim(hero));
			// Up starts the jump and 45 frames later the hero is falling. A second Up opens the
			// parachute, and after 150 frames the hero stands on the platform at y about 2.5.
			Run("hold UpArrow 5");
			Assert.Equal("jumpup_sword", Anim(hero));
			Run("frames 45");
			Assert.Equal("jumpdown_sword", Anim(hero));
			Run("hold UpArrow 1");
			Assert.Equal("parachete", Anim(hero));
			Run("frames 150");
			Assert.InRange(hero.transform.position.y, 2.45f, 2.55f);
			Assert.Equal("wait_sword", Anim(hero));

			// Two quick rolls start the cooldown counter; a third waits for it.
			Run("hold X 1");
			Assert.Equal("forwardroll_sword", Anim(hero));
			// The second roll, 25 frames after the first, shows a countdown of 2. A third is
			// refused until wait 3 clears the label.
			Run("frames 25", "hold X 1");
			Assert.Equal("2", Label("UI Root/Action/Time"));
			Assert.True(Active("Action/Countdown"));
			Run("frames 25", "hold X 1");
			Assert.NotEqual("forwardroll_sword", Anim(hero));
			Run("wait 3");
			Assert.Equal("", Label("UI Root/Action/Time"));
		}

		[Fact]
		public void BoughtBoostsGiveAHeartMoreLifeAndSpeed()
		{
			// Lobby taps before the match buy life and speed and press BtnAds. They give a fourth
			// heart, 120 energy and a speed of 3.6 instead of J8's 3.
			Hero hero = EnterMatch("click BtnReady", "click BtnBuyLife", "frames 20", "click BtnBuySpeed", "frames 20", "click BtnAds", "frames 20");
			Run("frames 5");
			Assert.Equal(4, Hearts());
			Assert.Equal(120f, hero.Energy);
			Assert.Equal(3.6f, hero.GetComponent<PlayerController>().speed, 3);
		}

		// J9: attack and ammo
		[Fact]
		public void J9_AttackAndAmmo()
		{
			// W05 takes slot 2 as in the lobby. The sword in slot 1 shows ∞, and attacking with it
			// does not lower the count.
			Hero hero = EnterMatch("click W05");
			Assert.Equal("∞", Label("UI Root/Weapons/Slot1/BulletCount"));
			Assert.Equal("5", Label("UI Root/Weapons/Slot2/BulletCount"));
			Run("hold Z 1");
			Assert.Equal("atk1_sword", Anim(hero));
			Assert.Equal("sfx_sword", SoundManager.instance.AS[1].clip.name);
			Assert.Equal("∞", Label("UI Root/Weapons/Slot1/BulletCount"));

			// Tapping Slot2 selects the handgun. GetWeapon gives 4 because weaponN maps to enum
			// value N - 1.
			Run("frames 30", "click UI Root/Weapons/Slot2", "frames 1");
			Assert.Equal(Weapons.HANDGUN, GameManager.Instance.WeaponType);
			Assert.Equal(4, hero.GetWeapon());
			Assert.Equal("wait_handgun", Anim(hero));
			// Each shot spends one bullet, taking 5 to 4.
			Run("hold Z 1");
			Assert.Equal("atk1_handgun", Anim(hero));
			Assert.Equal("4", Label("UI Root/Weapons/Slot2/BulletCount"));
			// After 10 frames the Handgun clone exists. It travels 12 to 14 units over 24 frames
			// and is destroyed within 5 more.
			Run("frames 10");
			GameObject bullet = GameObject.Find("Handgun(Clone)");
			float from = bullet.transform.position.x;
			Run("frames 24");
			Assert.InRange(bullet.transform.position.x - from, 12f, 14f);
			Run("frames 5");
			Assert.True(bullet == null);

			// A slot with no weapon takes no tap.
			Run("click UI Root/Weapons/Slot4", "frames 1");
			Assert.Equal(Weapons.HANDGUN, GameManager.Instance.WeaponType);
		}

		[Fact]
		public void EmptySlotReloadsOverSevenSecondsWithACountdown()
		{
			Hero hero = EnterMatch("click W05");
			Run("click UI Root/Weapons/Slot2", "frames 1");
			// Five shots 30 frames apart empty the 5-round handgun. This starts a 7 s reload with
			// a countdown and the reload bubble.
			for (int i = 0; i < 5; i++)
				Run("hold Z 1", "frames 30");
			Assert.Equal("0", Label("UI Root/Weapons/Slot2/BulletCount"));
			Assert.Equal("7", Label("UI Root/Weapons/Slot2/CountTime"));
			Assert.True(Active("Slot2/Countdown"));
			Assert.True(hero.reloadBubble.activeSelf);

			// Empty: Z does not attack.
			Run("hold Z 1");
			Assert.Equal("wait_handgun", Anim(hero));
			// The count drops by one each second. After the full 7 s plus 2 frames, the 5 bullets
			// are back and the reload display is gone.
			Run("wait 1");
			Assert.Equal("6", Label("UI Root/Weapons/Slot2/CountTime"));
			Run("wait 6", "frames 2");
			Assert.Equal("5", Label("UI Root/Weapons/Slot2/BulletCount"));
			Assert.Equal("", Label("UI Root/Weapons/Slot2/CountTime"));
			Assert.False(Active("Slot2/Countdown"));
			Assert.False(hero.reloadBubble.activeSelf);
			Run("hold Z 1");
			Assert.Equal("atk1_handgun", Anim(hero));
		}

		[Fact]
		public void SwordCombosInThreeStepsWithALungeAndRestartsAfterAPause()
		{
			Hero hero = EnterMatch();
			string[] seen = new string[5];
			Run("hold Z 1");
			seen[0] = Anim(hero);
			Run("frames 30", "hold Z 1");
			seen[1] = Anim(hero);
			// x is taken before the third step so the lunge can be measured.
			float x = hero.transform.position.x;
			Run("frames 30", "hold Z 1");
			seen[2] = Anim(hero);
			// Even after 20 frames of holding left, the hero is still more than 1 unit right of x.
			Run("hold LeftArrow 20");
			Assert.True(hero.transform.position.x - x > 1f, "the third step lunges forward and locks walking");
			// A fourth tap 10 frames later starts again at atk1. So does a tap after a 3.5 s
			// pause, which would otherwise have been the second step.
			Run("frames 10", "hold Z 1");
			seen[3] = Anim(hero);
			Run("frames 30", "wait 3.5", "hold Z 1");
			seen[4] = Anim(hero);
			Assert.Equal(new[] { "atk1_sword", "atk2_sword", "atk3_sword", "atk1_sword", "atk1_sword" }, seen);
		}

		[Fact]
		public void GetWeaponTypeMatchesTheSpriteNumberNotItsDigits()
		{
			EnterMatch();
			// "weapon12" maps to index 11 and is not read digit by digit. btl_12 maps to BAMBOO,
			// and an unknown name such as "none" falls back to SWORD.
			for (int n = 1; n <= 31; n++)
				Assert.Equal((Weapons)(n - 1), GameManager.Instance.GetWeaponType("weapon" + n));
			Assert.Equal(Weapons.BAMBOO, GameManager.Instance.GetWeaponType("btl_12"));
			Assert.Equal(Weapons.SWORD, GameManager.Instance.GetWeaponType("none"));
		}

		// J10: take damage and die
		[Fact]
		public void J10_TakeDamageAndLoseAHeart()
		{
			Hero hero = EnterMatch();
			// The foe joins with hero 1 and weapon 4, the handgun. The 110 frames matter: the
			// invincibility test shows a shot two frames after joining does no harm.
			Run("remote join foe 1 4", "frames 110");
			// A handgun shot from 3 units left takes energy from 100 to 36 and the HUD gauge to
			// 0.36. It shows the damage effect and turns the hero toward the attacker.
			Attack(hero, "foe", -3, "atk1_handgun");
			Assert.Equal(36f, hero.Energy);
			Assert.Equal(0.36f, Get<Image>("HUD/Gauge").fillAmount, 3);
			Assert.True(hero.transform.Find("Effects/damage").gameObject.activeSelf);
			Assert.True(hero.FlipX, "the hero turns to the attacker");

			// A second shot of 64 drains the rest. The foe gets a kill, one heart goes, energy
			// refills to 100 and invincibility lasts under 2.1 s.
			Attack(hero, "foe", -3, "atk1_handgun");
			Assert.Equal(1, Other("foe").Kills);
			Assert.Equal(2, Hearts());
			Assert.Equal(100f, hero.Energy);
			Assert.True(hero.bInvincibility);
			Run("wait 2.1");
			Assert.False(hero.bInvincibility);
			Assert.Equal(1f, hero.transform.localScale.x);
		}

		[Theory]
		[InlineData(0, "atk1_sword", -0.5f, 70f)]
		[InlineData(15, "atk1_grenade", -2.5f, 65f)]
		public void MeleeHitsAndBombsHurtByTheAttackersPower(int weapon, string attack, float dx, float energy)
		{
			// A sword hit from 0.5 units takes 100 to 70; a grenade (weapon 15) thrown from 2.5
			// units takes it to 65. The 50 frames give the bomb time to land.
			Hero hero = EnterMatch();
			Run("remote join foe 1 " + weapon, "frames 110");
			Attack(hero, "foe", dx, attack, 50);
			Assert.Equal(energy, hero.Energy);
		}

		[Fact]
		public void ABombWhoseThrowerHasLeftHurtsNobody()
		{
			Hero hero = EnterMatch();
			Run("remote join foe 1 15", "frames 110");
			// The thrower leaves 10 frames after throwing. Run logs nothing, and the bomb then
			// does no damage.
			Attack(hero, "foe", -2.5f, "atk1_grenade", 10);
			Assert.Equal("", Run("remote leave foe", "frames 40"));
			Assert.Equal(100f, hero.Energy);
		}

		[Fact]
		public void NoDamageWhileInvincibleOrRolling()
		{
			Hero hero = EnterMatch();
			Run("remote join foe 1 4", "frames 2");
			// A shot two frames after joining does nothing. After wait 2, a shot 15 frames into a
			// roll also misses, while a shot once the roll is over takes energy to 36.
			Attack(hero, "foe", -3, "atk1_handgun");
			Assert.Equal(100f, hero.Energy);
			Run("wait 2");
			Run("hold X 1");
			Attack(hero, "foe", -2, "atk1_handgun", 15);
			Assert.Equal(100f, hero.Energy);
			Run("frames 30");
			Attack(hero, "foe", -3, "atk1_handgun");
			Assert.Equal(36f, hero.Energy);
		}

		[Fact]
		public void TheLastHeartPlaysDieAndSendsTheResult()
		{
			Hero hero = EnterMatch();
			Run("remote join foe 1 4", "frames 110");
			// Each heart takes two shots (100 to 36, then empty) plus 2.1 s of invincibility, so
			// three hearts give the foe three kills.
			for (int heart = 3; heart > 0; heart--)
			{
				Attack(hero, "foe", -3, "atk1_handgun");
				Attack(hero, "foe", -3, "atk1_handgun");
				Assert.Equal(heart - 1, Hearts());
				Run("wait 2.1");
			}
			Assert.Equal(3, Other("foe").Kills);
			// The last heart sends gameResult and shows the result with 0 kills. The hero is
			// deactivated and removed from GameManager.Players.
			Assert.Contains("gameResult", Backend.Received);
			Assert.True(Active("Result"));
			Assert.Equal("0 Kill", Label("Result/Kill"));
			Assert.False(hero.gameObject.activeSelf);
			Assert.DoesNotContain(hero, GameManager.Players);
			// Dead: no more input.
			float x = hero.transform.position.x;
			Run("hold RightArrow 10");
			Assert.Equal(x, hero.transform.position.x);
		}

		// J11: ranking HUD
		[Fact]
		public void J11_RankingHud()
		{
			Hero me = EnterMatch();
			// bob gets two kills and ann one, so the ranks read bob, ann, hero1. RoomPlayers
			// counts three players.
			Run("remote join ann 1 0", "remote join bob 2 0", "frames 1");
			Run("remote rpc bob AddKills", "remote rpc bob AddKills", "remote rpc ann AddKills", "frames 1");
			Assert.Equal(new[] { "bob", "ann", "hero1" }, Enumerable.Range(1, 3).Select(i => Get<Text>("HUD/Rank" + i + "/Name").text));
			Assert.Equal(new[] { "2 Kills", "1 Kills", "0 Kills" }, Enumerable.Range(1, 3).Select(i => Get<Text>("HUD/Rank" + i + "/Score").text));
			Assert.Equal("rank_1", Other("bob").rankImg.sprite.name);
			Assert.Equal("rank_3", me.rankImg.sprite.name);
			Assert.Equal("3/", Get<Text>("HUD/RoomPlayers").text);
			Assert.Equal("0 Kills", Get<Text>("HUD/KillDeath").text);
			Assert.Equal(1f, Get<Image>("HUD/Gauge").fillAmount);
			Assert.Equal(3, Hearts());
			// When bob leaves, ann moves up to Rank1 and the count drops to 2.
			Run("remote leave bob", "frames 2");
			Assert.Equal("ann", Get<Text>("HUD/Rank1/Name").text);
			Assert.Equal("2/", Get<Text>("HUD/RoomPlayers").text);
		}

		// J12: match result
		[Fact]
		public void J12_MatchResult()
		{
			EnterMatch("click BtnReady", "click BtnBuyLife", "frames 20");
			// rpcmine sends AddKills to the own hero, so its HUD shows 2 Kills.
			Run("remote join foe 1 0", "remote rpcmine foe AddKills", "remote rpcmine foe AddKills", "frames 1");
			Assert.Equal("2 Kills", Get<Text>("HUD/KillDeath").text);
			// Exiting through pause ends the match. The result shows 20 diamonds and the backend
			// gem count moves from the lobby's 500 to 510. totalFight becomes 1 and GetUserData is
			// the last request.
			Run("click UI Root/Pause", "click UI Root/PausePopup/Exit", "frames 10");
			Assert.True(Active("Result"));
			Assert.Equal("hero1", Label("Result/Name"));
			Assert.Equal("2 Kill", Label("Result/Kill"));
			Assert.Equal("20", Label("Result/Diamond"));
			Assert.Equal(510, (int)Backend.Data["player"]["gem"]);
			Assert.Equal("btl_player_cha1", Get<UISprite>("Result/HeroImage").spriteName);
			Assert.Equal(1, (int)Backend.Data["player"]["totalFight"]);
			Assert.Equal("GetUserData", Backend.Received.Last());

			// Confirm returns to the Lobby and clears the bought life.
			Run("click UI Root/Result/Confirm", "frames 5");
			Assert.False(MainManager.instance.buy_life);
			Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void MatchResultErrorShowsInErrorPopup()
		{
			EnterMatch();
			((Newtonsoft.Json.Linq.JObject)Backend.Data["player"]).Remove("playing");
			Run("click UI Root/Pause", "click UI Root/PausePopup/Exit", "frames 10");
			Assert.False(Active("Result"));
			Assert.Equal("진행 중인 게임이 없습니다.", Label("ErrorPopup/alarm_error"));
		}

		[Fact]
		public void MatchResultWithNoAnswerShowsResponsePopup()
		{
			EnterMatch();
			// Without gemsPerKill the result request gets no answer. ResponsePopup opens instead
			// of Result, with no exception logged.
			Backend.Data.Remove("gemsPerKill");
			string said = Run("click UI Root/Pause", "click UI Root/PausePopup/Exit", "frames 10");
			Assert.DoesNotContain("Exception", said);
			Assert.True(Active("ResponsePopup"));
			Assert.False(Active("Result"));
		}

		// J13: pause and popups in a match
		[Fact]
		public void J13_PauseAndPopups()
		{
			EnterMatch();
			// Escape opens the pause popup; Resume closes it.
			Run("hold Escape 1");
			Assert.True(Active("PausePopup"));
			Run("click UI Root/PausePopup/Resume");
			Assert.False(Active("PausePopup"));

			Run("click UI Root/Pause", "click UI Root/PausePopup/Exit", "frames 10");
			Assert.True(Active("Result"));
			// Once the result is up, Pause no longer opens its popup.
			Run("click UI Root/Pause");
			Assert.False(Active("PausePopup"));

			// Popups also open by messages to GameManager: responsepop, and Error_on with the text
			// to show.
			Run("send GameManager responsepop");
			Assert.True(Active("ResponsePopup"));
			Run("click UI Root/ResponsePopup/Ok");
			Assert.False(Active("ResponsePopup"));
			Run("send GameManager Error_on 서버 오류");
			Assert.Equal("서버 오류", Label("ErrorPopup/alarm_error"));
			Run("click UI Root/ErrorPopup/Ok");
			Assert.False(Active("ErrorPopup"));
		}

		// J29: other players in a match
		[Fact]
		public void J29_OtherPlayers()
		{
			Hero me = EnterMatch();
			// ann's join makes this client send its own properties to the others by RPC.
			Assert.Contains("rpc to others: SetProperties 0 0 100", Run("remote join ann 3 5", "frames 110"));
			Hero ann = Other("ann");
			Assert.NotNull(ann.transform.Find("Hero4(Clone)"));
			Assert.Equal(5, ann.GetWeapon());
			Assert.Equal(0, ann.Kills);
			Assert.Equal(100f, ann.Energy);
			Assert.Equal("ann", ann.GetComponentInChildren<TextMesh>().text);

			// A state with flag true places ann at x 4 at once and mirrors her model (scale -1).
			Run("remote state ann 4 0 true", "frames 1");
			Assert.Equal(4f, ann.transform.position.x);
			Assert.Equal(-1f, ann.transform.Find("Hero4(Clone)").localScale.x);
			// The next state is approached gradually, so after 3 frames x lies between 4 and 8.
			Run("remote state ann 8 0 false", "frames 3");
			Assert.InRange(ann.transform.position.x, 4.1f, 7.9f);

			// These RPCs change only ann: her animation, energy (-50 of 100 gives a 0.5 gauge),
			// kills, damage effect and invincibility. The own hero and HUD are untouched.
			Run("remote rpc ann PlayAction atk1_sword", "remote rpc ann SetEnergy -50 100", "remote rpc ann AddKills",
				"remote rpc ann DamageEffect", "remote rpc ann SwitchInvincibility", "frames 1");
			Assert.Equal("atk1_sword", Anim(ann));
			Assert.Equal("wait_sword", Anim(me));
			Assert.Equal(50f, ann.Energy);
			Assert.Equal(0.5f, ann.Gauge.fillAmount);
			Assert.Equal(1, ann.Kills);
			Assert.True(ann.transform.Find("Effects/damage").gameObject.activeSelf);
			Assert.True(ann.bInvincibility);
			Assert.Equal(100f, me.Energy);
			Assert.Equal(0, me.Kills);
			Assert.False(me.transform.Find("Effects/damage").gameObject.activeSelf);
			Assert.False(me.bInvincibility);
			Assert.Equal(1f, Get<Image>("HUD/Gauge").fillAmount);
		}
	}
}
