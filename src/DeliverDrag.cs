/*
 * Makes a sprite draggable for a delivery step. Pressing lifts it above other sprites, pauses its
 * iTween motion and plays a touch sound, and dragging makes it follow the pointer. Once its world
 * position enters a fixed drop rectangle, it removes this component and its collider, deactivates,
 * adds one to the static DeliverObj.count and starts a jump toward the object named "P" plus its
 * own name. Releasing outside the rectangle restores the sorting order and snaps it back to where
 * Start found it.
 */
using System;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DeliverDrag : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public Vector3 Pos;
    public Vector3 cPos;
    public int Sort;
    private float HeartDis;
    private Vector3 Result;
    public Vector3 CPosition;
    private float Diff;
    private int a;
    private float val;
    private bool onetime;

    public event Action ActionDownEvent;

    public event Action ActionMoveEvent;

    public event Action ActionUpEvent;

    private void Start()
    {
        this.Pos = base.transform.localPosition;
        this.Sort = base.GetComponent<SpriteRenderer>().sortingOrder;
        this.CPosition = base.gameObject.transform.localPosition;
        this.Result = base.gameObject.transform.localPosition;
        this.val = 0f;
        this.onetime = true;
    }

    private void Update()
    {
    }

    private void OnMouseDown()
    {
        // The offset keeps the grab point under the pointer, so the sprite does not jump to centre
        // itself on the cursor; OnMouseDrag adds it back.
        this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z));
        base.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 55;
        iTween.Pause(base.gameObject);
        GameObject.Find("TouchSound").GetComponent<AudioSource>().Play();
        if (this.ActionDownEvent != null)
        {
            this.ActionDownEvent();
        }
    }

    private void OnEnableFalse()
    {
        Destroy(base.gameObject.GetComponent<DeliverDrag>());
        Destroy(base.gameObject.GetComponent<BoxCollider>());
        base.gameObject.SetActive(false);
    }

    private void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
        if (this.a == 0)
        {
            this.cPos = base.transform.localPosition;
            this.a = 1;
        }
        if (this.cPos != base.transform.localPosition)
        {
            this.a = 0;
        }
        base.gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, 0f);
        // Drop zone in world units: x strictly between 0.82 and 2.66, y strictly between -1.74 and
        // -0.2; it is tested on every drag frame, so delivery happens mid-drag without a release.
        if (((base.gameObject.transform.position.x > 0.82f) && (base.gameObject.transform.position.y > -1.74f)) && ((base.gameObject.transform.position.x < 2.66f) && (base.gameObject.transform.position.y < -0.2f)))
        {
            // Destroy takes effect at the end of the frame, so the rest of this call still runs
            // after the object is deactivated.
            this.OnEnableFalse();
            DeliverObj.count++;
            GameObject.Find("P" + base.gameObject.name).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            base.gameObject.transform.DOLocalJump(GameObject.Find("P" + base.gameObject.name).transform.localPosition, 1f, 1, 0.5f, false).SetEase(Ease.Linear).OnComplete(delegate {
                // The count is checked when a jump lands, not when it starts, so the engine sound
                // and TruckDrive run from a landing that finds three deliveries counted.
                if (DeliverObj.count == 3)
                {
                    GameObject.Find("EngineSound").GetComponent<AudioSource>().Play();
                    GameObject.Find("Controller").GetComponent<DeliverObj>().StartCoroutine(GameObject.Find("Controller").GetComponent<DeliverObj>().TruckDrive(GameObject.Find("Truck")));
                }
            });
        }
        if (this.ActionMoveEvent != null)
        {
            this.ActionMoveEvent();
        }
    }

    private void OnMouseUp()
    {
        Cursor.visible = true;
        base.gameObject.GetComponent<SpriteRenderer>().sortingOrder = this.Sort;
        // CPosition is captured in Start, so every release outside the drop zone returns the
        // sprite to its starting local position.
        base.gameObject.transform.localPosition = this.CPosition;
        iTween.Resume(base.gameObject);
        if (this.ActionUpEvent != null)
        {
            this.ActionUpEvent();
        }
    }
}
