using UnityEngine;
using System.Collections;

public class dell_moao : MonoBehaviour {

	private IEnumerator time_an;
	// Use this for initialization
	void Start () {
		time_an = xuathien_manhghep (2.0f);
		StartCoroutine (time_an);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only the mesh is hidden after the delay. The object and any colliders stay active.
	/// </summary>
	IEnumerator xuathien_manhghep(float times){
		yield return new WaitForSeconds (times);
		this.gameObject.GetComponent<MeshRenderer> ().enabled = false;
	}
}
