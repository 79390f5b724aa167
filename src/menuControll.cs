/*
 * Drives the main menu. On start it shows child "1" or "2" on the music and effect buttons to
 * match SoundControll's flags, then plays music 0. buttonClick acts on numbers 0 to 9: it loads
 * scene 1, opens external pages, shows or hides the option, info and credit panels, or toggles
 * music and effects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuControll : MonoBehaviour {

	public GameObject option;
	public GameObject credit;
	public GameObject info;

	public GameObject btnMusic;
	public GameObject btnEffect;

	// Use this for initialization
	void Start () 
	{

		// Child "1" is shown while sound is on and "2" while it is off, and the toggle branches
		// below keep the same pairing.
		if(!SoundControll.instance.musicOff){
			btnMusic.transform.FindChild("1").gameObject.SetActive(true);
			btnMusic.transform.FindChild("2").gameObject.SetActive(false);
		}
		else{
			btnMusic.transform.FindChild("2").gameObject.SetActive(true);
			btnMusic.transform.FindChild("1").gameObject.SetActive(false);
		}

		if(!SoundControll.instance.effectOff){
			btnEffect.transform.FindChild("1").gameObject.SetActive(true);
			btnEffect.transform.FindChild("2").gameObject.SetActive(false);
		}
		else{
			btnEffect.transform.FindChild("2").gameObject.SetActive(true);
			btnEffect.transform.FindChild("1").gameObject.SetActive(false);
		}
			
		SoundControll.PlayMusic (0);
	}

	public void buttonClick(int num){
		// The click sound plays for every number, including ones that match no branch.
		SoundControll.instance.buttonClick ();
		if(num == 0){
			// This runs before the scene load for number 0.
			GoogleMobileAdsDemoScript.onClick();
			SceneManager.LoadScene(1);
		}
		if(num == 1){
			Application.OpenURL ("https://www.facebook.com/ht83com/");
		}
		if(num == 2){
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.dortetix.transformrobot3d");
		}
		if(num == 3){
			option.SetActive (true);
		}
		if(num == 4){
			info.SetActive (true);
		}
		if(num == 5){
			credit.SetActive (true);
			option.SetActive (false);
		}
		if(num == 6){
			// The return value is treated like musicOff: false shows "1" and true shows "2". The
			// same pattern holds for effects below.
			if(!SoundControll.turnOnOffMusic ()){
				btnMusic.transform.FindChild ("1").gameObject.SetActive (true);
				btnMusic.transform.FindChild ("2").gameObject.SetActive (false);
			} else {
				btnMusic.transform.FindChild ("2").gameObject.SetActive (true);
				btnMusic.transform.FindChild ("1").gameObject.SetActive (false);
			}
		}
		if(num == 7){
			if(!SoundControll.turnOnOffEffect ()){
				btnEffect.transform.FindChild ("1").gameObject.SetActive (true);
				btnEffect.transform.FindChild ("2").gameObject.SetActive (false);
			} else {
				btnEffect.transform.FindChild ("2").gameObject.SetActive (true);
				btnEffect.transform.FindChild ("1").gameObject.SetActive (false);
			}
		}
		if(num == 8){
			option.SetActive (false);
		}

		if(num == 9){
			info.SetActive (false);
		}
	}
}
