// Stand-in for the iTween animation library: MoveTo slides an object in a straight line to a
// position over a time, on scaled time, then takes itself off the object.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;

	public static void MoveTo (GameObject target, Vector3 position, float time) {
		iTween tween = target.AddComponent<iTween> ();
		tween.from = target.transform.position;
		tween.to = position;
		tween.time = time;
	}

	void Update () {
		elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp (from, to, elapsed / time);
		if (elapsed >= time)
			Destroy (this);
	}
}
