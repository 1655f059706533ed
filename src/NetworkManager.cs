using UnityEngine;

/// <summary>
/// Legacy Unity Networking matchmaking: finds a host of this game type and name on the master
/// server, connects to it, and spawns the local hero.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    private HostData[] hostList;

    private const string typeName = "LostWeapon"; //게임타입

    private const string gameName = "TestGame"; //게임이름

    private static NetworkManager instance; 

    public static NetworkManager Instance{
        get{
            return instance;
        }
    }

    public GameObject HeroPrefab; //각각의 방 인스턴스 할 수 있는 프리팹

    void Start()
    {
        instance = this;

        // Objects on layer 8 pass through each other, so spawned players do not collide.
        Physics.IgnoreLayerCollision(8, 8);
    }


    public void StartConnect()
    {
         MasterServer.RequestHostList(typeName);  //타입 이름 주고 요청 -->> 라우팅. 
    }


    //MasterServerEvent는 서버 상태 변화를 알려주는데 사용
    void OnMasterServerEvent(MasterServerEvent msEvent)
    {
        if (msEvent == MasterServerEvent.HostListReceived) //변화를  MasterServerEvent.HostListReceived로 넘어올때
        {
            hostList = MasterServer.PollHostList(); //합류한 방에 대한 정보

            for (int i = 0; i < hostList.Length; i++) //for문으로 전체 목록을 훑어서
            {
                // Joins the first host whose name matches exactly. Without a match nothing happens
                // and no retry is made.
                if (hostList[i].gameName.Equals(gameName))//합류한 게임의 이름이 같은지 체크 
                {
                    Network.Connect(hostList[i]); //똑같은 이름을 가진 게임의 정보를 가지고 옴.
                    break;
                }
            }
        }
    }
    //serverList의 리스트에서 클릭된 서버로 호스트 연결
    void OnConnectedToServer()
    {
        SpawnPlayer();
    }

    void SpawnPlayer() 
    {
        // Network.Instantiate creates the prefab on every peer, in group 0.
        Network.Instantiate(HeroPrefab, new Vector3(0, 0, 0), Quaternion.identity, 0);
    }
}
