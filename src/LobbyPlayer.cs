/*
 * Shows the player's chosen hero in the lobby and swaps it when another hero button is picked.
 * Start reads the selected character from MainManager, turns it into a zero-based index and calls
 * StartHero. StartHero spawns that hero's prefab as a child, slides this object down and then
 * starts its Spine animation. SetPlayer and SetPlayerChar replace the spawned body, move the
 * "Cover" marker between the HeroButtons and restart the current animation on the new skeleton.
 * HeroType is static, so the last selection outlives this component.
 */
using UnityEngine;


[System.Serializable]
public class LobbyPlayer : MonoBehaviour
{

	private static LobbyPlayer m_Instance;

	public static LobbyPlayer instance{
		get{
			if(m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(LobbyPlayer)) as LobbyPlayer;
			}
			return m_Instance;
		}
	}

	// 프리팹으로 GameObject 등록
	public static int HeroType;
	public int Hero_Type;

	public static GameObject[] HeroPrefabs;
	public GameObject[] HeroAssets;
	public GameObject[] HeroButtons;

	//Body
	private GameObject Body;
	private Spine.Unity.SkeletonAnimation sprAnim;
	private string currentAnimation = "wait";

	void Start() 
	{
		// HeroPrefabs is static, so only the first LobbyPlayer to start fills it, and it is kept
		// across later scene loads.
		if(HeroPrefabs == null)
		{
			HeroPrefabs = new GameObject[HeroAssets.Length];
			for (int i = 0; i < HeroAssets.Length; i++)
				HeroPrefabs[i] = HeroAssets[i];
		}

		getUserChaSelected();
	}

	public void getUserChaSelected()
	{
		string res_cha = MainManager.instance.gameUser.chaSelected;
		// Drops the six-character prefix, so "charac3" gives "3"; the full string is still the
		// inventory key used on the next line.
		string cha = res_cha.Substring(6);
		int cha1 = MainManager.instance.gameInven[res_cha];

		string res_cha_t = MainManager.instance.gameUser.rotationCha;
		string cha_t = res_cha_t.Substring(6);

		// When the inventory count for the selected character is zero or less, the number taken
		// from rotationCha is used instead.
		if(cha1 <=0)
		{
			cha1 = System.Convert.ToInt32(cha_t);
		}
		else
		{
			cha1 = System.Convert.ToInt32(cha);
		}

		// Character numbers start at 1 and the arrays at 0, so "charac3" becomes index 2.
		HeroType = cha1 - 1;
		StartHero(HeroType);
	}

	public void StartHero(int HeroType)
	{
		HeroButtons[HeroType].transform.Find("Cover").gameObject.SetActive(true);
		this.Body = Instantiate(HeroAssets[HeroType], transform) as GameObject;
		// Layer 5 is Unity's built-in UI layer.
		this.Body.layer = 5;
		// Fetched after Instantiate so the new body's skeleton is found; the tween below calls
		// Player when it ends, and Player relies on this reference.
		sprAnim = GetComponentInChildren<Spine.Unity.SkeletonAnimation> ();
		
		LeanTween.moveLocalY(gameObject, -260, 0.7f).setOnComplete(Player).setEase(LeanTweenType.easeInCirc);

		Status_look.instance.character (HeroType);
		Status_look.instance.setting_Weapon ();
	}	

	public void SetPlayer(GameObject target)
	{
		// The previous button is uncovered using the static HeroType before it is overwritten.
		HeroButtons[HeroType].transform.Find("Cover").gameObject.SetActive(false);
		// The index is the part of the button name after its first two characters.
		HeroType = int.Parse(target.name.Substring(2)); //캐릭터 버튼 enum의 순서와 맞추기 위한
		if(HeroAssets[HeroType]!=null)
		{
			target.transform.Find("Cover").gameObject.SetActive(true);
			PlayerPrefs.SetInt("HEROTYPE", HeroType);
			// DestroyImmediate removes the old body at once; with a deferred Destroy,
			// GetComponentInChildren below could still return the old skeleton.
			DestroyImmediate(this.Body); 
			this.Body = Instantiate(HeroAssets[HeroType], transform) as GameObject;
			sprAnim = GetComponentInChildren<Spine.Unity.SkeletonAnimation> ();
			Player();
		}
	}

	public void SetPlayerChar(int index)
	{
		// Unlike SetPlayer, every cover is cleared, and the static HeroType and the saved
		// "HEROTYPE" value are left unchanged.
		for(int i=0; i<HeroButtons.Length; i++)
		{
			HeroButtons[i].transform.Find("Cover").gameObject.SetActive(false);
		}
		if(HeroAssets[index]!=null)
		{
			HeroButtons[index].transform.Find("Cover").gameObject.SetActive(true);
			DestroyImmediate(this.Body); 
			this.Body = Instantiate(HeroAssets[index], transform) as GameObject;
			sprAnim = GetComponentInChildren<Spine.Unity.SkeletonAnimation> ();
			Player();

			Status_look.instance.character(index);
		}
	}

	public void SetAnimation(string animName)
	{
		// The name is kept, so bodies spawned later start with this same animation.
		currentAnimation = animName;
		Player ();
	}

	/// <summary>
	/// Clears all tracks and state, then loops currentAnimation on track 0.
	/// </summary>
	private void Player()
	{
		sprAnim.state.ClearTracks ();
		sprAnim.ClearState ();
		sprAnim.state.SetAnimation (0, currentAnimation, true);
	}
}
