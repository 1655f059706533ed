using System;
using System.Collections.Generic;
using UnityEngine;

public class PopUpManager : MonoBehaviour {

	public static PopUpManager m_Instance;
	public static PopUpManager instance{
		get{
			if (m_Instance == null) {
				m_Instance = FindObjectOfType (typeof(PopUpManager)) as PopUpManager;
			}
			return m_Instance;
		}
	}

    public GameObject popUp;
    public GameObject alarm_panel;
	public GameObject[] alarm = new GameObject[3]; 

	public GameObject[] popList;
	public enum PopList { Box, Shop, Option, Ready, Buy, Logout, Alarm }
	public GameObject SoundOn;
	public GameObject SoundOff;
	public GameObject EffetOn;
	public GameObject EffetOff;
    public GameObject NotificationOn;
    public GameObject NotificationOff;
	public GameObject alarmpop;
	public GameObject NickName_pop;


	public UIInput uiInput;
	public UIInput name_uiInput;

	public UIInput name_ui;



	public UILabel NickName;
	public UILabel UserID;
	public string naick;

	public string copon;


	public string[] packageName;
	private string[] packagePrice = {"KRW 5,500", "KRW 5,500", "KRW 3,300", "KRW 3,300"};
	public UISprite spPackage;
	private int packageIndex;
	public UILabel lbPackagePrice;

    public GameObject[] boxList;
    private int openedBox;

    public UILabel timeLabel;
    private string strTime;
    private float timeSpan;
	private float checkTime;
    private float startTime;
    private float elapseTime;
    private bool ableOpenBox;

	public bool Notification;
	private string notification_b;

	public List<LootDrop> items;

	public UILabel lbuserId;


	void Awake(){
		m_Instance = this;
	}

	void Start () {
        timeSpan = 0f;
		checkTime = 1f;
        startTime = float.Parse(MainManager.instance.gameUser.freeBoxMinute) * 60;
        elapseTime = 0f;
        ableOpenBox = false;
		if (PlayerPrefs.HasKey ("Notification")) {
			notification_b = PlayerPrefs.GetString ("Notification");
			if (notification_b.Equals("True", StringComparison.OrdinalIgnoreCase)) {
				Notification = true;
				NotificationOff.SetActive (false);
				NotificationOn.SetActive (true);
			} else {
				Notification = false;
				NotificationOn.SetActive (false);
				NotificationOff.SetActive (true);
			}
		} else {
			notification_b = PlayerPrefs.GetString ("Notification", "true");
			Notification = true;
			NotificationOff.SetActive(false);
			NotificationOn.SetActive(true);
		}
	}

    void Update()
    {
		timeSpan += Time.deltaTime;
        // 1초가 지났을 때

		if (timeSpan > checkTime){
            if (startTime >= elapseTime)
            {
                TimeSpan time = TimeSpan.FromSeconds(startTime - elapseTime);
                strTime = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
                timeLabel.text = strTime;
				timeSpan = 0f;
                elapseTime += 1f;
                ableOpenBox = false;
            }
            else
            {
                ableOpenBox = true;
                timeLabel.text = "오픈가능";
            }
        }
    }

    public void resetFreeBoxTimer(float time)
    {
        timeSpan = 0f;
        elapseTime = 1f;
        startTime = time;
    }

