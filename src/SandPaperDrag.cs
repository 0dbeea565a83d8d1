/*
 * Lets the player drag a sprite with the pointer, and springs it back to where it started when
 * released. On press it lifts the sprite to sorting order 55, plays a touch sound, half-shows a
 * matching hint sprite and pauses its iTween tweens. While dragging, the sprite follows the
 * pointer on the z = 0 plane. On release it restores the sorting order, hides the hint, tweens
 * home and resumes its tweens. Each handler raises its down, move or up event last, for any
 * subscribers.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class SandPaperDrag : MonoBehaviour {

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
    /// <summary>
    /// Static, so this flag is shared by every instance of the class rather than kept per object.
    /// </summary>
    public static int a = 0;
    private float val;
    private bool onetime;
    private GameObject DummyObj;

    // Use this for initialization
    void Start() {

        // Sort and CPosition hold the resting layer and local spot that OnMouseUp restores.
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

    void OnMouseDown() {

        // This is the gap between the object and the pointer's world point. OnMouseDrag adds it
        // back so the grab point stays under the pointer and the centre does not jump to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 55;

        GameObject.Find("TouchSound").GetComponent<AudioSource>().Play();

        // The hint is found by name: "P" followed by this object's name. It is drawn at half alpha
        // while held and set to alpha 0 on release.
        GameObject.Find("P" + gameObject.name).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
        iTween.Pause(gameObject);

        if (ActionDownEvent != null) ActionDownEvent();
    }

    void OnEnableFalse() {

        Destroy(gameObject.GetComponent<SandPaperDrag>());
        Destroy(gameObject.GetComponent<selectEffect>());
        Destroy(gameObject.GetComponent<BoxCollider>());
    }

    void OnMouseDrag() {

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, 0);

        // The position is already set above, so cPos records the spot after the move. Any later
        // frame that finds a different position resets the shared flag, so the next frame records
        // again.
        if (a == 0) {
            cPos = transform.localPosition;
            a = 1;
        }
        if (cPos != transform.localPosition) {
            a = 0;
        }
        if (ActionMoveEvent != null) ActionMoveEvent();
    }

    void OnMouseUp() {

        Cursor.visible = true;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = Sort;
        // Spring-eased local tween over 0.5 s back to CPosition, with only x and y given.
        iTween.MoveTo(gameObject, iTween.Hash("x", CPosition.x, "y", CPosition.y, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));

        GameObject.Find("P" + gameObject.name).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        iTween.Resume(gameObject);

        if (ActionUpEvent != null) ActionUpEvent();
    }
}
