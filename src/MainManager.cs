/*
 * Holds game-wide state that survives scene loads: the user record, inventory counts, server
 * messages, the equipped weapon list and purchase flags. Awake makes this object the singleton,
 * keeps it across scenes and starts the network, purchase and ad services. Many getters turn
 * strings such as "weapon12" into zero-based indices by dropping a six-character prefix, or look
 * up inventory counts by key and return them as text. It also routes the Escape key and app pause
 * to popups and schedules local notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

public class MainManager : MonoBehaviour 
{
	private static MainManager m_Instance;

	public static MainManager instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(MainManager)) as MainManager;
			}
			return m_Instance;
		}
	}
	public Version version;

	public User gameUser;
	public Dictionary<string, int> gameInven;
	public Dictionary<string, string> gameMgs;

	public string userNickName;

	public List<EquipWeapon> equipWeaponList;

	private bool bPaused;

	public bool adsFinished, buy_life, buy_speed, buy_check1, buy_check2, buy_check3;


	private void Awake()
	{
		// Assigned directly so the lazy FindObjectOfType lookup in instance is not needed once
		// this object has woken.
		m_Instance = this;
		DontDestroyOnLoad (gameObject);
		GameSparksNetwork.instance.init ();
		IAPManager.instance.init();

		AdsMgr.Instance.Init();

		// reset all local notification
		LocalNotification.ClearNotifications();

		// Created here, so any add, remove or lookup on the equip list before Awake would find it
		// null.
		equipWeaponList = new List<EquipWeapon> ();
	}

	void Update()
	{
		// GetKey stays true on every frame the key is held, so these calls repeat until it is
		// released.
		if (Input.GetKey (KeyCode.Escape)) {
			// Build index 1 opens the logout popup; build index 2 hands the key to the game's
			// pause popup; other scenes ignore it.
			if (SceneManager.GetActiveScene ().buildIndex.Equals (1)) {
				PopUpManager.instance.popList [(int)PopUpManager.PopList.Logout].SetActive (true);
			} 
			else if (SceneManager.GetActiveScene ().buildIndex.Equals (2)) {
				GameManager.Instance.pausepop();
			}
		}	
	}

	void OnApplicationPause(bool pause) 
	{
		// On pause the flag is set and the home menu popup is shown.
		if (pause)
		{
			bPaused = true;	
			PopUpManager.instance.Home_Menu();
		}
		else if(bPaused)
		{
			bPaused = false;
			Stop();
		}
	}

	public void setVersion(Version version)
	{
		this.version = version;
	}
	
	public void Url()
	{
		Application.OpenURL(version.url);
	}
	
	public void Quit()
	{
		Application.Quit();
	}

	public void SetNickName(string name)
	{
		gameUser.nickName = name;
	}

	/// <summary>
	/// Each of these three setters writes the same value to a buy_check field and to its matching
	/// flag.
	/// </summary>
	public void adshert(bool ads_hert)
    {
		buy_check1 = ads_hert;
		this.adsFinished = ads_hert;
    }

	public void buyLifes(bool life_ok)
    {
		buy_check2 = life_ok;
		this.buy_life = life_ok;
    }

	public void buyspeed(bool speed_ok)
    {
		buy_check3 = speed_ok;
		this.buy_speed = speed_ok;
    }

	public void setUser(User user)
	{
		gameUser = user;
	}

	public void setInven(Dictionary<string, int> inven)
	{
		gameInven = inven;
	}
        
	public string getUserBestKill()
	{
		return gameUser.bestKill.ToString();
	}
     
	public string getUserAvgKill()
	{
		double avg = 0;
		// A total of zero fights leaves the average at 0 instead of dividing by zero; otherwise it
		// is rounded to one decimal.
		if (gameUser.totalFight > 0)
			avg = Math.Round(gameUser.totalKill / gameUser.totalFight,1); 

		return avg.ToString();
	} 
          
	public string getUserGrade()
	{
		return gameUser.grade;
	}

	public string getGem()
	{
		string gem = gameUser.gem.ToString();

		return gem;
	}

	/// <summary>
	/// Adds the parsed amount to the current gems, so "5" on 20 gives 25; int.Parse throws on text
	/// that is not a number.
	/// </summary>
	public void setGem(string gem)
	{
		gameUser.gem += int.Parse (gem);
	}

	/// <summary>
	/// Overwrites the gem count instead of adding to it.
	/// </summary>
	public void setHaveGem(int gem)
	{
		gameUser.gem = gem;
	}

	/// <summary>
	/// Slots set to "none" are skipped, so the list holds zero to four indices and a position in it
	/// need not match the slot number: slot 1 "none" and slot 2 "weapon5" give [4].
	/// </summary>
	public List<int> getWeaponSelected()
	{
		List<int> weaponSelect = new List<int> ();

		if(!gameUser.weaponSelected1.Equals("none"))
		{
			string res_wea1 = gameUser.weaponSelected1;
			string wea1 = res_wea1.Substring(6);

			weaponSelect.Add(System.Convert.ToInt32(wea1) - 1); //weapon1
		}
		if(!gameUser.weaponSelected2.Equals("none"))
		{
			string res_wea2 = gameUser.weaponSelected2;
			string wea2 = res_wea2.Substring(6);

			weaponSelect.Add(System.Convert.ToInt32(wea2) - 1);	//weapon2
		}
		if(!gameUser.weaponSelected3.Equals("none"))
		{
			string res_wea3 = gameUser.weaponSelected3;
			string wea3 = res_wea3.Substring(6);

			weaponSelect.Add(System.Convert.ToInt32(wea3) - 1);	//weapon3
		}
		if(!gameUser.weaponSelected4.Equals("none"))
		{
			string res_wea4 = gameUser.weaponSelected4;
			string wea4 = res_wea4.Substring(6);

			weaponSelect.Add(System.Convert.ToInt32(wea4) - 1);	//weapon4
		}

		return weaponSelect;
	}

	/// <summary>
	/// Same prefix rule as the weapon slots: "charac3" returns 2.
	/// </summary>
	public int getRotationCha()
	{
		string res_cha = gameUser.rotationCha;
		string cha = res_cha.Substring(6);

		int cha1 = System.Convert.ToInt32(cha);

		return cha1 - 1;
	}
	#region cha_num
	/// <summary>
	/// Each getter returns the count for one fixed "charac" key as text; a key missing from
	/// gameInven makes the dictionary throw KeyNotFoundException.
	/// </summary>
	public string getCha1num()
	{
		string cha1 = gameInven["charac1"].ToString();

		return cha1;
	}
	public string getCha2num()
	{
		string cha1 = gameInven["charac2"].ToString();

		return cha1;
	}
	public string getCha3num()
	{
		string cha1 = gameInven["charac3"].ToString();

		return cha1;
	}
	public string getCha4num()
	{
		string cha1 = gameInven["charac4"].ToString();

		return cha1;
	}
	public string getCha5num()
	{
		string cha1 = gameInven["charac5"].ToString();

		return cha1;
	}
	public string getCha6num()
	{
		string cha1 = gameInven["charac6"].ToString();

		return cha1;
	}
	public string getCha7num()
	{
		string cha1 = gameInven["charac7"].ToString();

		return cha1;
	}
	public string getCha8num()
	{
		string cha1 = gameInven["charac8"].ToString();

		return cha1;
	}
	public string getCha9num()
	{
		string cha1 = gameInven["charac9"].ToString();

		return cha1;
	}
	public string getCha10num()
	{
		string cha1 = gameInven["charac10"].ToString();

		return cha1;
	}
	public string getCha11num()
	{
		string cha1 = gameInven["charac11"].ToString();

		return cha1;
	}
	public string getCha12num()
	{
		string cha1 = gameInven["charac12"].ToString();

		return cha1;
	}	
	public string getCha13num()
	{
		string cha1 = gameInven["charac13"].ToString();

		return cha1;
	}
	public string getCha14num()
	{
		string cha1 = gameInven["charac14"].ToString();

		return cha1;
	}
	public string getCha15num()
	{
		string cha1 = gameInven["charac15"].ToString();

		return cha1;
	}
	public string getCha16num()
	{
		string cha1 = gameInven["charac16"].ToString();

		return cha1;
	}
	#endregion

	/// <summary>
	/// The two rotation weapons use the same rule: "weapon12" returns 11.
	/// </summary>
	public int getRotation1weapon()
	{
		string res_cha = gameUser.rotationWea1;
		string cha = res_cha.Substring(6);
		
		int cha1 = System.Convert.ToInt32(cha);

		return cha1-1;
	}
    
	public int getRotation2weapon()
	{
		string res_cha = gameUser.rotationWea2;
		string cha = res_cha.Substring(6);
	
		int cha1 = System.Convert.ToInt32(cha);
	
		return cha1-1;
	}

	#region weapon_num

	/// <summary>
	/// Each getter returns the count for one fixed "weapon" key as text and throws
	/// KeyNotFoundException if gameInven lacks that key.
	/// </summary>
	public string getWeapon1num()
	{
		string wea1 = gameInven["weapon1"].ToString();
		
		return wea1;
	}
	public string getWeapon2num()
	{
		string wea2 = gameInven["weapon2"].ToString();
		
		return wea2;
	}
	public string getWeapon3num()
	{
		string wea3 = gameInven["weapon3"].ToString();
		
		return wea3;
	}
	public string getWeapon4num()
	{
		string wea4 = gameInven["weapon4"].ToString();
		
		return wea4;
	}
	public string getWeapon5num()
	{
		string wea5 = gameInven["weapon5"].ToString();
		
		return wea5;
	}
	public string getWeapon6num()
	{
		string wea6 = gameInven["weapon6"].ToString();
		
		return wea6;
	}
	public string getWeapon7num()
	{
		string wea7 = gameInven["weapon7"].ToString();
		
		return wea7;
	}
	public string getWeapon8num()
	{
		string wea8 = gameInven["weapon8"].ToString();
		
		return wea8;
	}
	public string getWeapon9num()
	{
		string wea9 = gameInven["weapon9"].ToString();
		
		return wea9;
	}
	public string getWeapon10num()
	{
		string wea10 = gameInven["weapon10"].ToString();
		
		return wea10;
	}
	public string getWeapon11num()
	{
		string wea11 = gameInven["weapon11"].ToString();
		
		return wea11;
	}
	public string getWeapon12num()
	{
		string wea12 = gameInven["weapon12"].ToString();
		
		return wea12;
	}
	public string getWeapon13num()
	{
		string wea13 = gameInven["weapon13"].ToString();
		
		return wea13;
	}
	public string getWeapon14num()
	{
		string wea14 = gameInven["weapon14"].ToString();
		
		return wea14;
	}
	public string getWeapon15num()
	{
		string wea15 = gameInven["weapon15"].ToString();
		
		return wea15;
	}
	public string getWeapon16num()
	{
		string wea16 = gameInven["weapon16"].ToString();
		
		return wea16;
	}
	public string getWeapon17num()
	{
		string wea17 = gameInven["weapon17"].ToString();
		
		return wea17;
	}
	public string getWeapon18num()
	{
		string wea18 = gameInven["weapon18"].ToString();
		
		return wea18;
	}
	public string getWeapon19num()
	{
		string wea19 = gameInven["weapon19"].ToString();
		
		return wea19;
	}
	public string getWeapon20num()
	{
		string wea20 = gameInven["weapon20"].ToString();
		
		return wea20;
	}
	public string getWeapon21num()
	{
		string wea21 = gameInven["weapon21"].ToString();
		
		return wea21;
	}
	public string getWeapon22num()
	{
		string wea22 = gameInven["weapon22"].ToString();
		
		return wea22;
	}
	public string getWeapon23num()
	{
		string wea23 = gameInven["weapon23"].ToString();
		
		return wea23;
	}
	public string getWeapon24num()
	{
		string wea24 = gameInven["weapon24"].ToString();
		
		return wea24;
	}
	public string getWeapon25num()
	{
		string wea25 = gameInven["weapon25"].ToString();
		
		return wea25;
	}
	public string getWeapon26num()
	{
		string wea26 = gameInven["weapon26"].ToString();

		return wea26;
	}
	public string getWeapon27num()
	{
		string wea27 = gameInven["weapon27"].ToString();
		
		return wea27;
	}
	public string getWeapon28num()
	{
		string wea28 = gameInven["weapon28"].ToString();
		
		return wea28;
	}
	public string getWeapon29num()
	{
		string wea29 = gameInven["weapon29"].ToString();
		
		return wea29;
	}
	public string getWeapon30num()
	{
		string wea30 = gameInven["weapon30"].ToString();
		
		return wea30;
	}

	public string getWeapon31num()
	{
		string wea31 = gameInven["weapon31"].ToString();
		
		return wea31;
	}
	#endregion

	#region Equip_Weapon_List
	/// <summary>
	/// Insert accepts an index from 0 to the current count; an entry already at that position and
	/// those after it move up by one.
	/// </summary>
	public void addEquipWeaponList(int index, string spriteName)
	{
		this.equipWeaponList.Insert(index, new EquipWeapon(index, spriteName));
	}

	/// <summary>
	/// Entries after the removed one move down one position.
	/// </summary>
	public void removeEquipWeaponList(int index)
	{
		this.equipWeaponList.RemoveAt(index);
	}

	public string getEquipWeaponName(int index)
	{
		// Looks up by list position, which can differ from the index an entry was created with
		// once inserts and removals have shifted the list.
		return this.equipWeaponList[index].SpriteName;
	}

	#endregion


	public void setMsgs(Dictionary<string,string> mgs)
	{
		gameMgs = mgs;
	}

	public string getMessage()
	{
		string result = string.Empty;
		
		string msg1 = gameMgs["msg1"];
		string msg2 = gameMgs["msg2"];
		string msg3 = gameMgs["msg3"];
		
		// The three messages are joined with three spaces after each, trailing one included, so
		// "A", "B" and "C" give "A   B   C   ".
		result = msg1 + "   " + msg2 + "   " + msg3 + "   ";
		
		return result;
	}

	public void ShowTapjoyOfferwall()
	{
		AdsMgr.Instance.ShowTapjoyOfferwall();
	}

	public void OneTime(int tag, long delayMs, string title, string message)
	{
		// The tag is chosen by the caller, so Stop cancels this notification only when the tag is
		// 1.
		LocalNotification.SendNotification(tag, delayMs, title, message, new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);
	}

	public void OneTimeBigIcon(int tag, long delayMs, string title, string message)
	{
		// Same as OneTime except that "app_icon" is passed in place of the empty string.
		LocalNotification.SendNotification(tag, delayMs, title, message, new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
	}

	public void OneTimeWithActions()
	{
		// Both actions pass this object as their handler; the background action has Foreground set
		// to false.
		LocalNotification.Action bgAction = new LocalNotification.Action("background", "In Background", this);
		bgAction.Foreground = false;
		LocalNotification.Action fgAction = new LocalNotification.Action("foreground", "In Foreground", this);
		// Uses tag 1 with a 5000 ms delay and the "boing" sound, so Stop cancels it.
		LocalNotification.SendNotification(1, 5000, "Title", "Long message text with actions", new Color32(0xff, 0x44, 0x44, 255), true, true, true, null, "boing", bgAction, fgAction);
	}

	public void Repeating()
	{
		// Tag 1, first shown after 5000 ms, then repeated every 60000 ms (one minute).
		LocalNotification.SendRepeatingNotification(1, 5000, 1 * 60000, "Title", "Long message text", new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty);
	}

	public void Stop()
	{
		// Only tag 1 is cancelled, which covers OneTimeWithActions, Repeating and any one-time
		// notification sent with tag 1.
		LocalNotification.CancelNotification(1);
	}

	public void OnAction(string identifier)
	{
		// Receives the identifier of the action chosen on a notification, "background" or
		// "foreground" for those built in OneTimeWithActions, and only logs it.
		Debug.Log("Got action " + identifier);
	}
}
