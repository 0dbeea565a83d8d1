/*
 * Controls the packing step. Start fixes landscape and aspect, then shrinks PlacedObj to 0.75
 * scale and moves it to (-3.5, -0.78). It strips the collider, Rigidbody and Coloring components
 * from every piece in the chosen set. It then activates the matching cartons and their targets and
 * calls Drag. Drag jumps the first remaining carton to local (0, 0) and makes it draggable on
 * landing. Once the set is empty, it brings in the next button and plays a random finish effect
 * with a sound. The next-button handler destroys PlacedObj before loading the next scene.
 */
using UnityEngine;
using DG.Tweening;

public class PackingObj : MonoBehaviour {
	/// <summary>
	/// Static count of snapped cartons, reset in Start because statics outlive scene loads.
	/// </summary>
	public static int counter;

	private void Start () {
		TsAdsManager.showBanner();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1360f / 768f;

		counter = 0;

		GameObject.Find("PlacedObj").transform.localScale = new Vector2 (0.75f,0.75f);
		GameObject.Find("PlacedObj").transform.localPosition = new Vector2 (-3.5f,-0.78f);
		// The index in ThinkNmbr selects which child set of PlacedObj is stripped. The same index
		// picks the carton set below.
		for (int i = 0; i < GameObject.Find ("PlacedObj").transform.GetChild (GameManager.Instance.ThinkNmbr).gameObject.transform.childCount; i++) 
		{
			Destroy(GameObject.Find("PlacedObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(i).gameObject.GetComponent<BoxCollider>());
			Destroy(GameObject.Find("PlacedObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(i).gameObject.GetComponent<Rigidbody>());
			Destroy(GameObject.Find("PlacedObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(i).gameObject.GetComponent<Coloring>());
			}
		GameObject.Find("CartonsObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.SetActive(true);
		GameObject.Find("CartonsPlaced").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.SetActive(true);
		this.Drag ();
		}

	//call when object drag is complete.
	public void Drag(){
		// Reaches zero only as PackingDrag detaches each snapped carton.
		if (GameObject.Find ("CartonsObj").transform.GetChild (GameManager.Instance.ThinkNmbr).gameObject.transform.childCount > 0) {
              GameObject.Find ("CartonsObj").transform.GetChild (GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild (0).gameObject.transform.DOLocalJump(new Vector3(0f,0f,0),2,1,1.0f, false).SetDelay(0.0f).SetEase (Ease.Linear).OnComplete(() =>
                {
                    GameObject.Find("CartonsObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(0).gameObject.AddComponent<PackingDrag>();
                    GameObject.Find("CartonsObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(0).gameObject.AddComponent<selectEffect>();

                });
		} else {
         // This is DOJump, so the target is in world space, unlike the local jump in the nailing
         // step. It starts after a 0.5 s delay.
         GameObject.Find("NextBtn").transform.DOJump(new Vector3(3.62f,-2.27f,0.0f),2,1,0.5f, false).SetDelay(0.5f).SetEase(Ease.Linear).OnComplete(()=>
                {
                });
					// The integer range 0–3 needs at least four children under FinalParticles.
					GameObject.Find("FinalParticles").transform.GetChild(Random.Range(0,4)).gameObject.GetComponent<ParticleSystem>().Play();
						
					GameObject.Find("ParSound").GetComponent<AudioSource>().Play();
		
		}
	}
	private void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	//next button onmouseevent.
	void OnNextBtn(){
// PaintingObj marks PlacedObj to survive scene loads, so it is destroyed here to keep it out of
// the next scene.
Destroy(GameObject.Find("PlacedObj"));
			Application.LoadLevel("13CatchingTools");
	    
	}
}
