/*
 * A loading screen that fills a clipped progress bar over about 2.5 seconds while the logo rocks,
 * then loads build index 1.
 */
using UnityEngine;

public class loadingSceen : MonoBehaviour {
	public GameObject fill;
	public GameObject menObj;
	public GameObject exitBox;
	private bool isOk;
	private float f;
	// Use this for initialization
	void Start () {
		menObj.SetActive (false);
		exitBox.SetActive (false);
		iTween.RotateTo (GameObject.Find ("LogoL"), iTween.Hash ("z", -1f, "speed", 2f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
		f = 0;
		isOk = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (isOk) {
			if (f < 1) {
				// At 0.4 per second, the fill goes from 0 to 1 in about 2.5 s regardless of frame
				// rate.
				f += 0.4f * Time.deltaTime;
				fill.GetComponent<tk2dClippedSprite> ().ClipRect = new Rect (0, 0,f, 1);
			} else {
				// isOk is cleared before loading, so LoadLevel is requested only once even if
				// Update runs again.
				isOk = false;

				Application.LoadLevel (1);
			}
		}

	}
}
