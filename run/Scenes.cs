// The four scenes, built in code in place of the engine's scene and prefab files. Art is a blank
// placeholder: a named Sprite, AudioClip, Shader or Material with no content.
using UnityEngine;
using UnityEngine.UI;
using Kind = characterControll.typeAttack;

public static class Scenes {

	/// <summary>
	/// The indexes are the build indexes that SceneManager.LoadScene takes, so index 0 must stay
	/// the menu that Commands.Begin loads first. Engine.Frame runs each builder while
	/// Engine.building is set, so no Awake runs until the whole scene exists. After that, every
	/// active root and its active children get Awake.
	/// </summary>
	public static void Register () {
		Engine.RegisterScene (0, "menu", Menu);
		Engine.RegisterScene (1, "main3", Assembly);
		Engine.RegisterScene (2, "dice", Dice);
		Engine.RegisterScene (3, "main_6", Match);
	}

	/// <summary>
	/// SetParent with false keeps the new object's local position, rotation and scale as they are,
	/// so At can set localPosition afterwards. The active flag is set last. An object made inactive
	/// here gets no Awake, Start or Update until something activates it.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// The position is local to the parent; with a null parent it is the world position, as for the
	/// start, drop and spawn points.
	/// </summary>
	static GameObject At (string name, GameObject parent, float x, float y, float z = 0) {
		GameObject go = Obj (name, parent);
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static GameObject Img (string name, GameObject parent, bool active = true) {
		GameObject go = Obj (name, parent, active);
		go.AddComponent<Image> ();
		return go;
	}

	/// <summary>
	/// Names count from 0: Many ("bg_", null, 3) gives bg_0, bg_1 and bg_2. They are all inactive
	/// unless active is passed as true.
	/// </summary>
	static GameObject[] Many (string prefix, GameObject parent, int count, bool active = false) {
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++)
			list [i] = Obj (prefix + i, parent, active);
		return list;
	}

	/// <summary>
	/// Engine's pointer picks a box when the pointer lies within half its size on x and y, so a box
	/// of size 1.5 takes presses up to 0.75 from its centre.
	/// </summary>
	static void Box (GameObject go, float size) {
		go.AddComponent<BoxCollider> ().size = new Vector3 (size, size, size);
	}

	static Sprite[] Sprites (string prefix, int count) {
		Sprite[] list = new Sprite[count];
		for (int i = 0; i < count; i++)
			list [i] = new Sprite { name = prefix + i };
		return list;
	}

	static AudioClip[] Clips (string prefix, int count) {
		AudioClip[] list = new AudioClip[count];
		for (int i = 0; i < count; i++)
			list [i] = new AudioClip { name = prefix + i };
		return list;
	}

	// A sound toggle: child 1 shows it on, child 2 off.
	static GameObject Toggle (string name, GameObject parent) {
		GameObject button = Obj (name, parent);
		Img ("1", button);
		Img ("2", button, false);
		return button;
	}

	/// <summary>
	/// The SoundControll is built only in this scene; the others reach it through
	/// SoundControll.instance, and the one built when the menu loads again destroys itself in
	/// Awake. The clip counts bound the indexes that PlayMusic, playOneShotEffect and
	/// playStartSound accept: music 0 to 8, effects 0 to 35, start sounds 0 to 9.
	/// </summary>
	static void Menu () {
		GameObject sound = Obj ("SoundControll");
		SoundControll s = sound.AddComponent<SoundControll> ();
		s.music = Obj ("music", sound).AddComponent<AudioSource> ();
		s.music.loop = true;
		s.effect = Obj ("effect", sound).AddComponent<AudioSource> ();
		s.musics = Clips ("music_", 9);
		s.effects = Clips ("effect_", 36);
		s.startSounds = Clips ("start_", 10);
		s.walk = new AudioClip { name = "walk" };
		s.click = new AudioClip { name = "click" };

		GameObject canvas = Obj ("Canvas");
		menuControll menu = canvas.AddComponent<menuControll> ();
		menu.option = Obj ("option", canvas, false);
		menu.credit = Obj ("credit", canvas, false);
		menu.info = Obj ("info", canvas, false);
		menu.btnMusic = Toggle ("btnMusic", menu.option);
		menu.btnEffect = Toggle ("btnEffect", menu.option);
	}

	/// <summary>
	/// Pieces and spots are numbered 1 to pieceCount. In each robot, piece number hiddenPiece and
	/// its drop point get hideOnStart set on their mouse_laprap.
	/// </summary>
	const int pieceCount = 5;
	const int hiddenPiece = 3;

