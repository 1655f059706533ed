/*
 * Runs one match for the local player. On Awake it registers itself as the static instance and
 * resets the shared Players list, and on Start it sets the heart count and spawns the player over
 * Photon. Weapon choices arrive as slot objects whose sprite name is mapped to a Weapons value and
 * broadcast to all clients. The pause, result, error and no-response panels are toggled from here.
 * The result flow goes from sendResult to GameSparks, and setGem stores a gem value on the hero
 * and opens the result panel; leaving the room removes the local hero and loads the Lobby scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject PlayerPrefab;
    /// <summary>
    /// The networked player object created by SpawnLocalPlayer; it is null until Start has run, and
    /// ChangeWeapon does nothing while it is null.
    /// </summary>
    private GameObject localPlayer;
    private PlayerController localPlayerController;
    /// <summary>
    /// Remaining lives; PlayerController.SetDamage decrements it and ends the match when it reaches
    /// 0.
    /// </summary>
    public int PlayerHearts;
    private static GameManager instance;
    public Weapons WeaponType;
    public GameObject resultPanelObj;
    /// <summary>
    /// Hero index of the last spawn, used to build the result panel's portrait sprite name.
    /// </summary>
    private int HeroType;
    public bool adsheart = false;
    public GameObject notresponse;
    public GameObject pause, errorpop;

    public static GameManager Instance { get { return instance; } }

    /// <summary>
    /// Static, so it outlives a scene load; Awake clears it so heroes from an earlier match are not
    /// kept.
    /// </summary>
    public static List<Hero> Players = new List<Hero>();

    private void Awake()
    {
        instance = this;
        Players.Clear();

        GameSparksNetwork.instance.getUserData();
    }

    public string GetWeaponName()
    {
        // Indexes the weapon table by the enum's integer value, so the table order must match the
        // Weapons enum; the name is appended to animation names such as walk_ and atk1_.
        return GlobalInfo.weaponList[(int)WeaponType].weaponName;
    }

    public Weapons GetWeaponType(string spriteName)
    {
        // Every check below runs and a later match overwrites an earlier one, so a two-digit
        // number wins over the single digits it contains: for "item_12" the tests for "1", "2" and
        // "12" all match and BAMBOO is returned. A name with no digit stays SWORD.
        Weapons weapon = Weapons.SWORD;
        if (spriteName.Contains("1"))
        {
            weapon = Weapons.SWORD;
        }
        if (spriteName.Contains("2"))
        {
            weapon = Weapons.DAGGER;
        }
        if (spriteName.Contains("3"))
        {
            weapon = Weapons.CLUB;
        }
        if (spriteName.Contains("4"))
        {
            weapon = Weapons.AXE;
        }
        if (spriteName.Contains("5"))
        {
            weapon = Weapons.HANDGUN;
        }
        if (spriteName.Contains("6"))
        {
            weapon = Weapons.RIFLE;
        }
        if (spriteName.Contains("7"))
        {
            weapon = Weapons.SNIPER;
        }
        if (spriteName.Contains("8"))
        {
            weapon = Weapons.BAZOOKA;
        }
        if (spriteName.Contains("9"))
        {
            weapon = Weapons.CHAINSAW;
        }
        if (spriteName.Contains("10"))
        {
            weapon = Weapons.STUNGUN;
        }
        if (spriteName.Contains("11"))
        {
            weapon = Weapons.MACE;
        }
        if (spriteName.Contains("12"))
        {
            weapon = Weapons.BAMBOO;
        }
        if (spriteName.Contains("13"))
        {
            weapon = Weapons.SHURIKEN;
        }
        if (spriteName.Contains("14"))
        {
            weapon = Weapons.SHOTGUN;
        }
        if (spriteName.Contains("15"))
        {
            weapon = Weapons.RAYGUN;
        }
        if (spriteName.Contains("16"))
        {
            weapon = Weapons.GRENADE;
        }
        if (spriteName.Contains("17"))
        {
            weapon = Weapons.LIGHTSABER;
        }
        if (spriteName.Contains("18"))
        {
            weapon = Weapons.TOYHAMMER;
        }
        if (spriteName.Contains("19"))
        {
            weapon = Weapons.SCYTHE;
        }
        if (spriteName.Contains("20"))
        {
            weapon = Weapons.BOW;
        }
        if (spriteName.Contains("21"))
        {
            weapon = Weapons.LIRA;
        }
        if (spriteName.Contains("22"))
        {
            weapon = Weapons.SPEARGUN;
        }
        if (spriteName.Contains("23"))
        {
            weapon = Weapons.FIREBOMB;
        }
        if (spriteName.Contains("24"))
        {
            weapon = Weapons.CUTTINGSPEAR;
        }
        if (spriteName.Contains("25"))
        {
            weapon = Weapons.IRONCLAW;
        }
        if (spriteName.Contains("26"))
        {
            weapon = Weapons.FRYPAN;
        }
        if (spriteName.Contains("27"))
        {
            weapon = Weapons.TRIDENT;
        }
        if (spriteName.Contains("28"))
        {
            weapon = Weapons.BLOWGUN;
        }
        if (spriteName.Contains("29"))
        {
            weapon = Weapons.CROSSBOW;
        }
        if (spriteName.Contains("30"))
        {
            weapon = Weapons.LONGBOW;
        }
        if (spriteName.Contains("31"))
        {
            weapon = Weapons.WHIP;
        }

        return weapon;
    }

    public void ChangeWeapon(GameObject type)
    {
        if (localPlayer != null)
        {
            // Plays the weapon-change sound on the second audio source.
            SoundManager.instance.AS[1].clip = SoundManager.instance.AC[11];
            SoundManager.instance.AS[1].Play();
            // The slot's child named Item holds the weapon's sprite, and its name is the only link
            // between the slot and a weapon type.
            string spriteName = type.transform.Find("Item").GetComponent<UISprite>().spriteName;
            WeaponType = GetWeaponType(spriteName);
            // AllBuffered keeps the RPC in the room buffer, so players who join later also receive
            // the current weapon.
            ChangePlayerWeapon((int)WeaponType);
        }
    }

    private void Start()
    {
        // A finished ad grants one extra heart: strength 3 gives 4 hearts instead of 3.
        if (MainManager.instance.adsFinished)
        {
            PlayerHearts = (int)GlobalInfo.characterList[LobbyPlayer.HeroType].strength + 1;
            StatusManager.Instance.SetHeartObj(PlayerHearts);
        }
        else
        {
            PlayerHearts = (int)GlobalInfo.characterList[LobbyPlayer.HeroType].strength;
            StatusManager.Instance.SetHeartObj(PlayerHearts);
        }

        // Spawns with zero kills and the character's full life as energy.
        SpawnLocalPlayer(LobbyPlayer.HeroType, (int)WeaponType, 0, GlobalInfo.characterList[LobbyPlayer.HeroType].life);
    }

    public void ChangePlayerWeapon(int type)
    {
        localPlayer.GetPhotonView().RPC("SetWeapon", PhotonTargets.AllBuffered, type);
    }

    private void SpawnLocalPlayer(int type, int weapon, int kills, float energy)
    {
        Vector3 pos;
        // On a respawn the new object takes the old position; the camera is detached first so that
        // destroying the old object does not take the camera with it if it is parented there.
        if (localPlayer != null)
        {
            pos = localPlayer.transform.position;
            Camera.main.transform.parent = null;
            Destroy(localPlayer);
        }
        else
        {
            // First spawn: a random x between -17 and 18 at height 0.
            pos = new Vector3(Random.Range(-17f, 18f), 0, 0);
        }

        // The instantiation data carries hero type, weapon, kills and energy to the copies created
        // on other clients.
        localPlayer = PhotonNetwork.Instantiate(PlayerPrefab.name, pos, Quaternion.identity, 0, new object[] { type, weapon, kills, energy });
        localPlayer.tag = "Player";

        // The setup below runs only on this client, and the hero is registered in the shared
        // Players list.
        Hero hero = localPlayer.GetComponent<Hero>();
        Players.Add(hero);
        hero.isPlayer = true;
        hero.CreateBody(type);
        HeroType = type;
        hero.FlipX = false;
        hero.Kills = kills;
        hero.Energy = energy;
        hero.PlayerName = PhotonNetwork.playerName;
        hero.SetWeapon(weapon);
        // Only the local copy gets a PlayerController, so input drives just this client's hero.
        localPlayer.AddComponent<PlayerController>();
        localPlayerController = localPlayer.GetComponent<PlayerController>();
        // Shows the player's name on the child TextMesh.
        localPlayer.GetComponentInChildren<TextMesh>().text = PhotonNetwork.playerName;
    }

    public void LeaveRoom()
    {
        PhotonNetwork.LeaveRoom();
    }

    public void OnPauseBtn()
    {
        ShowResult(true);
    }

    public void ShowResult(bool show)
    {
        // Pause is always closed first, so this method never leaves both panels shown together.
        pause.SetActive(false);
        resultPanelObj.SetActive(show);
        if (show)
        {
            Hero hero = localPlayer.GetComponent<Hero>();
            if (hero != null)
            {
                // Hero indices start at 0 while sprite names start at 1: HeroType 0 gives
                // btl_player_cha1.
                string heroPath = string.Format("btl_player_cha{0}", HeroType + 1);
                resultPanelObj.GetComponent<Result_Manager>().SetHeroImage(heroPath);
                resultPanelObj.GetComponent<Result_Manager>().SetInfo(hero.PlayerName, hero.Kills.ToString(), hero.getDia);
            }
        }
    }

    public void OnLeftRoom()
    {
        // Unregisters the local hero before the scene changes.
        Players.Remove(localPlayer.GetComponent<Hero>());
        SceneManager.LoadScene("Lobby");
    }

    public void sendResult()
    {
        Hero hero = localPlayer.GetComponent<Hero>();
        if (hero != null)
        {
            // Only the kill count is submitted, as a string.
            GameSparksNetwork.instance.gameResult(hero.Kills.ToString());
        }
    }

    public void responsepop()
    {
        if (notresponse.activeSelf)
        {
            notresponse.SetActive(false);
        }
        else
        {
            notresponse.SetActive(true);
        }
    }

    public void pausepop()
    {
        // Pause opens only while the result panel is hidden; when the result panel is up, the call
        // instead closes pause if it is open.
        if (!(resultPanelObj.activeSelf))
        {
            pause.SetActive(true);
        }
        else if (pause.activeSelf)
        {
            pause.SetActive(false);
        }
    }

    public void pauseoff()
    {
        if (pause.activeSelf)
        {
            pause.SetActive(false);
        }
    }

    public void Resultpop()
    {
        sendResult();
    }
    public void setGem(string gem)
    {
        // Stores the gem value on the hero first, so the result panel opened next can read
        // hero.getDia.
        localPlayer.GetComponent<Hero>().setGem(gem);
        ShowResult(true);
    }
    public void Error_on(string error)
    {
        errorpop.SetActive(true);
        // The message goes to the child label named alarm_error.
        errorpop.transform.Find("alarm_error").GetComponent<UILabel>().text = error;
    }
    public void Error_off()
    {
        errorpop.SetActive(false);
    }
}
