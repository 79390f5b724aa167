/*
 * Moves a projectile in a straight line, applies damage once on reaching its target, and cleans up
 * through Explode with a lifetime that depends on its kind. Start orients it and sets its
 * velocity, OnTriggerEnter checks hits, and Explode picks the effect and the delay before
 * destruction.
 */
using UnityEngine;

public class bulletControll : MonoBehaviour {
	public float speed;
	public GameObject target;
	public float damage;
	public float magicDamage;
	public bool electric;
	public bool rocket;
	public bool fired;
	public bool lighting;
	public bool sword;
	public Vector3 direct;
	public GameObject exploreOb;
	// Use this for initialization
	void Start () {
		// Removes bullets that never hit anything after 10 seconds.
		Destroy(gameObject,10);
		if(lighting || fired || rocket)
			transform.rotation = Quaternion.LookRotation(direct);
		if(sword)
		{
			// Random.Range with ints excludes the upper bound, so ran is 0 to 9 and values up to 6
			// give a 70% chance of facing the direction of travel.
			int ran = Random.Range(0,10);
			if(ran <= 6)
			{
				transform.rotation= Quaternion.LookRotation(direct);
			}
		}
		// direct is not normalized, so direct (0,0,2) with speed 5 moves at 10 units per second.
		GetComponent<Rigidbody>().velocity = direct*speed;
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == target.tag && other.transform.gameObject == target && damage > 0)
		{
			target.GetComponent<characterControll>().getDama(damage,magicDamage);
			// Zeroing damage makes the damage > 0 check fail on later triggers, so a target is hit
			// only once.
			damage = 0;
			magicDamage = 0;
			Explode();
		}
		// Reads the collider's parent, so a shield collider must have one.
		if(other.tag == "shield" && other.transform.parent.gameObject == target)
		{
			Explode();
		}
	}
	void Explode()
	{
		SoundControll.playOneShotEffect(30,false);
		// Lightning bolts spawn their effect at the target's head and linger two seconds with the
		// collider off; fired bullets spawn no effect and live three more seconds.
		if(lighting)
		{
			GameObject newEx = Instantiate(exploreOb,target.GetComponent<characterControll>().headPoint.transform.position,Quaternion.identity);
			GetComponent<Collider>().enabled = false;
			Destroy(newEx,2f);
			Destroy(gameObject,2f);
		}
		else if (!fired) {
			GameObject newEx = Instantiate(exploreOb,transform.position,Quaternion.identity);
			Destroy(newEx,1);
			Destroy(gameObject);
		}
		else {
			GetComponent<Collider>().enabled = false;
			Destroy(gameObject,3f);
		}
	}
}
