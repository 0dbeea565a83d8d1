/*
 * Opens a round by picking an item index 0–3 that differs from the one stored in GameManager, and
 * a customer index 0–1, then shows that customer. DoorWork then plays the arrival. The door opens,
 * the customer group wobbles in while scaling, the door closes, and the thought bubble for the
 * item appears. The next button and particles follow after about 5.6 s in total. The PlacedObj
 * scenes read the stored item index.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SelectionObj : MonoBehaviour {

    public Sprite DoorOpen;
    public Sprite DoorClose;

    private int ThinkNmbr;
    private int custNmbr;
    private int Dcheck;
    private int CCheck;

    // Use this for initialization
    void Start () {

        TsAdsManager.hideBanner();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1360f / 768f;

        // Int Random.Range excludes the max, so ThinkNmbr is 0–3 and custNmbr is 0 or 1.
        ThinkNmbr = Random.Range(0,4); 
        custNmbr = Random.Range(0, 2);

        Dcheck = ThinkNmbr;
        CCheck = custNmbr;

        CheckD();

        GameManager.Instance.ChrctrNmbr = custNmbr;
        GameObject.Find("Custs").transform.GetChild(GameManager.Instance.ChrctrNmbr).gameObject.SetActive(true);

        TsAdsManager.showfb();
    }

    /// <summary>
    /// Rerolls until the pick differs from GameManager's stored ThinkNmbr, then stores it. Example:
    /// stored 2 and roll 2 means a reroll; a roll of 3 is saved. Each retry recurses, with a 1-in-4
    /// chance of repeating.
    /// </summary>
    private void CheckD()
    {
        if(Dcheck != GameManager.Instance.ThinkNmbr)
        {
            GameManager.Instance.ThinkNmbr = ThinkNmbr;
        }
        else
        {
            ThinkNmbr = Random.Range(0, 4);
            Dcheck = ThinkNmbr;
            CheckD();
        }
    }
	
	// Update is called once per frame
	void Update () {

        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    public IEnumerator DoorWork()
    {
        yield return new WaitForSeconds(0f);

        // Disabling both the button and its collider keeps the door from starting this sequence
        // again.
        GameObject.Find("Door").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("Door").GetComponent<BoxCollider>().enabled = false;

        yield return new WaitForSeconds(0.2f);

        GameObject.Find("DoorSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("Door").GetComponent<SpriteRenderer>().sprite = DoorOpen;

        yield return new WaitForSeconds(0.4f);

        // The ping-pong rotation loops until the iTween.Stop below. The move and scale run
        // together for 2 s.
        iTween.RotateTo(GameObject.Find("Custs"), iTween.Hash("z", -3f, "speed", 24f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        iTween.MoveTo(GameObject.Find("Custs"), iTween.Hash("x", -3.1f, "y", -0.17f, "time", 2f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(GameObject.Find("Custs"), iTween.Hash("x", 0.7f, "y", 0.7f, "time", 2f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(2f);

        GameObject.Find("Door").GetComponent<SpriteRenderer>().sortingOrder = 4;

        iTween.MoveTo(GameObject.Find("Custs"), iTween.Hash("x", -0.42f, "y", 0f, "time", 2f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(GameObject.Find("Custs"), iTween.Hash("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1f);

        GameObject.Find("Door").GetComponent<SpriteRenderer>().sprite = DoorClose;

        yield return new WaitForSeconds(1f);

        // This comes 2 s after the second walk began, when its 2 s move and scale are done, so
        // Stop mainly ends the looping wobble.
        iTween.Stop(GameObject.Find("Custs"));
        GameObject.Find("Thinks").transform.GetChild(ThinkNmbr).gameObject.SetActive(true);
        iTween.ScaleTo(GameObject.Find("Thinks").transform.GetChild(ThinkNmbr).gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1f);

        GameObject.Find("PlaySound").GetComponent<AudioSource>().Play();

        GameObject.Find("NextBtn").transform.DOLocalJump(new Vector3(3.62f, -2.47f, 0), 2f, 1, 0.5f)
        .SetDelay(0.1f)
        .SetEase(Ease.Linear).OnComplete(() => { return; });

        GameObject.Find("FinalParticles").transform.GetChild(UnityEngine.Random.Range(0, 4)).gameObject.GetComponent<ParticleSystem>().Play();
        GameObject.Find("ParSound").GetComponent<AudioSource>().Play();
    }

    void OnNextBtn()
    {
        Application.LoadLevel("3Forest");

    }
}
