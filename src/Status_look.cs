/*
 * Drives the stat and loadout panel. It caches ten gauge objects under each of four stat panels
 * and lights some of them from the character and weapon tables in GlobalInfo. It also fills the
 * owned-count, rotation, gem and message labels from MainManager. Awake runs init, which wires the
 * gauges and then sets counts before rotations, so a free rotation entry re-enables a button that
 * a zero count just disabled. Equipping goes through SetWeaponSlot, which claims the first
 * inactive useWeapon slot, records it in MainManager's equip list and activates the weapon
 * button's Cover child; resetWeappnSlot undoes the list entry and the Cover. startGame counts
 * active slots through checkWeaponSlot before handing off to GameSparksNetwork.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 사용자의 능력치를 보여주는 클래스
/// </summary>
public class Status_look : MonoBehaviour
{
    /// <summary>
    /// Cached result of the instance property's scene search. It stays null until an access finds
    /// an object.
    /// </summary>
    private static Status_look m_Instance;
	/// <summary>
	/// Root objects of the four stat panels, found by name in init. Each must have a Grid child
	/// that holds the children Guage1 to Guage10.
	/// </summary>
	private GameObject s_D;
    private GameObject s_L;
    private GameObject s_H;
    private GameObject s_E;

	/// <summary>
	/// Ten gauge objects per panel, where index i holds the child named Guage(i+1). A stat of n is
	/// shown by activating entries 0 to n-1, so a value above 10 runs past the array.
	/// </summary>
	private GameObject[] dps = new GameObject[10];
    private GameObject[] life = new GameObject[10];
    private GameObject[] hp = new GameObject[10];
    private GameObject[] etc = new GameObject[10];

    /// <summary>
    /// Last values drawn by character and Equip. Each is read only inside the method that sets it.
    /// </summary>
    private int life_num;
    private int stregth_num;
    private int dps_num;
    private int etc_num;

    public UILabel grade;
    public UILabel kill;
    public UILabel av;

    /// <summary>
    /// Matched by index to BtnManager.instance.Chers and Weapons. setUserChaHaveCount writes
    /// charCount entries 0 to 15 and setUserWeaponHaveCount writes weaponCount entries 0 to 30, so
    /// these arrays need at least 16 and 31 entries. The rotation arrays are indexed by the values
    /// MainManager returns for rotation.
    /// </summary>
    public UILabel[] charCount;
    public UILabel[] cahrRotation;
    public UILabel[] weaponCount;
    public UILabel[] weaponRotation;

    /// <summary>
    /// Equip slots, matched by index. An active useWeapon entry marks the slot as taken. For the
    /// same index, useWeaponSprite shows the weapon, useWeaponBulletCount shows its count and
    /// useWeaponIndex keeps the bulletCount copied from GlobalInfo.weaponList. SetWeaponSlot loops
    /// up to useWeaponSprite.Length and indexes the other three arrays, so they must be at least
    /// that long.
    /// </summary>
    public GameObject[] useWeapon;
    public UISprite[] useWeaponSprite;
    public UILabel[] useWeaponBulletCount;
    public int[] useWeaponIndex;
    /// <summary>
    /// setWeapon switches on resetWeapon entries using indices from MainManager. resetWeappnSlot
    /// searches resetTarget entries by their WPIcon sprite name, and each entry carries the Cover
    /// child that it switches off.
    /// </summary>
    public GameObject[] resetWeapon;
    public GameObject[] resetTarget;

    public UILabel userGem;
    /// <summary>
    /// Each flowMsg label gets its own getMessage call in setFlowMsg.
    /// </summary>
    public UILabel[] flowMsg;

    /// <summary>
    /// Weapon names from gameUser's four selected slots. setting_Weapon stores them at positions 0
    /// to 3 whether or not the weapon has a positive count.
    /// </summary>
    private string[] beforeWeapon = new string[4];

	/// <summary>
	/// Returns the cached panel and searches the scene with FindObjectOfType only while the cache
	/// is null. If no Status_look exists, the result is null and every access searches again.
	/// </summary>
	public static Status_look instance{
		get{
			if(m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(Status_look)) as Status_look;
			}
			return m_Instance;
		}
	}
    /// <summary>
    /// 초기화
    /// </summary>
    void Awake()
    {
        // All lookups happen at wake. The StatDPS, StatLIFE, StatHP and StatETC objects,
        // MainManager.instance and BtnManager.instance must already be reachable when this
        // component wakes.
        init();
    }
    /// <summary>
    /// 초기화
    /// </summary>
    public void init()
    {
        // GameObject.Find returns only active objects. If a panel or its Grid child is missing or
        // inactive, the Find chain below throws a NullReferenceException and the rest of init does
        // not run.
        s_D = GameObject.Find("StatDPS");
        s_L = GameObject.Find("StatLIFE");
        s_H = GameObject.Find("StatHP");
        s_E = GameObject.Find("StatETC");

        // One loop fills all four arrays, since they share the length of dps. Child names are
        // 1-based, so i = 0 fetches Guage1 and i = 9 fetches Guage10.
        for (int i = 0; i < dps.Length; i++)
        {
            dps[i] = s_D.transform.Find("Grid").transform.Find("Guage" + (i + 1).ToString()).gameObject;
            life[i] = s_L.transform.Find("Grid").transform.Find("Guage" + (i + 1).ToString()).gameObject;
            hp[i] = s_H.transform.Find("Grid").transform.Find("Guage" + (i + 1).ToString()).gameObject;
            etc[i] = s_E.transform.Find("Grid").transform.Find("Guage" + (i + 1).ToString()).gameObject;
        }
        // The kill labels show MainManager's strings as they are, and grade gets fixed text.
        kill.text = MainManager.instance.getUserBestKill();
        av.text = MainManager.instance.getUserAvgKill();
        grade.text = "Coming Soon";

        // Kept ahead of the six setters below, which all index BtnManager.instance.Chers or
        // Weapons.
        BtnManager.instance.FindButton();

        // Counts come before rotations. A count of "0" disables a button, and the rotation setters
        // then re-enable the free entries. Swapping the order would leave a free but unowned item
        // disabled.
        setUserChaHaveCount();
        setRotationCha();
        setUserWeaponHaveCount();
        setRotationWeapon();
        setGem();
        setFlowMsg();
    }
    /// <summary>
    /// 캐릭터 정보 설정
    /// </summary>
    /// <param name="intdex">선택 캐릭터</param>
    public void character(int intdex)
    {
        // Only the life, hp and etc rows are cleared. The dps row belongs to the weapon and keeps
        // whatever Equip drew. Clearing first means that a lower value after a higher one turns
        // off the extra gauges.
        for (int i = 0; i < dps.Length; i++)
        {
            life[i].SetActive(false);
            hp[i].SetActive(false);
            etc[i].SetActive(false);
        }
        // hprate is used directly as a gauge count. For example, an hprate of 7 lights Guage1 to
        // Guage7 of the StatLIFE panel and leaves 8 to 10 dark.
        life_num = GlobalInfo.characterList[intdex].hprate;
        for (int i = 0; i < life_num; i++)
        {
            life[i].SetActive(true);
        }

        // The cast to int drops any fractional part of strength toward zero. The result fills the
        // StatHP row.
        stregth_num = (int)GlobalInfo.characterList[intdex].strength;
        for (int i = 0; i < stregth_num; i++)
        {
            hp[i].SetActive(true);
        }

        // spdrate fills the StatETC row in the same way, one gauge per unit.
        etc_num = GlobalInfo.characterList[intdex].spdrate;
        for (int i = 0; i < etc_num; i++)
        {
            etc[i].SetActive(true);
        }
    }
    /// <summary>
    /// 무기 정보 설정
    /// </summary>
    /// <param name="index">선택 무기</param>
    public void Equip(int index)
    {
        // The whole weapon row is cleared first, so a weaker weapon after a stronger one leaves no
        // stale gauges.
        for (int i = 0; i < dps.Length; i++)
        {
            dps[i].SetActive(false);
        }
        // attackPower is truncated to int, scaled to a tenth, then rounded with Mathf.Round, which
        // sends exact halves to the even integer. For example, 47 gives 4.7 and five gauges, 45
        // gives 4.5 and four gauges, and 55 gives 5.5 and six gauges. The result must stay at 10
        // or less for the ten gauges, which holds for attackPower up to 105.
        dps_num = (int)GlobalInfo.weaponList[index].attackPower;
        dps_num = (int)Mathf.Round((float)(dps_num * 0.1));
        for (int i = 0; i < dps_num; i++)
        {
            dps[i].SetActive(true);
        }
    }
    /// <summary>
    /// 대기실 공지사항 설정
    /// </summary>
    public void setFlowMsg()
    {
        // Every label in flowMsg is refreshed, each through a separate getMessage call.
        for (int i = 0; i < flowMsg.Length; i++)
        {
            flowMsg[i].text = MainManager.instance.getMessage();
        }
    }
    /// <summary>
    /// 보유하고 있는 캐릭터 갯수 설정
    /// </summary>
    public void setUserChaHaveCount()
    {
        // Each of the 16 blocks below follows one pattern. The count string from MainManager goes
        // into the label. The exact string "0" disables that character's UIButton component and
        // blanks the label. Any other string enables the button and leaves the text showing. The
        // comparison is on text, so the value is never parsed as a number.
        charCount[0].text = MainManager.instance.getCha1num();
        if (charCount[0].text.Equals("0"))
        {
            BtnManager.instance.Chers[0].GetComponent<UIButton>().enabled = false;
            charCount[0].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[0].GetComponent<UIButton>().enabled = true;
        }

        // Method numbers are one higher than the array index throughout: getCha2num feeds
        // charCount[1] and Chers[1].
        charCount[1].text = MainManager.instance.getCha2num();
        if (charCount[1].text.Equals("0"))
        {
            BtnManager.instance.Chers[1].GetComponent<UIButton>().enabled = false;
            charCount[1].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[1].GetComponent<UIButton>().enabled = true;
        }

        charCount[2].text = MainManager.instance.getCha3num();
        if (charCount[2].text.Equals("0"))
        {
            BtnManager.instance.Chers[2].GetComponent<UIButton>().enabled = false;
            charCount[2].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[2].GetComponent<UIButton>().enabled = true;
        }

        charCount[3].text = MainManager.instance.getCha4num();
        if (charCount[3].text.Equals("0"))
        {
            BtnManager.instance.Chers[3].GetComponent<UIButton>().enabled = false;
            charCount[3].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[3].GetComponent<UIButton>().enabled = true;
        }

        charCount[4].text = MainManager.instance.getCha5num();
        if (charCount[4].text.Equals("0"))
        {
            BtnManager.instance.Chers[4].GetComponent<UIButton>().enabled = false;
            charCount[4].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[4].GetComponent<UIButton>().enabled = true;
        }

        charCount[5].text = MainManager.instance.getCha6num();
        if (charCount[5].text.Equals("0"))
        {
            BtnManager.instance.Chers[5].GetComponent<UIButton>().enabled = false;
            charCount[5].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[5].GetComponent<UIButton>().enabled = true;
        }

        charCount[6].text = MainManager.instance.getCha7num();
        if (charCount[6].text.Equals("0"))
        {
            BtnManager.instance.Chers[6].GetComponent<UIButton>().enabled = false;
            charCount[6].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[6].GetComponent<UIButton>().enabled = true;
        }

        charCount[7].text = MainManager.instance.getCha8num();
        if (charCount[7].text.Equals("0"))
        {
            BtnManager.instance.Chers[7].GetComponent<UIButton>().enabled = false;
            charCount[7].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[7].GetComponent<UIButton>().enabled = true;
        }

        charCount[8].text = MainManager.instance.getCha9num();
        if (charCount[8].text.Equals("0"))
        {
            BtnManager.instance.Chers[8].GetComponent<UIButton>().enabled = false;
            charCount[8].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[8].GetComponent<UIButton>().enabled = true;
        }

        charCount[9].text = MainManager.instance.getCha10num();
        if (charCount[9].text.Equals("0"))
        {
            BtnManager.instance.Chers[9].GetComponent<UIButton>().enabled = false;
            charCount[9].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[9].GetComponent<UIButton>().enabled = true;
        }

        charCount[10].text = MainManager.instance.getCha11num();
        if (charCount[10].text.Equals("0"))
        {
            BtnManager.instance.Chers[10].GetComponent<UIButton>().enabled = false;
            charCount[10].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[10].GetComponent<UIButton>().enabled = true;
        }

        charCount[11].text = MainManager.instance.getCha12num();
        if (charCount[11].text.Equals("0"))
        {
            BtnManager.instance.Chers[11].GetComponent<UIButton>().enabled = false;
            charCount[11].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[11].GetComponent<UIButton>().enabled = true;
        }

        charCount[12].text = MainManager.instance.getCha13num();
        if (charCount[12].text.Equals("0"))
        {
            BtnManager.instance.Chers[12].GetComponent<UIButton>().enabled = false;
            charCount[12].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[12].GetComponent<UIButton>().enabled = true;
        }

        charCount[13].text = MainManager.instance.getCha14num();
        if (charCount[13].text.Equals("0"))
        {
            BtnManager.instance.Chers[13].GetComponent<UIButton>().enabled = false;
            charCount[13].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[13].GetComponent<UIButton>().enabled = true;
        }

        charCount[14].text = MainManager.instance.getCha15num();
        if (charCount[14].text.Equals("0"))
        {
            BtnManager.instance.Chers[14].GetComponent<UIButton>().enabled = false;
            charCount[14].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[14].GetComponent<UIButton>().enabled = true;
        }

        // This is the last block, at index 15.
        charCount[15].text = MainManager.instance.getCha16num();
        if (charCount[15].text.Equals("0"))
        {
            BtnManager.instance.Chers[15].GetComponent<UIButton>().enabled = false;
            charCount[15].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Chers[15].GetComponent<UIButton>().enabled = true;
        }
    }
    /// <summary>
    /// 로테이션 캐릭터 선택
    /// </summary>
    public void setRotationCha()
    {
        // getRotationCha is called twice, and both calls must return the same index. That
        // character's label is set to Free and its button is enabled even if setUserChaHaveCount
        // disabled it for a zero count.
        cahrRotation[MainManager.instance.getRotationCha()].text = "Free";
        BtnManager.instance.Chers[MainManager.instance.getRotationCha()].GetComponent<UIButton>().enabled = true;
    }
    /// <summary>
    /// 보유하고 있는 무기 갯수 설정
    /// </summary>
    public void setUserWeaponHaveCount()
    {
        // Same pattern as setUserChaHaveCount across 31 weapons. getWeapon1num to getWeapon31num
        // fill weaponCount 0 to 30, and an exact "0" disables the matching Weapons button and
        // blanks its label.
        weaponCount[0].text = MainManager.instance.getWeapon1num();
        if (weaponCount[0].text.Equals("0"))
        {
            BtnManager.instance.Weapons[0].GetComponent<UIButton>().enabled = false;
            weaponCount[0].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[0].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[1].text = MainManager.instance.getWeapon2num();
        if (weaponCount[1].text.Equals("0"))
        {
            BtnManager.instance.Weapons[1].GetComponent<UIButton>().enabled = false;
            weaponCount[1].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[1].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[2].text = MainManager.instance.getWeapon3num();
        if (weaponCount[2].text.Equals("0"))
        {
            BtnManager.instance.Weapons[2].GetComponent<UIButton>().enabled = false;
            weaponCount[2].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[2].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[3].text = MainManager.instance.getWeapon4num();
        if (weaponCount[3].text.Equals("0"))
        {
            BtnManager.instance.Weapons[3].GetComponent<UIButton>().enabled = false;
            weaponCount[3].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[3].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[4].text = MainManager.instance.getWeapon5num();
        if (weaponCount[4].text.Equals("0"))
        {
            BtnManager.instance.Weapons[4].GetComponent<UIButton>().enabled = false;
            weaponCount[4].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[4].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[5].text = MainManager.instance.getWeapon6num();
        if (weaponCount[5].text.Equals("0"))
        {
            BtnManager.instance.Weapons[5].GetComponent<UIButton>().enabled = false;
            weaponCount[5].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[5].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[6].text = MainManager.instance.getWeapon7num();
        if (weaponCount[6].text.Equals("0"))
        {
            BtnManager.instance.Weapons[6].GetComponent<UIButton>().enabled = false;
            weaponCount[6].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[6].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[7].text = MainManager.instance.getWeapon8num();
        if (weaponCount[7].text.Equals("0"))
        {
            BtnManager.instance.Weapons[7].GetComponent<UIButton>().enabled = false;
            weaponCount[7].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[7].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[8].text = MainManager.instance.getWeapon9num();
        if (weaponCount[8].text.Equals("0"))
        {
            BtnManager.instance.Weapons[8].GetComponent<UIButton>().enabled = false;
            weaponCount[8].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[8].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[9].text = MainManager.instance.getWeapon10num();
        if (weaponCount[9].text.Equals("0"))
        {
            BtnManager.instance.Weapons[9].GetComponent<UIButton>().enabled = false;
            weaponCount[9].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[9].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[10].text = MainManager.instance.getWeapon11num();
        if (weaponCount[10].text.Equals("0"))
        {
            BtnManager.instance.Weapons[10].GetComponent<UIButton>().enabled = false;
            weaponCount[10].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[10].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[11].text = MainManager.instance.getWeapon12num();
        if (weaponCount[11].text.Equals("0"))
        {
            BtnManager.instance.Weapons[11].GetComponent<UIButton>().enabled = false;
            weaponCount[11].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[11].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[12].text = MainManager.instance.getWeapon13num();
        if (weaponCount[12].text.Equals("0"))
        {
            BtnManager.instance.Weapons[12].GetComponent<UIButton>().enabled = false;
            weaponCount[12].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[12].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[13].text = MainManager.instance.getWeapon14num();
        if (weaponCount[13].text.Equals("0"))
        {
            BtnManager.instance.Weapons[13].GetComponent<UIButton>().enabled = false;
            weaponCount[13].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[13].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[14].text = MainManager.instance.getWeapon15num();
        if (weaponCount[14].text.Equals("0"))
        {
            BtnManager.instance.Weapons[14].GetComponent<UIButton>().enabled = false;
            weaponCount[14].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[14].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[15].text = MainManager.instance.getWeapon16num();
        if (weaponCount[15].text.Equals("0"))
        {
            BtnManager.instance.Weapons[15].GetComponent<UIButton>().enabled = false;
            weaponCount[15].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[15].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[16].text = MainManager.instance.getWeapon17num();
        if (weaponCount[16].text.Equals("0"))
        {
            BtnManager.instance.Weapons[16].GetComponent<UIButton>().enabled = false;
            weaponCount[16].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[16].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[17].text = MainManager.instance.getWeapon18num();
        if (weaponCount[17].text.Equals("0"))
        {
            BtnManager.instance.Weapons[17].GetComponent<UIButton>().enabled = false;
            weaponCount[17].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[17].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[18].text = MainManager.instance.getWeapon19num();
        if (weaponCount[18].text.Equals("0"))
        {
            BtnManager.instance.Weapons[18].GetComponent<UIButton>().enabled = false;
            weaponCount[18].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[18].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[19].text = MainManager.instance.getWeapon20num();
        if (weaponCount[19].text.Equals("0"))
        {
            BtnManager.instance.Weapons[19].GetComponent<UIButton>().enabled = false;
            weaponCount[19].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[19].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[20].text = MainManager.instance.getWeapon21num();
        if (weaponCount[20].text.Equals("0"))
        {
            BtnManager.instance.Weapons[20].GetComponent<UIButton>().enabled = false;
            weaponCount[20].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[20].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[21].text = MainManager.instance.getWeapon22num();
        if (weaponCount[21].text.Equals("0"))
        {
            BtnManager.instance.Weapons[21].GetComponent<UIButton>().enabled = false;
            weaponCount[21].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[21].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[22].text = MainManager.instance.getWeapon23num();
        if (weaponCount[22].text.Equals("0"))
        {
            BtnManager.instance.Weapons[22].GetComponent<UIButton>().enabled = false;
            weaponCount[22].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[22].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[23].text = MainManager.instance.getWeapon24num();
        if (weaponCount[23].text.Equals("0"))
        {
            BtnManager.instance.Weapons[23].GetComponent<UIButton>().enabled = false;
            weaponCount[23].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[23].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[24].text = MainManager.instance.getWeapon25num();
        if (weaponCount[24].text.Equals("0"))
        {
            BtnManager.instance.Weapons[24].GetComponent<UIButton>().enabled = false;
            weaponCount[24].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[24].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[25].text = MainManager.instance.getWeapon26num();
        if (weaponCount[25].text.Equals("0"))
        {
            BtnManager.instance.Weapons[25].GetComponent<UIButton>().enabled = false;
            weaponCount[25].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[25].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[26].text = MainManager.instance.getWeapon27num();
        if (weaponCount[26].text.Equals("0"))
        {
            BtnManager.instance.Weapons[26].GetComponent<UIButton>().enabled = false;
            weaponCount[26].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[26].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[27].text = MainManager.instance.getWeapon28num();
        if (weaponCount[27].text.Equals("0"))
        {
            BtnManager.instance.Weapons[27].GetComponent<UIButton>().enabled = false;
            weaponCount[27].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[27].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[28].text = MainManager.instance.getWeapon29num();
        if (weaponCount[28].text.Equals("0"))
        {
            BtnManager.instance.Weapons[28].GetComponent<UIButton>().enabled = false;
            weaponCount[28].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[28].GetComponent<UIButton>().enabled = true;
        }

        weaponCount[29].text = MainManager.instance.getWeapon30num();
        if (weaponCount[29].text.Equals("0"))
        {
            BtnManager.instance.Weapons[29].GetComponent<UIButton>().enabled = false;
            weaponCount[29].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[29].GetComponent<UIButton>().enabled = true;
        }

        // This is the last block, at index 30.
        weaponCount[30].text = MainManager.instance.getWeapon31num();
        if (weaponCount[30].text.Equals("0"))
        {
            BtnManager.instance.Weapons[30].GetComponent<UIButton>().enabled = false;
            weaponCount[30].text = string.Empty;
        }
        else
        {
            BtnManager.instance.Weapons[30].GetComponent<UIButton>().enabled = true;
        }
    }
    /// <summary>
    /// 로테이션 무기 선택
    /// </summary>
    public void setRotationWeapon()
    {
        // Two rotation weapons are marked Free and enabled after the owned counts, which overrides
        // a zero-count disable. If both getters return the same index, that one entry is set
        // twice.
        weaponRotation[MainManager.instance.getRotation1weapon()].text = "Free";
        weaponRotation[MainManager.instance.getRotation2weapon()].text = "Free";
        BtnManager.instance.Weapons[MainManager.instance.getRotation1weapon()].GetComponent<UIButton>().enabled = true;
        BtnManager.instance.Weapons[MainManager.instance.getRotation2weapon()].GetComponent<UIButton>().enabled = true;
    }
    /// <summary>
    /// 장착무기 설정
    /// </summary>
    public void setting_Weapon()
    {
        // The four selected names come from gameUser. A name absent from gameInven counts as 0,
        // since the inventory is read only after ContainsKey succeeds.
        string slot_1 = MainManager.instance.gameUser.weaponSelected1;
        string slot_2 = MainManager.instance.gameUser.weaponSelected2;
        string slot_3 = MainManager.instance.gameUser.weaponSelected3;
        string slot_4 = MainManager.instance.gameUser.weaponSelected4;
        int bullet_1 = 0;
        int bullet_2 = 0;
        int bullet_3 = 0;
        int bullet_4 = 0;

        if (MainManager.instance.gameInven.ContainsKey(slot_1))
        {
            bullet_1 = MainManager.instance.gameInven[slot_1];
        }
        if (MainManager.instance.gameInven.ContainsKey(slot_2))
        {
            bullet_2 = MainManager.instance.gameInven[slot_2];
        }
        if (MainManager.instance.gameInven.ContainsKey(slot_3))
        {
            bullet_3 = MainManager.instance.gameInven[slot_3];
        }
        if (MainManager.instance.gameInven.ContainsKey(slot_4))
        {
            bullet_4 = MainManager.instance.gameInven[slot_4];
        }

        // Slots are handled in order 1 to 4. A positive count goes through SetWeaponSlot, which
        // places the weapon in the first free equip slot rather than a fixed one, so earlier
        // selections claim lower free slots. A zero or missing count only blanks the bullet label
        // at this slot's fixed position.
        if (bullet_1 > 0)
        {
            // beforeWeapon is written in both branches, so after this method it holds the four
            // selected names regardless of counts.
            this.beforeWeapon[0] = slot_1;
            SetWeaponSlot(this.beforeWeapon[0]);
        }
        else
        {
            this.beforeWeapon[0] = slot_1;
            useWeaponBulletCount[0].text = string.Empty;
        }

        if (bullet_2 > 0)
        {
            this.beforeWeapon[1] = slot_2;
            SetWeaponSlot(this.beforeWeapon[1]);
        }
        else
        {
            this.beforeWeapon[1] = slot_2;
            useWeaponBulletCount[1].text = string.Empty;
        }

        if (bullet_3 > 0)
        {
            this.beforeWeapon[2] = slot_3;
            SetWeaponSlot(this.beforeWeapon[2]);
        }
        else
        {
            this.beforeWeapon[2] = slot_3;
            useWeaponBulletCount[2].text = string.Empty;
        }

        if (bullet_4 > 0)
        {
            this.beforeWeapon[3] = slot_4;
            SetWeaponSlot(this.beforeWeapon[3]);
        }
        else
        {
            this.beforeWeapon[3] = slot_4;
            useWeaponBulletCount[3].text = string.Empty;
        }
    }
    /// <summary>
    /// 장착무기 설정
    /// </summary>
    public void setWeapon()
    {
        // getWeaponSelected supplies indices into resetWeapon. Each listed entry is activated, and
        // no entry is turned off here.
        List<int> wepaonlist = MainManager.instance.getWeaponSelected();
        for (int i = 0; i < wepaonlist.Count; i++)
        {
            resetWeapon[wepaonlist[i]].SetActive(true);
        }
    }
    /// <summary>
    /// 보유하고 있는 잼 설정
    /// </summary>
    public void setGem()
    {
        // The gem text is shown exactly as MainManager returns it.
        userGem.text = MainManager.instance.getGem();
    }
    
    /// <summary>
    /// Equips the named weapon in the first free slot. The name must have at least six characters
    /// followed by a 1-based integer. For example, a six-character prefix followed by 12 gives
    /// index 12, so the button is Weapons[11] and the data is GlobalInfo.weaponList[11]. A shorter
    /// name or a non-numeric suffix makes the parse throw.
    /// </summary>
    public void SetWeaponSlot(string name)
    {
        int index = int.Parse(name.Substring(6));

        string tmpName = name;

        // The button's Cover child serves as the equipped mark. While Cover is inactive, the loop
        // takes the first inactive useWeapon slot. Once this method activates Cover, a repeat call
        // for the same weapon changes nothing. If every slot is already active, nothing changes
        // either.
        for (int i = 0; i < useWeaponSprite.Length; i++)
        {
            if (!BtnManager.instance.Weapons[index - 1].transform.Find("Cover").gameObject.activeSelf)
            {
                if (!useWeapon[i].activeSelf)
                {
                    // The equip list gets the full name at the slot index. SetWeapon then updates
                    // the animation and the DPS row before the slot is drawn.
                    MainManager.instance.addEquipWeaponList(i, tmpName);
                    SetWeapon(index - 1);
                    useWeapon[i].SetActive(true);
                    useWeaponSprite[i].spriteName = name;
                    // A bulletCount of 0 is shown as the infinity sign, and any other value is
                    // printed as its number.
                    useWeaponIndex[i] = GlobalInfo.weaponList[index - 1].bulletCount;
                    if(useWeaponIndex[i] == 0)
                    {
                        useWeaponBulletCount[i].text = "∞";
                    }
                    else
                    {
                        useWeaponBulletCount[i].text = useWeaponIndex[i].ToString();
                    }
                    BtnManager.instance.Weapons[index - 1].transform.Find("Cover").gameObject.SetActive(true);
                    // Stops after one slot, so one call never fills two.
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Unequips the weapon shown in target's Item sprite. The first resetTarget whose WPIcon sprite
    /// name matches decides the weapon. Equip-list entries with that name are removed through
    /// removeEquipWeaponList, target's Item child and bullet label are cleared, and the matching
    /// Cover is switched off. With no match, nothing changes.
    /// </summary>
    public void resetWeappnSlot(GameObject target)
    {
        UISprite wp = target.transform.Find("Item").GetComponent<UISprite>();

        for (int i = 0; i < resetTarget.Length; i++)
        {
            UISprite tmp = resetTarget[i].transform.Find("WPIcon").GetComponent<UISprite>();
            if (wp.spriteName.Equals(tmp.spriteName))
            {
                for (int j = 0; j < MainManager.instance.equipWeaponList.Count; j++)
                {
                    string name =  MainManager.instance.getEquipWeaponName(j);
                    if (tmp.spriteName.Equals(name))
                    {
                        MainManager.instance.removeEquipWeaponList(j);
                    }
                }
                // Only target's Item child is hidden here; target keeps its own active state.
                target.transform.Find("Item").gameObject.SetActive(false);
                wp.spriteName = string.Empty;   // an empty slot names no weapon
                target.transform.Find("BulletCount").GetComponent<UILabel>().text = string.Empty;

                // Switching Cover off is what lets SetWeaponSlot accept this weapon again.
                resetTarget[i].transform.Find("Cover").gameObject.SetActive(false);
                break;
            }
        }
    }
    
    /// <summary>
    /// Searches the scene for a LobbyPlayer on every call and plays the animation named "wait_"
    /// plus the weapon's name; a scene without a LobbyPlayer makes this throw. Equip then redraws
    /// the DPS row. index is 0-based into GlobalInfo.weaponList.
    /// </summary>
    private void SetWeapon(int index)
    {
        GameObject.FindObjectOfType<LobbyPlayer>().SetAnimation("wait_" + GlobalInfo.weaponList[index].weaponName);
        Equip(index);

    }

    /// <summary>
    /// Checks run in a fixed order. An empty nickname opens the nickname popup even when weapons
    /// are equipped. Otherwise, one or more active equip slots starts the game, and zero slots
    /// opens the Play_check popup.
    /// </summary>
    public void startGame()
    {
        // The gate uses the count of active useWeapon slots from checkWeaponSlot.
        int weaponCount = checkWeaponSlot();
        int mWeaponCount = MainManager.instance.equipWeaponList.Count;
        
        for (int i = 0; i < mWeaponCount; i++)
        {
            string name = MainManager.instance.getEquipWeaponName(i);
        }
		// nickName is compared with Equals on the value itself, so a null nickName throws here
		// instead of opening the popup.
		if(MainManager.instance.gameUser.nickName.Equals(string.Empty))
		{
			PopUpManager.instance.NickName_pop.SetActive(true);
		}
		else if(weaponCount >= 1) // No weapon data, you can't go into the game
        {
            // HeroType is read statically from LobbyPlayer and passed unchanged to
            // GameSparksNetwork.
            GameSparksNetwork.instance.startGame(LobbyPlayer.HeroType);
        }
        else
        {
            PopUpManager.instance.Play_check();
        }
    }
    
    /// <summary>
    /// Counts useWeapon entries whose own active flag is set. activeSelf ignores whether parents
    /// are active, so a slot under a hidden parent still counts. For example, three active entries
    /// return 3, and none return 0.
    /// </summary>
    public int checkWeaponSlot()
    {
        int weaponCount = 0;

        for (int i = 0; i < useWeapon.Length; i++)
        {
            if (useWeapon[i].activeSelf) // It is judged that there are weapon added.
            {
                weaponCount++;
            }
        }
        return weaponCount;
    }
}
