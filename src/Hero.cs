/*
 * Runs one networked hero in a Photon room: it spawns the Spine body and finds the projectile
 * templates, plays animations on every client through RPCs, and spawns projectiles when animation
 * events fire. The owning client streams FlipX and position through OnPhotonSerializeView, and
 * remote copies ease toward that position in Update. Energy, kills and weapon travel through RPCs,
 * and a hero with a PlayerController also mirrors them to StatusManager. Start must have cached
 * Gauge and Effects, and CreateBody must have set Body, bullets and myAnim, before Update or
 * PlayAction run; remote copies call CreateBody from OnPhotonInstantiate.
 */
using UnityEngine;
using Spine;

public class Hero : Photon.MonoBehaviour {

	/// <summary>
	/// When true, CreateBody points the main camera's follow component at this hero and reports the
	/// hero index to StatusManager.
	/// </summary>
	public bool isPlayer;
	public GameObject rollingBubble;
	public GameObject reloadBubble;

	/// <summary>
	/// SetRank reads this at rank minus one, so rank 1 uses element 0.
	/// </summary>
	public Sprite[] rankSprites;

	public UnityEngine.UI.Image Gauge;
	public UnityEngine.UI.Image rankImg;

	public string PlayerName = string.Empty;
	/// <summary>
	/// Current life. SetEnergy clamps it at zero, and the Gauge shows it as Energy / totalLife.
	/// </summary>
	public float Energy = 100;
	public string getDia = string.Empty;

	Spine.Unity.SkeletonAnimation myAnim;
	tk2dTileMapDemoFollowCam myCam;

	/// <summary>
	/// Holds the children of "Effects" in child order. PlayAction indexes them by position in
	/// attackname_ary, so child i must be the effect for attackname_ary[i], and DamageEffect uses
	/// the last child.
	/// </summary>
	GameObject[] Effects;

	Weapons WeaponType; // 무기정보 저장

	/// <summary>
	/// Non-null only when a PlayerController is on this object. That gates the StatusManager energy
	/// and kill updates and the DoneAttack callback.
	/// </summary>
	private PlayerController Controller;

	/// <summary>
	/// The spawned character instance. Update flips its x scale, and it is handed to Bullet
	/// projectiles as their shooter.
	/// </summary>
	Transform Body;
	/// <summary>
	/// Hidden template projectiles under "Bullets". Each shot clones one at the template's current
	/// position and activates the clone, leaving the template untouched.
	/// </summary>
	Transform Bullet;
	Transform Sniper;
	Transform Handgun;
	Transform Bazooka;
	Transform BowArrow;
	Transform Grenade;
	Transform Shotgun;
	Transform Shuriken;
	Transform LongBowArrow;
	Transform Blowgun;
	Transform Speargun;
	Transform Raygun;
	Transform Firebomb;

	[HideInInspector]
	public bool bInvincibility;
	public int Kills;

	/// <summary>
	/// Facing flag. When true it mirrors the body, effects and bullets and sends projectiles toward
	/// negative x; the owner streams it to the other clients.
	/// </summary>
	public bool FlipX;
	/// <summary>
	/// Cleared whenever an action plays and when an attack animation completes. It is set by the
	/// Spine "start" event, or when atk1_lira, atk1_scythe or atk1_shuriken begins.
	/// </summary>
	public bool EnableAttack;

	/// <summary>
	/// Last name sent through PlayAnimation, used to skip repeat RPCs.
	/// </summary>
	string clipName = string.Empty;
	/// <summary>
	/// Starts at 0, so a first SetRank(0) returns early and leaves rankImg as it was.
	/// </summary>
	private int rank;
	/// <summary>
	/// Latest position received from the owner; remote copies move toward it in Update.
	/// </summary>
	Vector3 correctPlayerPos = Vector3.zero;
	/// <summary>
	/// Lets the first received position snap the hero in place instead of easing from its spawn
	/// point.
	/// </summary>
	private bool appliedInitialUpdate;
	/// <summary>
	/// The invincibility blink lasts rebornTime seconds split into effectCnt steps, giving 2 / 10 =
	/// 0.2 s per step.
	/// </summary>
	private float rebornTime = 2;
	private float effectCnt = 10;

	Transform effects;
	Transform bullets;

