using UnityEngine;

/// <summary>
/// Marks what the player should drag next: the object's scale pulses gently around the scale it had
/// when the effect started, and that scale comes back when the effect is destroyed.
/// </summary>
public class selectEffect : MonoBehaviour {

    private Vector3 baseScale;
    private float t;

    void Awake () {
        baseScale = transform.localScale;
    }

    void Update () {
        t += Time.deltaTime;
        transform.localScale = baseScale * (1f + 0.06f * Mathf.Sin(t * 6f));
    }

    void OnDestroy () {
        transform.localScale = baseScale;
    }
}
