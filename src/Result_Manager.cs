/*
 * Fills in and closes the match result panel that GameManager.ShowResult opens.
 */
using UnityEngine;

public class Result_Manager : MonoBehaviour {

    public static Result_Manager instance;

    public UISprite m_heroImage;
    public UILabel m_NameTxt;
    public UILabel m_KillTxt;
    public UILabel m_DiamondTxt;

    public void SetHeroImage(string imgPath)
    {
        m_heroImage.GetComponent<UISprite>().spriteName = imgPath;
    }

    public void SetInfo(string name, string kill, string diamond)
    {
        m_NameTxt.GetComponent<UILabel>().text = name;
        m_KillTxt.GetComponent<UILabel>().text = kill + " Kill";
        // The diamonds shown are the kills times ten, parsed from the kill text, so "4" shows 40.
        m_DiamondTxt.GetComponent<UILabel>().text = (int.Parse(kill) * 10).ToString();
    }

    public void OnCloseBtn()
    {
        SoundManager.instance.AS[1].clip = SoundManager.instance.AC[5];
        SoundManager.instance.AS[1].Play();
        gameObject.SetActive(false);
    }

    public void OnConfirmBtn()
    {
        // Clears the purchased ad heart, life and speed options before leaving the room.
        MainManager.instance.adshert(false);
        MainManager.instance.buyLifes(false);
        MainManager.instance.buyspeed(false);
        GameManager.Instance.LeaveRoom();
    }
}
