/*
 * The catching minigame: a spawner object swings back and forth along x while a coroutine keeps
 * dropping random tool prefabs at its current position. The instruction text slides away after two
 * seconds, and the Next button loads the cash register scene.
 */
using UnityEngine;
using System.Collections;

public class CatchingObj : MonoBehaviour
{
    public GameObject[] PrefabsTools;
    public GameObject TextCatch;
    // Use this for initialization
    void Start()
    {
        TsAdsManager.hideBanner();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1360f / 768f;
        iTween.MoveTo(TextCatch, iTween.Hash("y", 5.42f, "time", 1f, "delay", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
        // The swing duration is picked once, from 0.2 to 0.6 s, so the spawner keeps the same
        // speed for the whole scene.
        iTween.MoveTo(GameObject.Find("MovingObj"), iTween.Hash("x", 5.42f, "time", Random.Range(0.2f, 0.6f), "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        StartCoroutine(ToolsMaker());


    }

    public IEnumerator ToolsMaker()
    {
        yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
        // The integer Random.Range(0, 14) yields 0 to 13, so PrefabsTools must hold at least 14
        // entries.
        GameObject insObj = Instantiate(PrefabsTools[Random.Range(0, 14)]);
        insObj.transform.localPosition = GameObject.Find("MovingObj").transform.localPosition;
        // Each run starts a fresh copy of itself after spawning, so tools keep appearing every 0.5
        // to 1.5 s for as long as this component runs its coroutines.
        StartCoroutine(ToolsMaker());
    }

    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
    void OnNextBtn()
    {
        Application.LoadLevel("14CashRegister");
    }
}