	public void openBox(GameObject effectBox){
        int gem = int.Parse(MainManager.instance.getGem());
        if (effectBox.name.Equals("boxEffect"))
        {
            openedBox = 0;
        }
        else if (effectBox.name.Equals("box100Effect"))
		{
            if (gem >= 200)
            {
                openedBox = 1;
				SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
                GameSparksNetwork.instance.firstBox(5);
            }
            else
            {
                openedBox = 100;
            }
        }
        else if (effectBox.name.Equals("box200Effect"))
		{
            if (gem >= 1000)
            {
                openedBox = 2;
				SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
                GameSparksNetwork.instance.lootDrop(5);
            }
            else
            {
                openedBox = 100;
            }
        }


        if (openedBox == 0)
        {
            if (ableOpenBox)
            {
				SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
                GameSparksNetwork.instance.freeBox(5);
            }
            else
            {
                popUp.SetActive(true);
                popList[6].SetActive(true);

				alarmpop = Instantiate (alarm [0]) as GameObject;
				SoundManager.instance.AS[1].Play();
				alarmpop.transform.parent = alarm_panel.transform;
				alarmpop.transform.localScale = Vector3.one;
				alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "아직 시간이 남아 있습니다.";
				alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_alarm));
            }
        }
        else if (openedBox == 1 || openedBox == 2)
        {
            boxList[openedBox].SetActive(true);
			SoundManager.instance.AS[1].Play();
        }
        else
        {
            popUp.SetActive(true);
            popList[6].SetActive(true);
			alarmpop = Instantiate (alarm [0]) as GameObject;
			SoundManager.instance.AS[1].Play();
			alarmpop.transform.parent = alarm_panel.transform;
			alarmpop.transform.localScale = Vector3.one;
			alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "보석 부족합니다.";
			alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_alarm));
        }

	}

    public void closeBox()
    {
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		boxList[openedBox].SetActive(false);

        popList[0].SetActive(false);
        popUp.SetActive(false);
	}

	public void openPopBox(GameObject pop){
		popUp.SetActive(true);
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
		if (pop.name.Equals ("PopShop")) {
			SoundManager.instance.AS[1].Play();
			popList [1].SetActive (true);
			packageIndex = 0;
			spPackage.spriteName = packageName[packageIndex];
			lbPackagePrice.text = packagePrice[packageIndex];
		} else if (pop.name.Equals ("PopOption")) {
			SoundManager.instance.AS[1].Play();
			popList [2].SetActive (true);
			UserID.text = MainManager.instance.gameUser.playerID;
			if(MainManager.instance.gameUser.nickName.Equals(string.Empty)){
				NickName.text = "닉네임을 입력해 주세요";
			} else {
				NickName.text = MainManager.instance.gameUser.nickName;
			}
		} else if (pop.name.Equals ("PopReady")) {
			SoundManager.instance.AS[1].Play();
			popList [3].SetActive (true);
		}
	}

	public void closeOptionPop(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList [2].SetActive (false);
		popUp.SetActive (false);

	}

	public void closeReadyPop(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList [3].SetActive (false);
		popUp.SetActive (false);
	}

	private void Destroy_alarm1(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList [1].SetActive (true);
		Destroy (alarmpop);
	}
	private void Destroy_buy_alarm(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList [1].SetActive (true);



		Destroy (alarmpop);
	}

	private void Destroy_alarm2(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();


		Destroy (alarmpop);
	}

	private void Destroy_alarm(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popUp.SetActive (false);

		Destroy (alarmpop);
	}

	private void buy_item_alarm(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();

		Destroy (alarmpop);
	}

	public void closeend(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList [5].SetActive (false);
	}

	public void Ads(){
		if (!MainManager.instance.buy_check1) {	
			if (AdsMgr.Instance.CheckAds ()) {
				AdsMgr.Instance.ShowRewardedVideo ();
			} else {
				popUp.SetActive (true);
				popList [6].SetActive (true);
				alarmpop = Instantiate (alarm [0]) as GameObject;
				SoundManager.instance.AS[1].Play();
				alarmpop.transform.parent = alarm_panel.transform;
				alarmpop.transform.localScale = Vector3.one;
				alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "현재 동영상을 시청 하실수 없습니다.";
				alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(buy_item_alarm));
			}
		} else {
			No_R ();
		}
	}
	public void BuyLife(){
        int gem = int.Parse(MainManager.instance.getGem());
		if(!MainManager.instance.buy_check2){ 
            if (gem >= 10)
            {
                GameSparksNetwork.instance.BuyItem("health");
            }
            else
            {
                popUp.SetActive(true);
                popList[6].SetActive(true);
				alarmpop = Instantiate (alarm [0]) as GameObject;
				SoundManager.instance.AS[1].Play();
				alarmpop.transform.parent = alarm_panel.transform;
				alarmpop.transform.localScale = Vector3.one;
				alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "보석이 부족 합니다.";
				alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(buy_item_alarm));
            }
		}else{
			No_R ();
		}
	}

	public void BuySpeed(){
		if(!MainManager.instance.buy_check3){
            int gem = int.Parse(MainManager.instance.getGem());
            if (gem >= 10)
            {
                GameSparksNetwork.instance.BuyItem("speed");
            }
            else
            {
                popUp.SetActive(true);
                popList[6].SetActive(true);
				alarmpop = Instantiate (alarm [0]) as GameObject;
				SoundManager.instance.AS[1].Play();
				alarmpop.transform.parent = alarm_panel.transform;
				alarmpop.transform.localScale = Vector3.one;
				alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "보석이 부족 합니다.";
				alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(buy_item_alarm));
            }
		}else{
			No_R ();
		}
	}

	public void Ok_R(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList[4].SetActive (false);
		popUp.SetActive (true);
		popList[6].SetActive (true);
		alarmpop = Instantiate (alarm [0]) as GameObject;

		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
		SoundManager.instance.AS[1].Play();
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "구매가 완료 되었습니다.\n (게임종료시 사라집니다.)";
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_alarm2));
	}

	public void No_R(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList[4].SetActive (false);
		popUp.SetActive (true);
		popList[6].SetActive (true);
		alarmpop = Instantiate (alarm [0]) as GameObject;
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
		SoundManager.instance.AS[1].Play();
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "한번만 구매하실수 있습니다.";
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_alarm2));
	}

	public void Play_check(){
		
		popUp.SetActive (true);
		popList[6].SetActive (true);
		alarmpop = Instantiate (alarm [0]) as GameObject;

		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
		SoundManager.instance.AS[1].Play();
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "무기를 선택해 주세요.";
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_alarm2));
	}

	public void EndGame(){
		PlayerPrefs.SetFloat ("BGM", SoundManager.instance.BGM);
		PlayerPrefs.SetFloat ("Effet", SoundManager.instance.Effet);
		if (Notification) {
			PlayerPrefs.SetString ("Notification", "TRUE");
			Int64 RepeatTime = System.Convert.ToInt64 (startTime - elapseTime) * 1000;
			if (RepeatTime > 0) {
				MainManager.instance.OneTime (0, RepeatTime, "2D ground", "무료 박스를 확인하세요.");
			} 
		} else {
			PlayerPrefs.SetString ("Notification", "FALSE");
		}

		#if UNITY_EDITOR
		UnityEditor.EditorApplication.isPlaying = false;
		#else
		Application.Quit();
		#endif	
	}

	public void Home_Menu(){
		PlayerPrefs.SetFloat ("BGM", SoundManager.instance.BGM);
		PlayerPrefs.SetFloat ("Effet", SoundManager.instance.Effet);
		if (Notification) {
			PlayerPrefs.SetString ("Notification", "TRUE");
			Int64 RepeatTime = System.Convert.ToInt64 (startTime - elapseTime) * 1000;
			if (RepeatTime > 0) {
				MainManager.instance.OneTime (0, RepeatTime, "2D ground", "무료 박스를 확인하세요.");
			} 
		} else {
			PlayerPrefs.SetString ("Notification", "FALSE");
		}
	}

	public void Sound(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		if (SoundManager.instance.BGM.Equals (0)) {
			SoundManager.instance.BGM = 1;
			SoundManager.instance.SoundOn_Off ();
			SoundOff.SetActive (false);
			SoundOn.SetActive (true);
		} else {
			SoundManager.instance.BGM = 0;
			SoundManager.instance.SoundOn_Off ();
			SoundOn.SetActive (false);
			SoundOff.SetActive (true);
		}
	}

	public void Effet(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		if (SoundManager.instance.Effet.Equals (0)) {
			SoundManager.instance.Effet = 1;
			SoundManager.instance.EffetOn_Off ();
			EffetOff.SetActive (false);
			EffetOn.SetActive (true);
		} else {
			SoundManager.instance.Effet = 0;
			SoundManager.instance.EffetOn_Off ();
			EffetOn.SetActive (false);
			EffetOff.SetActive (true);
		}
	}

    public void notif()
    {
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		if(Notification){
			Notification = false;
			AdsMgr.Instance.SetEnablePush (Notification);
			NotificationOff.SetActive (true);
			NotificationOn.SetActive (false);
		}else{
			Notification = true;
			AdsMgr.Instance.SetEnablePush (Notification);
			NotificationOn.SetActive (true);
			NotificationOff.SetActive (false);
		}
	}

	public void Leaderboard(){
			GoogleManager.Instance.LeaderboardStage ("LEADERBOARD_ID");
			GoogleManager.Instance.Leaderboard ();
	}

	public void closeShopPop(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList [1].SetActive (false);
		popUp.SetActive (false);
	}

	public void btnLeftPackage(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		if (packageIndex == 0) {
			packageIndex = 3;
		} else {
			packageIndex -= 1;
		}
		spPackage.spriteName = packageName [packageIndex];
		lbPackagePrice.text = packagePrice[packageIndex];
	}

	public void btnRightPackage(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		if (packageIndex == 3) {
			packageIndex = 0;
		} else {
			packageIndex += 1;
		}
		spPackage.spriteName = packageName [packageIndex];
		lbPackagePrice.text = packagePrice[packageIndex];
	}

	public void buy(){
		popList[4].SetActive(true);
		popList[1].SetActive (false);
		switch (packageIndex) {
		case 0:
			popList [4].transform.Find ("img").GetComponent<UISprite> ().spriteName = packageName [packageIndex];
			popList [4].transform.Find ("goods_title").GetComponent<UILabel> ().text = "야생의 기운이 솟아난다!!!";
			popList [4].transform.Find ("goods_comment").GetComponent<UILabel> ().text = "해당 스킨 5개씩 지급!";
			popList [4].transform.Find ("gold").transform.Find("goods_price").GetComponent<UILabel> ().text = "KRW : 5,500";
			break;
		case 1:
			popList [4].transform.Find ("img").GetComponent<UISprite> ().spriteName = packageName [packageIndex];
			popList [4].transform.Find ("goods_title").GetComponent<UILabel> ().text = "천사 vs 악마";
			popList [4].transform.Find ("goods_comment").GetComponent<UILabel> ().text = "해당 스킨 5개씩 지급!";
			popList [4].transform.Find ("gold").transform.Find("goods_price").GetComponent<UILabel> ().text = "KRW : 5,500";
			break;
		case 2:
			popList [4].transform.Find ("img").GetComponent<UISprite> ().spriteName = packageName [packageIndex];
			popList [4].transform.Find ("goods_title").GetComponent<UILabel> ().text = "근거리 무기 세트";
			popList [4].transform.Find ("goods_comment").GetComponent<UILabel> ().text = "해당 무기 5개씩 지급";
			popList [4].transform.Find ("gold").transform.Find("goods_price").GetComponent<UILabel> ().text = "KRW : 3,300";
			break;
		case 3:
			popList [4].transform.Find ("img").GetComponent<UISprite> ().spriteName = packageName [packageIndex];
			popList [4].transform.Find ("goods_title").GetComponent<UILabel> ().text = "원거리 무기 세트";
			popList [4].transform.Find ("goods_comment").GetComponent<UILabel> ().text = "해당 무기 5개씩 지급";
			popList [4].transform.Find ("gold").transform.Find("goods_price").GetComponent<UILabel> ().text = "KRW : 3,300";
			break;
		default:
			break;
		}
	}

	public void closebuy(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList[1].SetActive (true);
		popList[4].SetActive (false);
	}

	public void Ok(){

		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		popList[4].SetActive (false);
		alarmpop = Instantiate (alarm [0]) as GameObject;
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
		SoundManager.instance.AS[1].Play();
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "구매가 완료 되었습니다.";
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_alarm1));
	}

	public void Buy_Ok(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();

		popList[4].SetActive (false);
		alarmpop = Instantiate (alarm [0]) as GameObject;

		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
		SoundManager.instance.AS[1].Play();

		popList[6].SetActive (true);
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "구매가 완료 되었습니다.";
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_buy_alarm));


	}

	public void On(){
		popUp.SetActive (true);
		popList[6].SetActive (true);
		alarmpop = Instantiate (alarm [0]) as GameObject;
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
		SoundManager.instance.AS[1].Play();
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "구매가 실패 하였습니다.";
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_alarm));
	}

	public void KaKao(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		string url = "http://channel.example/_home";
		Application.OpenURL (url);
	}

	public void KaStory(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		string url = "https://story.example/ch/game";
		Application.OpenURL (url);
	}
		

	public void GetCopon(){
		if (uiInput.label.text.Length > 12) {
			uiInput.label.text = "입력값을 넘었습니다.";
		} else {
			copon = uiInput.label.text;
		}

	}




	public void Copon_Check(){
		GameSparksNetwork.instance.Coupon (copon);
	}

	public void Copon_alarm(Boolean TF, string m){
		if (TF) {
			popUp.SetActive (true);
			popList[6].SetActive (true);
			alarmpop = Instantiate (alarm [0]) as GameObject;
			SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
			SoundManager.instance.AS[1].Play();
			alarmpop.transform.parent = alarm_panel.transform;
			alarmpop.transform.localScale = Vector3.one;
			alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = m+"잼을 얻었습니다.";
			alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_Coupon_alarm));
		}else {
			popUp.SetActive (true);
			popList[6].SetActive (true);
			alarmpop = Instantiate (alarm [0]) as GameObject;
			SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
			SoundManager.instance.AS[1].Play();
			alarmpop.transform.parent = alarm_panel.transform;
			alarmpop.transform.localScale = Vector3.one;
			alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = m;
			alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_Coupon_alarm));

		} 
	}

	private void Destroy_Coupon_alarm(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		Destroy (alarmpop);
	}



	public void getNick(){
		if (name_uiInput.label.text.Length > 8) {
			name_uiInput.label.text = "입력값을 넘었습니다.";
		} else {
			naick = name_uiInput.label.text;
		}
	}

	public void get_Nick(){
		if (name_ui.label.text.Length > 8) {
			name_ui.label.text = "입력값을 넘었습니다.";
		} else {
			naick = name_ui.label.text;
		}
	}





	public void Nick_Check_false(){
		popUp.SetActive (true);
		popList[6].SetActive (true);
		alarmpop = Instantiate (alarm [0]) as GameObject;
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
		SoundManager.instance.AS[1].Play();
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "이미 사용중인 닉네임 입니다.";
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_Nick_alarm));
	}

	private void Destroy_Nick_alarm(){
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
		SoundManager.instance.AS[1].Play();
		Destroy (alarmpop);
	}

	public void Save(){

		MainManager.instance.SetNickName (naick);
		NickName.text = naick;
		popUp.SetActive (true);
		popList[6].SetActive (true);
		alarmpop = Instantiate (alarm [0]) as GameObject;
		SoundManager.instance.AS[1].clip = SoundManager.instance.AC[10];
		SoundManager.instance.AS[1].Play();
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "설정이 완료 되었습니다.";
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_Nick_alarm));
		NickName_pop.SetActive (false);
	}
		

	public void Nick_Check(){
		GameSparksNetwork.instance.NickName_Chack (naick);
	}

	public void notresponse(){
		popUp.SetActive (true);
		popList[6].SetActive (true);
		alarmpop = Instantiate (alarm [0]) as GameObject;

		SoundManager.instance.AS[1].Play();
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = "네트워크 상태를 확인하세요.";
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_alarm2));
	}

	public void error(string error){
		popUp.SetActive (true);
		popList[6].SetActive (true);
		alarmpop = Instantiate (alarm [0]) as GameObject;

		SoundManager.instance.AS[1].Play();
		alarmpop.transform.parent = alarm_panel.transform;
		alarmpop.transform.localScale = Vector3.one;
		alarmpop.transform.Find ("comment").GetComponent<UILabel> ().text = error;
		alarmpop.transform.Find ("btn_ok").transform.Find("btton_on").GetComponent<UIButton>().onClick.Add (new EventDelegate(Destroy_alarm2));
	}

    public void buyGem()
    {
        IAPManager.instance.BuyConsumable(0);
    }

}
