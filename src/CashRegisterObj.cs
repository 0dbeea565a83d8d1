/*
 * The cash register scene: Start forces landscape, shows a banner ad and turns on the customer and
 * carton set chosen earlier. Drag feeds cartons one at a time into place and makes each draggable
 * only after it lands. When none are left, it slides in the Next button instead. CashClick plays
 * the payment sequence: it hides the cash button, flings four notes, opens the drawer, fires a
 * random particle effect and shows the Next button and an ad. The button handlers reload scenes by
 * build index.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CashRegisterObj : MonoBehaviour {
	public static int counter;
	public GameObject notes;
	// Use this for initialization
	void Start () {
		TsAdsManager.showBanner();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// 1360/768 fixes a landscape aspect of about 1.77 regardless of the device screen.
		Camera.main.aspect = 1360f / 768f;
		// counter is static, so it would keep its value across scene loads if it were not reset
		// here.
		counter = 0;
		// ThinkNmbr picks the carton set and ChrctrNmbr the customer, as 2Selection chose them; both
		// are child indexes, so each must stay below its parent's child count.
		GameObject.Find("Custs").transform.GetChild(GameManager.Instance.ChrctrNmbr).gameObject.SetActive(true);
		GameObject.Find("CartonsPlaced").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.SetActive(true);

	
	}
	public void Drag()
	{
		// Only the first remaining child is used; it is the next carton to place, so the set under
		// index ThinkNmbr empties one carton at a time.
		if(GameObject.Find("CartonsObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.childCount>0)
		{
			// The carton makes one jump of height 2 to local (0,0,0) over 1 s. PackingDrag and
			// selectEffect are added only in OnComplete, so it cannot be grabbed in mid-air.
			GameObject.Find("CartonsObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(0).gameObject.transform.DOLocalJump(new Vector3(0,0,0), 2, 1, 1f, false).SetEase(Ease.Linear).SetDelay(0f).OnComplete(() =>
			                                                                                                                                                                                                                                 {
				
				GameObject.Find("CartonsObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(0).gameObject.AddComponent<PackingDrag>();
				GameObject.Find("CartonsObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(0).gameObject.AddComponent<selectEffect>();
			});
		}
		else
		{
			// With no cartons left, the Next button slides to its on-screen position after a 0.5 s
			// delay.
			GameObject.Find("NextBtn").transform.DOLocalMove(new Vector3(-3.62f,-2.8f,0), 0.7f, false).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() =>
			                                                                                                                                            {
				
				
			});
		}
	}
	IEnumerator CashClick()
	{
		
		
		yield return new WaitForSeconds(0f);
		// The button, renderer and collider are all disabled, so the cash cannot be seen or
		// clicked again during the sequence.
		GameObject.Find("Cash").GetComponent<tk2dButton> ().enabled=false;
		GameObject.Find("Cash").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find("Cash").GetComponent<BoxCollider>().enabled=false;
		yield return new WaitForSeconds(0.1f);
		notes.SetActive(true);
		// Each of the four notes children, indices 0 to 3, spins on a looping rotation while it
		// springs to its own spot over 1 s, so notes needs at least four children.
		iTween.RotateTo(notes.transform.GetChild(3).gameObject, iTween.Hash("z", 38.68f, "speed", 150f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		iTween.MoveTo(notes.transform.GetChild(3).gameObject, iTween.Hash("x", -5.901f, "y", -2.265f, "time", 1f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
		iTween.RotateTo(notes.transform.GetChild(2).gameObject, iTween.Hash("z", 38.68f, "speed", 150f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		iTween.MoveTo(notes.transform.GetChild(2).gameObject, iTween.Hash("x", -5.46f, "y", -1.92f, "time", 1f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
		iTween.RotateTo(notes.transform.GetChild(1).gameObject, iTween.Hash("z", 38.68f, "speed", 150f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		iTween.MoveTo(notes.transform.GetChild(1).gameObject, iTween.Hash("x", -5.179f, "y", -0.476f, "time", 1f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
		iTween.RotateTo(notes.transform.GetChild(0).gameObject, iTween.Hash("z", 38.68f, "speed", 150f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		iTween.MoveTo(notes.transform.GetChild(0).gameObject, iTween.Hash("x", -5.616f, "y", -0.818f, "time", 1f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
		yield return new WaitForSeconds(1f);
		
		// After the 1 s flight, every child's tweens are stopped and its rotation is snapped to
		// 38.68 degrees, so the looping spin ends at a fixed angle and not partway through a turn.
		for(int i=0;i<notes.transform.childCount;i++)
		{
			iTween.Stop(notes.transform.GetChild(i).gameObject);
			notes.transform.GetChild(i).gameObject.transform.localRotation = Quaternion.Euler(0,0,38.68f);
		}
		yield return new WaitForSeconds(0.4f);
		notes.SetActive(false);
		iTween.MoveTo(GameObject.Find("Drawer"), iTween.Hash("x", -9.53f, "y", -0.8354f, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear));
		// The integer Random.Range excludes its upper bound, so one of children 0 to 3 plays.
		GameObject.Find("FinalParticles").transform.GetChild(Random.Range(0,4)).gameObject.GetComponent<ParticleSystem>().Play();
		
		GameObject.Find("ParSound").GetComponent<AudioSource>().Play();
		GameObject.Find("NextBtn").transform.DOLocalMove(new Vector3(-3.89f,-3.02f,0), 0.7f, false).SetEase(Ease.Linear).SetDelay(0.7f).OnComplete(() =>
		                                                                                                                                            {
			
			
		});

		TsAdsManager.showvungleAds();
		
	}
	
	
	// Update is called once per frame
	void Update () {
		// Orientation is set again every frame as well as in Start.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	
	}
	void OnReplayBtn()
	{
		// Replay reloads build index 1, and Home loads index 0.
		Application.LoadLevel(1);
	}
	
	void OnHomeBtn()
	{
		Application.LoadLevel(0);
	}
	public void OnRateUs()
	{
		TsAdsManager.RateUs();
	}
}
