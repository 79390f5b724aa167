/*
 * Orbits the camera in two scenes, main3 and main_6. While roteAuto is set it spins once about the
 * vertical axis. After that, a held pointer turns it with the CnControls axes, and on release it
 * eases back to its starting orientation. Pitch is clamped to -4 to 50 degrees and roll is kept at
 * zero. In main_6 the end of the spin starts the game through gameControll, and input is ignored
 * while the game is paused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CnControls;

public class controll_camera : MonoBehaviour {

	float spinAngle;
	Vector3 roteAuto_2 = new Vector3(-2, 40, 0);
	Vector3 roteAuto_1 = new Vector3(-2, -40, 0);

	void Start () {
		orgRote = transform.eulerAngles;
		rotX = orgRote.x;
		rotY = orgRote.y;

		roteAuto = true;
	}

	bool roteCame;
	Vector3 orgRote;
	Vector3 offset;
	public float rotX;
	public float rotY;
	public bool roteAuto;
	public float tarotX;
	void LateUpdate () {
		if(SceneManager.GetActiveScene().name == "main3"){
			if(roteAuto){
				// At 2 degrees a frame the spin takes 180 frames. The angle is then pinned at 360
				// so the last rotation is exactly one full turn.
				spinAngle += 2;
				if(spinAngle >= 360){
					spinAngle = 360;
					roteAuto = false;
				}
				transform.rotation = Quaternion.Euler(0, spinAngle, 0);

			}else {
				// A press starts rotation only while controll_laprap reports no piece being
				// dragged, so dragging a part doesn't also turn the view.
				if (Input.GetMouseButtonDown (0) && !controll_laprap.instance.dragingPieces) {
					roteCame = true;
				}
				if (Input.GetMouseButtonUp (0)) {
					roteCame = false;
				}
				if (roteCame) {
					float horizontal = CnInputManager.GetAxis ("Horizontal");
					float vertical = CnInputManager.GetAxis ("Vertical");
					rotX -= vertical * 2;
					rotY += horizontal * 2;
					rotX = Mathf.Clamp (rotX, -4f, 50f);
					transform.eulerAngles = new Vector3 (rotX, rotY, 0); 
				} else {
					Quaternion transform_orgROte = Quaternion.Euler (orgRote); 
					// Each frame covers 20% of the remaining gap to orgRote. A 10 degree gap
					// becomes 8, then 6.4, so the return slows as it nears the start.
					Quaternion orgRotation = Quaternion.Slerp (transform.rotation, transform_orgROte, 0.2f);
					Vector3 backToOrg =  orgRotation.eulerAngles;
					transform.rotation = Quaternion.Euler(backToOrg.x, backToOrg.y, 0);

					// eulerAngles gives 0 to 360, so a pitch just below 0 is read back as negative.
					rotX = transform.eulerAngles.x > 180 ? transform.eulerAngles.x - 360 : transform.eulerAngles.x;
					rotY = transform.eulerAngles.y;
				}
			} 
		}



		if (SceneManager.GetActiveScene ().name == "main_6") {
			if (roteAuto) {
				// The yaw rises 5 degrees a frame from its current value until it reaches 360. It
				// is then reset to orgRote.y before startGame(false) runs.
				rotY += 5f;
				if (rotY >= 360) {
					rotY = 0;
					roteAuto = false;

					rotY = orgRote.y;
					gameControll.instance.startGame (false);
				}
				transform.eulerAngles = new Vector3 (rotX, rotY, 0);
			} else if (!gameControll.instance.pausing) {
				// Unlike main3, rotation starts on any frame the button is held, with no drag
				// check.
				if (Input.GetMouseButton (0)) {
					roteCame = true;
				}
				if (Input.GetMouseButtonUp (0)) {
					roteCame = false;
				}
				if (roteCame) {
					if (!gameControll.instance.cannotRotateCam) {
						float horizontal = CnInputManager.GetAxis ("Horizontal");
						float vertical = CnInputManager.GetAxis ("Vertical");
						rotX -= vertical * 2;
						rotY += horizontal * 2;
						rotX = Mathf.Clamp (rotX, -4f, 50f);
						transform.eulerAngles = new Vector3 (rotX, rotY, 0); 
						// Returning here skips the resync below, so rotX and rotY keep their
						// accumulated, unwrapped values.
						return;
					}
				} else {
					Quaternion transform_orgROte0 = Quaternion.Euler (orgRote); 
					Quaternion orgRotation0 = Quaternion.Slerp (transform.rotation, transform_orgROte0, 0.2f);
					Vector3 backToOrg0 =  orgRotation0.eulerAngles;
					transform.rotation = Quaternion.Euler(backToOrg0.x, backToOrg0.y, 0);
				}
				rotX = transform.eulerAngles.x > 180 ? transform.eulerAngles.x - 360 : transform.eulerAngles.x;
				rotY = transform.eulerAngles.y;
			}
		}
	}
}
