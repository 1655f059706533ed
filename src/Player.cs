using UnityEngine;

/// <summary>
/// Networked hero: the owner moves from input and sends position and velocity, and remote copies
/// extrapolate from what they receive.
/// </summary>
public class Player : MonoBehaviour
{
    float lastSynchronizationTime = 0f; //동기화 할 주기
    float syncDelay = 0f; //오차값
    float syncTime = 0f; //얼마나 지났는지 시간으로 구함

    Vector3 syncStartPosition = Vector3.zero;//새로운 Player 움직임 시작점
    Vector3 syncEndPosition = Vector3.zero; //움직임 종료 지점

    Rigidbody body; //케릭터의 리지드바디 튜닝할때 추가

    public UIButton Left;
    public UIButton Right;
    public UIButton Jump;

    public float speed = 6; //움직임 
    bool isJump = false; //점프 체크

    void Start()
    {
        body = GetComponent<Rigidbody>(); //리지드바디 참조

        //mine값이 true일때 즉 로컬 플레이어일때 UI Root 안에있는 버튼 불러옴
        if (GetComponent<NetworkView>().isMine)
        {
            Left = GameObject.Find("UI Root/Left").GetComponent<UIButton>();
            Right = GameObject.Find("UI Root/Right").GetComponent<UIButton>();
            Jump = GameObject.Find("UI Root/Jump").GetComponent<UIButton>();
        }

        //mine값이 false일때 즉 리모트 플레이어일때 상황에서는 로컬이 아니기 때문에 
        //리지드바디의 중력 처리 해제
        body.useGravity = GetComponent<NetworkView>().isMine;
    }

    //데이터가 주고 받을때 변수와 데이터를 추가로 패키징
    void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        Vector3 syncPosition = Vector3.zero;
        Vector3 syncVelocity = Vector3.zero;

        //mine값이 true일때 즉 리지드바디의 포지션을 주는 쪽 일때
        if (stream.isWriting)
        {
            //리지드바디의 position값을 먼저 통신
            syncPosition = body.position;
            // Order matters: position first, then velocity. The reader must deserialize in the
            // same order.
            stream.Serialize(ref syncPosition);

            //그 다음으로 리지드바디의 velocity(속도)값을 통신
            syncVelocity = body.velocity;
            stream.Serialize(ref syncVelocity);
        }

        else //받는 쪽 일때
        {   //즉 서버에서 변경된 위치값을 받아서 
            stream.Serialize(ref syncPosition);
            stream.Serialize(ref syncVelocity);

            //시간 초기화
            syncTime = 0;
            // The gap between the last two packets. It serves both as the extrapolation time and
            // as the interpolation length.
            syncDelay = Time.time - lastSynchronizationTime;
            lastSynchronizationTime = Time.time;

            //움직임 시작 끝 포지션 값을 Player의 손실된 위치와 
            syncEndPosition = syncPosition + syncVelocity * syncDelay;
            syncStartPosition = body.position;
        }

    }

    void Awake()
    {
        lastSynchronizationTime = Time.time; //마지막 동기화 시간
    }

    void Update()
    {
        //로컬 플레이어이면 사용자가 입력하는대로 움직이는 InputMovement() 함수 사용.
        if (GetComponent<NetworkView>().isMine)
        {
            InputMovement();
        }
        else SyncedMovement(); // a remote copy glides toward its synced position
    }

    void InputMovement()
    {//input키의 오른쪽 혹은 Right가 눌렸다면
        // Right and Left are assigned only on the owning client. On the owner this dereferences
        // them, so the UI buttons must exist at those paths.
        if (Input.GetKey(KeyCode.RightArrow) || Right.state == UIButtonColor.State.Pressed) 
        {   //player의 body 위치에  오른쪽으로 speed값만큼 계속 위치시킴
            body.MovePosition(body.position + Vector3.right * speed * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.LeftArrow) || Left.state == UIButtonColor.State.Pressed)
        {   //player의 body 위치에  왼쪽으로 speed값만큼 계속 위치시킴
            body.MovePosition(body.position - Vector3.right * speed * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.UpArrow) || Jump.state == UIButtonColor.State.Pressed)
        {   //점프 중일 때 
            if (isJump == false)
            {
                //player의 수직 움직임의 경우 충돌판정이 필요하여 리지드바디의 Y축 움직임이 0일경우 체크
                if (body.velocity.y == 0)
                {
                    body.AddForce(Vector3.up * 500); //위방향으로 포물선 운동
                    isJump = true;
                }
            }
        }
        else //점프가 끝이나면 체크했던 isJump를 false처리
        {
            isJump = false;
        }
    }

    //데이터를 주고받을때 손실 데이터를 수정
    //주기적인 동기화 작업을 시간과 속도로 처리
    void SyncedMovement()
    {       //마지막 동기화 타임으로 부터의 시간차
        syncTime += Time.deltaTime; 

        //리지드바디의 position값을에 업데이트 하는 방식 
        body.position = Vector3.Lerp(syncStartPosition, syncEndPosition, syncTime / syncDelay); 
    }
}
