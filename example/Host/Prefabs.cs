// The host's prefabs and Resources: the 16 hero bodies, the Photon player, the TCP client's users, the legacy-network hero and the icons, all with placeholder art.
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace Host
{
	public static class Prefabs
	{
		public static GameObject[] HeroBodies;   // Spine body of each hero (LobbyPlayer.HeroAssets)
		public static GameObject Player;         // the Photon player, a Resource under its name
		public static GameObject[] Users;        // ConnectServer.UserPrefabs, one per avatar type
		public static GameObject NetHero;        // NetworkManager.HeroPrefab
		public static Sprite[] CharIcons = new Sprite[16];  // StatusManager.Players

		static readonly string[] Attacks = { "atk1_axe", "atk1_bamboo", "atk1_bazooka", "atk1_bow", "atk1_chainsaw", "atk2_chainsaw",
			"atk3_chainsaw", "atk1_club", "atk1_dagger", "atk1_grenade", "atk1_handgun", "atk1_mace", "atk1_rifle", "atk1_shotgun",
			"atk1_shuriken", "atk1_sniper_between", "atk1_stungun", "atk1_sword", "atk2_sword", "atk3_sword", "atk1_blowgun",
			"atk1_crossbow", "atk1_firebomb", "atk1_frypan", "atk1_ironclaw", "atk1_lira", "atk1_longbow", "atk1_raygun",
			"atk1_speargun", "atk1_toyhammer", "atk1_trident", "atk1_whip", "atk1_cuttingspear", "atk2_cuttingspear",
			"atk3_cuttingspear", "atk1_lightsaber", "atk2_lightsaber", "atk3_lightsaber", "atk1_scythe" };

		static Sprite Art(string name)
		{
			return new Sprite { name = name };
		}

		// A placeholder tk2d clip library: each clip plays once for 0.5 s.
		static tk2dSpriteAnimation Clips(params string[] names)
		{
			tk2dSpriteAnimation lib = new tk2dSpriteAnimation { clips = new tk2dSpriteAnimationClip[names.Length] };
			for (int i = 0; i < names.Length; i++)
			{
				tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[15];
				for (int f = 0; f < frames.Length; f++) frames[f] = new tk2dSpriteAnimationFrame { spriteId = f };
				lib.clips[i] = new tk2dSpriteAnimationClip { name = names[i], frames = frames, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
			}
			return lib;
		}

		static tk2dSpriteAnimator Animated(GameObject go, tk2dSpriteAnimation lib, bool auto)
		{
			go.AddComponent<tk2dSprite>();
			tk2dSpriteAnimator anim = go.AddComponent<tk2dSpriteAnimator>();
			anim.Library = lib;
			anim.playAutomatically = auto;
			go.AddComponent<MeshRenderer>();
			return anim;
		}

		static GameObject Child(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
		{
			GameObject go = Build.Obj(name, parent);
			go.transform.localPosition = new Vector3(x, y, 0);
			go.SetActive(active);
			return go;
		}

		static BoxCollider Box3(GameObject go, float cx, float cy, float w, float h, bool trigger)
		{
			BoxCollider b = go.AddComponent<BoxCollider>();
			b.center = new Vector3(cx, cy, 0);
			b.size = new Vector3(w, h, 1);
			b.isTrigger = trigger;
			return b;
		}

		static void Box2(GameObject go, float cx, float cy, float w, float h)
		{
			BoxCollider2D b = go.AddComponent<BoxCollider2D>();
			b.offset = new Vector2(cx, cy);
			b.size = new Vector2(w, h);
			b.isTrigger = true;
			go.AddComponent<Rigidbody2D>().isKinematic = true;
		}

		// A hero's Spine body: the skeleton, a 2D trigger the bullets and melee hits touch, and Body.
		static GameObject HeroBody(int i, GameObject parent)
		{
			GameObject b = parent == null ? Engine.CreateAsset("Hero" + (i + 1)) : Child("Hero" + (i + 1), parent);
			SkeletonAnimation sk = b.AddComponent<SkeletonAnimation>();
			sk.skeletonDataAsset = new SkeletonDataAsset();
			sk.AnimationName = "wait";
			sk.loop = true;
			Box2(b, 0, 0.7f, 0.8f, 1.4f);
			b.AddComponent<Body>();
			return b;
		}

		// Hero's own parts: the name label, the gauge and rank badge, the effects and the projectile templates.
		static Hero HeroParts(GameObject p)
		{
			p.layer = 8;
			Rigidbody rb = p.AddComponent<Rigidbody>();
			rb.mass = 1;
			Box3(p, 0, 0.7f, 0.6f, 1.4f, false);
			Hero hero = p.AddComponent<Hero>();
			Child("Name", p, 0, 1.8f).AddComponent<TextMesh>();
			GameObject canvas = Child("Canvas", p, 0, 1.6f);
			Child("Gauge", canvas).AddComponent<Image>().fillAmount = 1;
			hero.rankImg = Child("Rank", canvas, 0, 0.4f).AddComponent<Image>();
			hero.rankImg.enabled = false;
			hero.rankSprites = new[] { Art("rank_1"), Art("rank_2"), Art("rank_3") };
			hero.rollingBubble = Child("RollingBubble", p, 0, 2.2f, false);
			hero.rollingBubble.AddComponent<DeactiveTimer>().DuringTime = 3f;
			hero.reloadBubble = Child("ReloadBubble", p, 0, 2.2f, false);
			Weapon weapon = Child("Weapon", p, 0.3f, 0.7f).AddComponent<Weapon>();
			Animated(weapon.gameObject, Clips(Attacks), false);
			weapon.mySprite = weapon.GetComponent<tk2dSprite>();
			weapon.myAnim = weapon.GetComponent<tk2dSpriteAnimator>();

			// Effects: one per attack name in Hero's order, then the damage effect (the last child); each turns itself off.
			GameObject effects = Child("Effects", p);
			tk2dSpriteAnimation slash = Clips("slash");
			foreach (string a in Attacks)
			{
				GameObject e = Child(a, effects, 0.5f, 0.7f, false);
				string w = a.Substring(5);
				if (w == "sword" || w == "chainsaw" || w == "cuttingspear" || w == "lightsaber" || w == "axe" || w == "scythe" || w == "dagger")
				{
					Animated(e, slash, false);
					e.AddComponent<SwordEffect>();
				}
				else if (w == "handgun" || w == "rifle" || w == "shotgun" || w == "sniper_between" || w == "stungun" || w == "raygun" || w == "blowgun")
					e.AddComponent<DeactiveTimer>().DuringTime = 0.3f;
				else
					Spine(e, "effect_" + w).AddComponent<DeactiveAnimation>();
			}
			Spine(Child("damage", effects, 0, 0.7f, false), "effect_damage").AddComponent<DeactiveAnimation>();

			// Projectile templates (Hero instantiates them at their place and activates the copy).
			GameObject bullets = Child("Bullets", p);
			foreach (string n in new[] { "Bullet", "Sniper", "Handgun", "BowArrow", "Shotgun", "LongBowArrow", "Blowgun", "Speargun", "Raygun" })
			{
				GameObject b = Child(n, bullets, 0.6f, 0.8f, false);
				Box2(b, 0, 0, 0.3f, 0.15f);
				b.AddComponent<Bullet>();
			}
			tk2dSpriteAnimation boom = Clips("explosion");
			foreach (string n in new[] { "Bazooka", "Grenade", "Shuriken", "Firebomb" })
			{
				GameObject b = Child(n, bullets, 0.65f, 1.0f, false);
				Rigidbody brb = b.AddComponent<Rigidbody>();
				brb.useGravity = n != "Shuriken";
				brb.isKinematic = n == "Shuriken";
				Box3(b, 0, 0, 0.25f, 0.25f, true);
				b.AddComponent<MeshRenderer>();
				b.AddComponent<Bomb>();
				GameObject ex = Child("Explosion", b, 0, 0, false);
				Animated(ex, boom, true);
				ex.AddComponent<Explosion>();
				ex.AddComponent<SpriteEffect>();
			}
			return hero;
		}

		static GameObject Spine(GameObject go, string anim)
		{
			SkeletonAnimation sk = go.AddComponent<SkeletonAnimation>();
			sk.skeletonDataAsset = new SkeletonDataAsset();
			sk.AnimationName = anim;
			return go;
		}

		public static void Register()
		{
			Engine.BuildingAsset = true;
			try { Make(); } finally { Engine.BuildingAsset = false; }
		}

		static void Make()
		{
			// The icons under ui/char_icon and ui/weapon_icon are Resources.Load's placeholders, named as they are.
			for (int i = 0; i < 16; i++)
				CharIcons[i] = Art("btl_player_cha" + (i + 1));

			HeroBodies = new GameObject[16];
			for (int i = 0; i < 16; i++)
				HeroBodies[i] = HeroBody(i, null);

			// The Photon player: Hero with its parts and the PhotonView that syncs it.
			Player = Engine.CreateAsset("Player");
			Player.AddComponent<PhotonView>();
			HeroParts(Player);
			Engine.RegisterResource(Player.name, Player);

			// ConnectServer's users: a hero of each type with its body already on (Hero stays off: that client never gives it a body).
			Users = new GameObject[16];
			for (int i = 0; i < 16; i++)
			{
				Users[i] = Engine.CreateAsset("User" + (i + 1));
				HeroParts(Users[i]).enabled = false;
				Users[i].GetComponent<Rigidbody>().useGravity = false;
				HeroBody(i, Users[i]);
			}

			// The legacy-network hero: Player moves it, NetworkView syncs it.
			NetHero = Engine.CreateAsset("NetHero");
			NetHero.layer = 8;
			NetHero.AddComponent<NetworkView>();
			NetHero.AddComponent<Rigidbody>();
			Box3(NetHero, 0, 0.7f, 0.6f, 1.4f, false);
			NetHero.AddComponent<global::Player>();
			HeroBody(0, NetHero);
		}
	}
}
