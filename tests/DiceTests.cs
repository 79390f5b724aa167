/*
 * Runs the rock-paper-scissors scene that decides who opens the match: Open starts a fresh game
 * and goes through the menu and the assembly scene's Next into it. Picks go through diceControll
 * buttonClickPlayer and the other buttons through btnUiClick by number. The checks read printed
 * sprite and scene lines, visibility, gameControll.playerFirst and the sound settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DiceTests {

	static void Open () {
		Game.Start ();
		Game.Do ("menuControll buttonClick 0", "controll_laprap buttonClickNext");
	}

	[Fact]
	public void ThePickAgainstTheRobotsPickDecidesWhoOpensTheMatch () {
		string[] names = { "rock", "scissors", "paper" };
		for (int pick = 0; pick < 3; pick++) {
			Open ();
			// A second click on the next hand must change nothing: only one sprite line for the
			// player's panel is printed and one hand besides the label stays shown. The background
			// alternates with the pick, bgDice_0 for 0 and 2 and bgDice_1 for 1.
			Game.Do ("diceControll buttonClickPlayer " + pick, "diceControll buttonClickPlayer " + (pick + 1) % 3, "wait 4");
			Assert.True (Game.Saw ("sprite Canvas/player/" + names [pick] + " bgDice_" + pick % 2));
			Assert.Single (Game.Lines, l => l.StartsWith ("sprite Canvas/player/"));
			Assert.Single (Game.Obj ("Canvas/player").transform.Cast<Transform> (), t => t.gameObject.activeSelf && t.name != "label");
			Game.Wait (10);
			// Single also asserts that exactly one robot hand is shown after ten seconds, and
			// NotEqual expects it to differ from the pick, so no draw comes up.
			int robot = Enumerable.Range (0, 3).Single (i => Game.Obj ("Canvas/robot/" + names [i]).activeSelf);
			Assert.NotEqual (pick, robot);
			// Rock beats scissors, scissors beat paper, paper beats rock.
			bool playerWins = (pick + 1) % 3 == robot;
			Assert.Equal (playerWins, gameControll.playerFirst);
			Assert.Equal (playerWins, Game.Active ("Canvas/result/text/win"));
			Assert.Equal (!playerWins, Game.Active ("Canvas/result/text/lose"));
			Assert.True (Game.Saw ("sprite Canvas/result/player_side/hand hand_" + pick));
			Assert.True (Game.Saw ("sprite Canvas/result/robot_side/hand hand_" + robot));
			Assert.True (Game.Active ("Canvas/btnNext"));
		}
		// Button 6 leaves for the match scene, loaded as scene 3.
		Game.Do ("diceControll btnUiClick 6");
		Assert.True (Game.Saw ("scene 3 main_6 loaded"));
	}

	[Fact]
	public void TheOptionPanelHoldsTheSequenceAndItsButtonsWork () {
		Open ();
		// Opening the option panel right after the pick halts the sequence: ten seconds on, rock
		// is still shown beside the chosen scissors and the robot's panel has not come.
		Game.Do ("diceControll buttonClickPlayer 1", "diceControll btnUiClick 0", "wait 10");
		Assert.True (Game.Active ("Canvas/option") && Game.Active ("Canvas/player/rock"));
		Assert.False (Game.Active ("Canvas/robot"));
		Game.Do ("diceControll btnUiClick 3", "diceControll btnUiClick 4");
		// Buttons 3 and 4 turn music and effects off, each showing child 2 of its button; button 5
		// closes the panel and the sequence resumes.
		Assert.True (SoundControll.instance.musicOff && SoundControll.instance.effectOff);
		Assert.True (Game.Obj ("Canvas/option/btnMusic/2").activeSelf && Game.Obj ("Canvas/option/btnEffect/2").activeSelf);
		Game.Do ("diceControll btnUiClick 5", "wait 3");
		Assert.False (Game.Active ("Canvas/option") || Game.Active ("Canvas/player"));
		Assert.True (Game.Active ("Canvas/robot"));

		Game.Do ("diceControll btnUiClick 0", "diceControll btnUiClick 2");
		// Button 2 reloads the dice scene with time scale back at 1 and the music still off;
		// button 1 goes to scene 1.
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("scene 2 dice loaded", Game.Lines.Last (l => l.StartsWith ("scene")));
		Assert.True (Game.Obj ("Canvas/option/btnMusic/2").activeSelf);
		Game.Do ("diceControll btnUiClick 1");
		Assert.Equal ("scene 1 main3 loaded", Game.Lines.Last (l => l.StartsWith ("scene")));
	}
}
