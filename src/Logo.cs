/*
 * The logo intro chains its steps through iTween completion callbacks: it scales in three logo
 * parts in turn, plays the hat animation, slides the main menu to the origin and then hands
 * control to the menu script. Each step only starts when the previous one finishes.
 */
using UnityEngine;

public class Logo : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartLogo();
    }

    public void StartLogo()
    {
        // oncomplete names the next method as a string invoked on this gameObject, so renaming
        // ScaleFun, ScaleStudio, AnimHat or StartMenu silently breaks the chain.
        iTween.ScaleTo(GameObject.Find("Kids"), iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "ScaleFun", "oncompletetarget", gameObject));

    }

    void ScaleFun()
    {
        iTween.ScaleTo(GameObject.Find("Fun"), iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "ScaleStudio", "oncompletetarget", gameObject));

    }

    void ScaleStudio()
    {
        iTween.ScaleTo(GameObject.Find("Studio"), iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "AnimHat", "oncompletetarget", gameObject));

    }

    void AnimHat()
    {
        GameObject.Find("HatAnim").GetComponent<tk2dSpriteAnimator>().Play();
        // Assigning with = replaces any handler already on AnimationCompleted, so only
        // LoadNextObject runs when the clip ends.
        GameObject.Find("HatAnim").GetComponent<tk2dSpriteAnimator>().AnimationCompleted = LoadNextObject;
    }

    void LoadNextObject(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        iTween.MoveTo(GameObject.Find("MainMenu"), iTween.Hash("position", new Vector3(0, 0, 0), "easeType", iTween.EaseType.linear, "time", 1f, "oncomplete", "StartMenu", "oncompletetarget", gameObject));
    }

    void StartMenu()
    {
        GameObject.Find("Camera").GetComponent<mainmenu>().StartMenuObjects();
    }

}
