/*
 * Drives one fighter in a turn-based duel: it walks the fighter in from off-screen, runs one
 * attack per turn, takes incoming damage and updates the health and magic bars. A turn starts with
 * Attack(int), which picks a slot and then walks to the target for a melee hit, plays an attack
 * animation, or raises a shield. Callbacks from controll_animator call endStart, showAttack and
 * overAttack. showAttack deals the hit or spawns projectiles, and overTurn waits three seconds
 * before clearing this_turn and attacked and passing the turn to gameControll. The arrays damage,
 * magicDamage, numBullet, bulletPref and attack_type are all indexed by the same slot,
 * typeAttack_turn.
 */
using UnityEngine;
using System.Collections;

public class characterControll : MonoBehaviour {
	public Animator anim;
	public float blood;
	public float magic;
	/// <summary>
	/// Full health: blood is reset to this value, and the health bar is scaled by blood/oldBlood.
	/// </summary>
	public float oldBlood;
	public GameObject bloodBar;
	public GameObject magicBar;
	GameObject shield;
	GameObject magicFull;
	public GameObject target;
	string currentAnim="idle";
	public GameObject[] bulletPref;
	public bool this_turn=false;
	public float speed=0;
	public Rigidbody rigid;
	public bool attacked=false;
	public GameObject pos_start;
	public string charName;
	public float[] damage;
	public float[] magicDamage;
	public float defend;
	public bool isPlayer;
	Vector3 velocity;
	float speedAnim;
	/// <summary>
	/// Multiplier on every outgoing hit: 2 while magic is full, otherwise 1.
	/// </summary>
	float plusDamage=1f;
	float currentDam;
	/// <summary>
	/// Added to defend while the shield is up (100), otherwise 0.
	/// </summary>
	float plusDefend;
	/// <summary>
	/// Counts deaths: the first death ends a round and the second ends the game.
	/// </summary>
	public int numDie;
	public bool looseThisGame;
	public int turnDamPlus=0;
	public int indexThis;
	public int[] numBullet;
	public Transform[] bulletPointStart;
	public Transform[] firePointStart;
	public Transform[] rocketPointStart;
	public GameObject headPoint;
	public bool flyingMove;
	public int doubleSpeed=1;
	public typeAttack[] attack_type;
	/// <summary>
	/// Zero-based slot of the current attack, shared by all the per-slot arrays.
	/// </summary>
	public int typeAttack_turn=0;
	/// <summary>
	/// +1 for the player and -1 for the opponent; it sets the sign of walking velocity and the
	/// bullet yaw (90*dirMove).
	/// </summary>
	public int dirMove=0;
	bool shortAttackThisTurn=false;
	/// <summary>
	/// True only while walking in from the edge; Update stops the walk when this is set.
	/// </summary>
	bool startedGame=false;
	public int soundIndex=0;
	public enum typeAttack{
		nomalBullet,// đạn thường
		rocket,// rocket
		fired,// lửa
		electric,// sét
		lighting,//hồ quang
		mellee,// tấn công tầm gần
		defend,// phòng thủ
		/// <summary>
		/// Default of Attack's type_turn; it matches no branch, so such a call does nothing.
		/// </summary>
		none,// chưa đánh lần nào
		sword
	}
	public void Awake () {
		this.blood=this.oldBlood;
		this.rigid=GetComponent<Rigidbody>();
		// Captured once; playAnim reapplies it on every animation, so a later playAnim also undoes
		// pauseGame's zero speed.
		this.speedAnim=anim.speed*doubleSpeed;
		this.speed=10;
	}
	void Start () {
		this.plusDamage=1;
		// Child objects named "Shield" and "magic_fire" must exist, because the .gameObject access
		// fails on a missing child.
		this.shield=this.transform.FindChild("Shield").gameObject;
		this.magicFull=this.transform.FindChild("magic_fire").gameObject;
		this.restart();
	}
	public void restart()
	{
		this.blood=this.oldBlood;
		this.magic=0;
		this.dirMove=(this.isPlayer)?1:-1;
		this.playAnim("idle");
		this.attacked=false;
		this.this_turn=false;
		// Also resets plusDamage to 1.
		this.showMagicFull(false);
		this.changeBloodBar();
	}
	// Update is called once per frame
	public void Update () {
		if(this.startedGame)
		{
			if(this.isPlayer)
			{
				// The player walks right; once past x=-10 it is snapped to (-10,0,0) and stopped,
				// which removes any overshoot within a frame. The integer Random.Range(1,3) gives
				// 1 or 2, so "start_1" or "start_2" plays.
				if(this.transform.position.x>-10)
				{
					this.transform.position=new Vector3(-10,0,0);
					this.startedGame=false;
					int an=Random.Range(1,3);
					this.rigid.velocity=Vector3.zero;
					this.playAnim("start_"+an);
						// The upper bound is exclusive, so the index is 0–4 when indexChar is
						// below 4 and 5–9 otherwise. This local variable hides the soundIndex
						// field.
						int soundIndex=(gameControll.instance.indexChar<4)?Random.Range(0,5):Random.Range(5,10);
						SoundControll.instance.playStartSound(soundIndex);
				}
			}else{
				// Mirror of the player case: the opponent walks left and stops at x=10.
				if(this.transform.position.x<10)
				{
					this.transform.position=new Vector3(10,0,0);
					this.startedGame=false;
					this.rigid.velocity=Vector3.zero;
					int an=Random.Range(1,3);
					this.playAnim("start_"+an);
					int soundIndex=(gameControll.instance.indexChar<4)?Random.Range(0,5):Random.Range(5,10);
					SoundControll.instance.playStartSound(soundIndex);
				}
			}
		}
	}
	public void endStart()
	{
		gameControll.instance.startedEnd(this.isPlayer);
    }
    public void startGame()
	{
		this.startedGame=true;
		this.playAnim("walk");
		if(!flyingMove)
		{
			SoundControll.instance.playWalk();
		}
		this.dirMove=(this.isPlayer)?1:-1;
		this.rigid.velocity=Vector3.right*this.speed*this.dirMove;
	}
	public void playAnim(string aName)
	{
		this.anim.speed=this.speedAnim;
		if(this.anim)
		{
			this.anim.Play(aName);
		}
	}
	/// <summary>
	/// Subtracts defend plus plusDefend, clamps the result at 0 and truncates it to a whole number.
	/// Example: dama 37.5 with defend 10 and no shield gives 27.5, then 27. With the shield up,
	/// plusDefend adds 100, so most hits drop to 0 and return early without adding magic. A fighter
	/// already at 0 blood ignores all hits.
	/// </summary>
	public void getDama(float dama,float magicDame=0)
	{
		if(this.blood<=0)
		{
			return;
		}
        var currentDam = dama - (this.defend + this.plusDefend);
        currentDam = currentDam > 0 ? currentDam : 0;
        currentDam = ((int)currentDam);
        if (currentDam<=0) {
			return;
		}
		this.blood-=currentDam;
		if(this.blood<=0)
		{
			this.blood=0;
			this.numDie++;
			// First death: the player's death calls looseRound and the opponent's calls winRound.
			// Second death: endGame receives !isPlayer.
			if(this.numDie<2)
			{
				if(this.isPlayer)
				{
					gameControll.instance.looseRound();
				}else{
					gameControll.instance.winRound();
				}
			}
			else if(this.numDie>=2)
			{
				gameControll.instance.endGame(!this.isPlayer);
             }
			this.playAnim("died");
            this.changeBloodBar();
		}else
		{
			// Magic is gained only from hits that are survived. It is capped at 100, and reaching
			// the cap turns on double damage.
			this.magic+=magicDame;
			if(this.magic>=100)
			{
				this.magic=100;
				this.showMagicFull(true);
			}
            this.changeBloodBar();
			if(dama>0)
			{
				this.playAnim("hurted");
			}
		}
	}
	void showMagicFull(bool val)
	{
		if(this.magicFull)
		{
			this.magicFull.SetActive(val);
        }
        this.plusDamage = val ? 2 : 1;
    }
	public void changeBloodBar()
	{
		if(this.bloodBar)
		{
			// Slides the bars left in proportion to what is missing. Blood at half of oldBlood
			// gives x=-250 and empty gives -500. Magic 50 moves its 368-unit bar to -184. magicBar
			// is assumed set whenever bloodBar is.
			var nOld=this.blood/this.oldBlood;
			this.bloodBar.transform.localPosition = new Vector3( -(500 - 500*nOld ),0,0);
			nOld = this.magic / 100f;
			this.magicBar.transform.localPosition = new Vector3( -(368 - 368 * nOld), 0, 0);
		}
	}
	#region showing attack of player
	public void Attack(int type)
	{
		// The shield from an earlier defend turn drops at the start of each attack call.
		this.showDefend (false);
		if(this.isPlayer)
		{
			// Repeated calls are ignored until overThisTurn clears this_turn.
			if(!this.this_turn)
			{
				this.this_turn=true;
				// The player's type is one-based, so button 1 maps to slot 0.
				Attack(type-1,this.attack_type[type-1]);
			}
		}
		else{
			if(!this.this_turn)
			{
				this.this_turn=true;
				// The integer range is 0–5, so attack_type and the other per-slot arrays need at
				// least 6 entries.
				type=Random.Range(0,6);
				this.Attack(type,attack_type[type]);
			}
		}
	}
	public void Attack(int type = 0,typeAttack type_turn=typeAttack.none)
	{
		this.typeAttack_turn=type;
		// The melee hit is not dealt here; it happens after the trigger contact in OnTriggerEnter.
		if(type_turn==typeAttack.mellee)// nếu là đánh cận chiến
		{
			this.MoveToTarget();
			this.shortAttackThisTurn=true;
		}else if(type_turn==typeAttack.nomalBullet
			||
			type_turn==typeAttack.sword
			||
			type_turn==typeAttack.electric
			||
			type_turn==typeAttack.rocket
			||
     		type_turn == typeAttack.fired
      		||
			type_turn==typeAttack.lighting)
		{
			// Animation names are one-based: slot 0 plays "attack_1".
			this.playAnim("attack_"+(type+1));
			this.shortAttackThisTurn=false;
		}else if(type_turn==typeAttack.defend)
		{
			this.playAnim("get_shield");
			this.showDefend(true);
			this.shortAttackThisTurn=false;
			SoundControll.playOneShotEffect(26,false);
		}
	}
	#endregion
	public void MoveToTarget(bool longAttack=false)
	{
		this.playAnim("walk");
		// Direction is computed once, so the fighter moves in a straight line until a trigger
		// stops it.
		this.velocity=(this.target.transform.position-this.transform.position).normalized;
		this.rigid.velocity=this.velocity*this.speed;
    }
	public void ReturnPos()
	{
		this.playAnim("comeback");
		var direc =this.pos_start.transform.position-this.transform.position;
		this.velocity=direc.normalized;
		this.rigid.velocity=this.velocity*this.speed;
	}
	public void OnTriggerEnter(Collider other)
	{
		// Triggers count only during this fighter's own turn. Before attacking, touching the
		// target stops the fighter and starts the attack. After attacking, touching pos_start
		// snaps the fighter there and ends the turn.
		if(this.this_turn)
		{
			if(other.tag==this.target.tag&&!this.attacked&&other.gameObject==this.target)
			{
				this.velocity=Vector3.zero;
				this.rigid.velocity=this.velocity;
                this.showAttack();
            }
			if(this.attacked&&other.gameObject==this.pos_start)
			{
				this.velocity=Vector3.zero;
				this.rigid.velocity=this.velocity;
				this.transform.position=this.pos_start.transform.position;
				this.overTurn();
			}
		}
	}
	public void showAttack()
	{
		// Two phases. The first call (attacked false) sets attacked and starts the animation or
		// the projectiles. A later call while attacked applies the melee hit. For melee: trigger
		// contact starts "attack_N", then the showSkill callback calls back here to deal the
		// damage.
		if(this.attacked&&this.attack_type[this.typeAttack_turn]==typeAttack.mellee)
		{
			this.target.GetComponent<characterControll>().getDama(this.damage[this.typeAttack_turn]*this.plusDamage,this.magicDamage[this.typeAttack_turn]);
			SoundControll.playOneShotEffect(Random.Range(31,35),false);
		}
		if(!this.attacked)
		{
			this.attacked=true;
			if(this.attack_type[this.typeAttack_turn]==typeAttack.mellee)// nếu là đánh cận chiến
			{
				this.playAnim("attack_"+(this.typeAttack_turn+1));
			}else if(this.attack_type[this.typeAttack_turn]== typeAttack.nomalBullet)// bắn đạn thường
			{
				StartCoroutine(show_NomalBullet(this.numBullet[this.typeAttack_turn]));
			}
			else if(this.attack_type[this.typeAttack_turn]== typeAttack.rocket)// bắn đạn rocket
			{
				// The spawn points depend on the slot number, not the attack kind: slot 1 uses
				// firePointStart, slot 2 uses rocketPointStart, and other slots use
				// bulletPointStart.
				var pointS=this.bulletPointStart;
				if(this.typeAttack_turn==1)// lửa
				{
					pointS=this.firePointStart;
				}else if(this.typeAttack_turn==2)// rocket
				{
					pointS=this.rocketPointStart;
				}
				StartCoroutine(show_Rocket(this.numBullet[this.typeAttack_turn],pointS));
			}
			else if(this.attack_type[this.typeAttack_turn]== typeAttack.sword)// đánh kiếm
			{
				var pointS=this.bulletPointStart;
				if(this.typeAttack_turn==1)// lửa
				{
					pointS=this.firePointStart;
				}else if(this.typeAttack_turn==2)// rocket
				{
					pointS=this.rocketPointStart;
				}
				StartCoroutine(show_Sword(this.numBullet[this.typeAttack_turn],pointS));
			}
			else if(this.attack_type[this.typeAttack_turn]== typeAttack.electric)// bắn đạn điện
			{
				var pointS=this.bulletPointStart;
				if(this.typeAttack_turn==1)// lửa
				{
					pointS=this.firePointStart;
				}else if(this.typeAttack_turn==2)// rocket
				{
					pointS=this.rocketPointStart;
				}
				StartCoroutine(show_Electric(this.numBullet[this.typeAttack_turn],pointS));
			}
			else if(this.attack_type[this.typeAttack_turn]== typeAttack.fired)// bắn đạn lửa
			{
				var pointS=this.bulletPointStart;
				if(this.typeAttack_turn==1)// lửa
				{
					pointS=this.firePointStart;
				}else if(this.typeAttack_turn==2)// rocket
				{
					pointS=this.rocketPointStart;
				}
				StartCoroutine(show_Fired(this.numBullet[this.typeAttack_turn],pointS));
			}
			else if(this.attack_type[this.typeAttack_turn]== typeAttack.lighting)// hồ quang
			{
				var pointS=this.bulletPointStart;
				if(this.typeAttack_turn==1)// lửa
				{
					pointS=this.firePointStart;
				}else if(this.typeAttack_turn==2)// rocket
				{
					pointS=this.rocketPointStart;
				}
				StartCoroutine(show_lighting(this.numBullet[this.typeAttack_turn],pointS));
			}

		}
	}
	public void overAttack()
	{
		// Melee fighters first walk back, and overTurn runs when they reach pos_start. Ranged
		// attacks end the turn here.
		if(this.attack_type[this.typeAttack_turn]==typeAttack.mellee)
		{
				this.ReturnPos();
		}else
		{
			this.overTurn();
		}
	}
	public void overTurn()
	{
		if(!this.anim.GetCurrentAnimatorStateInfo(0).IsName("defend"))
		{
			this.playAnim("idle");
		}
        if (this.attack_type[this.typeAttack_turn] != typeAttack.defend) {
            this.playAnim("idle");
            // Magic is capped at exactly 100 in getDama, so full magic is spent at the end of the
            // first non-defend turn, which also ends double damage.
            if (this.magic == 100) {
                this.magic = 0f;
                this.changeBloodBar();
                this.showMagicFull(false);
            }
        }
        // The turn is released only after overThisTurn's three-second delay.
        StartCoroutine(overThisTurn());
	}
	void showDefend(bool val)
	{
		this.shield.SetActive(val);
		if(val)
		{
			this.plusDefend=100;
		}else
		{
			this.plusDefend=0;
		}
	}
	public void animAttackOver()
	{
		this.ReturnPos();
	}
	/// <summary>
	/// Deals the hit directly with no magic gain, then counts down the bonus-damage turns.
	/// </summary>
	public void attackMiddle()
	{
		this.currentDam=this.damage[this.typeAttack_turn]*this.plusDamage;
		this.target.GetComponent<characterControll>().getDama(currentDam,0);
		this.checkTurnDamagePlus();
	}
	IEnumerator slowMotion()
	{
		Time.timeScale=1f;
		yield return new WaitForSeconds (0.2f);
		Time.timeScale=1f;
	}
	IEnumerator overThisTurn()
	{
		// Holds the turn long enough for projectiles and animations to finish before both flags
		// clear and gameControll changes the turn.
		yield return new WaitForSeconds (3f);
        this.this_turn = false;
		this.attacked=false;
		gameControll.instance.changeTurn(false);
	}
	public void pauseGame()
	{
		this.rigid.velocity=Vector3.zero;
		this.anim.speed=0;
		speed=0;
	}
	public void resumePause()
	{
		// Resumes along the last stored direction, at speed 5.
		this.speed=5;
		this.rigid.velocity=this.velocity*speed;
		this.anim.speed=1;
	}
	/// <summary>
	/// kiểm tra điều kiện gấp đôi sát thương
	/// </summary>
	void checkTurnDamagePlus()
	{
		// Once the counter runs out, plusDamage goes back to 1.
		turnDamPlus--;
		// turnDamPlus is clamped at 0, so every attackMiddle call without bonus turns left sets
		// plusDamage to 1, even if full magic had raised it.
		if(turnDamPlus<=0)
		{
			plusDamage=1;
			turnDamPlus=0;
		}
	}
	/// <summary>
	/// Fires num bullets 0.15 s apart, cycling through bulletPointStart and wrapping to index 0.
	/// Each bullet keeps the damage, including plusDamage, from the moment it spawns, and it flies
	/// straight along x.
	/// </summary>
	IEnumerator show_NomalBullet(int num)
	{
		int indexPos=0;
		for (int i = 0; i < num; i++) {
			var bullet=Instantiate(this.bulletPref[this.typeAttack_turn],this.bulletPointStart[indexPos].transform.position,Quaternion.identity);
			bullet.GetComponent<bulletControll>().target=target;
			bullet.GetComponent<bulletControll>().direct=Vector3.right*this.dirMove;
			bullet.GetComponent<bulletControll>().damage=this.damage[this.typeAttack_turn]*this.plusDamage;
			bullet.GetComponent<bulletControll>().magicDamage=this.magicDamage[this.typeAttack_turn];
			bullet.transform.rotation=Quaternion.Euler(0,90*this.dirMove,0);
			SoundControll.playOneShotEffect(27,false);
			yield return new WaitForSeconds (0.15f);
			indexPos++;
			if(indexPos>=this.bulletPointStart.Length)
			{
				indexPos=0;
			}
		}
	}
	IEnumerator show_Rocket(int num,Transform[] posStart)
	{
		int indexPos=0;
		for (int i = 0; i < num; i++) {
			var position=posStart[indexPos].transform.position;
			var bullet=Instantiate(this.bulletPref[this.typeAttack_turn],position,Quaternion.identity);
			// Aimed from the spawn point at the target's headPoint; the direction is fixed at
			// spawn.
			var direc= (this.target.GetComponent<characterControll>().headPoint.transform.position-bullet.transform.position).normalized;
			bullet.GetComponent<bulletControll>().target=target;
			bullet.GetComponent<bulletControll>().direct=direc;
			bullet.GetComponent<bulletControll>().damage=this.damage[this.typeAttack_turn]*this.plusDamage;
			bullet.GetComponent<bulletControll>().magicDamage=this.magicDamage[this.typeAttack_turn];
			bullet.GetComponent<bulletControll>().rocket=true;
			bullet.transform.rotation=Quaternion.Euler(0,90*this.dirMove,0);
			SoundControll.playOneShotEffect(29,false);
			// With 0.5 s between shots, num rockets take about num*0.5 s, and this must fit inside
			// overThisTurn's 3 s delay.
			yield return new WaitForSeconds (0.5f);
			indexPos++;
			if(indexPos>=posStart.Length)
			{
				indexPos=0;
			}
		}
	}
	IEnumerator show_Electric(int num,Transform[] posStart)
	{
		int indexPos=0;
		for (int i = 0; i < num; i++) {
			var position=posStart[indexPos].transform.position;
			var bullet=Instantiate(this.bulletPref[this.typeAttack_turn],position,Quaternion.identity);
			var direc = (this.target.GetComponent<characterControll>().headPoint.transform.position - bullet.transform.position).normalized;
			bullet.GetComponent<bulletControll>().target = target;
			bullet.GetComponent<bulletControll>().direct = direc;
			bullet.GetComponent<bulletControll>().damage = this.damage[this.typeAttack_turn] * this.plusDamage;
			bullet.GetComponent<bulletControll>().magicDamage = this.magicDamage[this.typeAttack_turn];
			bullet.GetComponent<bulletControll>().electric = true;
			bullet.transform.rotation = Quaternion.Euler(0, 90 * this.dirMove, 0);
			SoundControll.playOneShotEffect(27,false);
			yield return new WaitForSeconds (0.5f);
			indexPos++;
			if(indexPos>=posStart.Length)
			{
				indexPos=0;
			}
		}
	}
	IEnumerator show_Fired(int num,Transform[] posStart)
	{
		int indexPos=0;
		for (int i = 0; i < num; i++) {
			var position=posStart[indexPos].transform.position;
			SoundControll.playOneShotEffect(35,false);
			// Spawned as a child of its spawn point, so the flame moves with the fighter.
			var bullet=Instantiate(this.bulletPref[this.typeAttack_turn],position,Quaternion.identity,posStart[indexPos]);
			var direc = (this.target.GetComponent<characterControll>().headPoint.transform.position - bullet.transform.position).normalized;
			bullet.GetComponent<bulletControll>().target = target;
			bullet.GetComponent<bulletControll>().direct = direc;
			bullet.GetComponent<bulletControll>().damage = this.damage[this.typeAttack_turn] * this.plusDamage;
			bullet.GetComponent<bulletControll>().magicDamage = this.magicDamage[this.typeAttack_turn];
			bullet.GetComponent<bulletControll>().fired = true;
			bullet.transform.rotation = Quaternion.Euler(0, 90 * this.dirMove, 0);
			yield return new WaitForSeconds (0.5f);
			indexPos++;
			if(indexPos>=posStart.Length)
			{
				indexPos=0;
			}
		}
	}

