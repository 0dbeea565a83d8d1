using UnityEngine;

public class SawEffect : MonoBehaviour {
	// Use this for initialization
	void Start () {
	// The ping-pong loop makes the saw pulse in width without end.
	iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.42f, "time", 0.3f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
