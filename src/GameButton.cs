using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 버튼
/// </summary>
public class GameButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    /// <summary>
    /// 누르고 있음
    /// </summary>
    public bool isClick = false;
    /// <summary>
    /// 대상 오브젝트
    /// </summary>
    public GameObject TargetObject;
    /// <summary>
    /// 보낼 메시지
    /// </summary>
    public string Message;
    /// <summary>
    /// 버튼은 한번만 누른다.
    /// </summary>
    public bool OneClick = true;

    private void Update()
    {
        //누르고 있을 때, 대상을 가진 상태
        if (!OneClick && isClick && TargetObject != null)
        {
            TargetObject.SendMessage(Message);
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        //아직 누르고 있지 않은 상태
        if (!isClick)
        {
            //한번만 누른다. 타겟이 있는 상태
            if (OneClick && TargetObject != null)
            {
                TargetObject.SendMessage(Message);
            }
            isClick = true;
        }
    }

    /// <summary>
    /// Leaving the button counts as release, so a held button stops firing when the pointer slides
    /// off.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        isClick = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isClick = false;
    }
}
