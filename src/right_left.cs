/*
 * Stores the object's rotation at startup in gocbandau. It also declares a public mouseDown flag
 * and two static flags shared by all instances, laprap_quoay and laprap_quoay_am.
 */
using UnityEngine;

public class right_left : MonoBehaviour {


	private float speed;
	private float speedY;
	private float holdTimer;
	private float xAxis;
	private float yAxis;
	private int lastTouch;
	private Quaternion gocbandau;
	private float valY;

	public bool mouseDown;
	// Use this for initialization
	void Start () {
		gocbandau = transform.rotation;
	}
	public static bool laprap_quoay;
	private float rotationSpeed = 1f;
	private float lerpSpeed = 1f;
	private float abc = 3f;
	private float goc_quoay;
	private float xyz = -3f;
	public static bool laprap_quoay_am;
	private float goc_quoay_am;
	void Update () {
	}
}
