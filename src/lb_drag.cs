/*
 * Lets the pointer drag this object through cam_dr and sets controll_laprap.instance.dragingPieces
 * for the whole drag. On release it snaps the object back to where the press began.
 */
using UnityEngine;

public class lb_drag : MonoBehaviour {

	public Vector3 oldposition;
	private Vector3 screenPoint;
	private Vector3 offset;
	// Use this for initialization
	void Start () {
		oldposition = this.transform.position;
	}

	public Camera cam_dr;
	float abc = 10f;
	

	void OnMouseDown()
	{
		oldposition = this.transform.position;
		screenPoint = cam_dr.WorldToScreenPoint(gameObject.transform.position);
		controll_laprap.instance.dragingPieces = true;
		// Storing the gap between the object and the pointer's world point keeps the grabbed spot
		// under the pointer instead of snapping the centre to it.
		offset = gameObject.transform.position - cam_dr.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}

	void OnMouseDrag()
	{
		// The piece keeps its original screen depth and grab offset while following the pointer.
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = cam_dr.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
	}

	void OnMouseUp()
	{
		// A release never leaves the piece where it was dropped.
		transform.position = oldposition;
		controll_laprap.instance.dragingPieces = false;
	}
}
