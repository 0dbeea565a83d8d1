/*
 * The nail's hit response: when the hammer's collider touches it, the draggable hammer is hidden
 * and disabled, and a hammering child plays over the nail while the nail shrinks. After two
 * seconds, the hammer is restored, jumps back to its rest spot and becomes draggable again. The
 * controller is then told that this step is done.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class NailControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter as a coroutine, which lets the waits below pause
    /// only this nail's sequence.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "HammerCol")
        {
            GameObject.Find("Hammer").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            Destroy(GameObject.Find("Hammer").GetComponent<ScrewsFitDrag>());
            Destroy(GameObject.Find("Hammer").GetComponent<BoxCollider>());
            // Disabling the nail's own trigger makes each nail react to only one hit.
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            GameObject.Find("Hammer").transform.GetChild(0).gameObject.SetActive(true);
            GameObject.Find("Hammer").transform.GetChild(0).gameObject.transform.position = this.gameObject.transform.position;
            // The sound is started only if it is not already playing, so overlapping hits do not
            // restart it.
            if (!GameObject.Find("HammerSound").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("HammerSound").GetComponent<AudioSource>().Play();
            }
  
            iTween.ScaleTo(GameObject.Find("Hammer").transform.GetChild(0).gameObject, iTween.Hash("y", 0.8f, "time", 0.4f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
            // The nail shrinks to 0.1 over 1.5 s after a 0.5 s delay, finishing at the same 2 s
            // mark that the wait below ends on.
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 1.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2f);
            GameObject.Find("Hammer").transform.GetChild(0).gameObject.SetActive(false);
            iTween.Stop(GameObject.Find("Hammer").transform.GetChild(0).gameObject);
            GameObject.Find("Hammer").transform.GetChild(0).gameObject.transform.localScale = new Vector2(1.25f, 0.92f);
            GameObject.Find("HammerSound").GetComponent<AudioSource>().Stop();

            GameObject.Find("Hammer").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
         
            // ScrewsFitDrag is added back only when the 0.5 s jump to the rest position completes.
            // NextOk, however, runs right away, without waiting for the landing.
            GameObject.Find("Hammer").transform.DOLocalJump(new Vector3(-0.7795f, 0.5799f, 0), 1, 1, 0.5f, false).SetEase(Ease.Linear).SetDelay(0f).OnComplete(() =>
            {
                GameObject.Find("Hammer").AddComponent<ScrewsFitDrag>();
            });


            GameObject.Find("Controller").GetComponent<ScrewsFitObj>().NextOk();
        }
    }

}
