/*
 * Wires the lobby's NGUI buttons to handlers at runtime and serves as a singleton that is found
 * lazily. FindButton looks up the character, weapon and equip-slot grids by their scene names and
 * fills the button arrays. It then binds each button's onClick to one of the handler methods
 * below, each with a fixed argument. The handlers play a click sound through SoundManager and pass
 * the choice on to LobbyPlayer, Status_look, IAPManager or AdsMgr. Clicks only reach these
 * handlers after FindButton has run.
 */
using UnityEngine;

public class BtnManager : MonoBehaviour
{
    private static BtnManager m_Instance = null;
    /// <summary>
    /// Found with FindObjectOfType on first access and cached; if no BtnManager is in the scene it
    /// stays null and is searched for again on the next access.
    /// </summary>
    public static BtnManager instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(BtnManager)) as BtnManager;
            }
            return m_Instance;
        }
    }

    // Char상자 스크롤뷰 안의 버튼들
    private GameObject Char;
    private GameObject Char_up;
    /// <summary>
    /// Sixteen character buttons, filled by FindButton; position i is also the character index that
    /// Setcher receives.
    /// </summary>
    public GameObject[] Chers = new GameObject[16];
    private GameObject Char_down;

    // Weapon상자 스크롤뷰 안의 버튼들
    private GameObject Weapon;
    /// <summary>
    /// Thirty-one weapon buttons, filled by FindButton; position i holds the button numbered i + 1.
    /// </summary>
    public GameObject[] Weapons = new GameObject[31];
    private GameObject Weapon_up;
    private GameObject Weapon_down;

    private GameObject EquipWeapon;
    /// <summary>
    /// The four equip slots, found as Slot1 to Slot4.
    /// </summary>
    private GameObject[] EquipWeapons = new GameObject[4];

    /// <summary>
    /// Needs at least five entries: 0 to 3 become purchase buttons and 4 opens the offerwall.
    /// </summary>
    public UIButton[] btn;
    /// <summary>
    /// Its current sprite name decides which package purchase button 3 buys.
    /// </summary>
    public UISprite spr;

    /// <summary>
    /// Builds an NGUI EventDelegate that calls the named method on target, binds value with the
    /// given type to its first parameter and appends it to the button's onClick list, so each
    /// handler below takes exactly one argument.
    /// </summary>
    private void AddOnClickEvent(MonoBehaviour target, UIButton btn, string method, object value, System.Type type)
    {
        EventDelegate onClick = new EventDelegate(target, method);
        EventDelegate.Parameter param = new EventDelegate.Parameter();
        param.value = value;
        param.expectedType = type;
        onClick.parameters[0] = param;

        EventDelegate.Add(btn.onClick, onClick);
    }

    public void FindButton()
    {
        Char = GameObject.Find("InvenChar");
        Weapon = GameObject.Find("InvenWeapon");
        EquipWeapon = GameObject.Find("EquipWeapon");

        // Each scroll view keeps its buttons under a child named Grid; if any object on this path
        // is missing, Find returns null and the next member access throws.
        Char_up = Char.transform.Find("CharUpScroll").transform.Find("Grid").gameObject;
        Char_down = Char.transform.Find("CharDwonScroll").transform.Find("Grid").gameObject;
        Weapon_up = Weapon.transform.Find("WeaponUpScroll").transform.Find("Grid").gameObject;
        Weapon_down = Weapon.transform.Find("WeaponDownScroll").transform.Find("Grid").gameObject;

        #region 상자에 있는 버튼의 할당

        // 캐릭터 버튼 할당
        for (int i = 0; i < Chers.Length; ++i)
        {
            // Buttons 0 to 7 are in the upper grid as Ch00 to Ch07, and 8 and 9 are in the lower
            // grid as Ch08 and Ch09; from 10 on the number needs no padding, so i = 12 finds Ch12.
            if (i < 8)
            {
                Chers[i] = Char_up.transform.Find("Ch0" + i).gameObject;
                AddOnClickEvent(this, Chers[i].GetComponent<UIButton>(), "Setcher", i, typeof(int));
            }
            else if (i < 10)
            {
                Chers[i] = Char_down.transform.Find("Ch0" + i).gameObject;
                AddOnClickEvent(this, Chers[i].GetComponent<UIButton>(), "Setcher", i, typeof(int));
            }
            else
            {
                Chers[i] = Char_down.transform.Find("Ch" + i).gameObject;
                AddOnClickEvent(this, Chers[i].GetComponent<UIButton>(), "Setcher", i, typeof(int));
            }
        }

        // 무기 버튼 할당
        for (int i = 0; i < Weapons.Length; ++i)
        {
            // Weapon names are one-based and padded to two digits: i = 0 finds W01, i = 9 finds
            // W10 in the upper grid, and from i = 16 (W17) the buttons are in the lower grid.
            if (i < 9)
            {
                Weapons[i] = Weapon_up.transform.Find("W0" + (i + 1)).gameObject;
                // The icon's sprite name is read once here and bound as the argument, so SetWeapon
                // receives the name the icon had when FindButton ran.
                string name = Weapons[i].transform.Find("WPIcon").GetComponent<UISprite>().spriteName;
                AddOnClickEvent(this, Weapons[i].GetComponent<UIButton>(), "SetWeapon", name, typeof(string));
            }
            else if (i < 16)
            {
                Weapons[i] = Weapon_up.transform.Find("W" + (i + 1)).gameObject;
                string name = Weapons[i].transform.Find("WPIcon").GetComponent<UISprite>().spriteName;
                AddOnClickEvent(this, Weapons[i].GetComponent<UIButton>(), "SetWeapon", name, typeof(string));
            }
            else
            {
                Weapons[i] = Weapon_down.transform.Find("W" + (i + 1)).gameObject;
                string name = Weapons[i].transform.Find("WPIcon").GetComponent<UISprite>().spriteName;
                AddOnClickEvent(this, Weapons[i].GetComponent<UIButton>(), "SetWeapon", name, typeof(string));
            }
        }

        for (int i = 0; i < EquipWeapons.Length; ++i)
        {
            EquipWeapons[i] = EquipWeapon.transform.Find("Slot" + (i + 1)).gameObject;
            // The slot GameObject itself is the argument, which tells RestWeapon which of the four
            // slots was clicked.
            AddOnClickEvent(this, EquipWeapons[i].GetComponent<UIButton>(), "RestWeapon", EquipWeapons[i], typeof(GameObject));
        }

        #endregion

        for (int i = 0; i < 4; i++)
        {
            // Buttons 0 to 3 pass their own index to Buy_Did.
            AddOnClickEvent(this, btn[i], "Buy_Did", i, typeof(int));
        }
        // Tapjoy ignores its argument; the int only fills the parameter slot that AddOnClickEvent
        // always sets.
        AddOnClickEvent(this, btn[4], "Tapjoy", 4, typeof(int));
    }

    #region 버튼 OnClick 메소드

    /// <summary>
    /// Plays clip 6 on audio source 1, then applies the character both to the lobby preview and to
    /// the static LobbyPlayer.HeroType.
    /// </summary>
    void Setcher(int index)
    {
        SoundManager.instance.AS[1].clip = SoundManager.instance.AC[6];
        SoundManager.instance.AS[1].Play();
        LobbyPlayer.instance.SetPlayerChar(index);
        LobbyPlayer.HeroType = index; 
    }

    void SetWeapon(string name)
    {        
        SoundManager.instance.AS[1].clip = SoundManager.instance.AC[6];
        SoundManager.instance.AS[1].Play();
        Status_look.instance.SetWeaponSlot(name);
    }

    void RestWeapon(GameObject obj)
    {
        // Uses clip 7 instead of 6, so clearing a slot sounds different from choosing a weapon.
        SoundManager.instance.AS[1].clip = SoundManager.instance.AC[7];
        SoundManager.instance.AS[1].Play();
        Status_look.instance.resetWeappnSlot(obj);
    }

    void Buy_Did(int i)
    {
        // Button 3 is a shared package button whose displayed sprite picks the product; for
        // example, info_market_cha_package_2 buys 4, and any name not listed buys 6. Buttons 0 to
        // 2 buy the product with their own index.
        if (i.Equals(3))
        {
            if (spr.spriteName.Equals("info_market_cha_package_1"))
                IAPManager.instance.BuyConsumable(3);
            else if (spr.spriteName.Equals("info_market_cha_package_2"))
                IAPManager.instance.BuyConsumable(4);
            else if (spr.spriteName.Equals("info_market_weapon_package_1"))
                IAPManager.instance.BuyConsumable(5);
            else
                IAPManager.instance.BuyConsumable(6);
        }
        else
            IAPManager.instance.BuyConsumable(i);
    }
    void Tapjoy(int i)
    {
        AdsMgr.Instance.ShowTapjoyOfferwall();
    }
    #endregion
}
