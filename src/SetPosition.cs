/*
 * Restarts the object's TweenPosition from its beginning each time the object is enabled.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour
{
    private void OnEnable()
    {
        GetComponent<TweenPosition>().ResetToBeginning();
        GetComponent<TweenPosition>().PlayForward();
    }
}
