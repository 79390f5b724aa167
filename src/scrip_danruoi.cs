/*
 * Moves a projectile along direct at speed. On first touching its target it deals damage once and
 * explodes; touching a cover whose parent is the target explodes it without damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class scrip_danruoi : MonoBehaviour {

	public float speed;
	public GameObject target;
	public float damage;
	public float magicDamage;

	bool stop;

	public bool electic;

	public Vector3 direct;

	void Start(){
		GetComponent<Rigidbody> ().velocity = direct * speed;
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == target.tag) {
			if (other.transform.gameObject == target) {
				target.GetComponent<characterControll>().getDama(damage, magicDamage);
				// Zeroing stops a later trigger from dealing damage again during the two-second
				// explosion.
				damage = 0;
				magicDamage = 0;
				Explode ();
			}
		} else {
			if (other.tag == "cover") {
				if (other.transform.parent.gameObject == target) {
					Explode ();
				}
			}
		}
	}

	void Explode(){
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		foreach(Transform t in transform)
		{
			if (t.name != "explore") {
				t.gameObject.SetActive (false);
			} else {
				t.gameObject.SetActive (true);
			}
		}
		Destroy (gameObject, 2);
	}
}
