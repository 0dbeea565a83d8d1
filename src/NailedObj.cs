/*
 * Controls the nailing step. Start fixes landscape at a 1360:768 aspect, resets the static
 * counters, activates the chosen set of pieces and its targets, then calls Drag. Drag is the
 * sequencer, called at start and by NailedDrag after each placement. It jumps the first remaining
 * piece of the active set into view and makes it draggable once it lands. When no piece remains,
 * it brings in the next button, plays finish particles and sound, and either offers the rate
 * prompt or enables the next button. The rate prompt appears on odd values of a saved counter, and
 * the button handlers close it or load the next scene.
 */
using UnityEngine;
using DG.Tweening;


public class NailedObj : MonoBehaviour {

	/// <summary>
	/// Both counters are static so every NailedDrag instance writes them directly. They are zeroed
	/// in Start because statics keep their values across scene loads.
	/// </summary>
	public static int counter;
	public static int Gluecount;
	private void Start () {
		TsAdsManager.hideBanner();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1360f / 768f;
		counter = 0;
		Gluecount = 0;
		// GameManager.Instance.ThinkNmbr selects the same child index under both Thinks and
		// PlacedObj, so the two hierarchies must be in matching order.
		GameObject.Find("Thinks").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.SetActive(true);
		GameObject.Find("PlacedObj").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.SetActive(true);
		this.Drag ();

		// Loads the saved prompt counter before showRateUs increments it.
		GameManager.Instance.currentaddnumber =PlayerPrefs.GetInt("rateUsCheck");


	}


	//call when object drag is complete.
	public void Drag(){
		// The count drops to zero only as NailedDrag detaches each placed piece.
		if (GameObject.Find ("Thinks").transform.GetChild (GameManager.Instance.ThinkNmbr).gameObject.transform.childCount > 0) {
           // The piece jumps to local (8.5, 0) with power 2 over 1 s. Drag components are added in
           // OnComplete so it can't be grabbed mid-jump and NailedDrag.Start records the landed
           // spot.
           GameObject.Find ("Thinks").transform.GetChild (GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild (0).gameObject.transform.DOLocalJump(new Vector3(8.5f,0,0),2,1,1.0f, false).SetDelay(0.0f).SetEase (Ease.Linear).OnComplete(() =>
                {
                    GameObject.Find("Thinks").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(0).gameObject.AddComponent<NailedDrag>();
                    GameObject.Find("Thinks").transform.GetChild(GameManager.Instance.ThinkNmbr).gameObject.transform.GetChild(0).gameObject.AddComponent<selectEffect>();

                });
   
		   } else {
        GameObject.Find("NextBtn").transform.DOLocalJump(new Vector3(3.62f,-2.9f,0.0f),2,1,0.5f, false).SetEase(Ease.Linear).OnComplete(()=>
            {
            }); 
               // "rated" reads 0 until OnRateUs stores 1.
               if (PlayerPrefs.GetInt("rated") == 0)
                {    showRateUs();
                }
                else{ 
                    nextButton.GetComponent<tk2dButton>().enabled = true;
                }
               // Integer Random.Range excludes its upper bound, so this picks child 0–3, and
               // FinalParticles needs at least four children.
               GameObject.Find("FinalParticles").transform.GetChild(Random.Range(0, 4)).gameObject.GetComponent<ParticleSystem>().Play();
                GameObject.Find("ParSound").GetComponent<AudioSource>().Play();
		
		}
	}

	/// <summary>
	/// Orientation is reasserted every frame, not just once in Start.
	/// </summary>
	private void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	public GameObject  rateUsBox,nextButton;
private void showRateUs(){
    // The counter is increased and saved even when there is no connection.
    GameManager.Instance.currentaddnumber++;
            PlayerPrefs.SetInt("rateUsCheck", GameManager.Instance.currentaddnumber);
        if( Application.internetReachability == NetworkReachability.NotReachable ) {
            Debug.Log("Error. Check internet connection!");
            rateUsBox.SetActive(false);
            nextButton.SetActive(true);
            nextButton.GetComponent<tk2dButton>().enabled = true;
        }
        else {
            // An odd count shows the box and locks the next button. For example, saved 0 becomes 1
            // and the box shows; the next time 2 hides it; 3 shows it again.
            if(PlayerPrefs.GetInt("rateUsCheck") % 2 != 0)
            { print(GameManager.Instance.currentaddnumber);
                nextButton.GetComponent<tk2dButton>().enabled = false;
                rateUsBox.SetActive(true);
            }
            else {
                rateUsBox.SetActive(false);
                nextButton.GetComponent<tk2dButton>().enabled = true;
            }
            Debug.Log("Network is ok!");
        }
    }
//next button onmouseevent.
void OnNextBtn(){
Application.LoadLevel("9ScrewsFit");

// The ad call comes right after the level load is requested.
TsAdsManager.showvungleAds();
	}
//rate us button onmouseevent: once rated, the box is not shown again.
public void OnRateUs(){
TsAdsManager.RateUs();
PlayerPrefs.SetInt("rated", 1);
rateUsBox.SetActive(false);
nextButton.GetComponent<tk2dButton>().enabled = true;
	}
//later button onmouseevent.
public void OnLater(){
rateUsBox.SetActive(false);
nextButton.GetComponent<tk2dButton>().enabled = true;
	}
}
