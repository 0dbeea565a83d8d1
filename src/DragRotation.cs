/*
 * Turns a sprite when the user drags around it. The press records the pointer angle relative to
 * the sprite's facing. Each drag frame that would turn the sprite clockwise applies the rotation,
 * shrinks it slightly and counts the step. After more than 70 counted steps it reveals the
 * screwdriver and jumps it into place, then enables it for dragging with ScrewsFitDrag. It also
 * tells the ScrewsFitObj controller and destroys itself.
 */
using System;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragRotation : MonoBehaviour
{
    /// <summary>
    /// Static and reset by every instance's Start, so all DragRotation objects in a scene add to
    /// one shared total.
    /// </summary>
    public static int count = 0;
    public float rotationSpeed = 1f;
    private Vector3 screenPoint;
    private Vector3 offset;
    private float baseAngle;
    private int flag1;
    private int flag2;
    private Vector3 vpos;
    private int flagb;
    public Vector3 oldEulerAngles;
    private float previous;
    private Vector3 screenPos;
    private float angleOffset;

    public event Action ActionDownEvent;

    public event Action ActionMoveEvent;

    public event Action ActionUpEvent;

    private void Start()
    {
        count = 0;
    }

    private void OnMouseDown()
    {
        Vector3 position = Camera.main.WorldToScreenPoint(base.transform.position);
        position = Input.mousePosition - position;
        // Rad2Deg turns radians into degrees; baseAngle is the grab angle relative to the
        // object's current facing.
        this.baseAngle = Mathf.Atan2(position.y, position.x) * Mathf.Rad2Deg;
        this.baseAngle -= Mathf.Atan2(base.transform.right.y, base.transform.right.x) * Mathf.Rad2Deg;
        if (this.ActionDownEvent != null)
        {
            this.ActionDownEvent();
        }
    }

    private void OnMouseDrag()
    {
        Vector3 position = Camera.main.WorldToScreenPoint(base.transform.position);
        position = Input.mousePosition - position;
        // Subtracting baseAngle keeps the sprite's orientation relative to the pointer fixed from
        // the moment of the press.
        float angle = (Mathf.Atan2(position.y, position.x) * Mathf.Rad2Deg) - this.baseAngle;
        // DeltaAngle gives the signed shortest turn from the current z angle to the target; a
        // negative value is a clockwise turn, the only direction applied, so dragging the other
        // way does nothing.
        float delta = Mathf.DeltaAngle(base.transform.rotation.eulerAngles.z, angle);
        if (delta < 0f)
        {
            count++;
            base.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
            // Example: from scale 1, the 71st counted step leaves 1 - 71 × 0.004 = 0.716 on each
            // axis.
            base.gameObject.transform.localScale = new Vector2(base.gameObject.transform.localScale.x - 0.004f, base.gameObject.transform.localScale.y - 0.004f);
            if (!GameObject.Find("RanchSound").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("RanchSound").GetComponent<AudioSource>().Play();
            }
            if (count > 70)
            {
                GameObject.Find("ScrewDriver").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                GameObject.Find("ScrewDriver").transform.DOLocalJump(new Vector3(0.7119f, -0.906f, 0f), 1f, 1, 0.5f, false).SetDelay(0f).SetEase(Ease.Linear).OnComplete(delegate {
                    GameObject.Find("ScrewDriver").GetComponent<BoxCollider>().enabled = true;
                    GameObject.Find("ScrewDriver").AddComponent<ScrewsFitDrag>();
                });
                GameObject.Find("Controller").GetComponent<ScrewsFitObj>().NextOk();
                Destroy(base.gameObject);
            }
        }
        if (this.ActionMoveEvent != null)
        {
            this.ActionMoveEvent();
        }
    }

    private void OnMouseUp()
    {
        Cursor.visible = true;
        if (this.ActionUpEvent != null)
        {
            this.ActionUpEvent();
        }
    }
}
