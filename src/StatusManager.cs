using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UserRank
{
    public Text Name;
    public Text Score;
}

public class StatusManager : MonoBehaviour
{
    public static StatusManager Instance;

    // 랭킹 표시 UI
    public UserRank[] Rank;                 // 랭킹 슬롯
    public Image PlayerType;                // 캐릭터 타입 슬롯
    public Image Gauge;                     // 에너지 게이지
    public Transform Hearts;                // 하트 오브젝트
    public Text KillDeath;                  // 킬, 데스
    public Text RoomPlayers;                // 방에 입장한 총 플레이어 수 표시
    public Sprite[] Players;                // 캐릭터 타입 아이콘

    void Awake()
    {
        // Switches the background source to clip 2 and restarts it; needs a SoundManager already
        // in the scene.
        SoundManager.instance.AS[0].clip = SoundManager.instance.AC[2];
        SoundManager.instance.AS[0].Play();
        Instance = this;
    }

    // 랭킹 등록 및 게임 참가 유저 숫자 표시
    void Update()
    {
        // Sorts the shared player list in place every frame, so its indices change with the kill
        // order.
        GameManager.Players.Sort(SortByKills);

        // 리스트의 위에서부터 ((length))명까지 승수 리스트
        for (int i = 0; i < Rank.Length; i++)
        {
            if (i < GameManager.Players.Count)
            {
                Rank[i].Name.text = GameManager.Players[i].PlayerName;
                Rank[i].Score.text = string.Format("{0} Kills", GameManager.Players[i].Kills);
                GameManager.Players[i].SetRank(i + 1);
            }
            else
            {
                // 비어있는 등수는 이름과 점수 숨김
                Rank[i].Name.text = string.Empty;
                Rank[i].Score.text = string.Empty;
            }
        }

        // 랭킹 슬롯 수 까지만 UI 반영하고 나머지는 그룹에 빼둠
        for (int i = Rank.Length; i < GameManager.Players.Count; i++)
            GameManager.Players[i].SetRank(0);

        // 게임 진입 유저 숫자 표시
        RoomPlayers.text = string.Format("{0}/", GameManager.Players.Count);
    }

    static int SortByKills(Hero p1, Hero p2)
    {
        if (p2.Kills > p1.Kills)    return 1;
        if (p2.Kills < p1.Kills)    return -1;
        // Equal kills fall back to the instance ID, so tied players keep the same order between
        // frames because List.Sort is not stable.
        return p1.GetInstanceID().CompareTo(p2.GetInstanceID());
    }

    // 캐릭터 체력에 맞게 파란 하트 배치
    public void SetHeartObj(int hearts)
    {
        // Only switches hearts on, never off; hearts must not exceed the child count of Hearts.
        for (int i = 0; i < hearts; i++) {
            Hearts.GetChild(i).gameObject.SetActive(true);
        }

    }

    // Kill, Death 스코어
    public void SetKill(int kill)
    {
        KillDeath.text = string.Format("{0} Kills", kill);
    }

    // 캐릭터 타입
    public void SetPlayerType(int type)
    {
        // type must be a valid index into Players.
        PlayerType.sprite = Players[type];
    }

    // 에너지 게이지
    public void SetEnergy(float energy)
    {
        // Fill is energy over the selected hero's life, e.g. 30 of 60 gives 0.5.
        Gauge.fillAmount = energy / GlobalInfo.characterList[LobbyPlayer.HeroType].life;
    }

    // 데미지 받을시 하트 비활성화
    public void SetHeart(int heart)
    {
        if (Hearts.GetChild(heart) != null) {
            Hearts.GetChild(heart).gameObject.SetActive(false);
        }
    }
}
