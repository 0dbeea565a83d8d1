/*
 * Shows a quit-confirmation panel when Escape is pressed while exitcheck is true: it slides this
 * object to the origin, sets GameManager's dialog flag and disables the Play and privacy buttons.
 * BtnNo slides it back to x 20 and undoes both, while BtnYes quits the application.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour
{
    public static bool exitcheck;

    private void Start()
    {
        // exitcheck is static, so other scripts can read or change it; Start sets it back to true.
        exitcheck = true;
    }

    private void Update()
    {
        if (exitcheck && Input.GetKeyDown(KeyCode.Escape))
        {
            iTween.MoveTo(base.gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f, "oncomplete", string.Empty, "oncompletetarget", base.gameObject));
            GameManager.Instance.b_ExitDialogEnable = true;
            GameObject.Find("Play").GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("privacybtn").GetComponent<tk2dButton>().enabled = false;
        }
    }

    private void BtnYes()
    {
        Application.Quit();
    }

    private void BtnNo()
    {
        GameManager.Instance.b_ExitDialogEnable = false;
        iTween.MoveTo(base.gameObject, iTween.Hash("position", new Vector3(20f, 0f, 0f), "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f, "oncomplete", string.Empty, "oncompletetarget", base.gameObject));
        GameObject.Find("Play").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("privacybtn").GetComponent<tk2dButton>().enabled = true;
    }
}
