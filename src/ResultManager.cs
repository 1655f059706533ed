/*
 * Fills the result panel with a hero sprite loaded from Resources and the name, kill and diamond
 * texts; close only hides the panel, while confirm leaves the room through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultManager : MonoBehaviour
{
    public Image m_heroImage;
    public Text m_NameTxt;
    public Text m_KillTxt;
    public Text m_DiamondTxt;
    
    public void SetHeroImage(string imgPath)
    {
        m_heroImage.sprite = Resources.Load<Sprite>(imgPath);
    }

    public void SetInfo(string name, string kill, string diamond)
    {
        m_NameTxt.text = name;
        m_KillTxt.text = kill;
        m_DiamondTxt.text = diamond;
    }

    public void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }

    public void OnConfirmBtn()
    {
        GameManager.Instance.LeaveRoom();
    }
}
