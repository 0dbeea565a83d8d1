/*
 * Controls the painting step. It fixes landscape, activates the chosen PlacedObj set, zeroes
 * PaintNmbr and asks the Canvas's ShowImage to display its image. The next button keeps PlacedObj
 * alive into "12Packing".
 */
using UnityEngine;
using DG.Tweening;

public class PaintingObj : MonoBehaviour {
	public static int PaintNmbr;
	void Start () {
		TsAdsManager.showBanner();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1360f / 768f;
		
		GameObject.Find("PlacedObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.SetActive(true);
		PaintNmbr = 0;
		GameObject.Find ("Canvas").GetComponent<ShowImage> ().showimage ();
		}
	private void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	//next button onmouseevent.
	void OnNextBtn(){

// DontDestroyOnLoad only works on root objects, so PlacedObj is unparented first.
GameObject.Find("PlacedObj").transform.parent = null;
		DontDestroyOnLoad(GameObject.Find("PlacedObj"));
		Application.LoadLevel("12Packing");
	    }
}