	/// <summary>
	/// Every robot shares one layout: robot_pieces/robot_i/n holds draggable piece n, and
	/// robotDone/robot_i/n/point holds its drop point. Commands.Drag finds the piece by its lb_drag
	/// and the spot by its robotDone grandparent, then moves to the spot's first child. Renaming
	/// these objects, or putting another child ahead of point, changes what a drag command hits.
	/// </summary>
	static void Assembly () {
		GameObject canvas = Obj ("Canvas");
		controll_laprap c = Obj ("controll_laprap").AddComponent<controll_laprap> ();
		GameObject cam = At ("Main Camera", null, 0, 2, -20);
		cam.transform.rotation = Quaternion.Euler (10, 0, 0);
		Camera camera = cam.AddComponent<Camera> ();
		c.controlCam = cam.AddComponent<controll_camera> ();
		c.shader1 = new Shader { name = "silhouette" };

		GameObject chars = Obj ("chars", canvas);
		GameObject pieces = Obj ("robot_pieces");
		GameObject done = Obj ("robotDone");
		done.AddComponent<right_left> ();
		GameObject anims = Obj ("robot_anim");
		// These arrays and listButtonChars run in step: the i-th entry of each belongs to button
		// char_i. Every robot starts inactive.
		c.robotPieces = new GameObject[8];
		c.robotDone = new GameObject[8];
		c.robotWithAnim = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			GameObject button = Obj ("char_" + i, chars);
			Img ("vien_sau", button, false);
			Img ("icon", button);
			c.listButtonChars.Add (button);

			c.robotPieces [i] = Obj ("robot_" + i, pieces, false);
			c.robotDone [i] = Obj ("robot_" + i, done, false);
			// Pieces and their spots are named by number; the spots stand in a row above the drop points.
			for (int n = 1; n <= pieceCount; n++) {
				// The piece's box (1.5) is larger than the box of its hit child (1) at the same
				// place, so its front face lies nearer: 0 - 0.75 = -0.75 against -0.5. A press
				// there therefore goes to the piece.
				GameObject piece = Obj (n.ToString (), c.robotPieces [i]);
				Box (piece, 1.5f);
				piece.AddComponent<lb_drag> ().cam_dr = camera;
				GameObject hit = Obj ("hit", piece);
				Box (hit, 1);
				hit.AddComponent<mouse_laprap> ().hideOnStart = n == hiddenPiece;

				// Spot n stands at local x = -9 + 3n, y = 4. Spot 1 is at x = -6 and spot 5 at x =
				// 6, three units apart; the point child sits on the spot itself.
				GameObject spot = At (n.ToString (), c.robotDone [i], -9 + 3 * n, 4);
				GameObject point = Obj ("point", spot);
				point.tag = "pointHit";
				Box (point, 1);
				point.AddComponent<mouse_laprap> ().hideOnStart = n == hiddenPiece;
				for (int k = 0; k < 2; k++) {
					// Each part gets its own Material, so changing one part's shader leaves every
					// other part as it is.
					Material mat = new Material { shader = new Shader { name = "diffuse" } };
					Obj ("part_" + k, point).AddComponent<MeshRenderer> ().materials = new Material[] { mat };
				}
			}
			c.robotWithAnim [i] = Obj ("robot_" + i, anims, false);
			Obj ("body", c.robotWithAnim [i]).AddComponent<Animator> ();
		}
		c.point_start = new Transform[] { At ("point_start_0", null, -8, -6).transform, At ("point_start_1", null, 8, -6).transform };
		c.point_drop = new Transform[] { At ("point_drop_0", null, -3, -6).transform, At ("point_drop_1", null, 3, -6).transform };
		c.particalFirePieces = Many ("spark_", null, 3);
		c.btnNext = Obj ("btnNext", canvas, false);
		Obj ("text_selct", canvas);
		GameObject ground = Obj ("moao");
		ground.AddComponent<MeshRenderer> ();
		ground.AddComponent<dell_moao> ();
	}

	// A row of rock (0), scissors (1) and paper (2), then a label that stays.
	static GameObject Choices (string name, GameObject parent, bool active) {
		GameObject row = Obj (name, parent, active);
		Img ("rock", row);
		Img ("scissors", row);
		Img ("paper", row);
		Obj ("label", row);
		return row;
	}

	static void Dice () {
		GameObject canvas = Obj ("Canvas");
		diceControll d = canvas.AddComponent<diceControll> ();
		// Only the player's row starts shown; the robot's row, the result panel and its win and
		// lose texts start inactive. The hand sprites are three, one for each choice in a row.
		d.playerChoose = Choices ("player", canvas, true);
		d.robotChoose = Choices ("robot", canvas, false);
		d.result = Obj ("result", canvas, false);
		foreach (string side in new[] { "player_side", "robot_side" }) {
			GameObject panel = Img (side, d.result);
			Obj ("label", panel);
			Img ("hand", panel);
		}
		GameObject text = Obj ("text", d.result);
		Obj ("win", text, false);
		Obj ("lose", text, false);
		d.bgDice = Sprites ("bgDice_", 4);
		d.hand = Sprites ("hand_", 3);
		d.option = Obj ("option", canvas, false);
		d.btnMusic = Toggle ("btnMusic", d.option);
		d.btnEffect = Toggle ("btnEffect", d.option);
		d.btnNext = Obj ("btnNext", canvas, false);
	}

	// The kinds of the eight attack slots: fire in slot 1 and rocket in slot 2 (counted from 0);
	// melee and shield among the first six, which the robot draws from.
	static readonly Kind[][] kinds = {
		new[] { Kind.nomalBullet, Kind.fired, Kind.rocket, Kind.mellee, Kind.defend, Kind.electric, Kind.lighting, Kind.sword },
		new[] { Kind.electric, Kind.fired, Kind.rocket, Kind.defend, Kind.mellee, Kind.sword, Kind.nomalBullet, Kind.lighting },
	};

	/// <summary>
	/// A bullet becomes a prefab: it stays out of the scene and never runs or collides; only copies
	/// made by Instantiate do. A copy's exploreOb still points at the one explosion prefab, because
	/// cloning remaps only references to objects inside the copied hierarchy.
	/// </summary>
	static GameObject Bullet (string name, GameObject explosion) {
		GameObject b = Obj (name);
		Box (b, 0.5f);
		b.AddComponent<Rigidbody> ();
		bulletControll bc = b.AddComponent<bulletControll> ();
		bc.speed = 30;
		bc.exploreOb = explosion;
		Engine.MakeAsset (b);
		return b;
	}

	/// <summary>
	/// The Shield child shares the root's Rigidbody, which Engine finds by walking up the parents.
	/// So the trigger physics never pairs a fighter with its own shield.
	/// </summary>
	static GameObject Fighter (int i, GameObject[] bullets) {
		GameObject f = Obj ("robot_" + i);
		f.tag = "robot";
		Box (f, 2);
		f.AddComponent<Rigidbody> ();
		GameObject model = Obj ("model", f);
		Animator anim = model.AddComponent<Animator> ();
		anim.clips ["start_1"] = anim.clips ["start_2"] = new[] { (1f, "endBegin") };
		for (int n = 1; n <= 8; n++)
			anim.clips ["attack_" + n] = new[] { (0.3f, "showSkill"), (1.2f, "endAttack") };
		anim.clips ["get_shield"] = new[] { (1f, "endAttack") };
		model.AddComponent<controll_animator> ();
		GameObject shield = Obj ("Shield", f, false);
		shield.tag = "shield";
		Box (shield, 3);
		Obj ("magic_fire", f, false);

		characterControll c = f.AddComponent<characterControll> ();
		c.anim = anim;
		c.charName = "robot " + (i + 1);
		// The stats rise with i: fighter 0 has 300 blood and defend 5, fighter 7 has 440 and 12.
		c.oldBlood = 300 + 20 * i;
		c.defend = 5 + i;
		c.headPoint = At ("head", f, 0, 0.8f);
		c.bulletPointStart = new Transform[] { At ("bullet_0", f, 0, 0.4f).transform, At ("bullet_1", f, 0, -0.4f).transform };
		c.firePointStart = new Transform[] { At ("fire_0", f, 0, 0.6f).transform };
		c.rocketPointStart = new Transform[] { At ("rocket_0", f, 0.3f, 0.9f).transform, At ("rocket_1", f, -0.3f, 0.9f).transform };
		// Even-numbered fighters take the first row of kinds and odd-numbered ones the second.
		c.attack_type = kinds [i % 2];
		c.damage = new float[8];
		c.magicDamage = new float[8];
		c.numBullet = new int[8];
		c.bulletPref = new GameObject[8];
		for (int n = 0; n < 8; n++) {
			// The damage and bullet tables have nine entries each, indexed by the kind's ordinal,
			// so every kind needs an ordinal from 0 to 8. For kind 4 on fighter 3, the slot does
			// 80 + 6 = 86 damage with 1 bullet. Kinds 5 to 7 get 0 bullets and a null prefab.
			int kind = (int)c.attack_type [n];
			c.damage [n] = new float[] { 30, 60, 45, 40, 80, 70, 0, 0, 35 } [kind] + 2 * i;
			c.magicDamage [n] = 20 + 2 * i;
			c.numBullet [n] = new int[] { 3, 2, 2, 2, 1, 0, 0, 0, 3 } [kind];
			c.bulletPref [n] = bullets [kind];
		}
		// A fighter is a prefab like the bullets, so only copies of it take part in a match.
		Engine.MakeAsset (f);
		return f;
	}

	static void Match () {
		GameObject canvas = Obj ("Canvas");
		gameControll g = Obj ("gameControll").AddComponent<gameControll> ();
		UIControll ui = canvas.AddComponent<UIControll> ();
		g.uiControll = ui;

		g.camPar = Obj ("camPar");
		// Engine.Frame gives a disabled script no Start or Update until something enables it.
		g.camPar.AddComponent<controll_camera> ().enabled = false;
		g.mainCam = At ("Main Camera", g.camPar, 0, 5, -20);
		g.mainCam.AddComponent<Camera> ();
		g.mainCam.AddComponent<auto_shader> ().haha = new Shader { name = "toon" };
		Obj ("fog").AddComponent<foglayer> ();

		g.bg = Many ("bg_", null, 3);
		g.diemsinh = new GameObject[] { At ("diemsinh_0", null, -10, 0), At ("diemsinh_1", null, 10, 0) };
		Box (g.diemsinh [0], 1);
		Box (g.diemsinh [1], 1);
		// The explosion becomes a prefab before any bullet is made, so every bullet can keep its
		// reference to it.
		GameObject explosion = Obj ("explosion");
		Engine.MakeAsset (explosion);
		// One bullet prefab for each ranged kind, indexed by characterControll.typeAttack.
		GameObject[] bullets = new GameObject[9];
		// Slots 5, 6 and 7 stay null; Fighter gives those kinds no bullets.
		foreach (int kind in new[] { 0, 1, 2, 3, 4, 8 })
			bullets [kind] = Bullet (((Kind)kind).ToString (), explosion);
		g.character = new GameObject[8];
		for (int i = 0; i < 8; i++)
			g.character [i] = Fighter (i, bullets);

		GameObject hud = Obj ("hud", canvas);
		g.hpBar = Many ("hp_", hud, 2, true);
		g.mpBar = Many ("mp_", hud, 2, true);
		g.win_me = Many ("win_me_", hud, 3);
		g.win_compuple = Many ("win_robot_", hud, 3);
		g.avt = new GameObject[0];

		ui.btnMusic = Toggle ("btnMusic", canvas);
		ui.btnEffect = Toggle ("btnEffect", canvas);
		ui.btnReplay = Obj ("btnReplay", canvas, false);
		ui.btnNext = Obj ("btnNext", canvas, false);
		ui.turnImage = new GameObject[] { Obj ("turn_player", canvas, false), Obj ("turn_robot", canvas, false) };
		ui.roundsText = new GameObject[] { Obj ("round_1", canvas, false), Obj ("round_2", canvas, false),
			Obj ("round_3", canvas, false), Obj ("next_round", canvas, false), Obj ("fight", canvas, false) };
		ui.endText = new GameObject[] { Obj ("you_win", canvas, false), Obj ("you_lose", canvas, false),
			Obj ("finish", canvas, false), Obj ("ko", canvas, false) };
		ui.endName = Many ("name_", canvas, 8);
		ui.playerWinNode = Many ("player_win_", hud, 3);
		ui.roboWinNode = Many ("robot_win_", hud, 3);
		ui.numSprite = Sprites ("time_", 7);
		ui.option = Obj ("option", canvas, false);
		ui.timeRun = Img ("timeRun", canvas, false);

		ui.versous = Obj ("versous", canvas);
		ui.versous.AddComponent<Animator> ();
		// Each half of versous, named "1" and "2", holds child "0" with eight portraits and child
		// "1" with eight names, all inactive.
		for (int side = 1; side <= 2; side++) {
			GameObject half = Obj (side.ToString (), ui.versous, false);
			Many ("portrait_", Obj ("0", half), 8);
			Many ("name_", Obj ("1", half), 8);
		}
		ui.avata1 = Obj ("avata1", hud);
		ui.avata2 = Obj ("avata2", hud);
		// The avatar children are named 1 to 8, counting from 1 as charName does, and all start
		// inactive.
		for (int i = 1; i <= 8; i++) {
			Obj (i.ToString (), ui.avata1, false);
			Obj (i.ToString (), ui.avata2, false);
		}
	}
}
