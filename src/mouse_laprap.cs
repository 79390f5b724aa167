/*
 * Registers its parent piece with controll_laprap at start and hides itself if hideOnStart is set.
 * When its trigger meets a "pointHit" collider whose parent has the same name, it passes both
 * parents to showSuitPiece and deactivates its own parent.
 */
using UnityEngine;
using System.Collections;

public class mouse_laprap : MonoBehaviour {

	public bool hideOnStart;
	public int indexThis;
	// Use this for initialization
	void Start () {
		controll_laprap.instance.addPieces(this.transform.parent.gameObject);
		if(hideOnStart){
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		// Parent names act as piece ids, so only the matching slot counts.
		if(other.tag == "pointHit" && this.transform.parent.name == other.transform.parent.name){
			controll_laprap.instance.showSuitPiece(other.transform.parent.gameObject, this.transform.parent.gameObject);
			this.transform.parent.gameObject.SetActive(false);
		}
	}

	IEnumerator tat_mo(GameObject ob_off, float times){
		yield return new WaitForSeconds (times);
		ob_off.gameObject.SetActive (false);
		this.transform.parent.gameObject.SetActive(false);
	}
}
