/*
 * Checks match rules by calling characterControll damage methods directly and advancing time with
 * Game.Until and Game.Wait. Damage minus defend is truncated to an int. Power (magic) is capped at
 * 100 and doubles the next attack. An ended round is counted once. A scrip_danruoi projectile
 * hurts its target once and stops on a cover-tagged object.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests {

	[Fact]
	public void DamageLessDefenceIsTruncatedShieldsBlockAndKnockOutsCountToTheEnd () {
		gameControll g = Game.Match (true);
		characterControll p = g.player, r = g.robot;
		// A hit 47.8 over defence costs 47, because the fraction is dropped.
		r.getDama (r.defend + 47.8f, 10);
		Assert.Equal (r.oldBlood - 47, r.blood);
		// A hit 0.9 over defence truncates to 0. It adds no power either, so two calls of 10 leave
		// magic at 10.
		r.getDama (r.defend + 0.9f, 10);
		Assert.Equal (r.oldBlood - 47, r.blood);
		Assert.Equal (10, r.magic);

		Game.PlayerTurn (g);
		// A button number is the slot index plus 1.
		Game.Do ("gameControll buttonSkillClick " + (Array.IndexOf (p.attack_type, characterControll.typeAttack.defend) + 1));
		// While defending, the first 100 over defence is absorbed: 100 costs nothing, and 101.5
		// costs 1.
		p.getDama (p.defend + 100, 10);
		Assert.Equal (p.oldBlood, p.blood);
		p.getDama (p.defend + 101.5f, 10);
		Assert.Equal (p.oldBlood - 1, p.blood);

		// Health stops at 0, and a second hit on a knocked-out side does not raise numDie.
		r.getDama (10000, 10);
		Assert.Equal (0, r.blood);
		r.getDama (10000, 10);
		Assert.Equal (1, r.numDie);
		// The player is knocked out in round 2 and again in round 3, and two losses end the match
		// as a defeat.
		Game.Until (() => !g.endround && !g.pausing, 40);
		p.getDama (10000, 10);
		Game.Until (() => Game.Active ("Canvas/hud/robot_win_0"), 2);
		Game.Until (() => !g.endround && !g.pausing, 40);
		Assert.True (Game.Saw ("show Canvas/round_3"));
		p.getDama (10000, 10);
		Assert.Equal (2, p.numDie);
		Game.Until (() => Game.Active ("Canvas/btnNext"), 30);
		Assert.True (Game.Active ("Canvas/you_lose") && !Game.Active ("Canvas/you_win"));
		Assert.True (Game.Saw ("anim computer_player/model win"));
	}

	[Fact]
	public void PowerStopsAtAHundredAndDoublesTheNextAttackWhichSpendsItAsANewRoundDoes () {
		gameControll g = Game.Match (true);
		characterControll p = g.player, r = g.robot;
		// A mid-attack hit deals the slot's damage, and leaves the next one whole.
		r.attackMiddle ();
		// Each mid attack deals damage[0] minus the player's defence.
		r.attackMiddle ();
		Assert.Equal (p.oldBlood - 2 * (int)(r.damage [0] - p.defend), p.blood);
		// The fire effect shows only once power reaches 100, and the second 60 is held there.
		p.getDama (p.defend + 1, 60);
		Assert.False (Game.Active ("char_player/magic_fire"));
		p.getDama (p.defend + 1, 60);
		Assert.Equal (100, p.magic);
		Assert.True (Game.Active ("char_player/magic_fire"));

		Game.PlayerTurn (g);
		int slot = Array.IndexOf (p.attack_type, characterControll.typeAttack.nomalBullet);
		Game.Do ("gameControll buttonSkillClick " + (slot + 1));
		Game.Until (() => !g.turnPlayer, 6);
		// Each of numBullet bullets deals twice its slot damage minus defence, and the attack
		// spends all the power.
		Assert.Equal (r.oldBlood - p.numBullet [slot] * (int)(2 * p.damage [slot] - r.defend), r.blood);
		Assert.Equal (0, p.magic);
		Assert.False (Game.Active ("char_player/magic_fire"));

		// Knocked out at full power: the next round's first attack is not doubled.
		p.getDama (p.defend + 1, 60);
		p.getDama (p.defend + 1, 60);
		p.getDama (10000, 0);
		Game.PlayerTurn (g);
		Game.Do ("gameControll buttonSkillClick " + (slot + 1));
		GameObject bullet = null;
		Game.Until (() => (bullet = Engine.Objects.FirstOrDefault (o => o.name == "nomalBullet")) != null, 1);
		Assert.Equal (p.damage [slot], bullet.GetComponent<bulletControll> ().damage);
	}

	[Fact]
	public void AnEndedRoundIsCountedOnceSoRoundTwoOpensWithTheOtherSide () {
		gameControll g = Game.Match (true);
		g.endRound ();
		Game.Until (() => !g.endround && !g.pausing, 30);
		Assert.True (Game.Saw ("show Canvas/round_2") && !Game.Saw ("show Canvas/round_3"));
		Assert.False (g.turnPlayer);
	}

	/// <summary>
	/// Builds a projectile at x = -10 that moves right at speed 20 toward target. It has a collider
	/// and rigidbody for contact, a trail child and an inactive explore child.
	/// </summary>
	static scrip_danruoi Shot (GameObject target, float damage) {
		GameObject go = new GameObject ("shot");
		go.AddComponent<BoxCollider> ().size = new Vector3 (0.5f, 0.5f, 0.5f);
		go.AddComponent<Rigidbody> ();
		new GameObject ("trail").transform.SetParent (go.transform, false);
		GameObject explore = new GameObject ("explore");
		explore.SetActive (false);
		explore.transform.SetParent (go.transform, false);
		go.transform.position = new Vector3 (-10, 0, 0);
		scrip_danruoi s = go.AddComponent<scrip_danruoi> ();
		s.target = target;
		s.direct = Vector3.right;
		s.speed = 20;
		s.damage = damage;
		return s;
	}

	[Fact]
	public void AProjectileHurtsOnlyItsTargetOnceStopsOnItsCoverAndGoes () {
		gameControll g = Game.Match (true);
		characterControll p = g.player, r = g.robot;
		// The hit turns on explore, costs the robot exactly 30, leaves the player whole and hides
		// the trail.
		scrip_danruoi shot = Shot (r.gameObject, r.defend + 30);
		Game.Until (() => Game.Active ("shot/explore"), 2);
		Assert.Equal (r.oldBlood - 30, r.blood);
		Assert.Equal (p.oldBlood, p.blood);
		Assert.False (Game.Active ("shot/trail"));
		Vector3 at = shot.transform.position;
		// Moving the shot onto the robot again does no more harm, and the shot stays where it was
		// put.
		shot.transform.position = Vector3.zero;
		Game.Wait (0.1f);
		shot.transform.position = at;
		Game.Wait (0.1f);
		Assert.Equal (r.oldBlood - 30, r.blood);
		Assert.Equal (at.x, shot.transform.position.x);
		Game.Wait (1.9f);
		// After about two seconds the object is destroyed, and Unity's bool conversion reads it as
		// false.
		Assert.False (shot);

		// A cover child at local x -5 stops the second shot short: health gains no new loss, and
		// the shot rests between x 4 and 5.
		GameObject cover = new GameObject ("cover");
		cover.tag = "cover";
		cover.AddComponent<BoxCollider> ();
		cover.transform.SetParent (r.transform, false);
		cover.transform.localPosition = new Vector3 (-5, 0, 0);
		shot = Shot (r.gameObject, r.defend + 30);
		Game.Until (() => Game.Active ("shot/explore"), 2);
		Game.Wait (0.5f);
		Assert.Equal (r.oldBlood - 30, r.blood);
		Assert.InRange (shot.transform.position.x, 4, 5);
	}
}
