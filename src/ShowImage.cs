using UnityEngine;

/// <summary>
/// On the painting scene's Canvas: shows the picture of this round's item as the customer wants it.
/// </summary>
public class ShowImage : MonoBehaviour {

    public void showimage () {
        transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.SetActive(true);
    }
}
