/*
 * Runs the main menu. It fixes landscape at a 1360:768 aspect, turns full screen off, and starts
 * the background music only if it is not already playing. It then starts the looping logo and Play
 * button tweens. The privacy button shows its dialog, disables the privacy and Play buttons and
 * clears ExitDialog.exitcheck. okBtn reverses all three. OnPlay only activates the loading screen
 * object.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class mainmenu : MonoBehaviour {
 
private void Start () 
	{	
	Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1360f / 768f;
		// The check stops the music from restarting if the menu is entered while BgSound is
		// already playing.
		if (!GameObject.Find ("BgSound").GetComponent<AudioSource> ().isPlaying) {
			GameObject.Find ("BgSound").GetComponent<AudioSource> ().Play ();
		}
		Screen.fullScreen = false;
		StartMenuObjects ();
	}
	//start menu scene objects moves
	public void StartMenuObjects()
		{
	// Rocks the logo toward 3° on z and back in a ping-pong loop, while a separate tween slides it
	// to (-3.08, 1.5) over 2 s.
	iTween.RotateTo (GameObject.Find ("Logo"), iTween.Hash ("z", 3f, "speed", 5f, "easetype", iTween.EaseType.easeInOutBack, "loopType",iTween.LoopType.pingPong));
	iTween.MoveTo (GameObject.Find ("Logo"), iTween.Hash ("x", -3.08f, "y", 1.5f, "time", 2f, "delay", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuint));

	// Uses speed instead of time, so the duration depends on how far the button starts from
	// (-0.48, -1.7).
	iTween.MoveTo (GameObject.Find ("Play"), iTween.Hash ("x", -0.48f, "y", -1.7f ,"speed", 2.5f, "delay", 0.3f ,"islocal", true, "easetype", iTween.EaseType.easeInOutQuint));
	// Pulses the Play button between its own scale and 0.9 in a ping-pong loop.
	iTween.ScaleTo (GameObject.Find ("Play"), iTween.Hash ("x",0.9f,"y",0.9f,"time",0.5f, "easetype", iTween.EaseType.easeInOutSine,"loopType",iTween.LoopType.pingPong));


	}
	private void Update ()               
{
	Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
	//play button onmouse event
	public void OnPlay()
	{
loadingSc.SetActive(true);	}

	//rate us button onmouse event
	public void OnRateUs()
	{	

	TsAdsManager.RateUs();	
	}
	//more games button onmouse event
	public void OnMoreGames()
	{	
	TsAdsManager.MoreGames();	
	}
	public GameObject loadingSc;

public GameObject PravicyCanvas;
public GameObject privacyBtnCheck;

public void okBtn(){
privacyBtnCheck.SetActive(false);
	GameObject.Find("privacybtn").GetComponent<tk2dButton>().enabled = true;
	GameObject.Find("Play").GetComponent<tk2dButton>().enabled = true;
	// The flag is set back to true once the dialog closes, reversing privacyBtn.
	ExitDialog.exitcheck =true;
}
	public void privacyBtn(){
	privacyBtnCheck.SetActive(true);
	GameObject.Find("privacybtn").GetComponent<tk2dButton>().enabled = false;
	GameObject.Find("Play").GetComponent<tk2dButton>().enabled = false;
ExitDialog.exitcheck =false;
	}

}
