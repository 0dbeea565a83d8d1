/*
 * A sprite the player slides only sideways along a fixed line, raising down, move and up events
 * for other scripts. Unlike the register drag, it stays where it is released.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CatchingDrag : MonoBehaviour
{

    public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;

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
     /// a is static, so every CatchingDrag instance shares the same position-sampling flag.
     /// </summary>
     public static int a;
    float val;
    bool onetime;
    GameObject DummyObj;
    // Use this for initialization
    void Start()
    {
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
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
    }
    /// <summary>
    /// Also removes selectEffect along with this component and the collider, so the object stops
    /// reacting and loses that effect together.
    /// </summary>
    void OnEnableFalse()
    {
        Destroy(this.gameObject.GetComponent<CatchingDrag>());
        Destroy(this.gameObject.GetComponent<selectEffect>());
        Destroy(this.gameObject.GetComponent<BoxCollider>());

    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        // x is clamped to [-5.1, 5.57], and y is pinned at -2.92. A pointer at x = 8 places the
        // object at (5.57, -2.92, 0).
        float xClamp = Mathf.Clamp(curPosition.x, -5.1f, 5.57f);
        gameObject.transform.position = new Vector3(xClamp, -2.92f, 0);
      // The position is applied before sampling, so when a is 0 cPos takes the new position; a
      // returns to 0 on a later frame after the object moves again.
      if (a == 0)
        {
            cPos = this.transform.localPosition;
            a = 1;
        }
        
        if (cPos != this.transform.localPosition)
        {
            a = 0;
        }
        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
    }

    void OnMouseUp()
    {
        Cursor.visible = true;

        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
    }

}
