/*
 * Drives the in-game UI: it syncs the music and effect toggle buttons with SoundControll's flags,
 * handles the pause, resume, replay, home and sound buttons through one index-coded click handler,
 * and offers show/hide helpers that other scripts call to display the turn, round, timer, end,
 * versus and avatar elements. Pausing sets gameControll.instance.pausing and freezes
 * Time.timeScale, and every button path that closes the menu or loads a scene sets it back to 1
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UIControll : MonoBehaviour {
	public GameObject btnMusic;
	public GameObject btnEffect;
	public GameObject btnReplay;
	public GameObject btnNext;
	public GameObject[] turnImage;
	public GameObject[] roundsText;
	public GameObject[] endText;
	public GameObject[] endName;
	public GameObject[] playerWinNode;
	public GameObject[] roboWinNode;
	public Sprite[] numSprite;
	public GameObject option;
	public GameObject versous;
	public GameObject timeRun;
	public GameObject avata1;
	public GameObject avata2;
	// Use this for initialization
	void Start () {
		if(!SoundControll.instance.musicOff)
		{
			btnMusic.transform.FindChild("1").gameObject.SetActive(true);
			btnMusic.transform.FindChild("2").gameObject.SetActive(false);
		}
		else
		{
			btnMusic.transform.FindChild("2").gameObject.SetActive(true);
			btnMusic.transform.FindChild("1").gameObject.SetActive(false);
		}
		if(!SoundControll.instance.effectOff)
		{
			btnEffect.transform.FindChild("1").gameObject.SetActive(true);
			btnEffect.transform.FindChild("2").gameObject.SetActive(false);
		}
		else
		{
			btnEffect.transform.FindChild("2").gameObject.SetActive(true);
			btnEffect.transform.FindChild("1").gameObject.SetActive(false);
		}

	}
	
	/// <summary>
	/// The inspector assigns num per button: 0 pause, 1 and 7 load scene 0, 2 and 6 reload the
	/// current scene, 3 and 4 toggle music and effects, 5 resume.
	/// </summary>
	public void btnUiClick (int num) {
		if(num == 0)
		{
			gameControll.instance.pausing = true;
			option.SetActive(true);
			Time.timeScale = 0f;
		}
		if(num == 1)
		{
			GoogleMobileAdsDemoScript.onClick();
			// Time.timeScale survives a scene load, so it is reset before loading or the new scene
			// would start frozen after a pause.
			Time.timeScale = 1f;
			SceneManager.LoadScene(0);
		}
		if(num == 2)
		{
			GoogleMobileAdsDemoScript.onClick();
			Time.timeScale = 1f;
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
		if(num == 3)
		{
			// The returned flag is handled the same way as musicOff in Start: false shows child
			// "1".
			if(!SoundControll.turnOnOffMusic())
			{
				btnMusic.transform.FindChild("1").gameObject.SetActive(true);
				btnMusic.transform.FindChild("2").gameObject.SetActive(false);
			}
			else
			{
				btnMusic.transform.FindChild("2").gameObject.SetActive(true);
				btnMusic.transform.FindChild("1").gameObject.SetActive(false);
			}
		}
		if(num == 4)
		{
			if(!SoundControll.turnOnOffEffect())
			{
				btnEffect.transform.FindChild("1").gameObject.SetActive(true);
				btnEffect.transform.FindChild("2").gameObject.SetActive(false);
			}
			else
			{
				btnEffect.transform.FindChild("2").gameObject.SetActive(true);
				btnEffect.transform.FindChild("1").gameObject.SetActive(false);
			}
		}
		if(num == 5)
		{
			option.SetActive(false);
			Time.timeScale = 1f;
			gameControll.instance.pausing = false;
		}
		if(num == 6)
		{
			GoogleMobileAdsDemoScript.onClick();
			Time.timeScale = 1f;
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}
		if(num == 7)
		{
			GoogleMobileAdsDemoScript.onClick();
			Time.timeScale = 1f;
			SceneManager.LoadScene(0);
		}
	}
	/// <summary>
	/// num indexes numSprite even when show is false, so it must stay within the array.
	/// </summary>
	public void changeTime(bool show,int num)
	{
		timeRun.SetActive(show);
		timeRun.GetComponent<Image>().sprite = numSprite[num];
	}
	/// <summary>
	/// Both turn images are hidden first, so at most one shows; index must be 0 or 1, and show
	/// false leaves both hidden.
	/// </summary>
	public void showTurn(int index,bool show)
	{
		turnImage[0].SetActive(false);
		turnImage[1].SetActive(false);
		turnImage[index].SetActive(show);
	}
	public void showRound(int index,bool show)
	{
		roundsText[index].SetActive(show);
	}
	public void showEnd(int index,bool show)
	{
		endText[index].SetActive(show);
	}
	public void showEndName(int index,bool show)
	{
		endName[index].SetActive(show);
	}
	/// <summary>
	/// The character children chosen by indexChar and indexRobot are switched on, but children
	/// turned on by an earlier call are not turned off.
	/// </summary>
	public void showVersous()
	{
		versous.transform.FindChild("1").gameObject.SetActive(true);
		versous.transform.FindChild("2").gameObject.SetActive(true);
		versous.transform.FindChild("1").FindChild("0").GetChild(gameControll.instance.indexChar).gameObject.SetActive(true);
		versous.transform.FindChild("1").FindChild("1").GetChild(gameControll.instance.indexChar).gameObject.SetActive(true);
		versous.transform.FindChild("2").FindChild("0").GetChild(gameControll.instance.indexRobot).gameObject.SetActive(true);
		versous.transform.FindChild("2").FindChild("1").GetChild(gameControll.instance.indexRobot).gameObject.SetActive(true);
	}
	public void runVersousAnim(string anim)
	{
		versous.GetComponent<Animator>().Play(anim);
	}
	public void showWinNode(int index,bool isPlayer)
	{
		if(isPlayer)
		{
			playerWinNode[index].SetActive(true);
		}
		else
		{
			roboWinNode[index].SetActive(true);
		}
	}
	public void showButtonEnd(bool val)
	{
		btnReplay.SetActive(val);
		btnNext.SetActive(val);
	}
	public void showAvata(int index1,int index2)
	{
		// Children are found by name, so index1 = 3 activates avata1's child named "3".
		avata1.transform.FindChild(index1.ToString()).gameObject.SetActive(true);
		avata2.transform.FindChild(index2.ToString()).gameObject.SetActive(true);
	}
}
