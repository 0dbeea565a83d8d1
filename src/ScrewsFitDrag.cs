/*
 * Drag handler for the fixing step: a held piece follows the pointer and springs back to its start
 * when let go. Pressing the piece named Gun turns on every child of GlueColl. Dragging a Screw- or
 * Nail-tagged piece within 0.5 units of a child of Pinned locks it onto that spot: both sprites
 * are hidden, the piece's first child is turned on, and its drag, selectEffect and collider
 * components are removed. Each handler raises its down, move or up event last.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ScrewsFitDrag : MonoBehaviour {

    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;

    private Vector3 screenPoint;
    private Vector3 offset;
    public Vector3 Pos;
    public Vector3 cPos;
    public int Sort;
    private float Dis;
    private Vector3 Result;
    public Vector3 CPosition;
    private float Diff;
    private int moveFlag;
    private float val;
    private bool onetime;
    private GameObject DummyObj;

	// Use this for initialization
	void Start () {

        Pos = transform.localPosition;
        Sort = GetComponent<SpriteRenderer>().sortingOrder;
        // When ScrewsFitObj adds this component after the jump-in, CPosition becomes the landing
        // spot that a released piece springs back to.
        CPosition = gameObject.transform.localPosition;
        Result = gameObject.transform.localPosition;

        val = 0;
        onetime = true;
    }

	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 55;

        if (gameObject.name == "Gun") {

            for (int i = 0; i < GameObject.Find("GlueColl").transform.childCount; i++)
            {
                GameObject.Find("GlueColl").transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        GameObject.Find("TouchSound").GetComponent<AudioSource>().Play();
        iTween.Pause(gameObject);

        if (ActionDownEvent != null) ActionDownEvent();
    }

    void OnEnableFalse(){

        Destroy(gameObject.GetComponent<ScrewsFitDrag>());
        Destroy(gameObject.GetComponent<selectEffect>());
        Destroy(gameObject.GetComponent<BoxCollider>());
    }

    void OnMouseDrag() {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, 0);

        // The first drag frame records the post-move position. Whenever a later frame finds the
        // piece moved, the flag clears, so cPos is refreshed on the following frame.
        if (moveFlag == 0) {
            cPos = transform.localPosition;
            moveFlag = 1;
        }
        if (cPos != transform.localPosition) {
            moveFlag = 0;
        }

        if (gameObject.tag == "Screw" || gameObject.tag == "Nail") {

            for (int i = 0; i < GameObject.Find("Pinned").transform.childCount; i++)
            {
                DummyObj = GameObject.Find("Pinned").transform.GetChild(i).gameObject;
                // Vector2.Distance drops z, so only the x/y gap counts. For example, a gap of
                // (0.3, 0.4) is exactly 0.5 and does not snap, because the test is strict.
                Dis = Vector2.Distance(gameObject.transform.position, DummyObj.transform.position);

                if (Dis < 0.5f) {

                    // Unparenting takes the spot out of Pinned at once, so later pieces can no
                    // longer match it. The break below stops the loop from indexing the shrunken
                    // child list.
                    DummyObj.transform.parent = null;
                    // Destroy waits until the end of the frame, so the rest of this block still
                    // runs. After that, this piece gets no further drag or release handling.
                    OnEnableFalse();

                    DummyObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    // DummyObj is now a root object, so its localPosition equals its world
                    // position.
                    gameObject.transform.localPosition = DummyObj.transform.localPosition;
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    break;
                }
            }
        }

        if (ActionMoveEvent != null) ActionMoveEvent();
    }

    void OnMouseUp()
    {
        Cursor.visible = true;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = Sort;
        // Returns to CPosition in local space with a 0.5 s spring ease. The Pause in OnMouseDown
        // and the Resume here bracket the drag.
        iTween.MoveTo(gameObject, iTween.Hash("x", CPosition.x, "y", CPosition.y, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
        iTween.Resume(gameObject);

        if (ActionUpEvent != null) ActionUpEvent();
    }
}
