/*
 * Turns the local player's keyboard keys and on-screen buttons into movement, combo attacks,
 * rolls, jumps and parachuting, all evaluated once per FixedUpdate. Private flags (isAttack,
 * isAction, isJump, isPara, dontMove, isKill) and DamageState decide which input is accepted. They
 * are cleared by SetLanded, the ground collision check, timed Invoke callbacks and DoneAttack.
 * Attacks ask WeaponManager.OnAttack for ammo and take animation names from GameManager's current
 * weapon. Damage enters through TriggerStay2D and BombConfilct, which call SetDamage to lower
 * energy, spend hearts, report kills over Photon and start a short knockback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Combo counters for the weapons with a three-step chain; the counter is 0 after a finisher
    /// and 1 after a press that came too late.
    /// </summary>
    public int AttackNum = 1;
    public int AttackChainSawNum = 1;
    public int AttackCuttingSpearNum = 1;
    public int AttackLightSaberNum = 1;

    private Rigidbody body;
    public UIButton Left;
    public UIButton Right;
    public UIButton Jump;
    public UIButton Attack;
    public UIButton Action;

    public float speed;
    /// <summary>
    /// 0 means free, 1 means hit with knockback pending, and 2 means knockback applied;
    /// OnFinishDamage returns it to 0 after 0.267 s.
    /// </summary>
    public int DamageState;
    private bool isAttack, isAction, isPara, dontMove, isKill;
    /// <summary>
    /// Starts true, so the player is treated as airborne until the first landing.
    /// </summary>
    private bool isJump = true;
    
    /// <summary>
    /// Held-key flags, so a held jump or roll button acts only once per press.
    /// </summary>
    private bool JumpKey, actionKey;
    private float RollingCoolTime = 3.0f;
    /// <summary>
    /// Rolls in the current chain; a value of 2 blocks rolling until the cooldown coroutine sets it
    /// back to 0.
    /// </summary>
    private int rollingCount;
    private float rollingTime;
    private float anim3SwordTime;
    private float anim3ChainsawTime, anim3CuttingSpearTime, anim3LightSaberTime;
    /// <summary>
    /// Seconds within which the next attack press continues a combo.
    /// </summary>
    private float betweenTime = 3f;
    private Hero myHero;

    private tk2dTileMapDemoFollowCam myCam;

    private UILabel rollingTimeCounter;
    private UISprite rollingCountdownSprite;

    /// <summary>
    /// Set by a jump and cleared only by a confirmed landing in OnCollisionEnter, unlike isJump,
    /// which SetLanded also clears.
    /// </summary>
    private bool isJumping;

    private void Start()
    {
        // A bought speed boost adds 20 %: base speed 5 becomes 6.
        if (MainManager.instance.buy_speed)
        {
            speed = GlobalInfo.characterList[LobbyPlayer.HeroType].speed * 1.2f;
        }
        else
        {
            speed = GlobalInfo.characterList[LobbyPlayer.HeroType].speed;
        }

        body = GetComponent<Rigidbody>();
        myHero = GetComponent<Hero>();
        // Buttons are looked up by their path in the UI hierarchy, so renaming them there breaks
        // this lookup.
        Left = GameObject.Find("UI Root/Arrows/Left").GetComponent<UIButton>();
        Right = GameObject.Find("UI Root/Arrows/Right").GetComponent<UIButton>();
        Jump = GameObject.Find("UI Root/Jump").GetComponent<UIButton>();
        Attack = GameObject.Find("UI Root/Attack01").GetComponent<UIButton>();
        Action = GameObject.Find("UI Root/Action").GetComponent<UIButton>();

        rollingTimeCounter = Action.GetComponentInChildren<UILabel>();
        rollingCountdownSprite = Action.transform.Find("Countdown").GetComponent<UISprite>();

        // Points the follow camera at this player and switches it on.
        myCam = Camera.main.GetComponent<tk2dTileMapDemoFollowCam>();
        myCam.target = this.transform;
        myCam.enabled = true;
     }

    /// <summary>
    /// Stops all motion, clears parachute drag and leaves the airborne and parachute states; it
    /// runs on landing and before every lunge or knockback, so each force starts from rest.
    /// </summary>
    private void SetLanded()
    {
        body.isKinematic = true;
        body.velocity = Vector3.zero;
        body.isKinematic = false;
        body.drag = 0;
        isJump = isPara = false;
    }

    /// <summary>
    /// Ends an attack and frees movement; it is ignored when no attack is running.
    /// </summary>
    public void DoneAttack()
    {
        if(isAttack)
        {
            dontMove = isAttack = false;
            SetLanded();
        }
    }

    private void OnFinishRolling()
    {
        isAction = false;
    }

    private void OnFinishDamage()
    {
        DamageState = 0;
    }

    private void FixedUpdate()
    {
        // After death no input is read at all.
        if (isKill) return;

        if(DamageState >= 1)
        {
            // The knockback is applied once, on the first step after the hit, and the state moves
            // to 2 so it is not repeated.
            if(DamageState == 1)
            {
                DamageState = 2;
                SetLanded();
                // Pushes away from the facing side: facing right (FlipX false) sends the player
                // left with 200, plus 100 upward.
                body.AddForce((!myHero.FlipX ? Vector3.left : Vector3.right) * 200f + Vector3.up * 100f);
                myHero.PlayAnimation("damage_" + GameManager.Instance.GetWeaponName());
            }
        }
        else if (isAction)
        {
            // A roll carries the player at double speed in the facing direction and overrides
            // arrow input; speed 5 moves 10 units per second.
            if (!myHero.FlipX) transform.Translate(Vector3.right * (speed *2f) * Time.deltaTime);
            else transform.Translate(Vector3.left * (speed * 2f) * Time.deltaTime);
        }
        else if (Input.GetKey(KeyCode.LeftArrow) || Left.state == UIButtonColor.State.Pressed)
        {
            // During an attack the player cannot turn; it only drifts on in the facing direction
            // while airborne and not locked by a finisher.
            if (isAttack)
            {
                if (myHero.FlipX && isJump && !dontMove) transform.Translate(Vector3.left * speed * Time.deltaTime);
            }
            else
            {
                myHero.FlipX = true;
                transform.Translate(Vector3.left * speed * Time.deltaTime);
                // The walk animation plays only on the ground; in the air the jump and fall
                // animations below take over.
                if (!isJump && !isPara) myHero.PlayAnimation("walk_" + GameManager.Instance.GetWeaponName());
            }
        }
        else if (Input.GetKey(KeyCode.RightArrow) || Right.state == UIButtonColor.State.Pressed)
        {
            if (isAttack)
            {
                if (!myHero.FlipX && isJump && !dontMove) transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
            else
            {
                myHero.FlipX = false;
                transform.Translate(Vector3.right * speed * Time.deltaTime);
                if (!isJump && !isPara) myHero.PlayAnimation("walk_" + GameManager.Instance.GetWeaponName());
            }
        }
        else
        {
            // The idle animation plays only when no other state owns the animation.
            if (!isJump && !isAttack && !isPara) myHero.PlayAnimation("wait_" + GameManager.Instance.GetWeaponName());
        }

        if (Input.GetKey(KeyCode.Z) || Attack.state == UIButtonColor.State.Pressed)
        {
            // The ammo check runs only when no attack or roll is active, because && stops before
            // OnAttack otherwise; a false return (empty slot) cancels the attack.
            if (!isAttack && !isAction && WeaponManager.Instance.OnAttack(GameManager.Instance.WeaponType))
            { 

                if (GameManager.Instance.WeaponType == Weapons.SWORD)
                {
                    // Time since the previous sword press: within betweenTime (3 s) the combo
                    // advances, otherwise it restarts at 1. Presses at 10, 11 and 12 s give atk1,
                    // atk2 and the atk3 finisher, which lunges, locks movement and sets the
                    // counter to 0, so a press at 13 s is atk1 again.
                    float time = Time.time - anim3SwordTime;
                    anim3SwordTime = Time.time;

                    if (time <= betweenTime)
                    {
                        AttackNum++;
                    }
                    else
                    {
                        AttackNum = 1;
                    }

                    if (AttackNum == 3)
                    {
                        myHero.PlayAnimation(string.Format("atk{0}_sword", AttackNum));
                        SetLanded();
                        body.AddForce((myHero.FlipX ? Vector3.left : Vector3.right) * 300f);
                        dontMove = true;
                        AttackNum = 0;
                    }
                    else
                    {
                        myHero.PlayAnimation(string.Format("atk{0}_sword", AttackNum));
                    }
                }
                else if (GameManager.Instance.WeaponType == Weapons.CHAINSAW)
                {
                    // Same three-step chain as the sword, with a weaker lunge of 100.
                    float time = Time.time - anim3ChainsawTime;
                    anim3ChainsawTime = Time.time;

                    if (time <= betweenTime)
                    {
                        AttackChainSawNum++;
                    }
                    else
                    {
                        AttackChainSawNum = 1;
                    }

                    if (AttackChainSawNum == 3)
                    {
                        myHero.PlayAnimation(string.Format("atk{0}_chainsaw", AttackChainSawNum));
                        SetLanded();
                        body.AddForce((myHero.FlipX ? Vector3.left : Vector3.right) * 100f);
                        AttackChainSawNum = 0;
                        dontMove = true;
                    }
                    else
                    {
                        myHero.PlayAnimation(string.Format("atk{0}_chainsaw", AttackChainSawNum));
                    }
                }
                else if (GameManager.Instance.WeaponType == Weapons.BAMBOO)
                {
                    // Single-hit attack with a lunge of 100 that locks movement.
                    SetLanded();
                    body.AddForce((myHero.FlipX ? Vector3.left : Vector3.right) * 100f);
                    dontMove = true;
                    myHero.PlayAnimation("atk1_bamboo");
                }
                else if (GameManager.Instance.WeaponType == Weapons.TRIDENT)
                {
                    // Single-hit attack with a short lunge of 50.
                    SetLanded();
                    body.AddForce((myHero.FlipX ? Vector3.left : Vector3.right) * 50f);
                    dontMove = true;
                    myHero.PlayAnimation("atk1_trident");
                }
                else if (GameManager.Instance.WeaponType == Weapons.CUTTINGSPEAR)
                {
                    // Three-step chain with a lunge of 240 on the finisher.
                    float time = Time.time - anim3CuttingSpearTime;
                    anim3CuttingSpearTime = Time.time;

                    if (time <= betweenTime)
                    {
                        AttackCuttingSpearNum++;
                    }
                    else
                    {
                        AttackCuttingSpearNum = 1;
                    }

                    if (AttackCuttingSpearNum == 3)
                    {
                        myHero.PlayAnimation(string.Format("atk{0}_cuttingspear", AttackCuttingSpearNum));
                        SetLanded();
                        body.AddForce((myHero.FlipX ? Vector3.left : Vector3.right) * 240f);
                        AttackCuttingSpearNum = 0;
                        dontMove = true;
                    }
                    else
                    {
                        myHero.PlayAnimation(string.Format("atk{0}_cuttingspear", AttackCuttingSpearNum));
                    }
                }
                else if (GameManager.Instance.WeaponType == Weapons.LIGHTSABER)
                {
                    // Three-step chain with a lunge of 150 on the finisher.
                    float time = Time.time - anim3LightSaberTime;
                    anim3LightSaberTime = Time.time;

                    if (time <= betweenTime)
                    {
                        AttackLightSaberNum++;
                    }
                    else
                    {
                        AttackLightSaberNum = 1;
                    }

                    if (AttackLightSaberNum == 3)
                    {
                        myHero.PlayAnimation(string.Format("atk{0}_lightsaber", AttackLightSaberNum));
                        SetLanded();
                        body.AddForce((myHero.FlipX ? Vector3.left : Vector3.right) * 150f);
                        AttackLightSaberNum = 0;
                        dontMove = true;
                    }
                    else
                    {
                        myHero.PlayAnimation(string.Format("atk{0}_lightsaber", AttackLightSaberNum));
                    }
                }
                else
                {
                    // Every other weapon plays only its first attack animation.
                    myHero.PlayAnimation("atk1_" + GameManager.Instance.GetWeaponName());
                }

                // Attacking restores normal falling speed while parachuting.
                if (isPara) body.drag = 0;
                isAttack = true;
            }
        }

        if (Input.GetKey(KeyCode.X) || Action.state == UIButtonColor.State.Pressed)
        {
            // actionKey makes a held button roll only once, and a rollingCount of 2 means the
            // cooldown is running.
            if (!isAttack && !isAction && !actionKey && rollingCount != 2)
            {
                SoundManager.instance.AS[1].clip = SoundManager.instance.AC[12];
                SoundManager.instance.AS[1].Play();
                // A roll in the air adds a small upward push.
                if (isJump) body.AddForce(Vector3.up * 180f);
                myHero.PlayAnimation("forwardroll_" + GameManager.Instance.GetWeaponName());
                isAction = true;
                // The roll ends after 0.4 s, which frees input again.
                Invoke("OnFinishRolling", 0.4f);
                if (isPara) body.drag = 0;

                // Two rolls less than 1 s apart start the 3 s cooldown: rolls at 5.0 and 5.6 s set
                // the count to 2, while a second roll at 6.5 s leaves it at 1 and restarts the 1 s
                // window.
                if (rollingCount == 0)
                {
                    rollingCount++;
                }
                else if (rollingCount == 1 && Time.time < rollingTime + 1f)
                {
                    StartCoroutine(CountRollingCoolTime());
                    StartCoroutine(CountdownSprite(rollingCountdownSprite, RollingCoolTime));
                    rollingCount++;
                }
                rollingTime = Time.time;
                actionKey = true;
            }
        }
        else
        {
            actionKey = false;
        }

        if (Input.GetKey(KeyCode.UpArrow) || Jump.state == UIButtonColor.State.Pressed)
        {
            // Jumping is refused while attacking, rolling or hurt, and JumpKey limits it to one
            // reaction per press.
            if (!JumpKey && !isAttack && !isAction && DamageState == 0)
            {
                // On the ground a press jumps; in the air a press opens the parachute, but only
                // once the player is falling.
                if (!isJump && !isJumping)
                {
                    SoundManager.instance.AS[1].clip = SoundManager.instance.AC[11];
                    SoundManager.instance.AS[1].Play();
                    body.AddForce(Vector3.up * 400f);
                    isJump = true;
                    isJumping = true;
                }
                else if (!isPara)
                {
                    // Falling means the velocity points mostly downward; a drag of 10 slows the
                    // descent until SetLanded clears it.
                    if (body.velocity.normalized.y < -0.1f)
                    {
                        myHero.PlayAnimation("parachete");
                        body.drag = 10;
                        isPara = true;
                    }
                }
                JumpKey = true;
            }
        }
        else
        {
            JumpKey = false;
        }

        // Rising plays jumpup and anything else plays jumpdown; this also covers walking off a
        // ledge, where isJump is false but the body is falling.
        if ((!isPara && !isAction && !isAttack && DamageState == 0) && (isJump || body.velocity.y < -0.1f))
        {
            if (body.velocity.normalized.y > 0)
            {
                myHero.PlayAnimation("jumpup_" + GameManager.Instance.GetWeaponName());
            }
            else
            {
                myHero.PlayAnimation("jumpdown_" + GameManager.Instance.GetWeaponName());
            }
        }

        // While the body moves upward, collisions between layers 8 and 10 are ignored so it passes
        // through. They come back only when it is not rising and no layer-10 collider lies within
        // 1.43 above, so they are not restored while the body is still inside one.
        if (body.velocity.y > 0)
        {
            Physics.IgnoreLayerCollision(8, 10);
        }
        else if (!Physics.Raycast(transform.position, Vector3.up, 1.43f, 1 << 10))
        {
            Physics.IgnoreLayerCollision(8, 10, false);
        }
    }

    IEnumerator CountRollingCoolTime()
    {
        // Decrements before showing, so with 3 s the label reads 2, 1 and 0, each for one
        // real-time second; afterwards the label is cleared and rollingCount returns to 0, which
        // allows rolls again.
        float current = RollingCoolTime;
        while (current > 0)
        {
            current--;
            rollingTimeCounter.text = current.ToString();
            yield return new WaitForSecondsRealtime(1f);
        }

        rollingTimeCounter.text = string.Empty;
        rollingCount = 0;
    }

    IEnumerator CountdownSprite(UISprite sprite, float time)
    {
        // Plays frames countdown_1 to countdown_29 over 29/30 of the time: 3 s gives 0.1 s per
        // frame and 2.9 s in all.
        float interval = time / 30f;
        sprite.gameObject.SetActive(true);
        myHero.rollingBubble.SetActive(true);
        for (int i = 1; i < 30; i++)
        {
            sprite.spriteName = "countdown_" + i;
            yield return new WaitForSecondsRealtime(interval);
        }

        sprite.gameObject.SetActive(false);
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Ground"))
        {
            // A contact counts as a landing only when the body is not moving up and at least one
            // of three short downward rays hits the same ground object; the rays start at the
            // centre and 0.24 to each side. Touching the side of a ground object therefore does
            // not land the player.
            if (body.velocity.normalized.y <= 0)
            {
                RaycastHit hit;
                Vector3 rayStart = transform.position + Vector3.up * 0.1f;
                bool landed = false;
                if (Physics.Raycast(rayStart, Vector3.down, out hit, 0.2f) && hit.collider.gameObject == col.gameObject) landed = true;
                if (Physics.Raycast(rayStart + Vector3.left * 0.24f, Vector3.down, out hit, 0.2f) && hit.collider.gameObject == col.gameObject) landed = true;
                if (Physics.Raycast(rayStart + Vector3.right * 0.24f, Vector3.down, out hit, 0.2f) && hit.collider.gameObject == col.gameObject) landed = true;

                if (landed)
                {
                    SetLanded();
                    isJumping = false;
                }
            }
        }
    }

    public void SetDamage(bool flip, Hero hitter)
    {
        // Hits are ignored while already in a damage state or rolling.
        if (DamageState == 0 && !isAction)
        {
            // A hit cancels both the parachute and any attack.
            isPara = isAttack = false;
            myHero.FlipX = flip;

            float max = GlobalInfo.characterList[LobbyPlayer.HeroType].life;
            // Energy drops by the attack power of the attacker's weapon, looked up by the
            // attacker's weapon index, with the character's life as the cap.
            myHero.SetEnergy(-GlobalInfo.weaponList[hitter.GetWeapon()].attackPower, max);
            // When energy runs out, the attacker gets a kill on every client and one heart is
            // spent. With 2 hearts the player refills to full life and turns invincible. With 1
            // heart the count hits 0, the death animation plays, the result is sent and no
            // knockback follows.
            if (myHero.Energy <= 0)
            {
                hitter.photonView.RPC("AddKills", PhotonTargets.All);

                GameManager.Instance.PlayerHearts--;
                if (GameManager.Instance.PlayerHearts == 0)
                {
                    StatusManager.Instance.SetHeart(GameManager.Instance.PlayerHearts);
                    isKill = true;
                    myHero.PlayAnimation("die_" + GameManager.Instance.GetWeaponName());
                    GameManager.Instance.sendResult();
                    return;
                }
                else
                {
                    StatusManager.Instance.SetHeart(GameManager.Instance.PlayerHearts);
                    myHero.SetEnergy(max, max);
                    myHero.CallInvincibility();
                }                
            }

            // Starts the knockback that FixedUpdate applies and shows the damage effect to all
            // clients.
            DamageState = 1;
            Invoke("OnFinishDamage", 0.267f);
            myHero.photonView.RPC("DamageEffect", PhotonTargets.All);
            
        }
    }

    public void TriggerStay2D(Transform enemyTrans, bool isBullet)
    {
        // The attacker is the Hero above the touching collider.
        Hero hero = enemyTrans.GetComponentInParent<Hero>();
        if (!myHero.bInvincibility && !isKill)
        {
            // Melee contact hurts only during the attacker's attack window, while bullets always
            // do.
            if (hero.EnableAttack || isBullet)
            {
                // Faces the attacker: an attacker with FlipX true leaves this hero with FlipX
                // false.
                myHero.FlipX = !hero.FlipX;
                SetDamage(myHero.FlipX, hero);
            }
        }
    }

    public void BombConfilct(GameObject enemy)
    {
        // Same as TriggerStay2D but without the attack-window check, for bomb hits.
        if (!myHero.bInvincibility && !isKill)
        {
            if (enemy != null)
            {
                myHero.FlipX = !enemy.GetComponent<Hero>().FlipX;
                SetDamage(myHero.FlipX, enemy.GetComponent<Hero>());
            }
        }

    }
}
