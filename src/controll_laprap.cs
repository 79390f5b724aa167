/*
 * Runs the robot assembly scene. After a character is picked, selectCharDone fades the buttons
 * out, shows the piece and finished models, starts the camera spin and then drops pieces. Each
 * mouse_laprap registers its piece through addPieces, and dropPieces moves up to two pieces from
 * listPiece per turn. When a piece hits its slot, showSuitPiece removes it and showPieces reshades
 * the finished part; when the turn's count reaches zero the next drop begins. With listPiece
 * empty, doneAll shows the animated robot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class controll_laprap : MonoBehaviour {
	public static controll_laprap instance = null;
	public static int charSellect;

	public List<GameObject> listButtonChars = new List<GameObject>();
	public List<GameObject> listPiece = new List<GameObject>();
	public List<GameObject> listPieceModelDone = new List<GameObject>();
	private IEnumerator coroutine_xh;

	public GameObject[] robotPieces;
	public GameObject[] robotDone;
	public GameObject[] robotWithAnim;

	public GameObject[] pointTo;

	public int timeAppear;
	public int timeConnect;

	public GameObject btnNext;
	public controll_camera controlCam;

	public Shader shader1;
	public Shader shader2;

	public Transform[] point_start;
	public Transform[] point_drop;

	// Use this for initialization
	void Awake(){
		instance  = this;
		charSellect = 1;

		// This overwrites any inspector value, so placed parts always get the legacy diffuse
		// shader found by name.
		shader2 = Shader.Find("Legacy Shaders/Diffuse");
	}

	void Start () {
		controlCam.enabled = false;
		// indexSound cycles through effect indices 4 to 9 in showPieces.
		indexSound = 4;
	}

	public void buttonClickChar(int num){
		charSellect = num;
		StartCoroutine(selectCharDone());
	}

	public void buttonClickNext(){
		SceneManager.LoadScene(2);
	}

	public IEnumerator selectCharDone(){
		// charSellect indexes listButtonChars, robotPieces, robotDone and robotWithAnim alike, so
		// these collections must line up.
		listButtonChars[charSellect].transform.FindChild("vien_sau").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.5f);

		for(int i=0; i<listButtonChars.Count;i++){
			if(i != charSellect)
				listButtonChars[i].SetActive(false);
		}
		yield return new WaitForSeconds(1f);
		showModel();
		controlCam.enabled = true;
		controlCam.roteAuto = true;
		for(int i =10; i>0; i--){
			// alpha2 runs 0.9, 0.89, 0.875 and so on down to 1-1/1 = 0 on the tenth step, so the
			// chosen button fades out over about a second.
			float alpha2 = 1f - (1.0f/i);
			foreach(Transform child in listButtonChars[charSellect].transform){
				child.gameObject.GetComponent<Image>().color = new Color(1f,1f,1f,alpha2);
			}
			yield return new WaitForSeconds(0.1f);
		}

		listButtonChars[charSellect].SetActive(false);
		GameObject text_selct = GameObject.Find("text_selct");
		text_selct.SetActive(false);
		yield return new WaitForSeconds(4f);
		dropPieces();
	}

	void showModel(){
		robotPieces[charSellect].SetActive(true);
		robotDone[charSellect].SetActive(true);
		StartCoroutine(showModel2());
	}

	IEnumerator showModel2(){
		foreach(Transform child in robotDone[charSellect].transform){
			// Only the children of each child's first child are reshaded, and the materials are
			// left as they are when shader1 is unassigned.
			foreach(Transform child1 in child.GetChild(0)){
				Material[] mates = child1.GetComponent<Renderer>().materials;
				foreach(Material mate in mates){
					if(shader1 != null)
						mate.shader = shader1;
				}
			}
		}
		yield return new WaitForEndOfFrame();
	}

	public void addPieces(GameObject ob){
		if(ob){
			if(ob.transform.parent.parent.name == "robot_pieces"){
				if(!listPiece.Contains(ob)){
					listPiece.Add(ob);
					// Names must parse as integers. Even-numbered pieces start at point_start[1]
					// and odd ones at point_start[0].
					int ind_t = int.Parse(ob.name);

					if(ind_t % 2 == 0)
						ob.transform.position = point_start[1].position;
					else
						ob.transform.position = point_start[0].position;
				}
				// Numeric sorting makes dropPieces take pieces in ascending order, so 10 comes
				// after 9, not after 1.
				listPiece = listPiece.OrderBy(s=> int.Parse(s.name)).ToList();
			}

			if(ob.transform.parent.parent.name == "robotDone"){
				if(!listPieceModelDone.Contains(ob)){
					listPieceModelDone.Add(ob);
					if(ob.transform.GetChild(0).GetComponent<mouse_laprap>())
						Destroy(ob.transform.GetChild(0).GetComponent<mouse_laprap>());
					listPieceModelDone = listPieceModelDone.OrderBy(s=> int.Parse(s.name)).ToList();
				}
			}
		}
	}

	public void dropPieces(){
		if(listPiece.Count>1){
			// The two lowest-numbered pieces move to the two drop points over one second each.
			iTween.MoveTo(listPiece[0],point_drop[0].position,1);
			iTween.MoveTo(listPiece[1],point_drop[1].position,1);
			SoundControll.playOneShotEffect(Random.Range(0,4), false);
			// hideOnStart pieces were deactivated by mouse_laprap. They are shown as they drop,
			// along with the finished piece of the same name, and at most one such name may exist.
			if(listPiece[0].transform.GetChild(0).GetComponent<mouse_laprap>().hideOnStart){
				listPiece[0].transform.GetChild(0).gameObject.SetActive(true);
				GameObject donePiece = listPieceModelDone.SingleOrDefault(s=>s.name == listPiece[0].name);
				if(donePiece)
					donePiece.transform.GetChild(0).gameObject.SetActive(true);
			}
			if(listPiece[1].transform.GetChild(0).GetComponent<mouse_laprap>().hideOnStart){
				listPiece[1].transform.GetChild(0).gameObject.SetActive(true);
				GameObject donePiece2 = listPieceModelDone.SingleOrDefault(s=>s.name == listPiece[1].name);
				if(donePiece2)
					donePiece2.transform.GetChild(0).gameObject.SetActive(true);
			}
			numInTurn = 2;
		}else if(listPiece.Count == 1){
			iTween.MoveTo(listPiece[0],point_drop[0].position,1);
			numInTurn = 1;
			if(listPiece[0].transform.GetChild(0).GetComponent<mouse_laprap>().hideOnStart){
				listPiece[0].transform.GetChild(0).gameObject.SetActive(true);
				GameObject donePiece = listPieceModelDone.SingleOrDefault(s=>s.name == listPiece[0].name);
				if(donePiece)
					donePiece.transform.GetChild(0).gameObject.SetActive(true);
			}
		}else{
			doneAll();
		}
	}

	int numInTurn;
	int indexSound;
	int indexPartical;

	public GameObject[] particalFirePieces;

	public void showSuitPiece(GameObject obshow, GameObject obHide){
		// Particles play only for pieces not marked hideOnStart. Removing the piece means the next
		// dropPieces starts from the following ones.
		StartCoroutine(showPieces(obshow, !obHide.transform.GetChild(0).GetComponent<mouse_laprap>().hideOnStart));
		listPiece.Remove(obHide);
	}

	IEnumerator showPieces(GameObject obshow, bool showPartical = false){
		dragingPieces = false;
		foreach(Transform t1 in obshow.transform.GetChild(0)){
			SoundControll.playOneShotEffect(indexSound, false);
			indexSound ++;
			// After 9 the index wraps to 4, giving one sound per sub-part in turn.
			indexSound = indexSound == 10 ? 4 : indexSound;

			if(showPartical){
				particalFirePieces[indexPartical].transform.position = obshow.transform.position;
				particalFirePieces[indexPartical].gameObject.SetActive(true);
			}

			Material[] allMat = t1.GetComponent<Renderer>().materials;
			foreach(Material t in allMat){
				t.shader = shader2;
			}
			yield return new WaitForSeconds(1f);

			if(showPartical){
				particalFirePieces[indexPartical].gameObject.SetActive(false);
				indexPartical ++;
				if(indexPartical == particalFirePieces.Length)
					indexPartical = 0;
			}
		}
		yield return new WaitForSeconds(1f);
		numInTurn --;
		// Only the turn's last placed piece triggers the next drop, so both pieces of a pair must
		// be placed first.
		if(numInTurn == 0){
			dropPieces();
		}
	}

	void showEffect(){
	}

	public void manhghep(){
	
	}

	IEnumerator show_drag(bool val, GameObject ob, float times){
		yield return new WaitForSeconds (times);
		ob.gameObject.GetComponent<lb_drag> ().enabled = val;
	}

	public void doneAll(){
		robotPieces[charSellect].SetActive(false);
		robotDone[charSellect].SetActive(false);
		robotWithAnim[charSellect].SetActive(true);
		StartCoroutine(all_piece_done(3f));
	}

	IEnumerator all_piece_done(float times){
		yield return new WaitForSeconds(times);
		// Random.Range with ints excludes its upper bound, so characters 0 to 3 get sounds 0 to 4
		// and the others get 5 to 9.
		int randStart = charSellect < 4 ? Random.Range(0, 5) : Random.Range(5, 10);
		SoundControll.instance.playStartSound(randStart);
		robotWithAnim[charSellect].transform.FindChild("body").GetComponent<Animator>().Play("win");
		yield return new WaitForSeconds(5f);
		btnNext.SetActive(true);
	}

	public bool dragingPieces;
}
