/*
 * Runs the screw-and-nail scene. It hides the banner, locks landscape and shows the chosen
 * PlacedObj child. It spawns nails and screws that hop to their trays and then become draggable.
 * It counts placements, and the sixth reveals the next button. NailClick and ScrewClick are
 * coroutines, and NextOk advances the count.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ScrewsFitObj : MonoBehaviour {

    public GameObject NailPrefab;
    public GameObject ScrewPrefab;

    public GameObject grid1;
    public GameObject grid2;

    private int countNext;

    // Use this for initialization
    void Start ()
    {
        TsAdsManager.hideBanner();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1360f / 768f;

        GameObject.Find("PlacedObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.SetActive(true);
        countNext = 0;
    }

    IEnumerator NailClick()
    {
        yield return new WaitForSeconds(0f);

        // The nail is instantiated with no parent, so the world position of NailLoc passed to
        // DOLocalJump is also its local target.
        GameObject nail = Instantiate(NailPrefab);
        nail.name = NailPrefab.name;

        nail.transform.DOLocalJump(GameObject.Find("NailLoc").transform.position, 2f, 1, 0.4f)
      .SetDelay(0f)
      .SetEase(Ease.Linear).OnComplete(() => { return; });

        // 0.45 s outlasts the 0.4 s jump, so the drag component's Start records the landed spot as
        // its return point.
        yield return new WaitForSeconds(0.45f);

        nail.AddComponent<ScrewsFitDrag>();
        nail.AddComponent<selectEffect>();
    }

    IEnumerator ScrewClick()
    {
        yield return new WaitForSeconds(0f);

        GameObject screw = Instantiate(ScrewPrefab);
        screw.name = ScrewPrefab.name;

        screw.transform.DOLocalJump(GameObject.Find("ScrewLoc").transform.position, 2f, 1, 0.4f)
      .SetDelay(0f)
      .SetEase(Ease.Linear).OnComplete(() => { return; });

        yield return new WaitForSeconds(0.45f);

        screw.AddComponent<ScrewsFitDrag>();
        screw.AddComponent<selectEffect>();
    }

    public void NextOk()
    {
        countNext += 1;

        // Only the sixth call reaches this block; later calls just keep counting.
        if(countNext == 6) {
            grid1.SetActive(false);
            grid2.SetActive(false);

            GameObject.Find("NextBtn").transform.DOLocalJump(new Vector3(3.62f,-2.47f,0), 2f, 1, 0.5f)
            .SetDelay(0.5f)
            .SetEase(Ease.Linear).OnComplete(() => { return; });

            // Random.Range with ints excludes the upper bound, so one of children 0 to 3 plays.
            GameObject.Find("FinalParticles").transform.GetChild(UnityEngine.Random.Range(0, 4)).gameObject.GetComponent<ParticleSystem>().Play();
            GameObject.Find("ParSound").GetComponent<AudioSource>().Play();
        }
    }

    // Update is called once per frame
    void Update ()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    void OnNextBtn()
    {
        Application.LoadLevel("10SandPaper");

    }
}