	/// <summary>
	/// A name's index selects both the Effects child and the sound case in PlayAction, so inserting
	/// or reordering names shifts both.
	/// </summary>
	string[] attackname_ary = new string[] {"atk1_axe",
		"atk1_bamboo",
		"atk1_bazooka",
		"atk1_bow",
		"atk1_chainsaw",
		"atk2_chainsaw",
		"atk3_chainsaw",
		"atk1_club",
		"atk1_dagger",
		"atk1_grenade",
		"atk1_handgun",
		"atk1_mace",
		"atk1_rifle",
		"atk1_shotgun",
		"atk1_shuriken",
		"atk1_sniper_between",
		"atk1_stungun",
		"atk1_sword",
		"atk2_sword",
		"atk3_sword",
		"atk1_blowgun",
		"atk1_crossbow",
		"atk1_firebomb",
		"atk1_frypan",
		"atk1_ironclaw",
		"atk1_lira",
		"atk1_longbow",
		"atk1_raygun",
		"atk1_speargun",
		"atk1_toyhammer",
		"atk1_trident",
		"atk1_whip",
		"atk1_cuttingspear",
		"atk2_cuttingspear",
		"atk3_cuttingspear",
		"atk1_lightsaber",
		"atk2_lightsaber", 
		"atk3_lightsaber", 
		"atk1_scythe" };

	/// <summary>
	/// Only a hero with a PlayerController sets its life from the character table and starts
	/// invincibility. Every copy caches Gauge and Effects, because SetEnergy and PlayAction use
	/// them on remote copies too.
	/// </summary>
	void Start() {

		Controller = GetComponent<PlayerController>();

		if(Controller != null) 
		{
			// A bought life adds 20%: a table life of 100 gives 100 + 100 * 0.2 = 120.
			if (MainManager.instance.buy_life) {
				Energy = GlobalInfo.characterList [LobbyPlayer.HeroType].life + GlobalInfo.characterList [LobbyPlayer.HeroType].life * 0.2f;
			} else {
				Energy = GlobalInfo.characterList [LobbyPlayer.HeroType].life;
			}

			 
			StatusManager.Instance.SetEnergy(Energy);
			StatusManager.Instance.SetKill(Kills);
			// Goes out as an RPC, so every client runs the blink, not just this one.
			CallInvincibility();
		}

		this.Gauge = transform.Find("Canvas/Gauge").GetComponent<UnityEngine.UI.Image>();
		this.effects = transform.Find("Effects");

		this.Effects = new GameObject[effects.childCount];
		for(int i =0; i < effects.childCount; i++) {
			Effects[i] = effects.GetChild(i).gameObject;
		}


	}

	/// <summary>
	/// AllViaServer relays through the server to everyone including the sender, so the local copy
	/// also starts the coroutine through the RPC.
	/// </summary>
	public void CallInvincibility() 
	{
		this.photonView.RPC("SwitchInvincibility", PhotonTargets.AllViaServer);
	}

	[PunRPC]
	public void SwitchInvincibility() 
	{
		StartCoroutine(Invincibility());
	}

	/// <summary>
	/// Blinks by setting the root's x scale to 0 or 1 every rebornTime / effectCnt seconds. i runs
	/// from 0 to 9, so the last step (i = 9) leaves x at 1 and the hero visible when bInvincibility
	/// clears.
	/// </summary>
	System.Collections.IEnumerator Invincibility() {
		bInvincibility = true;

		Vector3 _LocalScale = this.gameObject.transform.localScale;
		for(int i =0; i < this.effectCnt; i++)
		{
			yield return new WaitForSeconds(this.rebornTime / this.effectCnt);
			// Even steps collapse the hero to zero width and odd steps restore it.
			_LocalScale.x = (i % 2);
			this.gameObject.transform.localScale = _LocalScale;
		}

		bInvincibility = false;
	}

    /// <summary>
    /// Skips the work when the rank is unchanged. A rank n above zero shows rankSprites[n-1], so
    /// the array must cover the highest rank passed.
    /// </summary>
    public void SetRank(int newRank) {

        if (this.rank == newRank) {
            return;
        }

        if (newRank == 0) {
            this.rankImg.enabled = false;
        } else {
            this.rankImg.enabled = true;
            this.rankImg.sprite = this.rankSprites[newRank - 1];
        }

        this.rank = newRank;

    }

