/*
 * Scene controller for timber cutting: it shows a banner, locks landscape, sets a 1360:768 camera
 * aspect, and moves to the nailing scene on next.
 */
using UnityEngine;

public class TimberCuttingObj : MonoBehaviour {

    public static int Woodcount;
    public static int count;

    // Use this for initialization
    void Start () {

        TsAdsManager.showBanner();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1360f / 768f;

        // Statics outlive scene loads, so both counters are zeroed each time the scene starts.
        Woodcount = 0;
        count = 0;
    }

    // Update is called once per frame
    void Update () {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    void OnNextBtn()
    {
        Application.LoadLevel("8Nailed");

    }
}
