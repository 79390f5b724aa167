/*
 * Runs the turn-based fight between the player's chosen fighter and a computer opponent over up to
 * three rounds. Start draws the opponent, builds both characters and plays an intro that parks the
 * camera on the player and starts its intro. Public methods such as startedEnd, beginFight,
 * changeTurn, winRound, looseRound, endRound and endGame then drive the later phases. Turns
 * alternate through turnPlayer: changeTurn1 shows the banner and launches the robot's attack
 * itself, while Update gives the player six seconds before passing the turn. The static
 * listCharIndex and playerFirst carry state across scene loads and from the dice scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class gameControll : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake; each newly loaded instance replaces the previous one.
	/// </summary>
	public static gameControll instance;

	public UIControll uiControll;

	public GameObject camPar;
	public GameObject mainCam;

	public GameObject[] bg;

	/// <summary>
	/// Spawn points: index 0 is the player's and 1 the robot's; both also become the characters'
	/// pos_start.
	/// </summary>
	public GameObject[] diemsinh;
	public GameObject[] character;

	/// <summary>
	/// Static, so it survives scene reloads; the player's and each beaten robot's indices are
	/// removed from it, and Awake refills it once it holds no opponent for the player's fighter.
	/// </summary>
	static List<int> listCharIndex = new List<int>{ 0, 1, 2, 3, 4, 5, 6, 7 };

	/// <summary>
	/// Index 0 belongs to the player and 1 to the robot, matching diemsinh.
	/// </summary>
	public GameObject[] hpBar;
	public GameObject[] mpBar;

	/// <summary>
	/// Three markers each, lit by endRound from numDie: win_me follows the robot's numDie,
	/// win_compuple the player's.
	/// </summary>
	public GameObject[] win_me;
	public GameObject[] win_compuple;

	/// <summary>
	/// Seconds spent in the current player turn; changeTurn and a player attack reset it.
	/// </summary>
	public float timeTurn;

	public GameObject[] avt;

	/// <summary>
	/// While true, Update's timer, skill clicks and charAttack do nothing; Awake sets it so nothing
	/// runs before a round begins.
	/// </summary>
	public bool pausing;
	public bool turnPlayer;

	public characterControll player;
	public characterControll robot;

	public static bool playerFirst;

	public int indexRobot;
	public int indexChar;

	public int playerWin;

	bool movingHand = false;

	/// <summary>
	/// Zero-based round counter, reset in Awake and raised only in showRound's continuation path.
	/// </summary>
	public static int round;
	public bool endround;

	public List<GameObject> explorePools = new List<GameObject>();
	private int indexExplore;

	public bool cannotRotateCam;

	void Awake(){
		round = 0;
		instance = this;
		pausing = true;
		// Example: a list left as {3} with charSellect 3 has no other index, so it is refilled
		// before beginVs removes the player's own.
		if (!listCharIndex.Exists (i => i != controll_laprap.charSellect)) {
			listCharIndex = new List<int>{ 0, 1, 2, 3, 4, 5, 6, 7 };
		}
	}

	void Start (){
		indexChar = controll_laprap.charSellect;
		bg[Random.Range(0,bg.Length)].SetActive(true);
		beginVs ();
		// Integer Random.Range excludes the upper bound, so tracks 1 to 8 are chosen.
		SoundControll.PlayMusic (Random.Range (1, 9));
	}

	void beginVs (){
		// Removing the player's index first keeps the robot from drawing the same fighter; Awake's
		// refill ensures at least one index stays.
		listCharIndex.Remove (indexChar);
		indexRobot = listCharIndex [Random.Range (0, listCharIndex.Count)];
		createChars ();
		StartCoroutine (intro ());
	}

	void createChars(){
		// create robot first
		GameObject robotA = Instantiate(character [indexRobot], diemsinh[1].transform.position + new Vector3 (40,0,0) , transform.rotation);
		robot = robotA.gameObject.GetComponent<characterControll> ();
		robotA.name = character [indexRobot].name;
		robotA.transform.GetChild (0).rotation = Quaternion.Euler(new Vector3 (0, -90, 0));
		robot.indexThis = indexRobot;
		listCharIndex.Remove (indexRobot);
		robotA.name = "computer_player";
		robot.bloodBar = hpBar [1];
		robot.magicBar = mpBar [1];
		robot.pos_start = diemsinh [1];

		// and then, create player
		GameObject charA = Instantiate (character [indexChar], diemsinh [0].transform.position - new Vector3 (40,0,0) , transform.rotation);
		player = charA.GetComponent<characterControll> ();
		charA.transform.GetChild (0).rotation = Quaternion.Euler(new Vector3 (0, 90, 0));
		charA.name = character [indexChar].name;
		charA.name = "char_player";
		player.bloodBar = hpBar [0];
		player.magicBar = mpBar [0];
		player.indexThis = indexChar;
		player.pos_start = diemsinh [0];
		player.isPlayer = true;

		// Each fighter gets the other as its target.
		player.target = robotA;
		robot.target = charA;


		uiControll.showAvata (indexChar + 1, indexRobot + 1);
	}

	// Intro
	IEnumerator intro (){
		uiControll.showVersous ();
		uiControll.runVersousAnim ("run");
		yield return new WaitForSeconds (1.0f);
		SoundControll.instance.buttonClick ();
		yield return new WaitForSeconds (2.0f);
		uiControll.runVersousAnim ("out");
		// Parenting makes the camera follow the player during its intro; startedEnd later moves
		// it.
		mainCam.transform.parent = player.transform;
		mainCam.transform.localPosition = new Vector3 (20, 10, 0);
		mainCam.transform.localRotation = Quaternion.Euler (new Vector3 (15, -90, 0));
		player.startGame ();
	}

	void Update () {
		// update time for  each round
		if (pausing || endround)
			return;
		// Counts only while it is the player's turn and player.this_turn is false. Example: after
		// 2.3 s the label shows (int)3.7 = 3; at 6 s the turn passes to the robot.
		if (turnPlayer && !player.this_turn) {
			timeTurn += Time.deltaTime;
			uiControll.changeTime (true, (int)(6 - timeTurn));
			if (timeTurn >= 6) {
				uiControll.changeTime (false, 0);
				changeTurn (false);
			}
		}
	}

	// ui
	public void startedEnd(bool isPlayer){
		if (isPlayer) {
			robot.startGame ();
			mainCam.transform.parent = robot.transform;
			mainCam.transform.localPosition = new Vector3 (-20, 10, 0);
			mainCam.transform.localRotation = Quaternion.Euler (new Vector3 (15, 90, 0));
		} else {
			mainCam.transform.parent = camPar.transform;
			mainCam.transform.localRotation = Quaternion.identity;
			mainCam.transform.localPosition = new Vector3 (0, 5, -20);
			camPar.GetComponent<controll_camera> ().enabled = true;
		}
	}

	// play game (move + attack)
	public void beginFight(){
		// Fixed fight positions; then firstStart keeps the current turnPlayer instead of flipping
		// it.
		player.transform.position = new Vector3 (-10, 0, 0);
		robot.transform.position = new Vector3 (10, 0, 0);
		pausing = false;
		changeTurn (true);
	}

	public void buttonSkillClick(int numIndex){
		if (pausing || endround)
			return;

		// Skill buttons are ignored during the robot's turn.
		if (turnPlayer) {
			charAttack (true, numIndex);
		}
	}

	public void charAttack(bool isPlayer, int attackType){
		if (pausing)
			return;
		if (isPlayer) {
			timeTurn = 0;
			player.Attack (attackType);
		} else {
			// The robot always uses attack type 0, whatever attackType the caller passes.
			robot.Attack (0);
		}
	}

	// deel with ending game
	public void endRound(){
		// round is the zero-based round just ended and is counted on by startGame (true), so the
		// third round's end takes the final-result branch.
		pausing = true;
		endround = true;
		// Each numDie value from 1 to 3 lights the marker at numDie - 1; any other value lights
		// none.
		if (player.numDie == 1) {
			win_compuple [0].SetActive (true);
		}
		if (player.numDie == 2) {
			win_compuple [1].SetActive (true);
		}
		if (player.numDie == 3) {
			win_compuple [2].SetActive (true);
		}

		if (robot.numDie == 1) {
			win_me [0].SetActive (true);
		}
		if (robot.numDie == 2) {
			win_me [1].SetActive (true);
		}
		if (robot.numDie == 3) {
			win_me [2].SetActive (true);
		}
		StartCoroutine (endRound1 ());
	}

	IEnumerator endRound1(){
		yield return new WaitForSeconds (1.0f);
		uiControll.showEnd (3, true);
		yield return new WaitForSeconds (6.0f);
		uiControll.showEnd (3, false);

		// Example: ending round 0 or 1 shows the next-round screen and continues with
		// startGame(true); ending round 2 shows the final result instead.
		if (round < 2) {
			SoundControll.playOneShotEffect (19, false);
			uiControll.showRound (3, true);
			yield return new WaitForSeconds (5.0f);
			uiControll.showRound (3, false);
			startGame (true);
		} else {
			uiControll.showEnd (2, true);
			yield return new WaitForSeconds (3.0f);
			uiControll.showEnd (2, false);
			uiControll.showEndName (indexChar, true);
			yield return new WaitForSeconds (2.0f);

			// looseThisGame picks defeat screen 1 and sound 21 over victory screen 0 and sound 20.
			if (player.looseThisGame) {
				uiControll.showEnd (1, true);
				SoundControll.playOneShotEffect (21, false);
			} else {
				uiControll.showEnd (0, true);
				SoundControll.playOneShotEffect (20, false);
			}


			yield return new WaitForSeconds (5.0f);
		}

	}

	public void startGame(bool notbegin = false){
		StartCoroutine (showRound (notbegin));
	}

	IEnumerator showRound(bool notbegin = false){
		// Each round starts from playerFirst; the continuation path may override it below.
		turnPlayer = playerFirst;
		if (!notbegin) {
			yield return new WaitForSeconds (1.0f);
			uiControll.showRound (round, true);
			// Round sound effects are 16 plus the round, e.g. 16 for round 0.
			SoundControll.playOneShotEffect (16 + round, false);
			yield return new WaitForSeconds (3.0f);
			uiControll.showRound (round, false);
			yield return new WaitForSeconds (1.5f);
			uiControll.showRound (4, true);
			SoundControll.playOneShotEffect (22, false);
			yield return new WaitForSeconds (1.0f);
			uiControll.showRound (4, false);
			pausing = false;
			endround = false;
			changeTurn (true);
		} else {
			// Example with playerFirst true: round 0 starts with the player, round 1 with the
			// robot, round 2 with the player again.
			round++;
			if (round == 1) {
				turnPlayer = !playerFirst;
			}
			// Only rounds 1 and 2 restart the fight; a higher count leaves pausing and endround as
			// they were.
			if (round == 1 || round == 2) {
				uiControll.showVersous ();
				uiControll.runVersousAnim ("run");
				yield return new WaitForSeconds (1.0f);
				SoundControll.instance.buttonClick ();
				// Both fighters restart during the versus animation, before the round banner.
				player.restart ();
				robot.restart ();
				yield return new WaitForSeconds (3.0f);
				uiControll.runVersousAnim ("out");
				SoundControll.instance.buttonClick ();
				yield return new WaitForSeconds (1.0f);
				uiControll.showRound (round, true);
				SoundControll.playOneShotEffect (16 + round, false);
				yield return new WaitForSeconds (3.0f);
				uiControll.showRound (round, false);
				uiControll.showRound (4, true);
				SoundControll.playOneShotEffect (22, false);
				yield return new WaitForSeconds (1.0f);
				uiControll.showRound (4, false);
				yield return new WaitForSeconds (0.5f);
				pausing = false;
				endround = false;
				timeTurn = 0;
				changeTurn (true);
			}
		}
	}

	public void changeTurn(bool firstStart = false){
		// Once endround is set, no turn starts until showRound clears it.
		if (endround)
			return;
		timeTurn = 0;
		// firstStart keeps turnPlayer as the caller set it; every other call flips it.
		if (!firstStart) {
			turnPlayer = !turnPlayer;
		}
		StartCoroutine (changeTurn1 ());
	}

	IEnumerator changeTurn1(){
		int index = turnPlayer ? 0 : 1;
		if (turnPlayer) {
			Debug.Log ("player");
			uiControll.showTurn (index, true);
			SoundControll.playOneShotEffect (14, false);
			yield return new WaitForSeconds (2.0f);
			uiControll.showTurn (index, false);
		} else {
			Debug.Log ("robot");
			uiControll.showTurn (index, true);
			SoundControll.playOneShotEffect (15, false);
			yield return new WaitForSeconds (2.0f);
			// The robot attacks on its own two seconds after its banner; no timer runs for its
			// turn.
			charAttack (false, 0);
			uiControll.showTurn (index, false);
		}
	}

	public void btnUiUp(){
		cannotRotateCam = false;
	}
		
	/// <summary>
	/// Setting endround first stops Update's timer and blocks changeTurn while the round-end
	/// sequence plays.
	/// </summary>
	public void winRound(){
		endround = true;
		StartCoroutine (winRound1 ());
	}

	public void looseRound(){
		endround = true;
		StartCoroutine (looseRound1 ());
	}

	IEnumerator winRound1(){
		// The node index is robot.numDie - 1, e.g. robot.numDie 2 lights node 1.
		uiControll.showWinNode (robot.numDie - 1, true);
		yield return new WaitForSeconds (1.0f);
		player.playAnim ("win");
		uiControll.showEnd (3, true);
		SoundControll.playOneShotEffect (20, false);
		yield return new WaitForSeconds (5.0f);
		uiControll.showEnd (3, false);
		uiControll.showRound (3, true);
		SoundControll.playOneShotEffect (19, false);
		yield return new WaitForSeconds (3.0f);
		uiControll.showRound (3, false);
		startGame (true);
	}

	IEnumerator looseRound1(){
		uiControll.showWinNode (player.numDie - 1, false);
		yield return new WaitForSeconds (1.0f);
		robot.playAnim ("win");
		uiControll.showEnd (3, true);
		SoundControll.playOneShotEffect (21, false);
		yield return new WaitForSeconds (5.0f);
		SoundControll.playOneShotEffect (19, false);
		uiControll.showEnd (3, false);
		uiControll.showRound (3, true);
		yield return new WaitForSeconds (3.0f);
		uiControll.showRound (3, false);
		startGame (true);
	}

	/// <summary>
	/// Ends the match: both branches show the result, name and end buttons, and only a player win
	/// takes the robot's index out of listCharIndex.
	/// </summary>
	public void endGame(bool playerWin){
		endround = true;
		StartCoroutine (endGame1(playerWin));
	}

	IEnumerator endGame1(bool playerWin){
		if (playerWin) {
			uiControll.showWinNode (robot.numDie - 1, true);
			yield return new WaitForSeconds (2.0f);
			player.playAnim ("win");
			uiControll.showEnd (3, true);
			SoundControll.playOneShotEffect (20, false);
			yield return new WaitForSeconds (5.0f);
			uiControll.showEnd (3, false);
			uiControll.showEnd (2, true);
			yield return new WaitForSeconds (3.0f);
			SoundControll.playOneShotEffect (20, false);
			uiControll.showEnd (2, false);
			uiControll.showEndName (indexChar, true);
			uiControll.showEnd (0, true);
			player.playAnim ("win");
			yield return new WaitForSeconds (3.0f);
			uiControll.showButtonEnd (true);
			listCharIndex.Remove (indexRobot);
		} else {
			uiControll.showWinNode (player.numDie - 1, false);
			yield return new WaitForSeconds (2.0f);
			robot.playAnim ("win");
			uiControll.showEnd (3, true);
			SoundControll.playOneShotEffect (21, false);
			yield return new WaitForSeconds (5.0f);
			uiControll.showEnd (3, false);
			uiControll.showEnd (2, true);
			yield return new WaitForSeconds (3.0f);
			SoundControll.playOneShotEffect (20, false);
			uiControll.showEnd (2, false);
			uiControll.showEndName (indexChar, true);
			uiControll.showEnd (1, true);
			robot.playAnim ("win");
			yield return new WaitForSeconds (3.0f);
			uiControll.showButtonEnd (true);
		}
	}
}
