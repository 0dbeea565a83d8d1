/*
 * Loops this object's local y down by 0.1 and back at speed 0.15, forever, with linear ping-pong
 * easing.
 */
using UnityEngine;

public class HandMove : MonoBehaviour
{
    private void Start()
    {
        iTween.MoveTo(base.gameObject, iTween.Hash("y", base.gameObject.transform.localPosition.y - 0.1f, "speed", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }

    private void Update()
    {
    }
}
