/*
 * Drives a two-stage brushing step, choosing its behaviour by the object's name. "Brush" is
 * dragged freely until it enters a drop rectangle. It then loses this component and its collider,
 * jumps to "PBrush", hides itself, reveals PBrush's sprite and adds this same component to PBrush.
 * On "PBrush" the drag is clamped to an area, and progress builds up only while the brush keeps
 * moving. Once enough has built up, it removes its dragging, silences the sounds, jumps the next
 * button in and throws the brush aside.
 */
using System;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class FluffMeDrag : MonoBehaviour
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
        this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z));
        if (base.gameObject.name == "Brush")
        {
            base.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 55;
        }
        if (base.gameObject.name == "PBrush")
        {
            GameObject.Find("BrushSound").GetComponent<AudioSource>().Play();
        }
        if (this.ActionDownEvent != null)
        {
            this.ActionDownEvent();
        }
    }

    private void OnEnableFalse()
    {
        Destroy(base.gameObject.GetComponent<FluffMeDrag>());
        Destroy(base.gameObject.GetComponent<BoxCollider>());
    }

    private void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
        // Movement detector: a frame with a at 0 records the local position and sets a to 1; a
        // later frame that finds the object elsewhere resets a to 0.
        if (this.a == 0)
        {
            this.cPos = base.transform.localPosition;
            this.a = 1;
        }
        if (this.cPos != base.transform.localPosition)
        {
            this.a = 0;
        }
        if (base.gameObject.name == "Brush")
        {
            base.gameObject.transform.position = new Vector3(curPosition.x, curPosition.y, 0f);
            // Drop zone in world units: x between -2.26 and 2.19, y between -2.18 and -0.05, all
            // exclusive.
            if (((base.gameObject.transform.position.x > -2.26f) && (base.gameObject.transform.position.y > -2.18f)) && ((base.gameObject.transform.position.x < 2.19f) && (base.gameObject.transform.position.y < -0.05f)))
            {
                this.OnEnableFalse();
                base.gameObject.transform.DOLocalJump(GameObject.Find("P" + base.gameObject.name).transform.localPosition, 1f, 1, 0.5f, false).SetEase(Ease.Linear).OnComplete(delegate {
                    GameObject.Find("Brush").SetActive(false);
                    GameObject.Find("PBrush").GetComponent<SpriteRenderer>().enabled = true;
                    // The added component runs its own Start now, so PBrush's CPosition and Sort
                    // come from where PBrush sits at this moment, and each release returns it
                    // there.
                    GameObject.Find("PBrush").AddComponent<FluffMeDrag>();
                });
            }
        }
        if (base.gameObject.name == "PBrush")
        {
            // Example: a pointer at x 3 keeps the brush at x 1.68.
            float x = Mathf.Clamp(curPosition.x, -1.65f, 1.68f);
            float y = Mathf.Clamp(curPosition.y, -1.93f, -0.8f);
            base.gameObject.transform.position = new Vector3(x, y, 0f);
            // Because of the detector above, val grows only on alternate frames while the brush
            // keeps moving. At 60 frames per second each counted frame adds about 0.005, so
            // passing 0.45 takes around 90 counted frames, roughly three seconds of steady
            // brushing.
            if (this.a == 0)
            {
                this.val += 0.3f * Time.deltaTime;
                if (this.val > 0.45f)
                {
                    // onetime keeps the finishing block to a single run.
                    if (this.onetime)
                    {
                        this.onetime = false;
                        this.OnEnableFalse();
                        GameObject.Find("BrushSound").GetComponent<AudioSource>().Stop();
                        GameObject.Find("BlowerSound").SetActive(false);
                        GameObject.Find("NextBtn").transform.DOLocalJump(new Vector3(3.62f, -2.47f, 0f), 2f, 1, 0.5f, false).SetDelay(0.1f).SetEase(Ease.Linear).OnComplete(delegate {
                        });
                        GameObject.Find("PBrush").transform.DOLocalJump(new Vector3(6.5f, -1.24f, 0f), 2f, 1, 0.5f, false).SetDelay(0.1f).SetEase(Ease.Linear).OnComplete(delegate {
                        });
                    }
                }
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
        base.gameObject.GetComponent<SpriteRenderer>().sortingOrder = this.Sort;
        base.gameObject.transform.localPosition = this.CPosition;
        GameObject.Find("BrushSound").GetComponent<AudioSource>().Stop();
        if (this.ActionUpEvent != null)
        {
            this.ActionUpEvent();
        }
    }
}
