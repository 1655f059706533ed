// The match scene ("LostWeapon", build index 2): the level, the camera, GameManager, the NGUI controls, weapon slots and
// popups, and the UGUI ranking HUD, as the scene's inspector wires them.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class MatchScene
	{
		// A UGUI button (GameButton) that sends target the message on press, or each frame while held.
		static void GameButton(string name, GameObject parent, GameObject target, string message, bool oneClick)
		{
			GameButton b = Add<GameButton>(name, parent);
			b.TargetObject = target;
			b.Message = message;
			b.OneClick = oneClick;
		}

		public static void Build()
		{
			GameManager gm = Add<GameManager>("GameManager");
			gm.PlayerPrefab = Prefabs.Player;

			// The level: the camera, ground, a pass-through platform on layer 10, a scrolling background.
			GameObject cam = Obj("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			cam.AddComponent<Camera>();
			cam.AddComponent<tk2dTileMapDemoFollowCam>().enabled = false;
			Ground(0, 60);
			GameObject platform = Obj("Platform");
			platform.tag = "Ground";
			platform.layer = 10;
			platform.transform.position = new Vector3(0, 2.25f, 0);
			platform.AddComponent<BoxCollider>().size = new Vector3(6, 0.5f, 1);
			GameObject bg = Obj("Background");
			bg.transform.position = new Vector3(0, 5, 10);
			bg.AddComponent<MeshRenderer>();
			bg.AddComponent<Scroll_Mapping>().ScrollSpeed = 0.5f;

			// The NGUI controls, far from the level so the weapon slots' colliders never touch it.
			GameObject ui = Obj("UI Root");
			ui.transform.position = new Vector3(0, 1000, 0);
			GameObject arrows = Obj("Arrows", ui);
			Button("Left", arrows);
			Button("Right", arrows);
			Button("Jump", ui);
			Button("Attack01", ui);
			GameObject action = Button("Action", ui);
			Label("Time", action);
			Sprite("Countdown", action, "countdown_1", false);

			// Weapon slots: WeaponManager's children, each with its Item icon, bullet count and reload countdown, and the
			// collider WeaponManager turns off on a slot with no weapon.
			WeaponManager wm = Add<WeaponManager>("Weapons", ui);
			wm.slot = new GameObject[4];
			wm.bulletLabels = new UILabel[4];
			wm.countTime = new UILabel[4];
			wm.countdownSprites = new UISprite[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject s = wm.slot[i] = Button("Slot" + (i + 1), wm.gameObject);
				On(s, gm, "ChangeWeapon", s);
				s.AddComponent<BoxCollider>();
				Sprite("Item", s, "none", false);
				wm.bulletLabels[i] = Label("BulletCount", s);
				wm.countTime[i] = Label("CountTime", s);
				wm.countdownSprites[i] = Sprite("Countdown", s, "countdown_1", false);
			}

			Button("Pause", ui, gm, "pausepop");

			// Result panel (slides in each time it opens): hero image, name, "N Kill", gems, confirm and close.
			GameObject result = Obj("Result", ui);
			Result_Manager rm = result.AddComponent<Result_Manager>();
			TweenPosition tw = result.AddComponent<TweenPosition>();
			tw.from = new Vector3(0, -400, 0);
			tw.duration = 0.3f;
			tw.enabled = false;
			result.AddComponent<SetPosition>();
			rm.m_heroImage = Sprite("HeroImage", result, "");
			rm.m_NameTxt = Label("Name", result);
			rm.m_KillTxt = Label("Kill", result);
			rm.m_DiamondTxt = Label("Diamond", result);
			Button("Confirm", result, rm, "OnConfirmBtn");
			Button("Close", result, rm, "OnCloseBtn");
			result.SetActive(false);
			gm.resultPanelObj = result;

			gm.pause = Popup("PausePopup", ui, "Resume", gm, "pauseoff");
			Button("Exit", gm.pause, gm, "Resultpop");
			gm.notresponse = Popup("ResponsePopup", ui, "Ok", gm, "responsepop");
			gm.errorpop = Popup("ErrorPopup", ui, "Ok", gm, "Error_off");
			Label("alarm_error", gm.errorpop);

			// The UGUI HUD: StatusManager's ranking, own hero, energy, hearts, kills and player count.
			StatusManager sm = Add<StatusManager>("HUD");
			GameObject hud = sm.gameObject;
			sm.Rank = new UserRank[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject r = Obj("Rank" + (i + 1), hud);
				sm.Rank[i] = new UserRank { Name = Add<Text>("Name", r), Score = Add<Text>("Score", r) };
			}
			sm.PlayerType = Add<Image>("PlayerType", hud);
			sm.Players = Prefabs.CharIcons;
			sm.Gauge = Add<Image>("Gauge", hud);
			sm.Gauge.fillAmount = 1;
			GameObject hearts = Obj("Hearts", hud);
			for (int i = 0; i < 8; i++)
				Obj("Heart" + (i + 1), hearts).SetActive(false);
			sm.Hearts = hearts.transform;
			sm.KillDeath = Add<Text>("KillDeath", hud);
			sm.RoomPlayers = Add<Text>("RoomPlayers", hud);

			// A UGUI result board (ResultManager) whose GameButtons close it or leave the match, and a GameButton that
			// keeps the pause popup open while held.
			ResultManager rb = Add<ResultManager>("ResultBoard", hud);
			GameObject board = rb.gameObject;
			rb.m_heroImage = Add<Image>("HeroImage", board);
			rb.m_NameTxt = Add<Text>("Name", board);
			rb.m_KillTxt = Add<Text>("Kill", board);
			rb.m_DiamondTxt = Add<Text>("Diamond", board);
			GameButton("BoardClose", board, board, "OnCloseBtn", true);
			GameButton("BoardConfirm", board, board, "OnConfirmBtn", true);
			GameButton("PauseHold", hud, gm.gameObject, "pausepop", false);
		}
	}
}
