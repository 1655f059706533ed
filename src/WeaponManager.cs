/*
 * Manages up to four weapon slots, one per child transform, and their ammo. Start copies the
 * equipped weapons from MainManager into the slots, then clears that list and selects slot 0
 * through GameManager. OnAttack spends one shot from the matching slot. When a slot runs dry, it
 * starts a 7 s reload that refills the slot from the weapon table while a sprite countdown plays.
 */
using UnityEngine;
using System.Collections;

public class WeaponManager : MonoBehaviour
{
    public static WeaponManager Instance;
    public UILabel[] bulletLabels;
    public UILabel[] countTime;
    public UISprite[] countdownSprites;
    public GameObject[] slot;
    private int[] bulletCount;
    private Weapons[] weapons;
    private Coroutine[] timeCountRoutines;
    private float ReloadTime = 7f;
    private Hero myHero;

    private void Start()
    {
        // Per-slot state, indexed like the child transforms.
        bulletCount = new int[transform.childCount];
        weapons = new Weapons[transform.childCount];
        timeCountRoutines = new Coroutine[transform.childCount];

        //초기화. 가방에 아이템 비우기.
        for (int i = 0; i < slot.Length; i++)
        {
            slot[i].GetComponent<BoxCollider>().enabled = true;
        }

        int count = MainManager.instance.equipWeaponList.Count;

        // Slots past the equipped count get their collider disabled so they cannot be tapped, and
        // a slot whose sprite is "none" stays empty.
        for (int i = 0; i < 4; i++)
        {
            if (i < count)
            {
                string spriteName = MainManager.instance.equipWeaponList[i].SpriteName;
                if (!spriteName.Equals("none"))
                {
                    transform.GetChild(i).Find("Item").gameObject.SetActive(true);
                    transform.GetChild(i).Find("Item").GetComponent<UISprite>().spriteName = spriteName;
                    weapons[i] = GameManager.Instance.GetWeaponType(spriteName);
                    bulletCount[i] = GlobalInfo.weaponList[(int)weapons[i]].bulletCount;
                    bulletLabels[i].text = bulletCount[i].ToString();

                    // A bullet count of 0 in the table means unlimited: it is stored as
                    // int.MaxValue, which OnAttack never decrements, and shown as ∞.
                    if (bulletCount[i] == 0)
                    {
                        bulletCount[i] = int.MaxValue;
                        bulletLabels[i].text = "∞";
                    }
                }
            }
            else
            {
                //착용하지 않은 시전 뷰 기능 꺼주기
                slot[i].GetComponent<BoxCollider>().enabled = false;
            }
        }

        //메인 매니저의 id 정리
        MainManager.instance.equipWeaponList = new System.Collections.Generic.List<EquipWeapon>();

        // Selects the first slot's weapon as the starting weapon.
        GameManager.Instance.ChangeWeapon(transform.GetChild(0).gameObject);

        // Instance is set only at the end of Start, so it is null before then.
        Instance = this;
        // Finds the hero carrying the PlayerController, which GameManager adds only to the local
        // player.
        myHero = FindObjectOfType<PlayerController>().GetComponent<Hero>();
    }

    public bool OnAttack(Weapons w)
    {
        Debug.Log(w);

        // Uses the first slot that holds this weapon and shows its item; if none matches, slot 0
        // is used.
        int index = 0;
        Debug.Log(weapons.Length);
        for (int i = 0; i < weapons.Length; i++)
        {
            if (w == weapons[i] && transform.GetChild(i).Find("Item").gameObject.activeSelf)
            {
                index = i;
                break;
            }
        }
        Debug.Log("OnAttack = " + index);
        if (bulletCount[index] == int.MaxValue)
        {
            return true;
        }

        // Spends one shot, and reaching 0 starts one reload; a running reload is tracked in
        // timeCountRoutines so a second one is not started. An empty slot returns false and the
        // attack is refused.
        if (bulletCount[index] > 0)
        {
            bulletCount[index]--;
            bulletLabels[index].text = bulletCount[index].ToString();
            if (bulletCount[index] == 0 && timeCountRoutines[index] == null)
            {
                timeCountRoutines[index] = StartCoroutine(CountTime(index));
                StartCoroutine(CountdownSprite(countdownSprites[index], ReloadTime));
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    IEnumerator CountTime(int index)
    {
        // Shows 7, 6 and so on down to 1, each for one real-time second. It then refills the slot
        // from the weapon table and clears the routine marker so the next reload can start.
        float time = ReloadTime;
        while (time > 0)
        {
            countTime[index].text = time.ToString();
            yield return new WaitForSecondsRealtime(1f);
            time--;
        }

        bulletCount[index] = GlobalInfo.weaponList[(int)weapons[index]].bulletCount;
        bulletLabels[index].text = bulletCount[index].ToString();
        countTime[index].text = string.Empty;
        timeCountRoutines[index] = null;
    }

    IEnumerator CountdownSprite(UISprite sprite, float time)
    {
        // Uses the same 30-step countdown as the roll, so 7 s gives about 0.23 s per frame; the
        // reload bubble is hidden again at the end.
        float interval = time / 30f;
        sprite.gameObject.SetActive(true);
        myHero.reloadBubble.SetActive(true);
        for (int i = 1; i < 30; i++)
        {
            sprite.spriteName = "countdown_" + i;
            yield return new WaitForSecondsRealtime(interval);
        }

        sprite.gameObject.SetActive(false);
        myHero.reloadBubble.SetActive(false);
    }
}
