/*
 * Lets the player drag a sprite with the mouse and snap it onto a matching target, while the
 * object named "Gun" instead lays glue on spots. On press the sprite is raised to sorting order
 * 55, a touch sound plays, and either every glue spot is shown or the target named "P" plus this
 * object's name is half-shown. During the drag, an ordinary piece that comes within 1 unit of its
 * target is detached, deactivated and counted in NailedObj.counter. The Gun counts spots within
 * 0.2 in NailedObj.Gluecount. On release the object tweens back to its start position and its
 * target is hidden again.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(BoxCollider))]
public class NailedDrag : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	 

	public Vector3 Pos,cPos;
	public int Sort;
	float Dis;
	Vector3 Result;
	/// <summary>
	/// Local position captured in Start and used as the return point on release. The component is
	/// added after the piece's entry jump ends, so this is the landed spot, not the spawn spot.
	/// </summary>
	public   Vector3 CPosition;
	float Diff;
	int a;
	float val;
	bool onetime;
	/// <summary>
	/// The GlueColl child being tested in the current pass of the Gun's drag loop.
	/// </summary>
	GameObject GlueSpot;

	/// <summary>
	/// Each event is raised at the end of its handler, after this class's own logic, and only when
	/// something has subscribed.
	/// </summary>
	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;
		
	// Use this for initialization
	void Start () {
		Pos = transform.localPosition;

		// Original sorting order, restored on release after OnMouseDown forces 55 to draw the held
		// sprite above the others.
		Sort = this.gameObject.GetComponent<SpriteRenderer>().sortingOrder;
		CPosition = this.gameObject.transform.localPosition;
		Result = this.gameObject.transform.localPosition;
		val = 0;
		onetime = true;
	}
	
	// Update is called once per frame
void Update () {

		
	}
	void OnMouseDown(){
		// Offset from the pointer's world point to the object at the moment of press. Adding it
		// back while dragging keeps the grab point under the pointer instead of jumping the centre
		// to it.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	
		GameObject.Find("TouchSound").GetComponent<AudioSource>().Play();
		this.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 55;

		if (this.gameObject.name == "Gun") {
			for (int i = 0; i < GameObject.Find ("GlueColl").transform.childCount; i++) {
				GameObject.Find ("GlueColl").transform.GetChild (i).gameObject.SetActive (true);
			}
		} else {
			// An object named X looks up a target named PX and fades it to half alpha as a drop
			// hint.
			GameObject.Find ("P" + this.gameObject.name).GetComponent<SpriteRenderer> ().color = new Color ( 1, 1, 1, 0.5f);


		}
		// Stops a return tween left running from an earlier release so it does not fight the drag.
		// OnMouseUp resumes it.
		iTween.Pause (this.gameObject);

if (ActionDownEvent != null) {
				ActionDownEvent ();
			}
	}
	/// <summary>
	/// Detaching shrinks the parent's child list, so NailedObj.Drag's GetChild(0) then finds the
	/// next piece.
	/// </summary>
	void OnEnableFalse(){
	this.gameObject.transform.parent = null;
	this.gameObject.SetActive (false);
			
	}
	void OnMouseDrag(){
		Vector3 newScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 worldposition = Camera.main.ScreenToWorldPoint (newScreenPoint) + offset;

		// Z is forced to 0 so the sprite stays on the 2D plane whatever depth the conversion
		// returns.
		gameObject.transform.position = new Vector3 (worldposition.x, worldposition.y,0);
		if (a == 0) {
			cPos = this.transform.localPosition;
			a = 1;
		}

		if (cPos != this.transform.localPosition) {
			a = 0;
		}
		if (this.gameObject.name == "Gun") {
			for (int i = 0; i < GameObject.Find ("GlueColl").transform.childCount; i++) {
				GlueSpot = GameObject.Find ("GlueColl").transform.GetChild (i).gameObject;
				// Vector2.Distance ignores z, so only the x/y gap counts.
				Dis = Vector2.Distance (gameObject.transform.position, GlueSpot.transform.position);
			
				if (Dis < 0.2f) {
					
					// Unparenting removes the spot from GlueColl, so it can be counted only once.
					// Because i still advances, the spot that shifts into index i is not tested
					// until the next drag frame.
					GlueSpot.transform.parent = null;	
					GlueSpot.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
					GlueSpot.transform.GetChild (0).gameObject.SetActive (true);
	NailedObj.Gluecount++;

					// On the fourth glued spot the Gun's drag component is destroyed so it can't
					// be grabbed again. It then jumps to local (-2.07, -7) in 0.5 s, and only
					// after landing asks the controller for the next piece.
					if (NailedObj.Gluecount == 4) {
						Destroy (GameObject.Find ("Gun").GetComponent<NailedDrag> ());
                        GameObject.Find ("Gun").transform.DOLocalJump (new Vector3(-2.07f,-7.0f,0),1,1,0.5f, false).SetDelay(0.0f).SetEase (Ease.Linear).OnComplete(() =>
                            {
                                GameObject.Find("Controller").GetComponent<NailedObj>().Drag();
                            });
					}
				} 
			}
		}
			//For Others Objects.......................
		else {
			Dis = Vector2.Distance (gameObject.transform.position,GameObject.Find ("P" + this.gameObject.name).transform.position);
			if (Dis < 1f) {
				 GameObject.Find ("P" + this.gameObject.name).GetComponent<SpriteRenderer> ().color = new Color ( 1, 1, 1,1);
				// The piece is detached before the counter and Drag run, so Drag no longer sees it
				// as the first remaining piece.
				OnEnableFalse ();
		
				 NailedObj.counter++;  
		
				// After the second piece, the Gun jumps in to (-2.07, -3.6) instead of a new piece
				// being sent, and becomes draggable on landing. For example, count 1 calls Drag;
				// count 2 brings the Gun; four glue spots call Drag; count 3 and later call Drag
				// again.
				if (NailedObj.counter == 2) {
					
                    GameObject.Find ("Gun").transform.DOLocalJump(new Vector3(-2.07f,-3.6f,0),1,1,0.5f, false).SetDelay(0.0f).SetEase (Ease.Linear).OnComplete(() =>
                        {
                            GameObject.Find("Gun").AddComponent<NailedDrag>();
                            GameObject.Find("Gun").AddComponent<selectEffect>();
                        } );
					
				} else {
					   GameObject.Find("Controller").GetComponent<NailedObj>().Drag();
						}
			}
		}

if (ActionMoveEvent != null) {
				ActionMoveEvent ();
			}
	}


	void OnMouseUp () {
		
		Cursor.visible = true;
		this.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = Sort;
		// Tweens back to CPosition in local space over 0.5 s. A piece that snapped is already
		// inactive by now.
		iTween.MoveTo (gameObject, iTween.Hash ("x", CPosition.x, "y", CPosition.y, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuint));

		if (this.gameObject.name == "Gun") {
			
		} else {
		
		// Only ordinary pieces have a P-named target to hide again. The Gun branch is empty.
		GameObject.Find ("P" + this.gameObject.name).GetComponent<SpriteRenderer> ().color = new Color ( 1, 1, 1, 0);
		
		}
		iTween.Resume (this.gameObject);

if (ActionUpEvent != null) {
				ActionUpEvent ();
			}
	}
}
