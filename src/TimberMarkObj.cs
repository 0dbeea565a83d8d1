using UnityEngine;

public class TimberMarkObj : MonoBehaviour {

    public static int Woodcount;

    // Use this for initialization
    void Start () {

        TsAdsManager.showBanner();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1360f / 768f;

        // Statics survive scene loads, so the count restarts at zero each time this scene opens.
        Woodcount = 0;
    }

    // Update is called once per frame
    void Update () {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    void OnNextBtn()
        {
            Application.LoadLevel("7TimberCutting");

        }
}
