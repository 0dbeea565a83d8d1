/*
 * Loops this object's local x left by 0.1 and back at speed 0.15, forever, with linear ping-pong
 * easing.
 */
using UnityEngine;

public class HandRight : MonoBehaviour
{
    private void Start()
    {
        iTween.MoveTo(base.gameObject, iTween.Hash("x", base.gameObject.transform.localPosition.x - 0.1f, "speed", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
    }

    private void Update()
    {
    }
}