	/// <summary>
	/// Runs once: a non-null Body makes later calls do nothing, which also keeps the Spine handlers
	/// below from being subscribed twice.
	/// </summary>
	public void CreateBody(int index) {

		if (this.Body == null) {

			this.Body = Instantiate(LobbyPlayer.HeroPrefabs[index], transform).transform;

			bullets = transform.Find("Bullets");
			this.Bullet = bullets.Find("Bullet");
			Sniper = bullets.Find("Sniper");
			Handgun = bullets.Find("Handgun");
			Bazooka = bullets.Find("Bazooka");
			BowArrow = bullets.Find("BowArrow");
			Shotgun = bullets.Find("Shotgun");
			Shuriken = bullets.Find("Shuriken");
			Grenade = bullets.Find("Grenade");
			LongBowArrow = bullets.Find("LongBowArrow");
			Blowgun = bullets.Find("Blowgun");
			Speargun = bullets.Find("Speargun");
			Raygun = bullets.Find("Raygun");
			Firebomb = bullets.Find("Firebomb");


			// Takes the first SkeletonAnimation found on this object or its children, which is
			// expected to be the body just spawned.
			myAnim = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
			myAnim.AnimationState.Event += OnEvent;
			myAnim.AnimationState.Complete += ActionComplete;
			myAnim.AnimationState.Start += ActionStart;
			myAnim.AnimationState.Dispose += ActionDispose;
			myAnim.AnimationState.End += ActionEnd;
			myAnim.AnimationState.Interrupt += ActionInterrupt;

			if (isPlayer) {
				myCam = Camera.main.GetComponent<tk2dTileMapDemoFollowCam>();
				myCam.target = this.transform;
				myCam.enabled = true;
				StatusManager.Instance.SetPlayerType(index);
			}
			// A local call, not an RPC, so only this client resets the weapon to 0.
			// OnPhotonInstantiate overrides it afterward with the sent weapon.
			SetWeapon(0);
		}
	}

	[PunRPC]
	public void SetWeapon(int type) {
		// Stores the raw int with no range check; the projectile code later uses it to index
		// GlobalInfo.weaponList.
		WeaponType = (Weapons) type;
	}

	public int GetWeapon() {
		return (int) WeaponType;
	}

	void Update() {

		// Facing is applied to these three children, while the root's x scale is left to the
		// invincibility blink.
		Body.localScale = new Vector3(FlipX ? -1 : 1, 1, 1);

		effects.localScale = new Vector3(FlipX ? -1 : 1, 1, 1);
		bullets.localScale = new Vector3(FlipX ? -1 : 1, 1, 1);

		if (!this.photonView.isMine) {
			// Moves a fraction deltaTime * 10 of the remaining gap each frame, about 0.17 at 60
			// fps, so remote heroes ease in rather than jump.
			this.transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 10);
		}

	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||, so the first branch runs when the new name is an attack,
	/// or when an attack is being replaced by a wait. There the RPC goes only on a change:
	/// "atk1_sword" requested twice sends one RPC. Other names go to All, which runs locally at
	/// once, whenever the name changes, and "forward" is resent even when repeated. For example,
	/// going from "wait" to "wait" sends nothing.
	/// </summary>
	public void PlayAnimation(string animName) {

		if (clipName.Contains ("atk") && animName.Contains ("wait") || animName.Contains ("atk")) {
			if (!clipName.Equals (animName)) {
				photonView.RPC ("PlayAction", PhotonTargets.AllViaServer, animName);
			}
			clipName = animName;
		} else if (!clipName.Equals (animName) || animName.Contains ("forward")) {
			photonView.RPC ("PlayAction", PhotonTargets.All, animName);
			clipName = animName;
		}

	}

