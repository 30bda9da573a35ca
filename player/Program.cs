// The start: does Unity's part for the game and no more. It builds the two scenes in code, level 0 "MainMenu" and
// level 1 "GamePlay", with the objects and inspector values that the scripts in src/ need, then feeds typed taps and
// keys to the engine stand-in, steps its frames and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds only the debug flag itself. Objects, input and time live in the engine's statics, so
/// calling start again removes every object and rebuilds the menu, as the tests do.
/// </summary>
public static class Program {

	/// <summary>Ticks debugengine's isdebugengineenabled in GamePlay, as the inspector would.</summary>
	public static bool debug;

	public static void Main (string [] args) {
		// This is copied into debugengine each time the GamePlay builder runs, so a later change
		// takes effect at the next load of level 1.
		debug = args.Contains ("debug");
		start ();
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) command (line);
	}

	public static void start () {
		Application.quit = false;
		Application.levelnames = new [] { "MainMenu", "GamePlay" };
		Application.levels = new Action [] { mainmenu, gameplay };
		Application.load (0);
		// One frame runs the menu scripts' Start before the first command is read, since load only
		// calls Awake.
		Application.frame ();
	}

	/// <summary>One typed command: tap X Y, key escape, key space, wait S or screen.</summary>
	public static void command (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words [0] == "tap" && words.Length == 3) {
			// A tap lasts two frames: a Began touch, then the same touch as Ended, then none. A
			// script therefore sees each phase once. A word that is not a number makes float.Parse
			// throw out of Main.
			Input.touches = new [] { new Touch { phase = TouchPhase.Began, position = new Vector2 (float.Parse (words [1]), float.Parse (words [2])) } };
			frames (1);
			Input.touches [0].phase = TouchPhase.Ended;
			frames (1);
			Input.touches = new Touch [0];
		} else if (words [0] == "key" && words.Length == 2 && (words [1] == "escape" || words [1] == "space")) {
			// GetKeyUp is true only while released holds the key, so the key counts for this one
			// frame alone.
			Input.released = words [1] == "space" ? KeyCode.Space : KeyCode.Escape;
			frames (1);
			Input.released = KeyCode.None;
		} else if (words [0] == "wait" && words.Length == 2) {
			// Seconds become frames at 60 a second, rounded. For example, wait 0.017 gives 1.02,
			// so 1 frame; wait 3.5 gives 210; wait 0.008 gives 0.48, so none.
			frames ((int) Math.Round (float.Parse (words [1]) * 60));
		} else if (words [0] == "screen") {
			screen ();
		} else {
			Console.WriteLine ("commands: tap X Y, key escape, key space, wait S, screen");
		}
	}

	static void frames (int count) {
		for (int f = 0; f < count && !Application.quit; f++) Application.frame ();
	}

	/// <summary>The level, each sprite drawn (object, sprite, pixel position, z angle) and each GUIText shown.</summary>
	static void screen () {
		Console.WriteLine ("level " + Application.loadedLevel + " " + Application.loadedLevelName);
		var camera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		foreach (var g in GameObject.all.Where (g => g.activeInHierarchy)) {
			var drawn = g.GetComponent<SpriteRenderer> ();
			var text = g.GetComponent<GUIText> ();
			// The camera stays at the origin here, so the title at (0, 3.5) maps to 240 and 400 +
			// 3.5 × 62.5 = 618.75, printed as 240 619.
			var at = camera.WorldToScreenPoint (g.transform.position);
			// Objects built with a null sprite, such as the background or score digits, are left
			// out until a script gives them one.
			if (drawn && drawn.enabled && drawn.sprite) Console.WriteLine ($"  {g.name}: {drawn.sprite.name} at {at.x:0} {at.y:0} turned {g.transform.rotation.z:0}");
			if (text && text.enabled) Console.WriteLine ($"  {g.name}: text {text.text}");
		}
	}

	/// <summary>
	/// Position is set before parent because a reparented Transform keeps its world position, so x
	/// and y are world coordinates, not offsets. Every item gets a SpriteRenderer, even with no
	/// sprite, so scripts can fetch it and assign one. Width and height also become the box of any
	/// collider added later.
	/// </summary>
	static GameObject item (string name, string sprite, float x, float y, float width, float height, GameObject parent = null) {
		var g = new GameObject (name);
		g.transform.position = new Vector3 (x, y);
		g.transform.localScale = new Vector3 (width, height, 1);
		g.transform.parent = parent?.transform;
		g.AddComponent<SpriteRenderer> ().sprite = sprite == null ? null : new Sprite (sprite);
		return g;
	}

	static GameObject solid (string name, string sprite, float x, float y, float width, float height, GameObject parent = null) {
		var g = item (name, sprite, x, y, width, height, parent);
		g.AddComponent<BoxCollider2D> ();
		return g;
	}

	/// <summary>
	/// Application.load calls Awake only after the level builder returns, so the fields set here
	/// are in place from Awake on.
	/// </summary>
	static T with<T> (this GameObject g, Action<T> inspector) where T : Component, new() {
		var c = g.AddComponent<T> ();
		inspector (c);
		return c;
	}

	static Sprite [] sprites (string name, int count) => Enumerable.Range (0, count).Select (i => new Sprite (name + i)).ToArray ();

	/// <summary>A prefab is an asset, not an object of the level.</summary>
	static GameObject prefab (GameObject g) {
		// Removing the object and its children from GameObject.all hides them from Find, drawing,
		// physics and Awake or Start. It does not mark them destroyed, so Instantiate can still
		// copy them, and each copy adds itself back to the list.
		foreach (var part in g.tree ()) GameObject.all.Remove (part);
		return g;
	}

	static GameObject sound (string name) {
		var g = new GameObject (name);
		g.AddComponent<AudioSource> ();
		return g;
	}

	static void mainmenu () {
		new GameObject ("myapplovinit").AddComponent<myapplovinit> ();
		var camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.with<initializeeverything> (i => {
			i.backgrounds = new [] { new Sprite ("daybackground"), new Sprite ("nightbackground") };
			i.flappybirdonfirstplayssprites = sprites ("menubird", 3);
			i.mainbackground = item ("background", null, 0, 0, 7.68f, 12.8f);
			i.flappbirdonfirstplay = item ("menubird", "menubird0", 0, 1.5f, 0.6f, 0.45f);
		});
		camera.AddComponent<guisystem> ();
		item ("title", "title", 0, 3.5f, 5, 1.2f);
		// On screen this box is centred at (240 − 1.4 × 62.5, 400 − 1.5 × 62.5) = (152.5, 306.25).
		// It spans 90 to 215 across and 268.75 to 343.75 up, which is where Raycast finds it.
		solid ("playbutton", "playbutton", -1.4f, -1.5f, 2, 1.2f);
		solid ("ratebutton", "ratebutton", 1.4f, -1.5f, 2, 1.2f);
		solid ("leaderboardbutton", "moreappsbutton", 0, -3, 2, 1.2f);
		var chunks = new GameObject ("chunkmanager");
		chunks.with<chunkmanager> (m => {
			m.chunkmanagergameobject = chunks;
			m.groundchunk = prefab (menuchunk (0));
			menuchunk (-3).transform.parent = chunks.transform;
			m.lastgameobject = menuchunk (5.1f);
			m.lastgameobject.transform.parent = chunks.transform;
		});
	}

	/// <summary>Four ground tiles, the fourth being the end that the next chunk is placed after.</summary>
	static GameObject menuchunk (float x) {
		// Tiles are 2 wide at x + 2i, so they touch. The chunk at −3 lays tiles centred at −3, −1,
		// 1 and 3, and the one at 5.1 lays them at 5.1, 7.1, 9.1 and 11.1. Menu tiles have no
		// colliders.
		var chunk = item ("groundchunk", null, x, -0.278f, 1, 1);
		chunk.AddComponent<groundchunkmove> ().speed = 2;
		for (int i = 0; i < 4; i++) item ("groundchunkchild", "ground", x + 2 * i, -5.2f, 2, 1.4f, chunk);
		return chunk;
	}

	static void gameplay () {
		var camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		var bird = item ("flappybird", null, -1, 0.5f, 0.6f, 0.45f);
		// Rigidbody2D.step skips kinematic bodies, so the bird neither falls nor collides until
		// the flag is cleared; the tests expect the first tap to clear it.
		bird.AddComponent<Rigidbody2D> ().isKinematic = true;
		bird.AddComponent<BoxCollider2D> ();
		bird.AddComponent<Animator> ();
		camera.with<initializebasics> (b => {
			b.mainbackgrounds = new [] { new Sprite ("daybackground"), new Sprite ("nightbackground") };
			b.mainbackground = item ("background", null, 0, 0, 7.68f, 12.8f);
		});
		camera.with<inputsystem> (i => {
			i.flappybird = bird;
			i.getready = item ("getready", "getready", 0, 2.5f, 4, 1);
		});
		item ("one", "taptostart", 0, -1.2f, 1.2f, 1);
		camera.with<debugengine> (d => {
			d.flappybird = bird;
			d.isdebugengineenabled = debug;
			d.debugguitext = new GameObject ("debugtext");
			d.debugguitext.AddComponent<GUIText> ().enabled = false;
		});
		// The panel starts at y −9, below the view, which runs from −6.4 to 6.4. Its children
		// follow it because setting a Transform's position moves the children by the same amount.
		var panel = item ("scoregui", "scorepanel", 0, -9, 5, 3);
		var score = new GameObject ("scoremanager").with<scoremanagment> (s => {
			s.scorenumbers = sprites ("digit", 10);
			s.scorenumberssmall = sprites ("smalldigit", 10);
			s.medals = new [] { new Sprite ("medal10"), new Sprite ("medal20") };
			s.firstletter = item ("firstletter", null, -0.5f, 4.5f, 0.5f, 0.8f);
			s.secondletter = item ("secondletter", null, 0, 4.5f, 0.5f, 0.8f);
			s.thirdletter = item ("thirdletter", null, 0.5f, 4.5f, 0.5f, 0.8f);
			s.scoregui = panel;
			s.medal = item ("medal", null, -1.5f, -9.2f, 0.9f, 0.9f, panel);
			s.firstletterforcurrentscore = item ("firstlettercurrent", null, 1.1f, -8.5f, 0.3f, 0.4f, panel);
			s.secondletterforcurrentscore = item ("secondlettercurrent", null, 1.4f, -8.5f, 0.3f, 0.4f, panel);
			s.thirdletterforcurrentscore = item ("thirdlettercurrent", null, 1.7f, -8.5f, 0.3f, 0.4f, panel);
			s.firstletterforhighscore = item ("firstletterbest", null, 1.1f, -9.5f, 0.3f, 0.4f, panel);
			s.secondletterforhighscore = item ("secondletterbest", null, 1.4f, -9.5f, 0.3f, 0.4f, panel);
			s.thirdletterforhighscore = item ("thirdletterbest", null, 1.7f, -9.5f, 0.3f, 0.4f, panel);
			s.playbutton = solid ("playbuttongameover", "playbutton", -1.4f, -2.8f, 2, 1.2f);
			s.learderboardbutton = solid ("leaderboardgameover", "moreappsbutton", 1.4f, -2.8f, 2, 1.2f);
			s.gameover0 = item ("gameover0", "gameover", 0, 3, 4, 1);
			s.gameover1 = item ("gameover1", "gameovershadow", 0.05f, 2.95f, 4, 1);
			foreach (var hidden in new [] { s.playbutton, s.learderboardbutton, s.gameover0, s.gameover1 }) hidden.GetComponent<SpriteRenderer> ().enabled = false;
			// Collider2D.live leaves out disabled colliders, so Raycast cannot hit these buttons
			// while they are hidden.
			s.playbutton.GetComponent<BoxCollider2D> ().enabled = s.learderboardbutton.GetComponent<BoxCollider2D> ().enabled = false;
			s.crashsound = sound ("crashsound");
			s.diesound = sound ("diesound");
		});
		bird.with<birdanimator> (a => {
			a.bluecolorbird = sprites ("bluebird", 3);
			a.redcolorbird = sprites ("redbird", 3);
			a.yellowcolorbird = sprites ("yellowbird", 3);
			a.scoremanagementobject = score.gameObject;
			a.soundmanager = sound ("pointsound");
		});
		var chunks = new GameObject ("chunkmanager");
		chunks.with<groundgeneration> (g => {
			g.chunkmanagergameobject = chunks;
			// These are two templates with gaps centred at 0.9 and 1.2. The live first chunk has
			// no pipes, so play opens on clear ground.
			g.groundchunks = new [] { prefab (playchunk (0, 0.9f)), prefab (playchunk (0, 1.2f)) };
			g.lastgameobject = playchunk (0, null);
			g.lastgameobject.transform.parent = chunks.transform;
		});
	}

	/// <summary>Ground from 6.684 units before the chunk to its end, and a pair of pipes at the chunk with a gap 3 units high.</summary>
	static GameObject playchunk (float x, float? gap) {
		var chunk = item ("groundchunk", null, x, -0.2848f, 1, 1);
		chunk.AddComponent<groundchunkmove> ().speed = 3;
		// Centre x − 1.842 and width 9.684 place this tile from x − 6.684 to x + 3. The end tile
		// covers x + 3 to x + 5, so the ground has no break.
		solid ("groundchunkchild", "ground", x - 1.842f, -5.2f, 9.684f, 1.4f, chunk);
		if (gap is float y) {
			// For a gap centre y, the bottom pipe runs from −4.5, the ground's top, up to y − 1.5,
			// and the top pipe runs from y + 1.5 to 9.4. For y = 0.9 that gives −4.5 to −0.6 and
			// 2.4 to 9.4.
			solid ("pipe", "pipebottom", x, (y - 6) / 2, 1, y + 3, chunk);
			solid ("pipe", "pipetop", x, (y + 10.9f) / 2, 1, 7.9f - y, chunk);
			// As a trigger it makes Rigidbody2D.step send OnTriggerEnter2D and leave the bird's
			// velocity alone, where a solid box would stop the bird and send OnCollisionEnter2D.
			solid ("gap", null, x, y, 1, 3, chunk).GetComponent<BoxCollider2D> ().isTrigger = true;
		}
		solid ("groundchunkchildend", "ground", x + 4, -5.2f, 2, 1.4f, chunk);
		return chunk;
	}
}
