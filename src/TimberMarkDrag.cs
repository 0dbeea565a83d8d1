/*
 * Drag handler for marking timber. While held, the piece follows the pointer at z = -2.44 and the
 * ShowCut sprite is shown. On release ShowCut is hidden and the piece springs back to its start.
 * Its tweens are paused during the drag and resumed after. OnEnableFalse removes the drag
 * component and collider and deactivates the object. Each handler raises its down, move or up
 * event last.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TimberMarkDrag : MonoBehaviour {

    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;

    private Vector3 screenPoint;
    private Vector3 offset;
    public Vector3 Pos;
    public Vector3 cPos;
    public int Sort;
    private float HeartDis;
    private Vector3 Result;
    public Vector3 CPosition;
    private float Diff;
    private int moveFlag;
    private float val;
    private bool onetime;

    // Use this for initialization
    void Start () {

        Pos = transform.localPosition;
        Sort = GetComponent<SpriteRenderer>().sortingOrder;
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

        // ShowCut is optional; the guard skips it when no such object exists.
        if (GameObject.Find("ShowCut"))
        {
            GameObject.Find("ShowCut").GetComponent<SpriteRenderer>().enabled = true;
        }

        GameObject.Find("TouchSound").GetComponent<AudioSource>().Play();
        iTween.Pause(gameObject);

        if (ActionDownEvent != null) ActionDownEvent();
    }

    void OnEnableFalse() {

        Destroy(gameObject.GetComponent<TimberMarkDrag>());
        Destroy(gameObject.GetComponent<BoxCollider>());
        // SetActive takes effect at once while the Destroy calls land at frame end, so the object
        // stops rendering and receiving pointer events right away.
        gameObject.SetActive(false);
    }

    void OnMouseDrag() {

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        // cPos records the spot from before this frame's move. The flag clears when a later frame
        // finds the piece moved.
        if (moveFlag == 0) {
            cPos = transform.localPosition;
            moveFlag = 1;
        }
        if (cPos != transform.localPosition) {
            moveFlag = 0;
        }
        // Unlike the other drag handlers, z is pinned to -2.44 rather than 0.
        gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, -2.44f);

        if (ActionMoveEvent != null) ActionMoveEvent();
    }

    void OnMouseUp()
    {
        Cursor.visible = true;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = Sort;
        // 0.5 s spring tween back in local space to the CPosition taken in Start.
        iTween.MoveTo(gameObject, iTween.Hash("x", CPosition.x, "y", CPosition.y, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));

        if (GameObject.Find("ShowCut"))
        {
            GameObject.Find("ShowCut").GetComponent<SpriteRenderer>().enabled = false;
        }

        iTween.Resume(gameObject);

        if (ActionUpEvent != null) ActionUpEvent();
    }
}