	/// <summary>
	/// Linear, exact-match search; returns -1 for any name not in attackname_ary, such as "wait".
	/// </summary>
	public int GetAttactNameIdx(string aname) {

		for(int i = 0, n = attackname_ary.Length; i < n; i++)
		{
			if( string.Equals(attackname_ary[i], aname) == true)
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Runs on every client that receives the RPC and replaces whatever plays on track 0. Names
	/// containing atk, jump, damage, forward or die play once, and everything else loops.
	/// </summary>
	[PunRPC]
	public void PlayAction(string aname) {

		bool isLoop = true; // 반복여부

		if (aname.Contains ("atk")) {
			isLoop = false;
		} else if (aname.Contains ("jump")) {
			isLoop = false;
		} else if (aname.Contains ("damage")) {
			isLoop = false;
		} else if (aname.Contains ("forward")) {
			isLoop = false;
		} else if (aname.Contains ("die")) {
			isLoop = false;
		}

		// The rewrite happens before the index lookup, so a sniper attack finds index 15 and its
		// effect and sound.
		if(aname.Equals("atk1_sniper")){
			aname = "atk1_sniper_between";
		}

		EnableAttack = false;
		myAnim.AnimationState.SetAnimation(0, aname, isLoop);

		int idx = GetAttactNameIdx(aname);
		////////////// 무기장착 이펙트 표시
		if (idx != -1) {
			// Only switches the effect on; nothing in this method switches it off.
			Effects[idx].SetActive(true);
			// Every case loads a clip into AudioSource slot 1 and plays it, restarting whatever
			// that slot was playing.
			switch(idx)
			{
			case 0: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.axe];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_axe
			case 1: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.bamboo];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_bamboo
			case 2: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.bazooka];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_bazooka
			case 3: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.bow];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_bow
			case 4: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.chainsaw];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_chainsaw
			case 5: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.chainsaw_2];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk2_chainsaw
			case 6: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.chainsaw_3];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk3_chainsaw
			case 7: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.club];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_club
			case 8: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.dagger];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_dagger
			case 9: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.grenade];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_grenade
			case 10: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.handgun];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_handgun
			case 11: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.mace];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_mace
			case 12: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.rifle];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_rifle
			case 13: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.sniper];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_shotgun
			case 14: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.shuriken];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_shuriken
			case 15: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.sniper_2];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_sniper_between
			case 16: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.stund];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_stungun
			case 17: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.sword];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_sword
			case 18: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.sword_2];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk2_sword
			case 19: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.sword_3];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk3_sword
			case 20: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.blowgun];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_blowgun
			case 21: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.crossbow];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_crossbow
			case 22: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.firebomb];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_firebomb
			case 23: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.frypan];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_frypan
			case 24: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.ironclaw];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_ironclaw
			case 25: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.lira];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_lira
			case 26: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.longbow];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_longbow
			case 27: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.raygun];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_raygun
			case 28: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.speargun];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_speargun
			case 29: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.toyhammer];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_toyhammer
			case 30: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.trident];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_trident
			case 31: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.whip];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_whip
			case 32: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.cuttingspear];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_cuttingspear
			case 33: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.cuttingspear_2];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk2_cuttingspear
			case 34: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.cuttingspear_3];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk3_cuttingspear
			case 35: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.lightsaber];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_lightsaber
			case 36: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.lightsaber_2];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk2_lightsaber
			case 37: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.lightsaber_3];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk3_lightsaber
			case 38: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.scythe];
				SoundManager.instance.AS [1].Play ();
				break; // attackname_ary = atk1_scythe
			default: 
				SoundManager.instance.AS [1].clip = SoundManager.instance.AC [(int)SoundManager.Effects.sword];
				SoundManager.instance.AS [1].Play ();
				break; // default
			}
		}

		// Speargun and raygun shots spawn here, when the action starts on each client, with a
		// tween delay rather than a Spine "fire" event. Range comes from the current WeaponType,
		// not from aname. For example, a start x of 5, range 3 and FlipX true gives a target x of
		// 2.
		if (aname.Equals ("atk1_speargun")) {
			GameObject spear = (GameObject)Instantiate (this.Speargun.gameObject, this.Speargun.position, Quaternion.identity);
			spear.GetComponent<Bullet>().shooter = this.Body;
			spear.SetActive(true);

			float fPosX = spear.transform.position.x + (FlipX ? -GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange : GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange);

			LeanTween.moveX (spear, fPosX, 0.35f).setDelay(0.85f).setEase(LeanTweenType.linear).setDestroyOnComplete(true);
		} else if (aname.Equals ("atk1_raygun")) {
			GameObject raygun = (GameObject)Instantiate (this.Raygun.gameObject, this.Raygun.position, Quaternion.identity);
			raygun.GetComponent<Bullet>().shooter = this.Body;
			raygun.SetActive(true);

			float fPosX = raygun.transform.position.x + (FlipX ? -GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange : GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange);

			LeanTween.moveX (raygun, fPosX, 0.2f).setDelay (0.75f).setEase (LeanTweenType.linear).setDestroyOnComplete(true);
		}
	}

	/// <summary>
	/// The local clipName is the playing track's animation name and hides the field of the same
	/// name. On a "fire" event, a Bullet shot tweens linearly to x ± attackRange and is destroyed
	/// on arrival, while a Bomb shot is pushed by physics. Because each client plays the action,
	/// each spawns its own local projectile.
	/// </summary>
	void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e) {
		string clipName = trackEntry.Animation.Name;

		if (e.Data.Name.Equals("fire")) {

			if (clipName.Equals("atk1_rifle")) {

				GameObject bullet = (GameObject)Instantiate(this.Bullet.gameObject, this.Bullet.position, Quaternion.identity);
				bullet.GetComponent<Bullet>().shooter = this.Body;
				bullet.SetActive(true);
				float fPosX = bullet.transform.position.x + (FlipX ? -GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange : GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange);
				LeanTween.moveX(bullet, fPosX, 0.8f).setEase(LeanTweenType.linear).setDestroyOnComplete(true);

			}else if (clipName.Equals("atk1_handgun")) {
				GameObject bullet = (GameObject)Instantiate(this.Handgun.gameObject, this.Handgun.position, Quaternion.identity);
				bullet.GetComponent<Bullet>().shooter = this.Body;
				bullet.SetActive(true);
				float fPosX = bullet.transform.position.x + (FlipX ? -GlobalInfo.weaponList[GetWeapon()].attackRange : GlobalInfo.weaponList[GetWeapon()].attackRange);
				LeanTween.moveX(bullet, fPosX, 0.5f).setEase(LeanTweenType.linear).setDestroyOnComplete(true);

			}else if (clipName.Equals("atk1_sniper_between")) {
				GameObject bullet = (GameObject)Instantiate(this.Sniper.gameObject, this.Sniper.position, Quaternion.identity);
				bullet.GetComponent<Bullet>().shooter = this.Body;
				bullet.SetActive(true);
				float fPosX = bullet.transform.position.x + (FlipX ? -GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange : GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange);
				LeanTween.moveX(bullet, fPosX, 0.4f).setEase(LeanTweenType.linear).setDestroyOnComplete(true);

			}else if (clipName.Equals("atk1_bazooka")) {

				GameObject bullet = (GameObject)Instantiate(this.Bazooka.gameObject, this.Bazooka.position, Quaternion.identity);
				bullet.SetActive(true);
				bullet.GetComponent<Bomb>().shooterObj = this.gameObject;

				Vector3 _LocalScale = bullet.transform.localScale;
				// Mirrors the clone's sprite so it points the way it will travel.
				_LocalScale.x = FlipX ? -_LocalScale.x : _LocalScale.x;
				bullet.transform.localScale = _LocalScale;

				// Cloned with identity rotation, so right is world +x. The force is (400, 200, 0),
				// or (-400, 200, 0) when facing left.
				Vector3 bulletVel = (FlipX ? -bullet.transform.right : bullet.transform.right)  * 400 + Vector3.up * 200;

				bullet.GetComponent<Rigidbody>().AddForce(bulletVel);

			}else if (clipName.Equals("atk1_grenade")) {

				GameObject bullet = (GameObject)Instantiate(this.Grenade.gameObject, this.Grenade.position, Quaternion.identity);
				bullet.SetActive(true);
				bullet.GetComponent<Bomb>().shooterObj = this.gameObject;

				// A softer lob than the bazooka: (±300, 150, 0).
				Vector3 bulletVel = (FlipX ? -bullet.transform.right : bullet.transform.right) * 300 + Vector3.up * 150;
				bullet.GetComponent<Rigidbody>().AddForce(bulletVel);

			}else if (clipName.Equals("atk1_shotgun")) {

				GameObject bullet = (GameObject)Instantiate(Shotgun.gameObject, Shotgun.position, Quaternion.identity);
				bullet.GetComponent<Bullet>().shooter = this.Body;
				bullet.SetActive(true);
				float fPosX = bullet.transform.position.x + (FlipX ? -GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange : GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange);
				LeanTween.moveX(bullet, fPosX, 0.5f).setEase(LeanTweenType.linear).setDestroyOnComplete(true);

			}else if (clipName.Equals("atk1_bow")) {

				GameObject bullet = (GameObject)Instantiate(this.BowArrow.gameObject, this.BowArrow.position, Quaternion.identity);
				bullet.GetComponent<Bullet>().shooter = this.Body;
				bullet.SetActive(true);

				Vector3 _LocalScale = bullet.transform.localScale;
				_LocalScale.x = FlipX ? -_LocalScale.x : _LocalScale.x;
				bullet.transform.localScale = _LocalScale;

				float fPosX = bullet.transform.position.x + (FlipX ? -GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange : GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange);
				LeanTween.moveX(bullet, fPosX, 0.5f).setEase(LeanTweenType.linear).setDestroyOnComplete(true);

			}else if (clipName.Equals("atk1_crossbow") || clipName.Equals("atk1_longbow")) {

				GameObject bullet = (GameObject)Instantiate(this.LongBowArrow.gameObject, this.LongBowArrow.position, Quaternion.identity);
				bullet.GetComponent<Bullet>().shooter = this.Body;
				bullet.SetActive(true);

				Vector3 _LocalScale = bullet.transform.localScale;
				_LocalScale.x = FlipX ? -_LocalScale.x : _LocalScale.x;
				bullet.transform.localScale = _LocalScale;

				float fPosX = bullet.transform.position.x + (FlipX ? -GlobalInfo.weaponList [(int) this.GetWeapon ()].attackRange : GlobalInfo.weaponList [(int) this.GetWeapon ()].attackRange);
				LeanTween.moveX(bullet, fPosX, 0.5f).setEase(LeanTweenType.linear).setDestroyOnComplete(true);

			}else if ( clipName.Equals("atk1_blowgun") ) {

				GameObject bullet = (GameObject)Instantiate(this.Blowgun.gameObject, this.Blowgun.position, Quaternion.identity);
				bullet.GetComponent<Bullet>().shooter = this.Body;
				bullet.SetActive(true);

				float fPosX = bullet.transform.position.x + (FlipX ? -GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange : GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange);
				LeanTween.moveX(bullet, fPosX, 0.2f).setEase(LeanTweenType.linear).setDestroyOnComplete(true);

			}else if ( clipName.Equals("atk1_firebomb") ) {

				GameObject bullet = (GameObject)Instantiate(this.Firebomb.gameObject, this.Firebomb.position, Quaternion.identity);
				bullet.SetActive(true);
				bullet.GetComponent<Bomb>().shooterObj = this.gameObject;

				Vector3 bulletVel = (FlipX ? -bullet.transform.right : bullet.transform.right) * 300 + Vector3.up * 150;
				bullet.GetComponent<Rigidbody>().AddForce(bulletVel);

			}
		}

		// The animation's "start" event opens the attack window.
		if (e.Data.Name.Equals("start")) {
			EnableAttack = true;
		}

	}

	[PunRPC]
	public void SetEnergy(float damage, float totalLife) {
		if(photonView.isMine) 
		{
			photonView.RPC("SetEnergy", PhotonTargets.Others, damage, totalLife);
		}

		this.Energy += damage;

		if(this.Energy < 0) 
		{
			this.Energy = 0;
		}

		Gauge.fillAmount = this.Energy / totalLife;

		if(this.Controller != null)
			StatusManager.Instance.SetEnergy(this.Energy);
	}

	[PunRPC]
	public void AddKills() {
		Kills++;
		if(this.Controller != null)
			StatusManager.Instance.SetKill(this.Kills);
	}

	/// <summary>
	/// Spine raises Complete whenever an animation reaches its end. A finished attack ends the
	/// attack window and reports to the controller, and a finished "die" takes the hero out of
	/// GameManager.Players and hides it.
	/// </summary>
	void ActionComplete(TrackEntry trackEntry) {
		if(this.Controller != null)
		{
			if (trackEntry.Animation.Name.Contains("atk")) {
				Controller.DoneAttack();
			}
		}

			if (trackEntry.animation.name.Contains ("atk")) {
				EnableAttack = false;
			}

			if (trackEntry.Animation.Name.Contains ("die")) {
				GameManager.Players.Remove (this);
				gameObject.SetActive (false);
			}
	}

	void ActionStart(TrackEntry trackEntry) {
		// These two attacks open the attack window as soon as they begin, without a "start" event.
		if (trackEntry.Animation.Name.Equals ("atk1_lira") || trackEntry.Animation.Name.Equals ("atk1_scythe")) {
			EnableAttack = true;
		}


		// The shuriken spawns when its animation starts, not on a "fire" event, and carries a Bomb
		// component that records the shooter object.
		if (trackEntry.Animation.Name.Equals("atk1_shuriken")) {

			GameObject bullet = (GameObject)Instantiate(this.Shuriken.gameObject, this.Shuriken.position, Quaternion.identity);
			bullet.GetComponent<Bomb>().shooterObj = this.gameObject;

			Vector3 _LocalScale = bullet.transform.localScale;
			_LocalScale.x = FlipX ? -_LocalScale.x : _LocalScale.x;
			bullet.transform.localScale = _LocalScale;
			bullet.SetActive(true);


			float fPosX = bullet.transform.position.x + (FlipX ? -GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange : GlobalInfo.weaponList [(int)this.GetWeapon ()].attackRange);
			LeanTween.moveX(bullet, fPosX, 0.4f).setEase(LeanTweenType.linear).setDestroyOnComplete(true);

			EnableAttack = true;
		}
	}

	void ActionDispose(TrackEntry trackEntry) {
	}

	void ActionEnd(TrackEntry trackEntry) {
	}

	void ActionInterrupt(TrackEntry trackEntry) {
	}

	void OnPhotonInstantiate(PhotonMessageInfo info) {

		object[] instantiationData = photonView.instantiationData;


		if (!photonView.isMine) {
			Destroy(GetComponent<Rigidbody>());
			GetComponentInChildren<TextMesh>().text = info.sender.NickName;

			GameManager.Players.Add(this);

			// CreateBody runs before SetWeapon, so the sent weapon replaces the 0 that CreateBody
			// sets.
			CreateBody((int) instantiationData[0]);

			Kills = (int) instantiationData[2];
			this.Energy = (float) instantiationData[3];
			this.PlayerName = info.sender.NickName;
			SetWeapon((int) instantiationData[1]);
		}
	}

	/// <summary>
	/// Writes FlipX and then position; the read side takes them in the same order, so a change to
	/// one side needs the same change to the other.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {

		if (stream.isWriting) {
			if(this.photonView.isMine) {
				stream.SendNext(this.FlipX);
				stream.SendNext(this.transform.position);
			}
		} else {
			if(!this.photonView.isMine) {
				this.FlipX = (bool)stream.ReceiveNext();
				correctPlayerPos = (Vector3)stream.ReceiveNext();
				if(!appliedInitialUpdate) 
				{
					appliedInitialUpdate = true;
					transform.position = correctPlayerPos;
				}
			}
		}

	}

	/// <summary>
	/// When anyone joins, the owner sends its weapon, kills and energy to all other clients, not
	/// just the newcomer.
	/// </summary>
	public void OnPhotonPlayerConnected(PhotonPlayer player) {
		if(this.photonView.isMine) {
			photonView.RPC("SetProperties", PhotonTargets.Others, (int) WeaponType, Kills, Energy);
		}
	}

	/// <summary>
	/// Removes this hero from the shared list whether or not the die animation already did.
	/// </summary>
	public void OnDestroy() {
		GameManager.Players.Remove(this);
	}

	[PunRPC]
	public void SetProperties(int weapon, int kills, float energy) {
		SetWeapon(weapon);
		Kills = kills;
		Energy = energy;
	}

	/// <summary>
	/// Uses the last Effects child, which comes after the attack effects.
	/// </summary>
	[PunRPC]
	public void DamageEffect() {
		Effects[Effects.Length-1].SetActive(true);
	}

	/// <summary>
	/// Stores the value in getDia, which nothing else in this class reads.
	/// </summary>
	public void setGem(string gem)
	{
		getDia = gem;
	}
}