	IEnumerator show_lighting(int num,Transform[] posStart)
	{
		int indexPos=0;
		for (int i = 0; i < num; i++) {
			var position=posStart[indexPos].transform.position;
			var bullet=Instantiate(this.bulletPref[this.typeAttack_turn],position,Quaternion.identity);
			var direc = (this.target.GetComponent<characterControll>().headPoint.transform.position - bullet.transform.position).normalized;
			bullet.GetComponent<bulletControll>().target = target;
			bullet.GetComponent<bulletControll>().direct = direc;
			bullet.GetComponent<bulletControll>().damage = this.damage[this.typeAttack_turn] * this.plusDamage;
			bullet.GetComponent<bulletControll>().magicDamage = this.magicDamage[this.typeAttack_turn];
			bullet.GetComponent<bulletControll>().lighting = true;
			bullet.transform.rotation = Quaternion.Euler(0, 90 * this.dirMove, 0);
			SoundControll.playOneShotEffect(28,false);
			yield return new WaitForSeconds (0.5f);
			indexPos++;
			if(indexPos>=posStart.Length)
			{
				indexPos=0;
			}
		}
	}
	IEnumerator show_Sword(int num,Transform[] posStart)
	{
		int indexPos=0;
		for (int i = 0; i < num; i++) {
			var position=posStart[indexPos].transform.position;
			var bullet=Instantiate(this.bulletPref[this.typeAttack_turn],position,Quaternion.identity);
			var direc = (this.target.GetComponent<characterControll>().headPoint.transform.position - bullet.transform.position).normalized;
			bullet.GetComponent<bulletControll>().target = target;
			bullet.GetComponent<bulletControll>().direct = direc;
			bullet.GetComponent<bulletControll>().damage = this.damage[this.typeAttack_turn] * this.plusDamage;
			bullet.GetComponent<bulletControll>().magicDamage = this.magicDamage[this.typeAttack_turn];
			bullet.GetComponent<bulletControll>().sword = true;
			bullet.transform.rotation = Quaternion.Euler(0, 90 * this.dirMove, 0);
			SoundControll.playOneShotEffect(29,false);
			// Swords use a 0.25 s interval; electric, fire, lighting and rocket shots use 0.5 s.
			yield return new WaitForSeconds (0.25f);
			indexPos++;
			if(indexPos>=posStart.Length)
			{
				indexPos=0;
			}
		}
	}
}
