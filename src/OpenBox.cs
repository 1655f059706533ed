/*
 * Shows the contents of an opened loot box. Each boxItem is switched on in turn, 0.2 seconds
 * apart, with the icon and amount of the matching entry in GameSparksNetwork.instance.itemList.
 * closePopBox hides the box and its panels only after the reveal coroutine has finished and waited
 * one more second.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class OpenBox : MonoBehaviour
{

    public static OpenBox instance;

    public GameObject[] boxItem;

    public List<LootDrop> items;
    int itemCount = 0;

    public Sprite[] spCha = new Sprite[16];
    public Sprite[] spW = new Sprite[31];

    public GameObject boxEffect;

    public GameObject popBox;
    public GameObject popUpPanel;

    private bool openAni = false;

    void Awake()
    {
        openAni = false;

        for (int i = 0; i < 16; i++)
        {
            // Icons are loaded once by one-based number; for example, index 0 loads
            // btl_player_cha1.
            spCha[i] = Resources.Load<Sprite>("ui/char_icon/btl_player_cha" + (i + 1));
        }
        for (int i = 0; i < 31; i++)
        {
            spW[i] = Resources.Load<Sprite>("ui/weapon_icon/weapon" + (i + 1));
        }

    }
    public void boxOpenEvent()
    {
        SoundManager.instance.AS[1].clip = SoundManager.instance.AC[4];
        SoundManager.instance.AS[1].Play();

        itemCount = boxItem.Length;
        items = new List<LootDrop>();

        StartCoroutine("appearItem");
    }

    IEnumerator appearItem()
    {
        int i = 0;
        // This list replaces the empty one made in boxOpenEvent and needs at least as many entries
        // as boxItem, one per slot.
        items = GameSparksNetwork.instance.itemList;
        while (itemCount > i)
        {
            boxItem[i].SetActive(true);
            if (items[i].type.Equals("charac"))
            {
                // shortCode is one-based: a weapon with shortCode 3 shows spW[2], loaded from
                // weapon3. Types other than charac and weapon keep the renderer's previous sprite.
                boxItem[i].transform.Find("btn_action2_off").transform.Find("item").GetComponent<SpriteRenderer>().sprite = spCha[(items[i].shortCode) - 1];
            }
            if (items[i].type.Equals("weapon"))
            {
                boxItem[i].transform.Find("btn_action2_off").transform.Find("item").GetComponent<SpriteRenderer>().sprite = spW[(items[i].shortCode) - 1];
            }
            boxItem[i].transform.Find("btn_action2_off").transform.Find("lbCount").GetComponent<UILabel>().text = "x" + (items[i].amount);
            i++;
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(1.0f);
        openAni = true;
    }

    public void closePopBox()
    {
        if (openAni)
        {
            for (int i = 0; itemCount > i; i++)
            {
                boxItem[i].SetActive(false);
            }
            boxEffect.SetActive(false);
            popBox.SetActive(false);
            popUpPanel.SetActive(false);
        }
        // Reset even when nothing was hidden, so a click during the reveal has no effect.
        openAni = false;
    }
}
