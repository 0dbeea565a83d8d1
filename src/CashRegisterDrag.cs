/*
 * A draggable sprite follows the pointer while held and springs back to where it started once
 * released. While dragging, it is drawn above other sprites, its first child is shown, and an
 * iTween on it is paused. It raises its own down, move and up events so other scripts can react
 * without polling.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CashRegisterDrag : MonoBehaviour
{

    public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;

    private Vector3 screenPoint;
    private Vector3 offset;
    public Vector3 Pos;
    public Vector3 cPos;
    public int Sort;
    private float HeartDis;
    private Vector3 Result;
    public Vector3 CPosition;
    private float Diff;
    int a;
    float val;
    bool onetime;
    // Use this for initialization
    void Start()
    {
        // The start positions and sorting order are captured once here; OnMouseUp returns the
        // sprite to CPosition and restores Sort, so moving the object before Start runs changes
        // where it returns to.
        Pos = this.transform.localPosition;
        Sort = GetComponent<SpriteRenderer>().sortingOrder;
        CPosition = this.gameObject.transform.localPosition;
        Result = this.gameObject.transform.localPosition;
        val = 0;
        onetime = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        // The offset between the object and the pointer in world space is kept, so the sprite does
        // not jump its center onto the pointer when grabbed.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 55;
        // The child is set one above the parent (55 and 56) so it stays drawn on top of the lifted
        // sprite.
        this.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder =56;
        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        GameObject.Find("TouchSound").GetComponent<AudioSource>().Play();
        iTween.Pause(this.gameObject);
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
    }
    /// <summary>
    /// Removing this component and the BoxCollider stops Unity from delivering any more mouse
    /// callbacks, so the object can no longer be dragged.
    /// </summary>
    void OnEnableFalse()
    {
        Destroy(this.gameObject.GetComponent<CashRegisterDrag>());
        Destroy(this.gameObject.GetComponent<BoxCollider>());
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        // cPos samples the local position whenever a is 0; once the object has moved away from
        // that sample, a drops back to 0 and the next drag frame takes a new sample.
        if (a == 0)
        {
            cPos = this.transform.localPosition;
            a = 1;
        }

        if (cPos != this.transform.localPosition)
        {
            a = 0;
        }
        // z is forced to 0, so depth from the pointer conversion is discarded.
        gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, 0);
        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
    }

    void OnMouseUp()
    {

        Cursor.visible = true;

        gameObject.GetComponent<SpriteRenderer>().sortingOrder = Sort;
        this.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder =Sort +1;
        // The tween returns the sprite to its local start position over 0.5 s with a spring ease;
        // the sorting order is restored first, so the returning sprite is already back in its
        // normal layer.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", CPosition.x, "y", CPosition.y, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        iTween.Resume(this.gameObject);
            if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
    }

}
