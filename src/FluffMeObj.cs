/*
 * Keeps this scene in landscape by resetting the orientation every frame and loads the "7DressMe"
 * scene from OnNextBtn; NeedleWork only waits 0.51 seconds and then ends.
 */
using System.Collections;
using UnityEngine;

public class FluffMeObj : MonoBehaviour
{
    private void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // This scene uses a 3:2 camera aspect, while the others use 1360 / 768.
        Camera.main.aspect = 1.5f;
    }

    private void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    public IEnumerator NeedleWork(GameObject obj)
    {
        yield return new WaitForSeconds(0.51f);
    }

    private void OnNextBtn()
    {
        Application.LoadLevel("7DressMe");
    }
}
