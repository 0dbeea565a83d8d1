/*
 * Lets a painting piece be dragged with the mouse and returned on release. There is no distance or
 * snap check. On press the sprite goes to order 55 and all its children except the last go to 56,
 * so the piece draws above the scene. On release the sprite gets its original order back and those
 * children get one above it, while an iTween eases it to its start position. OnEnableFalse strips
 * this component, selectEffect and the collider from the object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PaintingDrag : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	 

	public Vector3 Pos,cPos;
	public int Sort;
	public   static int a= 0;
	float Dis;
	Vector3 Result;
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

		// Original order. Children are restored to this plus 1 so they still draw over the sprite.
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
		// Offset that keeps the grab point under the pointer while dragging.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	
		this.gameObject.GetComponent<SpriteRenderer>().sortingOrder =55;
		// The bound childCount - 1 skips the last child, so its order is never changed. With zero
		// or one child the loop does nothing.
		for (int i = 0; i < this.gameObject.transform.childCount - 1; i++)
		{
			this.gameObject.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().sortingOrder =56;
		}
		GameObject.Find("TouchSound").GetComponent<AudioSource>().Play();

		// Pauses a running return tween. OnMouseUp resumes it.
		iTween.Pause (this.gameObject);

	if (ActionDownEvent != null) {
				ActionDownEvent ();
			}
	
	}

	void OnEnableFalse()
	{
		// Removing the drag component and collider leaves the object unable to receive further
		// mouse drags.
		Destroy(this.gameObject.GetComponent<PaintingDrag>());
		Destroy(this.gameObject.GetComponent<selectEffect>());
		Destroy(this.gameObject.GetComponent<BoxCollider>());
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
	
		if (ActionMoveEvent != null) {
				ActionMoveEvent ();
			}
	}

	void OnMouseUp () {
		Cursor.visible = true;
		this.gameObject.GetComponent<SpriteRenderer> ().sortingOrder = Sort;
		// Eases back to CPosition in local space over 0.5 s.
		iTween.MoveTo (gameObject, iTween.Hash ("x", CPosition.x, "y", CPosition.y, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuint));
		for (int i = 0; i < this.gameObject.transform.childCount - 1; i++)
		{
			this.gameObject.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().sortingOrder =Sort + 1;
		}
		iTween.Resume (this.gameObject);

	if (ActionUpEvent != null) {
				ActionUpEvent ();
			}
	}
}
