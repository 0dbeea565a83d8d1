/*
 * Drag handler for the saw step. Pressing shows every child of SaawWork at half alpha as cut
 * hints. Dragging within 0.6 units of one hides all hints, lights that one fully and enables its
 * SawEffect and first child. It also strips this tool of its drag component and collider and makes
 * it invisible. Releasing hides the hints and springs the tool back to its start. SaawWork is
 * looked up by name each time, and the hint steps are skipped when it is absent.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TimberCuttingDrag : MonoBehaviour {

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
    private GameObject PCutter;

    // Use this for initialization
    void Start() {

        Pos = transform.localPosition;
        Sort = GetComponent<SpriteRenderer>().sortingOrder;
        CPosition = gameObject.transform.localPosition;
        Result = gameObject.transform.localPosition;

        val = 0;
        onetime = true;
    }

    // Update is called once per frame
    void Update() {

    }

    void OnMouseDown()
    {
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 55;

        if (GameObject.Find("SaawWork"))
        {
            for (int i = 0; i < GameObject.Find("SaawWork").transform.childCount; i++) {
                GameObject.Find("SaawWork").transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            }
        }

        GameObject.Find("TouchSound").GetComponent<AudioSource>().Play();

        if (ActionDownEvent != null) ActionDownEvent();
    }

    void OnEnableFalse() {

        Destroy(gameObject.GetComponent<TimberCuttingDrag>());
        Destroy(gameObject.GetComponent<BoxCollider>());
        gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
    }

    void OnMouseDrag() {

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        // This check runs before the position is set, so cPos records the spot from before this
        // frame's move. A change clears the flag so the next frame records again.
        if (moveFlag == 0) {
            cPos = transform.localPosition;
            moveFlag = 1;
        }
        if (cPos != transform.localPosition) {
            moveFlag = 0;
        }
        gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, 0);

        if (GameObject.Find("SaawWork"))
        {
            for (int i = 0; i < GameObject.Find("SaawWork").transform.childCount; i++)
            {
                PCutter = GameObject.Find("SaawWork").transform.GetChild(i).gameObject;
                // Only x and y count, and the test is strict, so a gap of exactly 0.6 does not
                // trigger.
                Dis = Vector2.Distance(gameObject.transform.position, PCutter.transform.position);

                // The loop has no break, so every child within range this frame runs this block.
                // Each match clears the colour set by an earlier one.
                if (Dis < 0.6f)
                {
                    // Clears all hints first so only the reached spot is shown.
                    for (int y = 0; y < GameObject.Find("SaawWork").transform.childCount; y++) {
                        GameObject.Find("SaawWork").transform.GetChild(y).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                    }

                    // Destroy waits until the end of the frame, so the lines below and the rest of
                    // the loop still run. After that, this tool gets no further drag or release
                    // calls.
                    OnEnableFalse();

                    PCutter.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                    PCutter.GetComponent<SawEffect>().enabled = true;

                    PCutter.transform.GetChild(0).gameObject.SetActive(true);
                }
            }
        }

        if (ActionMoveEvent != null) ActionMoveEvent();
    }

    void OnMouseUp()
    {
        Cursor.visible = true;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = Sort;
        iTween.MoveTo(gameObject, iTween.Hash("x", CPosition.x, "y", CPosition.y, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));

        if (GameObject.Find("SaawWork"))
        {
            for (int i = 0; i < GameObject.Find("SaawWork").transform.childCount; i++)
            {
                // Hides the hints on release, undoing the half alpha set in OnMouseDown.
                GameObject.Find("SaawWork").transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
        }

        if (ActionUpEvent != null) ActionUpEvent();
    }
}
