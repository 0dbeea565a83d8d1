using UnityEngine;

/// <summary>
/// On each part of the item being painted: a paint the player drags onto the part gives the part its
/// colour.
/// </summary>
public class Coloring : MonoBehaviour {

    void OnTriggerEnter (Collider col) {
        if (col.gameObject.GetComponent<PaintingDrag>() != null) {
            gameObject.GetComponent<SpriteRenderer>().color = col.gameObject.GetComponent<SpriteRenderer>().color;
        }
    }
}
