/*
 * Tests the fight scene, reached through Game.Match or the same clicks by hand, by reading the
 * public state of gameControll and its two characterControll fighters along with visibility and
 * printed lines. The tests cover the intro camera tour, the turn clock, every skill slot, the
 * robot's turn, knock-outs through to a new opponent, the pause and option buttons, camera swipes,
 * and the fog and camera shader the match sets. Game.Until steps frames until its condition holds
 * and fails once its bound in seconds runs out. One test reads the private static listCharIndex by
 * reflection to run the pool of opponents down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MatchTests {

	[Fact]
	public void TheIntroBringsBothRobotsInAndRoundOneOpensWithTheDiceWinner () {
		Game.Start ();
		Game.Do ("menuControll buttonClick 0", "controll_laprap buttonClickNext");
		gameControll.playerFirst = false;
		Game.Do ("diceControll btnUiClick 6");
		gameControll g = gameControll.instance;
		// Exactly one background is shown, and the last music line names one of eight tracks.
		Assert.Single (g.bg, b => b.activeSelf);
		Assert.Matches ("^play SoundControll/music music_[1-8]$", Game.Lines.Last (l => l.Contains ("music_")));
		// No robot was picked, so the player has index 1; the HUD avatar children are numbered
		// from 1, so each is the index plus one.
		Assert.Equal (1, g.indexChar);
		Assert.NotEqual (g.indexChar, g.indexRobot);
		Assert.True (Game.Active ("Canvas/hud/avata1/2") && Game.Active ("Canvas/hud/avata2/" + (g.indexRobot + 1)));
		Assert.True (Game.Active ("Canvas/versous/2/0/portrait_" + g.indexRobot));
		// The intro parents the camera to each fighter in turn. The player is between x -45 and
		// -15 a second later and then stops at (-10, 0); the robot does the same from the other
		// side to (10, 0), and the camera ends on the rig camPar, which turns on its own.
		Game.Until (() => g.mainCam.transform.parent == g.player.transform);
		Game.Wait (1);
		Assert.InRange (g.player.transform.position.x, -45, -15);
		Game.Until (() => g.mainCam.transform.parent == g.robot.transform);
		Game.At ("char_player", -10, 0);
		Game.Wait (1);
		Assert.InRange (g.robot.transform.position.x, 15, 45);
		Game.Until (() => g.mainCam.transform.parent == g.camPar.transform);
		Game.At ("computer_player", 10, 0);
		Game.Wait (1);
		Assert.True (g.camPar.GetComponent<controll_camera> ().roteAuto);
		Assert.InRange (g.camPar.transform.eulerAngles.y, 1, 359);
		// The round stays paused through the tour; since the robot won the dice, it takes round
		// 1's first turn.
		Assert.True (g.pausing);
		Game.Until (() => !g.pausing);
		Assert.False (g.turnPlayer);
		Assert.True (Game.Saw ("show Canvas/round_1") && Game.Saw ("show Canvas/fight") && Game.Active ("Canvas/turn_robot"));
	}

	[Fact]
	public void OnThePlayersTurnTheClockRunsDownAndThenTheTurnPasses () {
		gameControll g = Game.Match (true);
		Game.PlayerTurn (g);
		float start = Time.time;
		Game.Until (() => !g.turnPlayer, 7);
		// The turn lasts six seconds: Equal with precision 1 accepts 5.95 to just under 6.05. The
		// clock sprites run time_5 down to time_0, and Split takes the sprite name, the third word
		// of "sprite Canvas/timeRun time_5".
		Assert.Equal (6, Time.time - start, 1);
		Assert.Equal (new[] { "time_5", "time_4", "time_3", "time_2", "time_1", "time_0" },
			Game.Lines.Where (l => l.StartsWith ("sprite Canvas/timeRun")).Select (l => l.Split (' ') [2]));
		Assert.False (Game.Active ("Canvas/timeRun"));
		Assert.True (Game.Active ("Canvas/turn_robot"));
	}

	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	[InlineData (5)]
	[InlineData (6)]
	[InlineData (7)]
	[InlineData (8)]
	public void EachSkillButtonAttacksAsItsKindSaysThenTheTurnPasses (int button) {
		gameControll g = Game.Match (true);
		characterControll p = g.player, r = g.robot;
		Game.PlayerTurn (g);
		int slot = button - 1;
		characterControll.typeAttack kind = p.attack_type [slot];
		// The cast drops any fraction, so a damage of 12.5 against a defence of 3 gives a hit of
		// 9.
		int hit = (int)(p.damage [slot] - r.defend);
		float start = Time.time;
		Game.Do ("gameControll buttonSkillClick " + button);

		if (kind == characterControll.typeAttack.mellee) {
			// A melee attack carries the player past x 5 toward the robot and back to (-10, 0),
			// taking one hit off the robot's blood.
			Game.Until (() => p.transform.position.x > 5, 3);
			Game.Until (() => !g.turnPlayer, 10);
			Game.At ("char_player", -10, 0);
			Assert.Equal (r.oldBlood - hit, r.blood);
			return;
		}
		if (kind == characterControll.typeAttack.defend) {
			// Defend raises the shield through the robot's turn: by the player's next turn neither
			// fighter has lost blood, and the next skill press lowers it.
			Assert.True (Game.Active ("char_player/Shield"));
			Game.Until (() => !g.turnPlayer, 5);
			Game.Until (() => g.turnPlayer, 15);
			Assert.Equal (p.oldBlood, p.blood);
			Assert.Equal (r.oldBlood, r.blood);
			Game.PlayerTurn (g);
			Game.Do ("gameControll buttonSkillClick 1");
			Assert.False (Game.Active ("char_player/Shield"));
			return;
		}
		GameObject bullet = null;
		// The projectile is found by the kind's enum name; the lambda stores it in bullet while
		// Until polls.
		Game.Until (() => (bullet = Engine.Objects.FirstOrDefault (o => o.name == kind.ToString ())) != null, 1);
		// Slot 1's shot rides on the first fire point as its child, while slot 2's rocket and the
		// other shots start at the first rocket or bullet point, within 0.005.
		if (slot == 1)
			Assert.Equal (p.firePointStart [0], bullet.transform.parent);
		else
			Assert.Equal (0, ((slot == 2 ? p.rocketPointStart : p.bulletPointStart) [0].position - bullet.transform.position).magnitude, 2);
		Game.Until (() => !g.turnPlayer, 6);
		// A ranged turn passes 4 to 4.5 seconds after the press. Each of numBullet shots lands one
		// hit and adds its magic damage, so 3 shots of hit 9 take 27 blood; magic is expected to
		// start at 0.
		Assert.InRange (Time.time - start, 4, 4.5f);
		Assert.Equal (r.oldBlood - p.numBullet [slot] * hit, r.blood);
		Assert.Equal (p.numBullet [slot] * p.magicDamage [slot], r.magic);
	}

	[Fact]
	public void OnItsTurnTheRobotAttacksWithOneOfItsFirstSixSlots () {
		gameControll g = Game.Match (false);
		Assert.True (Game.Active ("Canvas/turn_robot"));
		// The robot acts about two seconds into its turn: not yet at 1.9 seconds, done by 2.1, and
		// only from slots 0 to 5.
		Game.Wait (1.9f);
		Assert.False (g.robot.this_turn);
		Game.Wait (0.2f);
		Assert.True (g.robot.this_turn);
		Assert.InRange (g.robot.typeAttack_turn, 0, 5);
		Game.Until (() => g.turnPlayer, 15);
		// Its attack is expected to cost the player blood unless the chosen slot was defend.
		Assert.True (g.player.blood < g.player.oldBlood || g.robot.attack_type [g.robot.typeAttack_turn] == characterControll.typeAttack.defend);
	}

	[Fact]
	public void KnockOutsEndTheRoundsThenTheMatchAndNextBringsANewOpponent () {
		gameControll g = Game.Match (true);
		Game.PlayerTurn (g);
		// With the robot's blood set to 1, the hit from slot 1 ends the round.
		g.robot.blood = 1;
		Game.Do ("gameControll buttonSkillClick 1");
		Game.Until (() => g.endround, 5);
		Game.Until (() => Game.Active ("Canvas/hud/player_win_0"), 2);
		Game.Until (() => !g.endround && !g.pausing, 30);
		// After round 1 the player's model plays win, round 2 opens with the robot's turn, and
		// both fighters get their full blood back.
		Assert.True (Game.Saw ("anim char_player/model win") && Game.Saw ("show Canvas/round_2"));
		Assert.False (g.turnPlayer);
		Assert.Equal (g.robot.oldBlood, g.robot.blood);
		Assert.Equal (g.player.oldBlood, g.player.blood);

		Game.PlayerTurn (g);
		g.robot.blood = 1;
		int beaten = g.indexRobot;
		Game.Do ("gameControll buttonSkillClick 1");
		Game.Until (() => Game.Active ("Canvas/btnNext"), 30);
		// A second round won ends the match, showing both win marks, the win banner, and the
		// Replay and Next buttons.
		Assert.True (Game.Active ("Canvas/hud/player_win_1") && Game.Active ("Canvas/you_win"));
		Assert.True (Game.Active ("Canvas/btnReplay") && Game.Active ("Canvas/name_1"));
		Game.Do ("UIControll btnUiClick 6");
		// Next brings an opponent other than the one just beaten and other than robot 1, the
		// player's.
		Assert.NotEqual (beaten, gameControll.instance.indexRobot);
		Assert.NotEqual (1, gameControll.instance.indexRobot);

		// Down to one opponent, the player takes that robot: the next match still finds one.
		FieldInfo pool = typeof (gameControll).GetField ("listCharIndex", BindingFlags.NonPublic | BindingFlags.Static);
		while (((List<int>)pool.GetValue (null)).Count != 1)
			Game.Do ("UIControll btnUiClick 6");
		int last = ((List<int>)pool.GetValue (null)) [0];
		Game.Do ("UIControll btnUiClick 1", "menuControll buttonClick 0", "controll_laprap buttonClickChar " + last,
			"controll_laprap buttonClickNext", "diceControll btnUiClick 6");
		Assert.Equal (last, gameControll.instance.indexChar);
		Assert.NotEqual (last, gameControll.instance.indexRobot);
	}

	[Fact]
	public void PauseStopsTheClockAndTheFightersAndTheOtherButtonsWork () {
		gameControll g = Game.Match (true);
		Game.PlayerTurn (g);
		Game.Do ("UIControll btnUiClick 0");
		float clock = g.timeTurn;
		Game.Wait (3);
		Assert.True (Game.Active ("Canvas/option") && g.pausing);
		// While the option panel is open, the turn clock stays where it was through three seconds
		// of game time.
		Assert.Equal (clock, g.timeTurn);
		Game.Do ("UIControll btnUiClick 5");
		// The button number is the first melee slot plus one. Half a second into the run, the
		// pause freezes the player's x, which grows again within 0.2 seconds of resuming.
		Game.Do ("gameControll buttonSkillClick " + (Array.IndexOf (g.player.attack_type, characterControll.typeAttack.mellee) + 1), "wait 0.5");
		Game.Do ("UIControll btnUiClick 0");
		float x = g.player.transform.position.x;
		Game.Wait (3);
		Assert.Equal (x, g.player.transform.position.x);
		Game.Do ("UIControll btnUiClick 5", "wait 0.2");
		Assert.True (g.player.transform.position.x > x);
		Assert.False (Game.Active ("Canvas/option"));

		Game.Do ("UIControll btnUiClick 3", "UIControll btnUiClick 4");
		// Music and effects off show child 2 of each button and mute the effect source. Restart
		// (button 2) prints the match's load line a second time, counting the one from Game.Match,
		// restores time scale 1 and keeps music off; button 1 returns to scene 0.
		Assert.True (Game.Active ("Canvas/btnMusic/2") && Game.Active ("Canvas/btnEffect/2") && SoundControll.instance.effect.mute);
		Game.Do ("UIControll btnUiClick 0", "UIControll btnUiClick 2");
		Assert.Equal (2, Game.Lines.Count (l => l == "scene 3 main_6 loaded"));
		Assert.Equal (1, Time.timeScale);
		Assert.True (Game.Active ("Canvas/btnMusic/2"));
		Game.Do ("UIControll btnUiClick 1");
		Assert.Equal ("scene 0 menu loaded", Game.Lines.Last (l => l.StartsWith ("scene")));
	}

	[Fact]
	public void ASwipeTurnsTheMatchCameraUnlessPausedOrHeld () {
		gameControll g = Game.Match (true);
		Transform rig = g.camPar.transform;
		Game.Do ("swipe 10 0");
		// A swipe of 10 turns the rig's yaw by 12 to 20 degrees, and the rig eases back to within
		// a degree of zero in two seconds.
		Assert.InRange (rig.eulerAngles.y, 12, 20);
		Game.Wait (2);
		Assert.InRange (Game.Apart (rig.eulerAngles, Vector3.zero), 0, 1);
		// Pitched below 0 and taken again while it eases back: no jump to the top of the range.
		Game.Do ("swipe 0 100", "swipe 1 0");
		Assert.InRange (Game.Apart (rig.eulerAngles, Vector3.zero), 0, 5);
		Game.Wait (2);
		// No turn happens while paused, nor while cannotRotateCam is set; btnUiUp clears it, and
		// the next swipe turns the rig again.
		Game.Do ("UIControll btnUiClick 0", "swipe 10 0");
		Assert.InRange (Game.Apart (rig.eulerAngles, Vector3.zero), 0, 1);
		Game.Do ("UIControll btnUiClick 5");
		g.cannotRotateCam = true;
		Game.Do ("swipe 10 0");
		Assert.InRange (Game.Apart (rig.eulerAngles, Vector3.zero), 0, 1);
		Game.Do ("gameControll btnUiUp", "swipe 10 0");
		Assert.InRange (rig.eulerAngles.y, 12, 20);
	}

	[Fact]
	public void TheFogTheReplacementShaderAndTheMeshThatHides () {
		Game.Start ();
		Game.Do ("menuControll buttonClick 0");
		MeshRenderer mesh = Game.Obj ("moao").GetComponent<MeshRenderer> ();
		// The moao mesh stops drawing about two seconds into the assembly scene while its object
		// stays active.
		Game.Wait (1.9f);
		Assert.True (mesh.enabled);
		Game.Wait (0.2f);
		Assert.False (mesh.enabled);
		Assert.True (Game.Active ("moao"));

		Assert.False (RenderSettings.fog);
		Game.Do ("controll_laprap buttonClickNext", "diceControll btnUiClick 6");
		// Fog is off before the match and on in it, with density 0.0015 and a green of 110/255,
		// about 0.431, compared to three decimals; the camera under camPar gets the toon
		// replacement shader.
		Assert.True (RenderSettings.fog);
		Assert.Equal (0.0015f, RenderSettings.fogDensity);
		Assert.Equal (110 / 255f, RenderSettings.fogColor.g, 3);
		Camera cam = Game.Obj ("camPar/Main Camera").GetComponent<Camera> ();
		Assert.Equal ("toon", cam.replacementShader.name);
		Assert.Equal ("", cam.replacementTag);
	}
}
