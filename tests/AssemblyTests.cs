/*
 * Runs the robot assembly scene through the Game helper: Choose starts a fresh game, presses the
 * first menu button and picks a robot, and each test then moves game time with Game.Wait or a
 * "wait" command. Checks read object paths for visibility, Game.At for x and y within 0.01, the
 * shader name on a spot's first material, and the lines the stubs print. The checks show "drag n"
 * placing piece n on its own spot and "drag 1 2" carrying piece 1 to spot 2 instead.
 */
using UnityEngine;
using Xunit;

public class AssemblyTests {

	/// <summary>
	/// Game.Start clears the printed lines and reseeds Random with 7, so each test begins from the
	/// same draws; the robot index goes to buttonClickChar.
	/// </summary>
	static void Choose (int robot) {
		Game.Start ();
		Game.Do ("menuControll buttonClick 0", "controll_laprap buttonClickChar " + robot);
	}

	[Fact]
	public void ChoosingARobotShowsItSpinsTheCameraAndDropsTheLowestPiecesFirst () {
		// Right after the pick the chosen card gains its vien_sau child while the other cards are
		// still up; they go within a second and the chosen card within three.
		Choose (2);
		Assert.True (Game.Active ("Canvas/chars/char_2/vien_sau") && Game.Active ("Canvas/chars/char_0"));
		Game.Wait (1);
		Assert.False (Game.Active ("Canvas/chars/char_0") || Game.Active ("Canvas/chars/char_7"));
		Assert.True (Game.Active ("Canvas/chars/char_2"));
		Game.Wait (1);
		Assert.True (Game.Active ("robotDone/robot_2") && !Game.Active ("robotDone/robot_1"));
		// Two seconds in, only robot 2's assembly frame is shown and the camera spins on its own,
		// already turned off a yaw of 0.
		Assert.True (controll_laprap.instance.controlCam.roteAuto);
		Assert.NotEqual (0, Game.Obj ("Main Camera").transform.eulerAngles.y);
		Game.Wait (1);
		Assert.False (Game.Active ("Canvas/chars/char_2") || Game.Active ("Canvas/text_selct"));
		Game.Wait (6);
		// Nine seconds after the pick the first four pieces sit on the row y = -6 at x -3, 3, -8
		// and 8.
		Game.At ("robot_pieces/robot_2/1", -3, -6);
		Game.At ("robot_pieces/robot_2/2", 3, -6);
		Game.At ("robot_pieces/robot_2/3", -8, -6);
		Game.At ("robot_pieces/robot_2/4", 8, -6);
	}

	[Fact]
	public void PlacedPiecesLightTheirSpotsUntilTheRobotIsDoneAndNextGoesOn () {
		Choose (4);
		Game.Wait (9);
		// Spot 3's point is still hidden while piece 3 waits at x -8; it is shown once the piece
		// has moved to x -3.
		Assert.False (Game.Active ("robotDone/robot_4/3/point"));
		Game.Do ("drag 1");
		Assert.False (Game.Active ("robot_pieces/robot_4/1"));
		Assert.True (Game.Active ("spark_0"));
		// Placing piece 1 hides it and shows a spark, and its spot lights part by part: part_0
		// takes the diffuse shader at once and part_1 a second later.
		Assert.Equal ("Legacy Shaders/Diffuse", Game.Obj ("robotDone/robot_4/1/point/part_0").GetComponent<Renderer> ().materials [0].shader.name);
		Assert.Equal ("silhouette", Game.Obj ("robotDone/robot_4/1/point/part_1").GetComponent<Renderer> ().materials [0].shader.name);
		Game.Wait (1);
		Assert.Equal ("Legacy Shaders/Diffuse", Game.Obj ("robotDone/robot_4/1/point/part_1").GetComponent<Renderer> ().materials [0].shader.name);
		Game.Wait (3);
		Game.At ("robot_pieces/robot_4/3", -8, -6);

		Game.Do ("drag 2", "wait 4");
		// After a placement the waiting pieces move along the row: piece 3 goes from x -8 to -3
		// and piece 4 stands at 3.
		Game.At ("robot_pieces/robot_4/3", -3, -6);
		Game.At ("robot_pieces/robot_4/4", 3, -6);
		Assert.True (Game.Active ("robotDone/robot_4/3/point") && Game.Active ("robot_pieces/robot_4/3/hit"));
		Game.Do ("drag 3", "drag 4", "wait 4");
		Game.At ("robot_pieces/robot_4/5", -3, -6);
		Game.Do ("drag 5", "wait 5");
		// The fifth piece finishes robot 4: the built frame gives way to the animated robot, and
		// Next stays hidden until the win animation and start sound have come, eight seconds on.
		Assert.False (Game.Active ("robotDone/robot_4"));
		Assert.True (Game.Active ("robot_anim/robot_4"));
		Assert.False (Game.Active ("Canvas/btnNext"));
		Game.Wait (8);
		Assert.True (Game.Saw ("anim robot_anim/robot_4/body win"));
		// Robots 4 to 7 draw their start sound from 5 to 9.
		Assert.Contains (Game.Lines, l => l.StartsWith ("play SoundControll/effect start_") && "56789".Contains (l [l.Length - 1]));
		Assert.True (Game.Active ("Canvas/btnNext"));
		Game.Do ("controll_laprap buttonClickNext");
		Assert.True (Game.Saw ("scene 2 dice loaded"));
	}

