/*
 * Keeps the lobby's equipped weapon slots in step with the shop buttons and the PlayerPrefs keys
 * W01, W02 and so on. Start restores the saved slot sprites, fills in each shop price and covers
 * any shop item that is already equipped. ToggleWeapon equips or unequips a clicked item, and
 * SetWeapon shows its stats and switches the lobby character's wait animation. An execution order
 * of 10000 makes Start run after the scripts left at the default order.
 */
using UnityEngine;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;


/// <summary>
///  무기 슬롯 Enumerator 순서 고정 (Macro->Micro)
/// </summary>

[DefaultExecutionOrder(10000)]
public class ToggleButton : MonoBehaviour {

    public UISprite[] Weapon;
    public UIButton[] Slots;
    public UILabel[] weaponProps;
    void Start()
    {
        for (int i = 0; i < Weapon.Length; i++)
        {
            // The key for i = 0 is "W01"; a missing key yields "NULL", the same marker that is
            // written when a slot is emptied.
            string wname = PlayerPrefs.GetString(string.Format("W{0:00}", i + 1), "NULL");

            // 슬롯(스프라이트)이 비활성화 되어 있으면 스프라이트의 var를 PlayerPrefs에저장한 데이터로 바꿈.
            if (!Weapon[i].enabled && !wname.Equals("NULL"))
            {   // 슬롯이 꺼져 있을때만
                // Only slots disabled in the scene are restored, so a slot that is already enabled
                // keeps its own sprite.
                Weapon[i].enabled = true;
                Weapon[i].spriteName = wname;
            }
        }
        for(int i = 0; i < Slots.Length; i++)
        {
            // Shop button i takes its price from weaponList[i], so the button order must match the
            // weapon list.
            Slots[i].GetComponentInChildren<UILabel>().text = GlobalInfo.weaponList[i].price.ToString();

            if (HasSlot(Slots[i].transform.Find("Item").GetComponent<UISprite>().spriteName))
            {
                Slots[i].transform.Find("Cover").gameObject.SetActive(true);
                // Each equipped item overwrites the stats panel, so the stats of the last equipped
                // button in order stay on screen.
                SetWeapon(i);
            }            
        }
    }
    /// <summary>
    /// True only when an enabled slot carries this sprite name; disabled slots may keep old names
    /// but are ignored.
    /// </summary>
    bool HasSlot(string wname)
    {
        for (int i = 0; i < Weapon.Length; i++)
        {
            // 슬롯에 무기의 스프라이트 이름과 같은 데이터가 있는지 체크
            if (Weapon[i].enabled && Weapon[i].spriteName.Equals(wname))
                return true;
        }

        return false;
    }
    void ToggleWeapon(GameObject target)
    {
        UISprite icon = target.transform.Find("Item").GetComponent<UISprite>();
        // The weapon index comes from the button name after its first character, so a name ending
        // in "05" gives 4.
        int index = int.Parse(target.name.Substring(1)) - 1;

        // If the item is already equipped, the first matching slot is cleared, its key is reset to
        // "NULL" and the cover is hidden.
        for (int i = 0; i < Weapon.Length; i++)
        {   // 슬롯이 On이고 이름이 타겟에 있는놈 이면
            if (Weapon[i].enabled && Weapon[i].spriteName.Equals(icon.spriteName))
            {
                Weapon[i].enabled = false;
                PlayerPrefs.SetString(string.Format("W{0:00}", i + 1), "NULL");
                target.transform.Find("Cover").gameObject.SetActive(false);
                return;
            }
        }
        
        // Otherwise the item goes into the first disabled slot; when every slot is full nothing
        // changes and no stats are shown.
        for(int i = 0; i < Weapon.Length; i++)
        {   // 비어있는 슬롯에게 데이터 입력
            if (!Weapon[i].enabled)
            {
                SetWeapon(index);
                Weapon[i].enabled = true;                                // 슬롯이 켜지고
                Weapon[i].spriteName = icon.spriteName;                     // 뱉을 스프라이트 이름은 타겟의 스프라이트 이름과 같음.
                PlayerPrefs.SetString(string.Format("W{0:00}", i + 1), icon.spriteName);
                target.transform.Find("Cover").gameObject.SetActive(true);

                break;
            }
        }
    }
    void SetWeapon(int index)
    {
        // weaponProps needs at least five labels, which hold attack power, range, speed, reload
        // time and bullet count in that order.
        weaponProps[0].text = GlobalInfo.weaponList[index].attackPower.ToString();
        weaponProps[1].text = GlobalInfo.weaponList[index].attackRange.ToString();
        weaponProps[2].text = GlobalInfo.weaponList[index].attackSpeed.ToString();
        weaponProps[3].text = GlobalInfo.weaponList[index].reloadTime.ToString();
        weaponProps[4].text = GlobalInfo.weaponList[index].bulletCount.ToString();

        // This needs a LobbyPlayer in the scene; a weaponName of "bow", for example, plays
        // "wait_bow".
        FindObjectOfType<LobbyPlayer>().SetAnimation("wait_" + GlobalInfo.weaponList[index].weaponName);
    }
}
