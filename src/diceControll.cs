/*
 * Decides who moves first in the fight through a three-choice hand pick against the computer. A
 * click on a choice calls buttonClickPlayer, which records the choice and starts player_choose.
 * That coroutine hides the other choices, swaps to the robot panel and chains into robot_choose.
 * robot_choose picks a different choice, shows both hands, sets the static
 * gameControll.playerFirst and finally reveals btnNext. btnUiClick handles the pause menu, scene
 * changes and the sound toggles, whose icons Start syncs with SoundControll's flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class diceControll : MonoBehaviour {

	public GameObject playerChoose;
	public GameObject robotChoose;
	public GameObject result;
	public Sprite[] bgDice; 
	public Sprite[] hand;	// sprite hand icon
	/// <summary>
	/// -1 means no choice yet; this class sets it once and never resets it, so only the first click
	/// in a scene counts.
	/// </summary>
	int playerI;			// player i
	int robotI;				// robot i

	public GameObject option;
	public GameObject btnMusic;
	public GameObject btnEffect;

	public GameObject btnNext;

	// Use this for initialization
	void Start () {
		playerI = -1;
		if (!SoundControll.instance.musicOff) {
			btnMusic.transform.FindChild ("1").gameObject.SetActive(true);
			btnMusic.transform.FindChild ("2").gameObject.SetActive(false);
		} else {
			btnMusic.transform.FindChild ("2").gameObject.SetActive(true);
			btnMusic.transform.FindChild ("1").gameObject.SetActive(false);
		}
		if (!SoundControll.instance.effectOff) {
			btnEffect.transform.FindChild ("1").gameObject.SetActive(true);
			btnEffect.transform.FindChild ("2").gameObject.SetActive(false);
		} else {
			btnEffect.transform.FindChild ("2").gameObject.SetActive(true);
			btnEffect.transform.FindChild ("1").gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void buttonClickPlayer(int num){
		// check to see if player click already
		if (playerI == -1) {
			playerI = num;
			// Player highlights use bgDice 0 or 1 by parity, e.g. choice 2 gives bgDice[0]; robot
			// highlights use 2 or 3 the same way.
			playerChoose.transform.GetChild (num).GetComponent<Image> ().sprite = bgDice [num % 2];
			SoundControll.instance.buttonClick ();
			StartCoroutine (player_choose ());
		}
	}

	public void buttonClickRobot(int num){
		
	}

	IEnumerator player_choose(){
		// The one and two second waits let the highlighted pick show before the others vanish and
		// the robot panel replaces this one.
		yield return new WaitForSeconds (1.0f);
		for (int i = 0 ; i < playerChoose.transform.childCount - 1 ; i++) {
			if (i != playerI) {
				playerChoose.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		yield return new WaitForSeconds (2.0f);
		playerChoose.SetActive (false);
		robotChoose.SetActive (true);

		StartCoroutine (robot_choose ());
	}

	IEnumerator robot_choose(){
		// random num
		int rand = Random.Range (0, 3);
		// Rerolling until the pick differs from playerI means a tie never occurs, e.g. player 0
		// leaves robot 1 or 2.
		while (rand == playerI) {
			rand = Random.Range (0, 3);
		}
		yield return new WaitForSeconds (1.0f);
		SoundControll.instance.buttonClick ();
		robotI = rand;
		robotChoose.transform.GetChild (rand).GetComponent<Image> ().sprite = bgDice [rand % 2 + 2];
		yield return new WaitForSeconds (1.0f);
		for (int i = 0 ; i < robotChoose.transform.childCount - 1 ; i++) {
			if (i != rand) {
				robotChoose.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		yield return new WaitForSeconds (1.0f);
		robotChoose.SetActive (false);
		result.SetActive (true);
		result.transform.GetChild (0).GetChild (1).GetComponent<Image> ().sprite = hand [playerI];
		result.transform.GetChild (1).GetChild (1).GetComponent<Image> ().sprite = hand [robotI];
		yield return new WaitForSeconds (1.0f);
		SoundControll.instance.buttonClick ();

		// The player loses on pairs (0,2), (1,0) and (2,1); since ties are impossible, every other
		// pair is a player win, e.g. 0 against 1.
		if (playerI == 0 && robotI == 2 || (playerI == 1 && robotI == 0) || (playerI == 2 && robotI == 1)) {
			// player lost
			gameControll.playerFirst = false;
			result.transform.GetChild (1).GetComponent<Image> ().sprite = bgDice [robotI % 2 + 2];
			yield return new WaitForSeconds (1.0f);
			SoundControll.instance.buttonClick ();
			result.transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
		} else {
			// player won
			gameControll.playerFirst = true;
			result.transform.GetChild (0).GetComponent<Image> ().sprite = bgDice [playerI % 2];
			yield return new WaitForSeconds (1.0f);
			SoundControll.instance.buttonClick ();
			result.transform.GetChild (2).GetChild (0).gameObject.SetActive (true);
		}
		yield return new WaitForSeconds (3.0f);

		btnNext.SetActive (true);
	}

	public void btnUiClick(int num){
		SoundControll.instance.buttonClick ();
		// 0 : setting icon
		if (num == 0)
		{
			option.SetActive (true);
			// A zero timeScale also freezes the WaitForSeconds delays in this class's coroutines
			// until play button 5 restores it.
			Time.timeScale = 0;
		}


		// 1 : home button
		if(num == 1)
		{
			// timeScale is global, so it is restored before loading or a pause would carry into
			// the next scene.
			Time.timeScale = 1;
			SceneManager.LoadScene (1);
		}


		// 2 : replay button
		if(num == 2)
		{
			Time.timeScale = 1;
			SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
		}


		// 3 : music button
		if(num == 3)
		{
			// The toggle's return value is read like musicOff in Start: false shows child "1",
			// true shows child "2".
			if (!SoundControll.turnOnOffMusic ()) {
				btnMusic.transform.FindChild ("1").gameObject.SetActive(true);
				btnMusic.transform.FindChild ("2").gameObject.SetActive(false);
			} else {
				btnMusic.transform.FindChild ("2").gameObject.SetActive(true);
				btnMusic.transform.FindChild ("1").gameObject.SetActive(false);
			}
		}


		// 4 : effect button
		if(num == 4)
		{
			if (!SoundControll.turnOnOffEffect ()) {
				btnEffect.transform.FindChild ("1").gameObject.SetActive(true);
				btnEffect.transform.FindChild ("2").gameObject.SetActive(false);
			} else {
				btnEffect.transform.FindChild ("2").gameObject.SetActive(true);
				btnEffect.transform.FindChild ("1").gameObject.SetActive(false);
			}
		}


		// 5 : play button
		if(num == 5)
		{
			option.SetActive (false);
			Time.timeScale = 1;
		}


		// 6 : load scene 3
		if(num == 6)
		{
			SceneManager.LoadScene (3);
		}
	}

}