	[Fact]
	public void APieceDroppedOnAnotherSpotSnapsBack () {
		Choose (0);
		Game.Wait (9);
		Game.Do ("drag 1 2", "wait 3");
		// The piece is back at its start (-3, -6), spot 2 keeps its silhouette shader, and no drag
		// is left in progress.
		Assert.True (Game.Active ("robot_pieces/robot_0/1"));
		Game.At ("robot_pieces/robot_0/1", -3, -6);
		Assert.Equal ("silhouette", Game.Obj ("robotDone/robot_0/2/point/part_0").GetComponent<Renderer> ().materials [0].shader.name);
		Assert.False (controll_laprap.instance.dragingPieces);
	}

	[Fact]
	public void TheCameraTurnsWithASwipeEasesBackAndStaysWhileAPieceIsHeld () {
		Choose (0);
		Game.Wait (9);
		Transform cam = Game.Obj ("Main Camera").transform;
		Assert.False (controll_laprap.instance.controlCam.roteAuto);
		Vector3 rest = cam.eulerAngles;
		// xUnit rounds both sides to one decimal, so the resting pitch must read from 9.95 up to
		// just under 10.05 degrees.
		Assert.Equal (10, rest.x, 1);

		Game.Do ("swipe 10 0");
		// A swipe of 10 across turns the yaw by 5 to 20 degrees; two seconds later every angle is
		// back within a degree of rest, as Game.Apart measures it with wrap-around.
		Assert.InRange (cam.eulerAngles.y, 5, 20);
		Game.Wait (2);
		Assert.InRange (Game.Apart (cam.eulerAngles, rest), 0, 1);

		Game.Do ("swipe 0 -100");
		// A swipe of -100 on y lifts the pitch to 40 to 50 degrees; after it eases back, a swipe
		// of 100 leaves it at most about 4 degrees below level, read as 355.99 to 360.
		Assert.InRange (cam.eulerAngles.x, 40, 50.01f);
		Game.Do ("wait 2", "swipe 0 100");
		Assert.InRange (cam.eulerAngles.x, 355.99f, 360);
		Game.Do ("swipe 1 0");
		// A small swipe taken while the pitch sits just below 0 keeps all angles within 5 degrees
		// of zero rather than jumping.
		Assert.InRange (Game.Apart (cam.eulerAngles, Vector3.zero), 0, 5);

		Game.Wait (2);
		Game.Do ("drag 1 2");
		// With a piece being dragged the camera does not turn and stays within a degree of rest.
		Assert.InRange (Game.Apart (cam.eulerAngles, rest), 0, 1);
	}
}
