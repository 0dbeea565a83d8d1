/*
 * Runs a tree-chopping scene from a pair of UI buttons. Each left or right press starts a
 * coroutine that locks every button in Btns and places and flips CutterMan on that side. It plays
 * the chop animation, wood particles and hit sound, then acts on the beat. Odd beats pop the cut
 * mark up; even beats grow the Fill bar, throw a wood piece, hide the cut mark and slide the tree
 * down. When an even beat finds Fill already full, the canvas is hidden, the next button jumps in
 * and a celebration plays.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

using UnityEngine.UI;

public class ForestObj : MonoBehaviour
{
    public GameObject[] Btns;
    public bool SideLeft;
    /// <summary>
    /// BeatCount is shared by both sides, so switching between left and right does not restart it.
    /// </summary>
    private int BeatCount;
    public GameObject cutt;
    public GameObject particleWood;
    public GameObject PiecePrefab;
    public GameObject Fill;
    public GameObject canvas;

    private void Start()
    {
        TsAdsManager.showBanner();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1360f / 768f;
        this.SideLeft = true;
        this.BeatCount = 0;
    }

    private void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }

    public IEnumerator StartBtnClick()
    {
        yield return new WaitForSeconds(0f);
        GameObject.Find("StartBtn").SetActive(false);
        foreach (GameObject btn in this.Btns)
        {
            btn.GetComponent<Button>().interactable = true;
        }
    }

    public void leftBtnC()
    {
        base.StartCoroutine(this.LeftBtnClick());
    }

    public IEnumerator LeftBtnClick()
    {
        yield return new WaitForSeconds(0f);
        foreach (GameObject btn in this.Btns)
        {
            // Locking all buttons for the whole chop keeps further presses from starting
            // overlapping coroutines that would advance the beat twice.
            btn.GetComponent<Button>().interactable = false;
        }
        this.SideLeft = true;
        // Example: from 0, presses give 1, then 2, then 2 resets to 1, so every second press is a
        // full cut whichever side it comes from.
        if (this.BeatCount < 2)
        {
            this.BeatCount++;
        }
        else
        {
            this.BeatCount = 1;
        }
        GameObject.Find("CutterMan").GetComponent<SpriteRenderer>().flipX = false;
        GameObject.Find("CutterMan").transform.localPosition = new Vector3(-1.16f, -2.35f, 0f);
        GameObject.Find("CutterMan").GetComponent<Animator>().SetBool("Playing", true);
        this.particleWood.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("AxeHit").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.1f);
        if (this.BeatCount == 1)
        {
            // Beat 1 grows the cut mark to 0.8 over 0.05 s; the next beat 2 sets its scale
            // straight to zero.
            iTween.ScaleTo(this.cutt, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.05f, "easetype", iTween.EaseType.easeOutElastic));
        }
        if (this.BeatCount == 2)
        {
            // Fill height rises by 0.2 per full cut until it is no longer below 2.14; for example
            // a height of 2.0 still grows to 2.2, and only the full cut after that takes the
            // finish branch.
            if (this.Fill.GetComponent<SpriteRenderer>().size.y < 2.14f)
            {
                this.Fill.GetComponent<SpriteRenderer>().size = new Vector2(this.Fill.GetComponent<SpriteRenderer>().size.x, this.Fill.GetComponent<SpriteRenderer>().size.y + 0.2f);
            }
            else
            {
                this.canvas.SetActive(false);
                GameObject.Find("NextBtn").transform.DOLocalJump(new Vector3(3.62f, -2.47f, 0f), 2f, 1, 0.5f, false).SetDelay(0.1f).SetEase(Ease.Linear).OnComplete(delegate {
                });
                GameObject.Find("FinalParticles").transform.GetChild(UnityEngine.Random.Range(0, 4)).gameObject.GetComponent<ParticleSystem>().Play();
                GameObject.Find("ParSound").GetComponent<AudioSource>().Play();
            }
            // The piece, the fling and the tree slide below run on every full cut, including the
            // one that finishes.
            GameObject piece = Instantiate(this.PiecePrefab);
            // Instantiate without a parent leaves the piece at the root, so its local position
            // equals the world position copied from the cut mark.
            piece.transform.localPosition = this.cutt.transform.position;
            // A horizontal force of 150 to 402 flings the piece to the right, away from the cutter
            // standing at x -1.16.
            piece.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(150f, 402f), UnityEngine.Random.Range(200f, 300f)));
            piece.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(100f, 250f);
            this.cutt.transform.localScale = new Vector3(0f, 0f, 0f);
            // The tree drops by 1.308 local units over 0.2 s, and then its current first child is
            // destroyed.
            GameObject.Find("Tree").transform.DOLocalMoveY(GameObject.Find("Tree").transform.localPosition.y - 1.308f, 0.2f, false).SetEase(Ease.Linear).OnComplete(delegate {
                Destroy(GameObject.Find("Tree").transform.GetChild(0).gameObject);
            });
        }
        // The animation flag is cleared 0.3 s after the press, while the buttons stay locked for
        // another 0.5 s.
        GameObject.Find("CutterMan").GetComponent<Animator>().SetBool("Playing", false);
        yield return new WaitForSeconds(0.5f);
        foreach (GameObject btn in this.Btns)
        {
            btn.GetComponent<Button>().interactable = true;
        }
    }

    public void RightBtnC()
    {
        base.StartCoroutine(this.RightBtnClick());
    }

    public IEnumerator RightBtnClick()
    {
        yield return new WaitForSeconds(0f);
        foreach (GameObject btn in this.Btns)
        {
            btn.GetComponent<Button>().interactable = false;
        }
        this.SideLeft = false;
        if (this.BeatCount < 2)
        {
            this.BeatCount++;
        }
        else
        {
            this.BeatCount = 1;
        }
        GameObject.Find("CutterMan").GetComponent<SpriteRenderer>().flipX = true;
        // Mirrors the left chop: the cutter flips to face the other way and stands at x 0.93.
        GameObject.Find("CutterMan").transform.localPosition = new Vector3(0.93f, -2.35f, 0f);
        GameObject.Find("CutterMan").GetComponent<Animator>().SetBool("Playing", true);
        this.particleWood.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("AxeHit").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.1f);
        if (this.BeatCount == 1)
        {
            iTween.ScaleTo(this.cutt, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.05f, "easetype", iTween.EaseType.easeOutElastic));
        }
        if (this.BeatCount == 2)
        {
            if (this.Fill.GetComponent<SpriteRenderer>().size.y < 2.14f)
            {
                this.Fill.GetComponent<SpriteRenderer>().size = new Vector2(this.Fill.GetComponent<SpriteRenderer>().size.x, this.Fill.GetComponent<SpriteRenderer>().size.y + 0.2f);
            }
            else
            {
                this.canvas.SetActive(false);
                GameObject.Find("NextBtn").transform.DOLocalJump(new Vector3(3.62f, -2.47f, 0f), 2f, 1, 0.5f, false).SetDelay(0.1f).SetEase(Ease.Linear).OnComplete(delegate {
                });
                GameObject.Find("FinalParticles").transform.GetChild(UnityEngine.Random.Range(0, 4)).gameObject.GetComponent<ParticleSystem>().Play();
                GameObject.Find("ParSound").GetComponent<AudioSource>().Play();
            }
            GameObject piece = Instantiate(this.PiecePrefab);
            piece.transform.localPosition = this.cutt.transform.position;
            // Both bounds are negative, so the piece flies left instead.
            piece.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-150f, -402f), UnityEngine.Random.Range(200f, 300f)));
            piece.GetComponent<Rigidbody2D>().angularVelocity = UnityEngine.Random.Range(100f, 250f);
            this.cutt.transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Tree").transform.DOLocalMoveY(GameObject.Find("Tree").transform.localPosition.y - 1.308f, 0.2f, false).SetEase(Ease.Linear).OnComplete(delegate {
                Destroy(GameObject.Find("Tree").transform.GetChild(0).gameObject);
            });
        }
        GameObject.Find("CutterMan").GetComponent<Animator>().SetBool("Playing", false);
        yield return new WaitForSeconds(0.5f);
        foreach (GameObject btn in this.Btns)
        {
            btn.GetComponent<Button>().interactable = true;
        }
    }

    public void UpC()
    {
    }

    /// <summary>
    /// Stops the chop animation and unlocks every button after half a second.
    /// </summary>
    public IEnumerator Up()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("CutterMan").GetComponent<Animator>().SetBool("Playing", false);
        foreach (GameObject btn in this.Btns)
        {
            btn.GetComponent<Button>().interactable = true;
        }
    }

    private void OnReplayBtn()
    {
        Application.LoadLevel("3Forest");
    }

    private void OnNextBtn()
    {
        Application.LoadLevel("4Deliver");
    }
}
