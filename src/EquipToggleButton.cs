/*
 * Keeps a row of equip-slot sprites in step with the weapon buttons. Toggling a weapon fills the
 * first empty slot, stores its sprite name in PlayerPrefs under W01, W02 and so on, and shows the
 * button's Cover. Clearing a weapon empties the matching slot, stores "NULL" under its key and
 * hides the Cover. DefaultExecutionOrder(10000) places this script's callbacks after those with
 * lower order values.
 */
using UnityEngine;

[DefaultExecutionOrder(10000)]
public class EquipToggleButton : MonoBehaviour
{

    public UISprite[] Weapon;
    public UIButton[] Slots;
    public UILabel[] weaponBulletCount;

    void Start()
    {

    }

    private bool HasSlot(string wname)
    {
        for (int i = 0; i < Weapon.Length; i++)
        {
            // Only enabled slots count as filled, so a disabled slot's leftover sprite name is
            // ignored.
            if (Weapon[i].enabled && Weapon[i].spriteName.Equals(wname))
                return true;
        }
        return false;
    }

    private void ToggleWeapon(GameObject target)
    {
        UISprite weapon = target.transform.Find("WPIcon").GetComponent<UISprite>();
        // Everything after the button name's first character is the one-based weapon number, so
        // W12 gives index 11 into GlobalInfo.weaponList.
        int idx = int.Parse(target.name.Substring(1)) - 1;
        for (int i = 0; i < Weapon.Length; ++i)
        {
            // If every slot is already enabled, the loop ends without changing anything.
            if (!Weapon[i].enabled)
            {
                SetWeapon(idx);
                Weapon[i].enabled = true;
                Weapon[i].spriteName = weapon.spriteName;
                weaponBulletCount[i].text = GlobalInfo.weaponList[idx].bulletCount.ToString();
                PlayerPrefs.SetString(string.Format("W{0:00}", i + 1), weapon.spriteName);

                target.transform.Find("Cover").gameObject.SetActive(true);
                break;
            }
        }
    }

    private void clearWeapon(GameObject target)
    {
        UISprite weapon = target.transform.Find("WPIcon").GetComponent<UISprite>();
        for (int i = 0; i < Weapon.Length; ++i)
        {
            if (Weapon[i].enabled && Weapon[i].spriteName.Equals(weapon.spriteName))
            {
                Weapon[i].enabled = false;
                PlayerPrefs.SetString(string.Format("W{0:00}", i + 1), "NULL");
                target.transform.Find("Cover").gameObject.SetActive(false);
                break;
            }
        }
    }

    private void SetWeapon(int index)
    {
        FindObjectOfType<LobbyPlayer>().SetAnimation("wait_" + GlobalInfo.weaponList[index].weaponName);
        Status_look.instance.Equip(index);
    }
}
