/*
 * Forwards this child object's animation callbacks to the characterControll on its parent: intro
 * finished, attack finished, hit moment.
 */
using UnityEngine;

public class controll_animator : MonoBehaviour {
	public characterControll parControll;
	// Use this for initialization
	void Start () {
		this.parControll=this.transform.parent.GetComponent<characterControll>();
	}
	public void endBegin()
	{
		this.parControll.endStart();
	}
	public void endAttack()
	{
		this.parControll.overAttack();
	}
	public void showSkill()
	{
		this.parControll.showAttack();
	}
}
