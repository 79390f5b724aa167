using UnityEngine;
using UnityEngine.UI;

public class scrip_oantuti : MonoBehaviour {

	/// <summary>
	/// Static so the value can be read from other scenes without a reference.
	/// </summary>
	public static int nv_tuti_win;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
}
