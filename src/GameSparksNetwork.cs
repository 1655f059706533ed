/*
 * Drives the client side of a GameSparks backend: a persistent singleton component sends each
 * request, reads the "result" object or loot list from the response script data, and pushes what
 * it finds into MainManager, PopUpManager, Status_look, GameManager and GlobalInfo. Startup is a
 * chain of callbacks: init waits for the SDK to report availability, and device authentication
 * follows. After a Google Play connect succeeds, the version check leads to the balance tables and
 * then to the user data load. Several handlers separate a response with HasErrors, shown as a
 * no-response or alarm popup, from a "result" holding an "error" key, whose message is shown to
 * the player. The box openings share the itemList field, which each response replaces, and refresh
 * gems and inventory afterwards through boxOpenGetUserData.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using LitJson;

public class GameSparksNetwork : MonoBehaviour
{

    /// <summary>
    /// Cached reference, filled either lazily by the instance getter or directly by Awake.
    /// </summary>
    private static GameSparksNetwork m_instance = null;

    public static GameSparksNetwork instance
    {
        get
        {
            // Lazy lookup: returns the cached component, else the first one found in the scene,
            // else a new GameObject with the component added. A component created this way has no
            // inspector references, so touchScreen, alarm and the other GameObject fields stay
            // null on it.
            if (m_instance == null)
            {

                m_instance = GameObject.FindObjectOfType<GameSparksNetwork>();
                if (m_instance == null)
                {
                    GameObject container = new GameObject("GameSparksNetwork");
                    m_instance = container.AddComponent<GameSparksNetwork>();
                }
            }

            return m_instance;
        }
    }

    public GameObject touchScreen;
    public GameObject alarm;
    public GameObject alarm_message;
    public GameObject intro_alarm;

    public List<LootDrop> itemList;

    void Awake()
    {
        // Any instance that wakes replaces the cached reference, so the instance getter returns
        // the most recently awakened component.
        m_instance = this;

        // Keeps this object and the session listener registered below alive across scene loads.
        DontDestroyOnLoad(gameObject);

        //다른 기기에서 로그인 했을때 Request가 들어오는데 이때 실행.

        SessionTerminatedMessage.Listener = SessionTerminatedMessageReceived;
    }

    //다른기기 로그인시 라우팅
    private void SessionTerminatedMessageReceived(SessionTerminatedMessage message)
    {
        // Only activates the popup object; no re-authentication is attempted here.
        alarm_message.SetActive(true);
    }

    public void init()
    {
         // Starts the coroutine by its string name, so renaming checkGameSparks without updating
         // this string and the restart inside it breaks startup without a compile error.
         StartCoroutine("checkGameSparks");
    }

    IEnumerator checkGameSparks()
    {
        // SDK의 getAvailable 상태에 따라서 게임 접속 체크
        GS.GameSparksAvailable = (bool available) => {
            // Registers an availability handler with the SDK, then waits 0.1 s and ends; the real
            // work happens whenever the SDK invokes the handler. A false report starts the
            // coroutine again, which assigns the same handler anew, and a true report sends device
            // authentication.
            if (available == true)
            {
                gameSparksDeviceAuthenticationRequest();
            }
            else
            {
                StartCoroutine("checkGameSparks");
            }
        };
        yield return new WaitForSeconds(0.1f);
    }

    /**********************
    * Device 인증체크
    **********************/
    public void gameSparksDeviceAuthenticationRequest()
    {
        // Authenticates with the device identity; the response's UserId is handed to the ads
        // manager before Google sign-in starts.
        new DeviceAuthenticationRequest().Send((response) =>
        {
            if (!response.HasErrors)
            {
                //바인딩된 DB 에 접속
                var userId = response.UserId;

                AdsMgr.Instance.TapjoySetUserId(userId);

                // After device auth the flow continues in Google sign-in. On failure the intro
                // alarm shows and the chain stops here.
                GoogleManager.Instance.Authenticate();
            }
            else {
                intro_alarm.SetActive(true);
            }
                        
        });
    }

    
    /**********************
    * 게임 버전 체크
    **********************/
    public void gameVersionCheck()
    {
        // Sends Constants.gameVersion to the server's version check; the reply's "result" object
        // is mapped onto Version with LitJson.
        new LogEventRequest_CheckVersion().Set_version(Constants.gameVersion).Send((response) =>
        {
            if (!response.HasErrors)
            {
                GSData data = response.ScriptData;

                //java 파싱
                string result = data.GetGSData("result").JSON.ToString();
                Version version = JsonMapper.ToObject<Version>(result);
                // setVersion stores the version before the match is tested, so MainManager holds
                // it even when the versions differ.
                MainManager.instance.setVersion(version);

                if (version.result == true){ //버전 일치 시
                    //자연재화 테이블 버전 체크
                    checkBalance(Constants.balanceVersion);
                }
                else { //버전 불일치
                    // A mismatch stops the startup chain at this alarm; no balance tables or user
                    // data are requested.
                    alarm.SetActive(true);
                }
            }
            else {
                //게임서버 다운(서버 에러)
                intro_alarm.SetActive(true);
            }
        });
                
    }


    /******************
    * Load User Data
    ******************/
    public void getUserData()
    {
        // Full user load for the startup chain and the main menu: user fields, inventory and
        // notice messages are all read from the same "result" object.
        new LogEventRequest_GetUserData().Send((response) => {
            if (!response.HasErrors) {

                GSData data = response.ScriptData;


                string result = data.GetGSData("result").JSON.ToString(); //java로 변환하기 위한 처리
                // The three rotation strings are read straight from result.rotation and written
                // over the deserialized User's rotation fields, so the values MainManager receives
                // come from these GSData lookups.
                string inGameRotationCha = data.GetGSData("result").GetGSData("rotation").GetString("rotationCha");
                string inGameRotationWea1 = data.GetGSData("result").GetGSData("rotation").GetString("rotationWea1");
                string inGameRotationWea2 = data.GetGSData("result").GetGSData("rotation").GetString("rotationWea2");

                //java 파싱
                User user = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(result);
                user.rotationCha = inGameRotationCha;
                user.rotationWea1 = inGameRotationWea1;
                user.rotationWea2 = inGameRotationWea2;
                MainManager.instance.setUser(user);


                string renewal = data.GetGSData("result").GetGSData("goods").JSON.ToString();
                // goods is read as a map from item key to integer count; a non-integer value makes
                // the deserialization throw inside the callback.
                Dictionary<string, int> getHavelist = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, int>>(renewal);
                double chaNum = getHavelist[user.chaSelected];
                MainManager.instance.setInven(getHavelist);

                //공지사항 메세지
                string msg = data.GetGSData("result").GetGSData("msg").JSON.ToString();
                Dictionary<string, string> msgList = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(msg);
                MainManager.instance.setMsgs(msgList);

                //유저 데이터 GET 이후 터치
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
                {
                    //터치스크린 활성화
                    touchScreen.SetActive(true);
                }
            }

            else {
                 if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
                {
                    //10개 이상 로드 에러시--- IntroScene
                    intro_alarm.SetActive(true);
                }
                else {
                    //10개 미만 로드 에러시--- MainScene
                    PopUpManager.instance.notresponse();
                }
            }
        });
    }
    
    
    /********************************
    * Start To Game
    *******************************/
    public void startGame(int hero_Type)
    {
        int heroIndex = hero_Type;

        // The character key is 1-based: hero_Type 0 gives "charac1", and hero_Type 2 gives
        // "charac3".
        string heroCharacter = "charac" + (heroIndex + 1).ToString();

        int equip_size = MainManager.instance.equipWeaponList.Count;
        string equip_char1 = "none";
        string equip_char2 = "none";
        string equip_char3 = "none";
        string equip_char4 = "none";

        // Fills up to four weapon slots from equipWeaponList in order. With two weapons equipped,
        // slots 1 and 2 get their sprite names and slots 3 and 4 stay "none"; entries past the
        // fourth are ignored.
        for (int i = 0; i < equip_size; i++)
        {
            if (i == 0) {
                equip_char1 = MainManager.instance.equipWeaponList[i].SpriteName;
            }
            else if (i == 1)
            {
                equip_char2 = MainManager.instance.equipWeaponList[i].SpriteName;
            }
            else if (i == 2)
            {
                equip_char3 = MainManager.instance.equipWeaponList[i].SpriteName;
            }
            else if (i == 3)
            {
                equip_char4 = MainManager.instance.equipWeaponList[i].SpriteName;
            }
        }
        
        // The server validates the loadout; the match starts only when the result carries no
        // "error" key.
        new LogEventRequest_startGame().Set_useCharacter(heroCharacter).Set_useWeapon1(equip_char1).Set_useWeapon2(equip_char2).Set_useWeapon3(equip_char3).Set_useWeapon4(equip_char4).Send((response) => {
            if (!response.HasErrors)
            {
                GSData data = response.ScriptData;

                string result = data.GetGSData("result").JSON.ToString(); //java로 변환하기 위한 처리
                Debug.Log(result);

                JsonData jsonData = JsonMapper.ToObject(result);
                if (!JsonDataContainsKey(jsonData, "error")) {
                    // The launcher is looked up by the "UI Root" object name when the response
                    // arrives, so that object must exist in the active scene at that moment.
                    GameObject.Find("UI Root").GetComponent<Launcher>().StartGame();
                }
                else
                {
                    string errorStr = data.GetGSData("result").GetString("error");
                    PopUpManager.instance.error(errorStr);
                }
            }

            else
            {
                PopUpManager.instance.notresponse();
            }
        });
    }
    
    /// <summary>
    /// Returns true only when data is a JSON object that has the key; null, arrays and primitive
    /// values all give false.
    /// </summary>
    public static bool JsonDataContainsKey(JsonData data, string key)
    {
        bool result = false;
        if (data == null)
            return result;

        // Arrays and primitive values are ruled out before the value is viewed as a dictionary.
        if (!data.IsObject)
            return result;

        IDictionary tdictionary = data;
        if (tdictionary == null)
            return result;

        if (tdictionary.Contains(key))
        {
            result = true;
        }
        return result;
    }
    
    
    //킬수값 전송
    public void gameResult(string killnum)
    {
        // The kill count travels as a string. On success, the reward gem count is read and a
        // second user load is started with it.
        new LogEventRequest_gameResult().Set_kills(killnum).Send((response) => {
            if (!response.HasErrors)
            {
                GSData data = response.ScriptData;

                string result = data.GetGSData("result").JSON.ToString(); //java로 변환하기 위한 처리
                Debug.Log(result);

                JsonData jsonData = JsonMapper.ToObject(result);
                if (!JsonDataContainsKey(jsonData, "error")) {
                    int rewardGem = (int)data.GetGSData("result").GetInt("rewardGem");
                    Debug.Log(rewardGem);
                    // Example: rewardGem 30 is passed as "30" and reaches GameManager.setGem only
                    // after the reload answers successfully. ShowResult on the next line runs at
                    // once, before that answer arrives, and a failed reload never calls setGem.
                    getUserData(rewardGem.ToString());
                    GameManager.Instance.ShowResult(true);
                }
                else {
                    string errorStr = data.GetGSData("result").GetString("error");
                    GameManager.Instance.Error_on(errorStr);
                }
            }

            else {
                GameManager.Instance.responsepop(); // the match has its own no-response popup
            }
        });
    }
    

    /*********************************
     * Load User Data
     ********************************/
    public void getUserData(string gem) {

        // Match-side variant of the user load: it does the same parsing as getUserData(), with no
        // scene check or touch screen, and forwards the gem string to GameManager after
        // MainManager is updated.
        new LogEventRequest_GetUserData().Send((response) => {
            if (!response.HasErrors)
            {

                GSData data = response.ScriptData;

                string result = data.GetGSData("result").JSON.ToString();

                //게임씬에 ChaRotationSelected 덮어쓰기 방지
                string inGameRotationCha = data.GetGSData("result").GetGSData("rotation").GetString("rotationCha");
                string inGameRotationWea1 = data.GetGSData("result").GetGSData("rotation").GetString("rotationWea1");
                string inGameRotationWea2 = data.GetGSData("result").GetGSData("rotation").GetString("rotationWea2");

                //java 파싱
                Debug.Log(result);
                User user = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(result);
                user.rotationCha = inGameRotationCha;
                user.rotationWea1 = inGameRotationWea1;
                user.rotationWea2 = inGameRotationWea2;

                MainManager.instance.setUser(user);


                string renewal = data.GetGSData("result").GetGSData("goods").JSON.ToString();
                Dictionary<string, int> getHavelist = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, int>>(renewal);
                double chaNum = getHavelist[user.chaSelected];
                MainManager.instance.setInven(getHavelist);

                string msg = data.GetGSData("result").GetGSData("msg").JSON.ToString();
                Dictionary<string, string> msgList = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(msg);
                MainManager.instance.setMsgs(msgList);

                GameManager.Instance.setGem(gem);
            }
            else {
                PopUpManager.instance.notresponse();
            }
        });
    }

    /***********************
     * Coupon
     ***********************/
    public void Coupon(string couponNo)
    {
        // On success the "success" value is the gem string; it is stored, then re-read through
        // getGem before the status bar and coupon popup are refreshed. A rejected code sends its
        // error text to the same popup with false.
        new LogEventRequest_eventEnterCoupon().Set_couponNo(couponNo).Send((response) => {
            if (!response.HasErrors)
            {

                GSData data = response.ScriptData;

                string result = data.GetGSData("result").JSON.ToString();

                JsonData jsonData = JsonMapper.ToObject(result);
                if (!JsonDataContainsKey(jsonData, "error")) {
                    string gem = data.GetGSData("result").GetString("success");
                    MainManager.instance.setGem(gem);

                    MainManager.instance.getGem();
                    Status_look.instance.setGem();
                    PopUpManager.instance.Copon_alarm(true, gem);
                }
                else
                {
                    string gem = data.GetGSData("result").GetString("error");
                    PopUpManager.instance.Copon_alarm(false, gem);
                }
            }
            else
            {
                PopUpManager.instance.notresponse();
            }

        });
    }

    public void BuyItem(string name)
    {
        // The server performs the purchase, and the returned user gem count is parsed with
        // int.Parse, which throws on non-numeric text, before the balance display is refreshed.
        new LogEventRequest_eventPurchaseItems().Set_itemName(name).Send((response) => {
            if (!response.HasErrors)
            {
                GSData data = response.ScriptData;

                string result = data.GetGSData("result").JSON.ToString();

                JsonData jsonData = JsonMapper.ToObject(result);
                if (!JsonDataContainsKey(jsonData, "error")) {
                    string gem = data.GetGSData("result").GetGSData("user").GetString("gem");
                    MainManager.instance.setHaveGem(int.Parse(gem));
                    Status_look.instance.setGem();

                    // Any name other than "health" is treated as the speed item, so a new item
                    // name needs its own branch here.
                    if (name.Equals("health")) { //donate
                        MainManager.instance.buyLifes(true);
                    }
                    else {                       //Speed
                        MainManager.instance.buyspeed(true);
                    }

                    //팝업 처리
                    PopUpManager.instance.Ok_R();
                }
                else
                {
                    string error = data.GetGSData("result").GetString("error");
                    PopUpManager.instance.error(error);
                }
            }
            else
            {
                PopUpManager.instance.notresponse();
            }
        });
    }

    /***********************
     * GooglePlayConnectRequest
     ***********************/
    public void GooglePlayConnectRequest(string displayName, string code)
    {

        // Exchanges the Google sign-in code and display name for a GameSparks session. Under OAuth
        // 2, the redirect URI sent here has to match the one used to obtain the code.
        new GooglePlayConnectRequest().SetCode(code).SetDisplayName(displayName).SetRedirectUri("http://localhost/oauth2callback").Send((response) => {
            if (!response.HasErrors)
            {

                var authToken = response.AuthToken;
                var displayNameClient = response.DisplayName;
                var newPlayer = response.NewPlayer;
                var scriptData = response.ScriptData;
                var switchSummary = response.SwitchSummary;

                //바인딩된 DB 에 접속
                var userId = response.UserId;

                // On success the session's UserId goes to the ads manager, and the startup chain
                // moves on to the version check.
                AdsMgr.Instance.TapjoySetUserId(userId);

                //지속토큰 게임 라우팅
                gameVersionCheck();
            }

            else
            {
                intro_alarm.SetActive(true);
                // On failure the intro alarm is shown and device authentication is sent again,
                // which restarts the chain from the device login.
                gameSparksDeviceAuthenticationRequest();
            }
        });
    }


    public void freeBox(long amount) {
        new LogEventRequest_freeBox().Set_amount(amount).Send((response) => {
            if (!response.HasErrors)
            {
                // itemList is replaced rather than cleared, so code still holding the old list
                // keeps the previous drop.
                itemList = new List<LootDrop>();

                GSData data = response.ScriptData;

                //데이터 분할
                List<GSData> lootDrop = data.GetGSDataList("lootDrop");
                foreach (GSData itemdata in lootDrop)
                {
                    // Each shortCode is a six-letter prefix plus a number: "charac3" gives type
                    // "charac" and id 3, and "weapon12" gives "weapon" and 12. Any other prefix
                    // leaves the type empty, and a code shorter than six characters or with a
                    // non-numeric tail makes Substring or int.Parse throw.
                    string kind = itemdata.GetString("shortCode");
                    string type = string.Empty;

                    if (kind.Contains("charac"))
                    {
                        type = "charac";
                    }
                    if (kind.Contains("weapon"))
                    {
                        type = "weapon";
                    }

                    // The amount is read as a long and re-parsed as an int, so a value beyond int
                    // range throws.
                    string count = itemdata.GetLong("amount").ToString();
                    itemList.Add(new LootDrop(int.Parse(kind.Substring(6)), int.Parse(count), type));
                }

                PopUpManager.instance.popUp.SetActive(true);
                PopUpManager.instance.popList[0].SetActive(true);
                // The free box also shows the first box visual and restarts its timer, which
                // firstBox and lootDrop do not do.
                PopUpManager.instance.boxList[0].SetActive(true);

                //타이머 리셋
                PopUpManager.instance.resetFreeBoxTimer(21600f); //6시간 Timer 리셋
                // Refreshes gems, inventory and the status view after the popup opens; the refresh
                // is a separate request that answers later.
                boxOpenGetUserData();
            }

            else
            {
                PopUpManager.instance.notresponse();
            }
        });
    }

    /**************************************
     * Name Chack
     **************************************/
    public void NickName_Chack(string NickName)
    {
        // Asks the server to set the nickname. A non-zero status saves it and updates the local
        // user, and zero shows the refusal popup, so the local name changes only after the server
        // accepts it.
        new LogEventRequest_setNickName().Set_nickName(NickName).Send((response) =>
        {
            if (!response.HasErrors)
            {

                GSData data = response.ScriptData;

                string result = data.GetGSData("result").JSON.ToString();

                JsonData jsonData = JsonMapper.ToObject(result);
                if (!JsonDataContainsKey(jsonData, "error")) {
                    float _success = (float)data.GetGSData("result").GetFloat("status");
                    if (_success != 0) {
                        PopUpManager.instance.Save();
                        MainManager.instance.gameUser.nickName = NickName;
                    }
                    else
                    {
                        PopUpManager.instance.Nick_Check_false();
                    }
                }
                else
                {
                    string error = data.GetGSData("result").GetString("error");
                    PopUpManager.instance.error(error);
                }
            }
            else
            {
                PopUpManager.instance.notresponse();
            }

        });
    }


    public void firstBox(long amount)
    {
        // Uses the same drop parsing as freeBox, but shows only the popup and its first page and
        // resets no timer.
        new LogEventRequest_firstBox().Set_amount(amount).Send((response) => {
            if (!response.HasErrors)
            {
                itemList = new List<LootDrop>();

                GSData data = response.ScriptData;

                //데이터 분할
                List<GSData> lootDrop = data.GetGSDataList("lootDrop");
                foreach (GSData itemdata in lootDrop)
                {
                    string kind = itemdata.GetString("shortCode");
                    string type = string.Empty;

                    if (kind.Contains("charac"))
                    {
                        type = "charac";
                    }
                    if (kind.Contains("weapon"))
                    {
                        type = "weapon";
                    }

                    string count = itemdata.GetLong("amount").ToString();
                    itemList.Add(new LootDrop(int.Parse(kind.Substring(6)), int.Parse(count), type));
                }

                PopUpManager.instance.popUp.SetActive(true);
                PopUpManager.instance.popList[0].SetActive(true);

                boxOpenGetUserData();
            }

            else
            {
                PopUpManager.instance.notresponse();
            }
        });
    }

    public void lootDrop(long amount)
    {
        // This is a third copy of the drop parsing, so a change to the shortCode format must be
        // made in freeBox, firstBox and here alike.
        new LogEventRequest_lootDrop().Set_amount(amount).Send((response) => {
            if (!response.HasErrors)
            {
                itemList = new List<LootDrop>();

                GSData data = response.ScriptData;

                //데이터 분할
                List<GSData> lootDrop = data.GetGSDataList("lootDrop");
                foreach (GSData itemdata in lootDrop)
                {
                    string kind = itemdata.GetString("shortCode");
                    string type = string.Empty;

                    if (kind.Contains("charac"))
                    {
                        type = "charac";
                    }
                    if (kind.Contains("weapon"))
                    {
                        type = "weapon";
                    }

                    string count = itemdata.GetLong("amount").ToString();
                    itemList.Add(new LootDrop(int.Parse(kind.Substring(6)), int.Parse(count), type));
                }

                PopUpManager.instance.popUp.SetActive(true);
                PopUpManager.instance.popList[0].SetActive(true);

                boxOpenGetUserData();
            }

            else
            {
                PopUpManager.instance.notresponse();
            }
        });
    }

    /*********************************
     * Load User Data
     ********************************/
    public void boxOpenGetUserData()
    {
        // Lighter reload after box openings and purchases: only the gem count and inventory are
        // copied into MainManager, then five Status_look views are redrawn. The User object itself
        // is not stored.
        new LogEventRequest_GetUserData().Send((response) => {
            if (!response.HasErrors)
            {

                GSData data = response.ScriptData;

                string result = data.GetGSData("result").JSON.ToString();

                //java 파싱
                User user = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(result);

                MainManager.instance.setHaveGem(user.gem);

                string packageInfo = data.GetGSData("result").GetGSData("goods").JSON.ToString();
                Dictionary<string, int> getHavelist = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, int>>(packageInfo);
                MainManager.instance.setInven(getHavelist);

                Status_look.instance.setUserChaHaveCount();
                Status_look.instance.setGem();
                Status_look.instance.setRotationCha();
                Status_look.instance.setUserWeaponHaveCount();
                Status_look.instance.setRotationWeapon();
            }
            else
            {
                PopUpManager.instance.notresponse();
            }
        });
    }

    public void eventPurchasePKG(string signature, string signedData, string os, string receipt, string productId, string currencyCode, double curProductPrice)
    {
        // Only os, signature, signed data and receipt reach the server; productId, currency code
        // and price are used locally for purchase tracking once the server accepts.
        new LogEventRequest_eventPurchasePKG().Set_os(os).Set_signature(signature).Set_signData(signedData).Set_receipt(receipt)
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    GSData data = response.ScriptData;

                    string result = data.GetGSData("result").JSON.ToString();

                    // The reload starts before tracking and the success popup but answers
                    // asynchronously, so the popup can appear before the new balance does.
                    boxOpenGetUserData();
                    
                    AdsMgr.Instance.TapJoyTrackPurchase(productId, currencyCode, curProductPrice, null);
                    PopUpManager.instance.Buy_Ok();
                }
                else
                {
                    PopUpManager.instance.notresponse();
                }
            });
    }

    public void offobj()
    {
        // Hides the version alarm and the intro alarm; alarm_message from a terminated session is
        // left as it is.
        alarm.SetActive(false);
        intro_alarm.SetActive(false);
    }

    public void checkBalance(string version)
    {
        // Downloads the balance tables for Constants.balanceVersion. One Character is appended per
        // entry of result.characters and one CharWeapon per entry of result.weapons, in server
        // order.
        new LogEventRequest_checkBalance().Set_version(version).Send((response) => {
            if (!response.HasErrors)
            {
                GSData data = response.ScriptData;

                string result = data.GetGSData("result").JSON.ToString(); //java로 변환하기 위한 처리

                //캐릭터 테이블 파싱
                List<GSData> characters = data.GetGSData("result").GetGSDataList("characters");

                for (int i = 0; i < characters.Count; i++)
                {
                    // Each entry is round-tripped through its JSON text into LitJson so fields can
                    // be read by name. A missing key or non-numeric text throws and stops the
                    // chain before getUserData.
                    JsonData list = JsonMapper.ToObject(characters[i].JSON.ToString());

                    Character characterInfo = new Character();
                    characterInfo.life = float.Parse(list["life"].ToString());
                    characterInfo.power = float.Parse(list["power"].ToString());
                    characterInfo.strength = float.Parse(list["strength"].ToString());
                    characterInfo.speed = float.Parse(list["speed"].ToString());
                    characterInfo.hprate = int.Parse(list["hprate"].ToString());
                    characterInfo.spdrate = int.Parse(list["spdrate"].ToString());

                    GlobalInfo.characterList.Add(characterInfo);

                }

                List<GSData> weapons = data.GetGSData("result").GetGSDataList("weapons");

                for (int j = 0; j < weapons.Count; j++)
                {
                    JsonData list = JsonMapper.ToObject(weapons[j].JSON.ToString());

                    CharWeapon weaponInfo = new CharWeapon();

                    weaponInfo.attackPower = float.Parse(list["attackPower"].ToString());
                    weaponInfo.attackRange = float.Parse(list["attackRange"].ToString());
                    weaponInfo.attackSpeed = float.Parse(list["attackSpeed"].ToString());
                    weaponInfo.reloadTime = float.Parse(list["reloadTime"].ToString());
                    weaponInfo.bulletCount = int.Parse(list["bulletCount"].ToString());
                    weaponInfo.price = int.Parse(list["price"].ToString());
                    weaponInfo.weaponName = list["name"].ToString();
                    weaponInfo.etc = int.Parse(list["etc"].ToString());

                    GlobalInfo.weaponList.Add(weaponInfo);

                }
                
                // The user load runs only after both tables are parsed, so it ends the startup
                // chain and, in scene 0, enables the touch screen.
                getUserData();

            }
            else
            {
                intro_alarm.SetActive(true);
            }
        });
    }
}
