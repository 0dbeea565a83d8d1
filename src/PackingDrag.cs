/*
 * Drags packing pieces and snaps each onto its target, which is named "P" plus the piece's name.
 * While the piece is held, the target's alpha is set to 0.5. On release the alpha goes back to 0,
 * keeping the target's own RGB. A piece that comes within 1 unit of its target is shown at full
 * opacity, then detached and deactivated. PackingObj.counter is then increased, and the
 * controller's Drag brings the next carton. On release the piece tweens back to the local position
 * it had when the component started.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PackingDrag : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	 

	public Vector3 Pos,cPos;
	public int Sort;
	public  static int a= 0;
	float Dis;
	Vector3 Result;
	/// <summary>
	/// Return point for release. It is read in Start, after PackingObj adds this component at the
	/// end of the entry jump.
	/// </summary>
	public    Vector3 CPosition;
	float Diff;
	float val;
	bool onetime;

	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;
		
	GameObject DummyObj;

	// Use this for initialization
	void Start () {
		Pos = transform.localPosition;

		// Original sorting order, restored on release after the press sets 55.
		Sort = this.gameObject.GetComponent<SpriteRenderer>().sortingOrder;
		CPosition = this.gameObject.transform.localPosition;
		Result = this.gameObject.transform.localPosition;
		val = 0;
		onetime = true;
	}
	
	// Update is called once per frame
void Update () {

		
	}
	void OnMouseDown()
	{
		// Offset that keeps the grab point under the pointer during the drag.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	
		this.gameObject.GetComponent<SpriteRenderer>().sortingOrder =55;
		// Only alpha changes, so any tint already on the target's RGB is kept.
		GameObject.Find ("P"+this.gameObject.name).GetComponent<SpriteRenderer>().color = new Color (GameObject.Find ("P"+this.gameObject.name).GetComponent<SpriteRenderer>().color.r, 
			GameObject.Find ("P"+this.gameObject.name).GetComponent<SpriteRenderer>().color.g, 
			GameObject.Find ("P"+this.gameObject.name).GetComponent<SpriteRenderer>().color.b, 
			0.5f);

		GameObject.Find("TouchSound").GetComponent<AudioSource>().Play();

		// Pauses a return tween still running from an earlier release. OnMouseUp resumes it.
		iTween.Pause (this.gameObject);

	if (ActionDownEvent != null) {
				ActionDownEvent ();
			}
	
	}

	void OnEnableFalse()
	{
	// Unparenting drops the piece from the carton set, so PackingObj.Drag's GetChild(0) reaches
	// the next carton.
	this.gameObject.transform.parent = null;
	this.gameObject.SetActive (false);
	}
	void OnMouseDrag()
	{
		Vector3 newScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 worldposition = Camera.main.ScreenToWorldPoint (newScreenPoint) + offset;

		gameObject.transform.position = new Vector3 (worldposition.x, worldposition.y,0);
		if (a == 0) {
			cPos = this.transform.localPosition;
			a = 1;
		}

		if (cPos != this.transform.localPosition) {
			a = 0;
		}
		 // Distance in x/y only, with a 1-unit snap radius.
		 Dis = Vector2.Distance (gameObject.transform.position,GameObject.Find ("P"+this.gameObject.name).transform.position);
		if (Dis < 1f) {
				GameObject.Find ("P"+this.gameObject.name).GetComponent<SpriteRenderer>().color = new Color (1,1,1, 1);
					OnEnableFalse ();
				
			 // Every snap calls Drag. Unlike the nailing step, there is no special case on the
			 // count.
			 PackingObj.counter++;  GameObject.Find("Controller").GetComponent<PackingObj>().Drag();
			}


if (ActionMoveEvent != null) {
				ActionMoveEvent ();
			}
	}

	void OnMouseUp () {
		Cursor.visible = true;
		this.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = Sort;
		// Eases back to CPosition in local space over 0.5 s.
		iTween.MoveTo (gameObject, iTween.Hash ("x", CPosition.x, "y", CPosition.y, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuint));
		GameObject.Find ("P"+this.gameObject.name).GetComponent<SpriteRenderer>().color = new Color (GameObject.Find ("P"+this.gameObject.name).GetComponent<SpriteRenderer>().color.r, 
			GameObject.Find ("P"+this.gameObject.name).GetComponent<SpriteRenderer>().color.g, 
			GameObject.Find ("P"+this.gameObject.name).GetComponent<SpriteRenderer>().color.b, 
			0);
		iTween.Resume (this.gameObject);

	if (ActionUpEvent != null) {
				ActionUpEvent ();
			}
	}
}
