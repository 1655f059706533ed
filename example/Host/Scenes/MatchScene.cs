// The match scene ("LostWeapon", build index 2): the level, the camera, GameManager, the NGUI controls, weapon slots and
// popups, and the UGUI ranking HUD, as the scene's inspector wires them.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
	public static class MatchScene
	{
		// An NGUI button with its sprite and collider, whose tap calls target.method(args).
		public static UIButton Button(string name, GameObject parent, MonoBehaviour target = null, string method = null, params object[] args)
		{
			GameObject b = Host.Build.Button(name, parent, target, method, args);
			b.AddComponent<UISprite>().spriteName = "btn_" + name.ToLower();
			b.AddComponent<BoxCollider>();
			return b.GetComponent<UIButton>();
		}

		public static Text Text(string name, GameObject parent)
		{
			return Host.Build.Add<Text>(name, parent);
		}

		public static Image Image(string name, GameObject parent, string sprite)
		{
			Image i = Host.Build.Add<Image>(name, parent);
			i.sprite = sprite == null ? null : Prefabs.Art(sprite);
			return i;
		}

		static GameButton GameButton(string name, GameObject parent, GameObject target, string message, bool oneClick)
		{
			GameButton b = Host.Build.Add<GameButton>(name, parent);
			b.gameObject.AddComponent<Image>().sprite = Prefabs.Art("btn_" + name.ToLower());
			b.TargetObject = target;
			b.Message = message;
			b.OneClick = oneClick;
			return b;
		}

		public static void Camera()
		{
			GameObject cam = Host.Build.Obj("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			cam.AddComponent<Camera>();
			cam.AddComponent<tk2dTileMapDemoFollowCam>().enabled = false;
		}

		public static GameObject Ground(float y, float width)
		{
			GameObject g = Host.Build.Obj("Ground");
			g.tag = "Ground";
			g.transform.position = new Vector3(0, y - 0.5f, 0);
			g.AddComponent<BoxCollider>().size = new Vector3(width, 1, 1);
			return g;
		}

		public static void Build()
		{
			GameManager gm = Host.Build.Add<GameManager>("GameManager");
			gm.PlayerPrefab = Prefabs.Player;

			// The level: ground, a pass-through platform on layer 10, a scrolling background.
			Camera();
			Ground(0, 60);
			GameObject platform = Host.Build.Obj("Platform");
			platform.tag = "Ground";
			platform.layer = 10;
			platform.transform.position = new Vector3(0, 2.25f, 0);
			platform.AddComponent<BoxCollider>().size = new Vector3(6, 0.5f, 1);
			GameObject bg = Host.Build.Obj("Background");
			bg.transform.position = new Vector3(0, 5, 10);
			bg.AddComponent<MeshRenderer>();
			bg.AddComponent<Scroll_Mapping>().ScrollSpeed = 0.5f;

			// The NGUI controls, far from the level so their colliders never touch it.
			GameObject ui = Host.Build.Obj("UI Root");
			ui.layer = 5;
			ui.transform.position = new Vector3(0, 1000, 0);
			GameObject arrows = Host.Build.Obj("Arrows", ui);
			Button("Left", arrows);
			Button("Right", arrows);
			Button("Jump", ui);
			Button("Attack01", ui);
			UIButton action = Button("Action", ui);
			Label("Time", action.gameObject);
			Sprite("Countdown", action.gameObject, "countdown_1", false);

			// Weapon slots: WeaponManager's children, each with its Item icon, bullet count and reload countdown.
			WeaponManager wm = Host.Build.Add<WeaponManager>("Weapons", ui);
			wm.slot = new GameObject[4];
			wm.bulletLabels = new UILabel[4];
			wm.countTime = new UILabel[4];
			wm.countdownSprites = new UISprite[4];
			for (int i = 0; i < 4; i++)
			{
				UIButton b = Button("Slot" + (i + 1), wm.gameObject);
				GameObject s = wm.slot[i] = b.gameObject;
				EventDelegate d = new EventDelegate(gm, "ChangeWeapon");
				d.parameters[0].value = s;
				b.onClick.Add(d);
				Sprite("Item", s, "none", false);
				wm.bulletLabels[i] = Label("BulletCount", s);
				wm.countTime[i] = Label("CountTime", s);
				wm.countdownSprites[i] = Sprite("Countdown", s, "countdown_1", false);
			}

			Button("Pause", ui, gm, "pausepop");

			// Result panel (slides in each time it opens): hero image, name, "N Kill", gems, confirm and close.
			GameObject result = Host.Build.Obj("Result", ui);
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

			GameObject pause = Host.Build.Obj("PausePopup", ui);
			Label("Title", pause, "PAUSE");
			Button("Resume", pause, gm, "pauseoff");
			Button("Exit", pause, gm, "Resultpop");
			pause.SetActive(false);
			gm.pause = pause;

			GameObject response = Host.Build.Obj("ResponsePopup", ui);
			Label("comment", response, "네트워크 상태를 확인하세요.");
			Button("Ok", response, gm, "responsepop");
			response.SetActive(false);
			gm.notresponse = response;

			GameObject error = Host.Build.Obj("ErrorPopup", ui);
			Label("alarm_error", error);
			Button("Ok", error, gm, "Error_off");
			error.SetActive(false);
			gm.errorpop = error;

			// The UGUI HUD: StatusManager's ranking, own hero, energy, hearts, kills and player count.
			GameObject hud = Host.Build.Obj("HUD");
			hud.transform.position = new Vector3(0, 2000, 0);
			StatusManager sm = hud.AddComponent<StatusManager>();
			sm.Rank = new UserRank[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject r = Host.Build.Obj("Rank" + (i + 1), hud);
				sm.Rank[i] = new UserRank { Name = Text("Name", r), Score = Text("Score", r) };
			}
			sm.PlayerType = Image("PlayerType", hud, "btl_player_cha1");
			sm.Players = Prefabs.CharIcons;
			sm.Gauge = Image("Gauge", hud, "gauge_energy");
			sm.Gauge.fillAmount = 1;
			GameObject hearts = Host.Build.Obj("Hearts", hud);
			for (int i = 0; i < 8; i++)
				Image("Heart" + (i + 1), hearts, "heart_blue").gameObject.SetActive(false);
			sm.Hearts = hearts.transform;
			sm.KillDeath = Text("KillDeath", hud);
			sm.RoomPlayers = Text("RoomPlayers", hud);

			// A UGUI result board (ResultManager) whose GameButtons close it or leave the match, and a GameButton that
			// keeps the pause popup open while held.
			GameObject board = Host.Build.Obj("ResultBoard", hud);
			ResultManager rb = board.AddComponent<ResultManager>();
			rb.m_heroImage = Image("HeroImage", board, null);
			rb.m_NameTxt = Text("Name", board);
			rb.m_KillTxt = Text("Kill", board);
			rb.m_DiamondTxt = Text("Diamond", board);
			GameButton("BoardClose", board, board, "OnCloseBtn", true);
			GameButton("BoardConfirm", board, board, "OnConfirmBtn", true);
			GameButton("PauseHold", hud, gm.gameObject, "pausepop", false);
		}
	}
}
