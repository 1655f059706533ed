/*
 * Holds the game's audio sources and clips and sets their volumes from saved preferences. Other
 * scripts reach it through the static instance property and swap clips on AS[0] for background
 * music, while AS[1] carries the effects. Start marks the object to survive scene loads, then
 * reads the "BGM" and "Effet" keys and pushes them into the two sources through SoundOn_Off and
 * EffetOn_Off.
 */
using UnityEngine;
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Filled on first use by the instance property and kept until the object is destroyed.
    /// </summary>
    private static SoundManager m_Instance;
    //audiosource  0번은 배경음악관련,1번은  효과음관련
    public AudioSource[] AS;
    //audioClip 0번은 타이틀,1번은 게임.2번은 로비 롱라인,3번은 로비쇼트
    public AudioClip[] AC;
    // Weapon sound effects, numbered on after AC[12] in the order of Hero.PlayAction's cases.
    public enum Effects { axe = 13, bamboo, bazooka, bow, chainsaw, chainsaw_2, chainsaw_3, club, dagger, grenade, handgun, mace, rifle, sniper, shuriken, sniper_2, stund, sword, sword_2, sword_3, blowgun, crossbow, firebomb, frypan, ironclaw, lira, longbow, raygun, speargun, toyhammer, trident, whip, cuttingspear, cuttingspear_2, cuttingspear_3, lightsaber, lightsaber_2, lightsaber_3, scythe }

    /// <summary>
    /// Background music volume that SoundOn_Off copies to AS[0]; it starts at 0.5 when no
    /// preference is saved.
    /// </summary>
    public float BGM;
    /// <summary>
    /// Effects volume that EffetOn_Off copies to AS[1]; it starts at 1 when no preference is saved.
    /// </summary>
    public float Effet;


    public static SoundManager instance
    {
        get
        {
            // Searches the loaded objects only on first access or after the cached object is
            // destroyed; it returns null if no SoundManager exists.
            if (m_Instance == null) {
                m_Instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }
            return m_Instance;
        }
    }
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        if (!PlayerPrefs.HasKey("BGM")) {
            // With no saved key GetFloat returns the 0.5 default, which is applied but not written
            // back to PlayerPrefs.
            BGM = PlayerPrefs.GetFloat("BGM", 0.5f);
            SoundOn_Off();
        }
        else {
            BGM = PlayerPrefs.GetFloat("BGM");
            // Both branches apply the saved value the same way, so a stored 0.3 or 1 reaches AS[0]
            // unchanged.
            if (BGM.Equals(1))
            {
                SoundOn_Off();
            }
            else
            {
                SoundOn_Off();
            }
        }
        if (!PlayerPrefs.HasKey("Effet"))
        {
            Effet = PlayerPrefs.GetFloat("Effet", 1f);
            EffetOn_Off();
        }
        else
        {
            Effet = PlayerPrefs.GetFloat("Effet");
            if (Effet.Equals(1))
            {
                EffetOn_Off();
            }
            else
            {
                EffetOn_Off();
            }
        }
        
    }
    public void SoundOn_Off()
    {
        AS[0].volume = BGM;

    }

    public void EffetOn_Off()
    {
        AS[1].volume = Effet;
    }
}
