/*
 * Scene controller that shows a banner and locks landscape with a 1360:768 camera aspect (about
 * 1.77). It reveals the PlacedObj child chosen by GameManager.Instance.ThinkNmbr and loads the
 * painting scene on next.
 */
using UnityEngine;

public class SandPaperObj : MonoBehaviour {

    // Use this for initialization
    void Start () {
        TsAdsManager.showBanner();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1360f / 768f;

        GameObject.Find("PlacedObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    void OnNextBtn()
    {
        Application.LoadLevel("11Painting");
    }
}
