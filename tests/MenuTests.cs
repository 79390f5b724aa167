/*
 * Drives the menu scene through the Game harness: each test starts the game, sends button clicks
 * as command strings through Game.Do, then checks the logged lines, which UI objects are active
 * and the SoundControll singleton. The first test turns music off, leaves the menu and comes back
 * to it. The second presses each menu button index in turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void MenuPlaysItsMusicAndKeepsTheSoundStateWhenItOpensAgain () {
		Game.Start ();
		Assert.True (Game.Saw ("play SoundControll/music music_0"));
		// Music starts on: icon child 1 is shown and child 2 is hidden.
		Assert.True (Game.Obj ("Canvas/option/btnMusic/1").activeSelf && !Game.Obj ("Canvas/option/btnMusic/2").activeSelf);

		// Button 6 mutes the music before button 0 leaves the menu, and the clicks after it lead
		// back to scene 0.
		Game.Do ("menuControll buttonClick 6", "menuControll buttonClick 0", "controll_laprap buttonClickNext",
			"diceControll btnUiClick 6", "UIControll btnUiClick 1", "wait 1");
		Assert.Equal ("scene 0 menu loaded", Game.Lines.Last (l => l.StartsWith ("scene")));
		// Only one SoundControll exists after the menu reloads, and it still holds the mute.
		Assert.Single (Engine.Objects, o => o.name == "SoundControll");
		Assert.True (SoundControll.instance.musicOff && SoundControll.instance.music.mute);
		Assert.True (Game.Obj ("Canvas/option/btnMusic/2").activeSelf && !Game.Obj ("Canvas/option/btnMusic/1").activeSelf);
		// Effects were never toggled, so their "on" icon still shows.
		Assert.True (Game.Obj ("Canvas/option/btnEffect/1").activeSelf);
	}

	[Fact]
	public void MenuButtonsOpenPanelsLinksAndTheGame () {
		Game.Start ();
		// Button 3 opens options, and button 5 switches to credits, closing options.
		Game.Do ("menuControll buttonClick 3");
		Assert.True (Game.Active ("Canvas/option"));
		Game.Do ("menuControll buttonClick 5");
		Assert.True (Game.Active ("Canvas/credit") && !Game.Active ("Canvas/option"));
		Game.Do ("menuControll buttonClick 3", "menuControll buttonClick 8", "menuControll buttonClick 4");
		Assert.True (Game.Active ("Canvas/info") && !Game.Active ("Canvas/option"));
		// Button 9 hides info, and buttons 1 and 2 each log a link.
		Game.Do ("menuControll buttonClick 9", "menuControll buttonClick 1", "menuControll buttonClick 2");
		Assert.False (Game.Active ("Canvas/info"));
		Assert.Contains (Game.Lines, l => l.StartsWith ("url https://www.facebook.com/"));
		Assert.Contains (Game.Lines, l => l.StartsWith ("url https://play.google.com/"));

		// Button 6 toggles: the first press mutes the music, and the second unmutes it with
		// music_0 playing.
		Game.Do ("menuControll buttonClick 6");
		Assert.True (Game.Saw ("mute SoundControll/music"));
		Game.Do ("menuControll buttonClick 6");
		Assert.True (Game.Saw ("unmute SoundControll/music playing music_0"));
		Assert.True (Game.Obj ("Canvas/option/btnMusic/1").activeSelf);

		Game.Do ("menuControll buttonClick 7");
		Assert.True (SoundControll.instance.effectOff && Game.Obj ("Canvas/option/btnEffect/2").activeSelf);
		// With effects off, the second press of 7 adds no click line.
		int clicks = Game.Lines.Count (l => l == "play SoundControll/effect click");
		Game.Do ("menuControll buttonClick 7");
		Assert.Equal (clicks, Game.Lines.Count (l => l == "play SoundControll/effect click"));
		Assert.True (Game.Obj ("Canvas/option/btnEffect/1").activeSelf && !SoundControll.instance.effect.mute);

		// Button 0 loads scene 1, and the last two lines show that no ad ran first.
		Game.Do ("menuControll buttonClick 0");
		Assert.Equal (new[] { "ad none shown", "scene 1 main3 loaded" }, Game.Lines.Skip (Game.Lines.Count - 2));
	}
}
