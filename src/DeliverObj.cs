/*
 * Sets up the delivery scene and resets the shared delivery count. When DeliverDrag starts
 * TruckDrive, it animates the truck, hides its cargo, plays a celebration and shows the next
 * button four seconds later.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class DeliverObj : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads; Start resets it to zero.
    /// </summary>
    public static int count;

    private void Start()
    {
        TsAdsManager.showBanner();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1360f / 768f;
        count = 0;
    }

    public IEnumerator TruckDrive(GameObject truck)
    {
        yield return new WaitForSeconds(1.5f);
        truck.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        for (int a = 0; a < truck.transform.childCount; a++)
        {
            truck.transform.GetChild(a).gameObject.SetActive(false);
        }
        // Random.Range with ints excludes the upper bound, so one of children 0 to 3 plays.
        GameObject.Find("FinalParticles").transform.GetChild(UnityEngine.Random.Range(0, 4)).gameObject.GetComponent<ParticleSystem>().Play();
        GameObject.Find("ParSound").GetComponent<AudioSource>().Play();
        // Invoke finds the method by its name string, so renaming showNext silently stops the next
        // button from appearing.
        base.Invoke("showNext", 4f);
    }

    private void showNext()
    {
        GameObject.Find("NextBtn").transform.DOJump(new Vector3(3.62f, -2.62f, 0f), 2f, 1, 0.5f, false).SetEase(Ease.Linear).OnComplete(delegate {
        });
    }

    private void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    private void OnNextBtn()
    {
        Application.LoadLevel("5WoodCutting");
    }
}
