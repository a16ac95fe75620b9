/*
 * Builds each widget or prototype into a fresh game through Fresh, then drives it with Engine.Run
 * and Engine.Frame and with key, mouse-axis and tilt input, checking what it does over time. Fresh
 * starts the game with Play.Start before running the build delegate in Engine.Build. Objects made
 * inside the build lambdas are captured into locals so later assertions can reach them. Within a
 * test each Engine.Run adds to the time already run, so the checkpoints below are cumulative.
 */
using System.Collections.Generic;
using System.Linq;
using ProbesEnvironment;
using UnityEngine;
using Xunit;

/// <summary>The widgets and prototypes, each built into a fresh game as a scene holds it and run by the engine's frames.</summary>
public class WidgetTests {
	/// <summary>A fresh game (the login scene) with these objects built in, as the engine builds a scene.</summary>
	static Player Fresh(System.Action build) {
		// Play.Start runs first so the built objects land in the game it starts.
		Player player = Play.Start();
		Engine.Build(build);
		return player;
	}

	/// <summary>
	/// Makes a named object under parent, or at the root when parent is null, and places it locally
	/// with z always 0.
	/// </summary>
	static GameObject At(string name, GameObject parent, float x, float y) {
		GameObject go = Make.Go(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	[Fact]
	public void ProgressBarWakesHalfFullAndTheLoginEmptiesIt() {
		UISprite bar = null;
		Player player = Fresh(() => {
			bar = Make.Sprite(null, "Bar", "progress");
			bar.gameObject.AddComponent<Progress>();
		});
		// Half fill is already set right after the build, before any frame runs.
		Assert.Equal(0.5f, bar.fillAmount);
		Assert.NotNull(GameObject.Find("ProgressBoard/Progress").GetComponent<Progress>());
		// A newline is appended so a match on the output's last line still ends in \n.
		Assert.Contains("sprite UI Root/Panel/ProgressBoard/Progress: progress fill 0\n", player.Run("screen").Output() + "\n");
	}

	[Fact]
	public void BannerFadesInSlidingHoldsAndFadesOutSlidingBackInTwoSeconds() {
		UISprite banner = null, back = null;
		UILabel text = null;
		Fresh(() => {
			GameObject go = At("gameStart", null, 0f, 120f);
			banner = go.AddComponent<UISprite>();
			FadeInAndOut fade = go.AddComponent<FadeInAndOut>();
			fade.position_1 = new Vector3(0f, 120f, 0f);
			fade.position_2 = Vector3.zero;
			back = Make.Sprite(go, "Back", "back");
			text = Make.Label(go, "Text", "start");
			fade.sprite = back.gameObject;
			fade.label = text.gameObject;
		});
		// At 0.64 s the fade-in is done: alpha is near 1 and the banner has slid from y 120 to
		// near position_2 at 0.
		Engine.Run(0.64f);
		Assert.InRange(banner.alpha, 0.99f, 1f);
		// The sprite and label children carry exactly the banner's alpha, so all three fade as
		// one.
		Assert.Equal(banner.alpha, back.alpha);
		Assert.Equal(banner.alpha, text.alpha);
		Assert.InRange(banner.transform.localPosition.y, -4f, 1f);
		// At 1.34 s it is still holding full alpha at the lower position.
		Engine.Run(0.7f);
		Assert.InRange(banner.alpha, 0.99f, 1f);
		Assert.InRange(banner.transform.localPosition.y, -4f, 1f);
		// By 2.06 s the label is fully transparent and the banner is back near position_1 at y
		// 120.
		Engine.Run(0.72f);
		Assert.Equal(0f, text.alpha);
		Assert.InRange(banner.transform.localPosition.y, 116f, 124f);
	}

	[Fact]
	public void TaskLabelRisesToItsPlaceInSixTenthsOfASecondAndStays() {
		LabelAct act = null;
		Fresh(() => {
			act = At("desLabel", null, 0f, -30f).AddComponent<LabelAct>();
			act.position = Vector3.zero;
		});
		// At 0.3 s y lies between -16 and -13, about half of the 30-unit climb.
		Engine.Run(0.3f);
		Assert.InRange(act.transform.localPosition.y, -16f, -13f);
		// At 0.7 s, past the 0.6 s rise, it sits within 1 of its target.
		Engine.Run(0.4f);
		float top = act.transform.localPosition.y;
		Assert.InRange(top, 0f, 1f);
		Engine.Run(1f);
		// A further second leaves y exactly unchanged, so the motion stops rather than
		// overshooting or looping.
		Assert.Equal(top, act.transform.localPosition.y);
	}

	[Fact]
	public void GuideArrowCyclesItsSevenFramesEveryTenthOfASecond() {
		UISprite arrow = null;
		Fresh(() => {
			GameObject guide = Make.Button(null, "Guide", null, "guideClicked");
			guide.AddComponent<ArrowAnim>();
			arrow = guide.GetComponent<UISprite>();
		});
		List<string> shown = new List<string>();
		float first = 0f;
		// Steps single frames and records each change of sprite name until nine names are seen;
		// the 1000-frame cap makes a stuck animation fail instead of hanging.
		for (int i = 0; i < 1000 && shown.Count < 9; i++) {
			Engine.Frame();
			if (shown.Count == 0 || shown[shown.Count - 1] != arrow.spriteName) {
				shown.Add(arrow.spriteName);
				// Time of the first recorded name; the eight changes after it, 0.1 s apart, should
				// take about 0.8 s.
				if (shown.Count == 1) first = Time.time;
			}
		}
		// After Arrow0007 the cycle wraps back to Arrow0001.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 1, 2 }.Select(i => "Arrow000" + i), shown);
		Assert.InRange(Time.time - first, 0.8f, 1f);
	}

	[Fact]
	public void EffectSheetStepsFramesByGameTimeAndHidesWhenItsTimeIsUp() {
		anisprite sheet = null;
		Fresh(() => {
			sheet = Make.Go("planefire-S", null).AddComponent<anisprite>();
			sheet.gameObject.AddComponent<Renderer>();
			sheet.columnSize = 4;
			sheet.rowSize = 2;
			sheet.totalFrames = 8;
			sheet.framesPerSecond = 10;
			sheet.totalTime = 1f;
		});
		// Fetched once; the later asserts read this same material as anisprite changes it.
		Material material = sheet.renderer.material;
		// At 0.35 s and 10 frames per second the sheet is on frame 3: a 4 by 2 grid gives scale
		// (0.25, 0.5), column 3 gives x offset 0.75, and the first row sits at y offset 0.5.
		Engine.Run(0.35f);
		Assert.Equal(new Vector2(0.25f, 0.5f), material.mainTextureScale);
		Assert.Equal(new Vector2(0.75f, 0.5f), material.mainTextureOffset);
		// At 0.55 s it is on frame 5, column 1 of the second row, giving offset (0.25, 0).
		Engine.Run(0.2f);
		Assert.Equal(new Vector2(0.25f, 0f), material.mainTextureOffset);
		// At 1.05 s, past totalTime 1, the object is deactivated.
		Engine.Run(0.5f);
		Assert.False(sheet.gameObject.activeSelf);
	}

	[Fact]
	public void RankStarsShowTheOldOnesThenLightEachNewStar() {
		StarAct stars = null;
		Fresh(() => {
			// Globle.star holds the stars already earned and starNum 4 the new total, so stars 3
			// and 4 are the new ones.
			Globle.star = 2;
			for (int i = 1; i <= 5; i++) {
				GameObject star = Make.Go("starSprite" + i, null);
				star.AddComponent<Renderer>();
				star.AddComponent<Animation>().AddClip("light", 5f);
			}
			stars = Make.Go("Stars", null).AddComponent<StarAct>();
			stars.starNum = 4;
		});
		string[] art = { "rankMap/five star", "materials/five star", "materials/five star_b" };
		foreach (string path in art) {
			Texture texture = new Texture();
			texture.name = path;
			// Registered before any frame runs, under the Models/FiveStar/ prefix.
			Engine.RegisterResource("Models/FiveStar/" + path, texture);
		}
		Engine.Run(0.1f);
		// At 0.1 s only the two old stars carry the rankMap texture; the rest have none and no
		// light animation plays.
		Assert.Equal(new[] { art[0], art[0], null, null, null }, stars.star.Select(s => s.renderer.material.mainTexture?.name));
		Assert.DoesNotContain(stars.star, s => s.animation.isPlaying);
		Engine.Run(1.2f);
		// By 1.3 s stars 3 and 4 carry the materials texture and play light, while the fifth,
		// beyond starNum, stays blank.
		Assert.Equal(new[] { art[0], art[0], art[1], art[1], null }, stars.star.Select(s => s.renderer.material.mainTexture?.name));
		Assert.Equal(new[] { false, false, true, true, false }, stars.star.Select(s => s.animation.isPlaying));
	}

	[Fact]
	public void DragSpinsTheModelAndTheIdleSpinKeepsTheDragsDirection() {
		TouchEvent spin = null;
		Fresh(() => {
			spin = Make.Go("ModelLayer", null).AddComponent<TouchEvent>();
			spin._y = 30f;
			spin.speed = 100f;
			spin.x_min = 400f;
			spin.x_max = 1280f;
			spin.y_min = 160f;
			spin.y_max = 400f;
		});
		// Left idle for 1 s, the model turns about 30 degrees at _y 30 per second.
		Engine.Run(1f);
		Assert.InRange(spin.transform.eulerAngles.y, 29.5f, 30.5f);
		// A held drag at Mouse X 0.5 for 0.5 s turns it back 25 degrees, which is 0.5 times speed
		// 100 times 0.5 s, against the axis sign, with no idle spin added.
		Engine.Axes["Mouse X"] = 0.5f;
		Engine.Holding = true;
		Engine.Run(0.5f);
		Assert.InRange(spin.transform.eulerAngles.y, 4.5f, 5.5f);
		Engine.Holding = false;
		// After release, the idle spin runs 30 degrees per second in the drag's direction, taking
		// 5 round to 335.
		Engine.Run(1f);
		Assert.InRange(spin.transform.eulerAngles.y, 334.5f, 335.5f);
	}

	[Fact]
	public void F2SwitchesBetweenTheTwoControllers() {
		GameObject one = null, two = null;
		Fresh(() => {
			one = Make.Go("Controller1", null);
			// Controller2 starts hidden, so only Controller1 is active at first.
			two = Make.Hidden(Make.Go("Controller2", null));
			Make.Go("Stick", two);
			ControllerSwitcher switcher = Make.Go("Switcher", null).AddComponent<ControllerSwitcher>();
			switcher.controller1 = one;
			switcher.controller2 = two;
		});
		Engine.Run(0.1f);
		Assert.True(one.activeSelf);
		Engine.Key(KeyCode.F2);
		// One frame lets the switcher see the pressed key.
		Engine.Frame();
		Assert.False(one.activeSelf);
		// GameObject.Find skips inactive objects, so finding Stick proves Controller2 is now
		// active.
		Assert.True(GameObject.Find("Controller2/Stick") != null);
		Engine.Key(KeyCode.F2);
		Engine.Frame();
		Assert.True(one.activeSelf);
		Assert.False(two.activeSelf);
	}

	[Fact]
	public void TiltTurnsTheAimWhichThenEasesBack() {
		UserAimController aim = null;
		Fresh(() => aim = Make.Go("Aim", null).AddComponent<UserAimController>());
		// With acceleration (0, 0, -1) the aim's rotation stays exactly identity.
		Engine.Acceleration = new Vector3(0f, 0f, -1f);
		Engine.Run(0.1f);
		Assert.Equal(Quaternion.identity, aim.transform.localRotation);
		// A tilt of x 0.2 and y -0.1 gives a positive left-right offset and a negative up-down
		// one; the negative x angle reads between 340 and 359.
		Engine.Acceleration = new Vector3(0.2f, -0.1f, -1f);
		Engine.Run(0.5f);
		Assert.InRange(aim.LeftRightAngleOffset, 5f, 20f);
		Assert.InRange(aim.UpDownAngleOffset, -10f, -2.5f);
		Vector3 turned = aim.transform.localEulerAngles;
		Assert.InRange(turned.y, 2f, 20f);
		Assert.InRange(turned.x, 340f, 359f);
		// Even with the tilt still held, five more seconds ease the offset and the y angle back to
		// near 0.
		Engine.Run(5f);
		Assert.InRange(aim.LeftRightAngleOffset, 0f, 0.01f);
		Assert.InRange(aim.transform.localEulerAngles.y, 0f, 1f);
	}

	[Fact]
	public void SpawnedEnemyFliesNodeToNodeAndIsGoneAfterTheLast() {
		PathNode first = null, last = null;
		Player player = Fresh(() => {
			GameObject prefab = Make.Go("EnemyPlane", null);
			prefab.AddComponent<Move>();
			// Child order here sets the order of the tags checked below: body, wing, empennage,
			// head.
			foreach (string part in new[] { "jm01", "Object01", "Object02", "Object03" }) Make.Go(part, prefab);
			Engine.Asset(prefab);
			first = At("NodeA", null, 10f, 0f).AddComponent<PathNode>();
			last = At("NodeB", null, 10f, 10f).AddComponent<PathNode>();
			first.SetNext(last);
			EnemySpawn spawn = Make.Go("Spawn", null).AddComponent<EnemySpawn>();
			spawn.m_enemy = prefab.transform;
			spawn.m_startNode = first;
		});
		// A single frame is enough for the spawn to create EnemyPlane(Clone) with an Enemy added.
		Engine.Frame();
		GameObject enemy = GameObject.Find("EnemyPlane(Clone)");
		Assert.NotNull(enemy.GetComponent<Enemy>());
		Assert.Equal(new[] { "body", "wing", "empennage", "head" }, enemy.transform.Cast<Transform>().Select(t => t.gameObject.tag));
		Move move = enemy.GetComponent<Move>();
		Assert.Equal(5f, move.m_speed);
		// By 1.5 s it is within 1 of NodeA at (10, 0) and already targets NodeB.
		Engine.Run(1.5f);
		Assert.Same(last, move.m_currentNode);
		Vector3 atFirst = enemy.transform.position;
		Assert.InRange(atFirst.x, 9f, 10f);
		Assert.Equal(0f, atFirst.y);
		// It then holds still at that spot for 4.5 s.
		Engine.Run(4.5f);
		Assert.Equal(atFirst, enemy.transform.position);
		Engine.Run(1.2f);
		// 1.2 s later it is partway up toward NodeB at y 10.
		Assert.InRange(enemy.transform.position.y, 5f, 9.5f);
		Engine.Run(1f);
		// Unity's == reports a destroyed object as equal to null, so this checks the enemy was
		// destroyed after the last node.
		Assert.True(enemy == null);
		Assert.Contains("next", player.Lines);
	}

	/// <summary>The fight's own object as ReadLine finds it: a sensor holding the enemy, its fight parts not built here.</summary>
	class PathFighter : sensor {
		/// <summary>
		/// Empty Awake, Start, Update and FixedUpdate leave this object with no frame logic of its
		/// own in the test.
		/// </summary>
		void Awake() { }
		void Start() { }
		void Update() { }
		void FixedUpdate() { }
	}

	[Fact]
	public void ReadLineJoinsTheFilesPointsInALoopAndSendsBothMovesAlongIt() {
		Move mine = null, theirs = null;
		Player player = Fresh(() => {
			GameObject fighter = At("Fighter", null, 0f, -10f);
			fighter.AddComponent<ReadLine>();
			mine = fighter.AddComponent<Move>();
			theirs = At("Enemy", null, 5f, -10f).AddComponent<Move>();
			fighter.AddComponent<PathFighter>().enemy = theirs.gameObject;
		});
		Engine.Frame();
		// The path comes from PositionData.xml under Play.DataPath, whose name the player logs.
		Assert.Contains(Play.DataPath + "/PositionData.xml", player.Lines);
		PathNode[] nodes = Enumerable.Range(0, 4).Select(i => GameObject.Find(i.ToString()).GetComponent<PathNode>()).ToArray();
		// The four points form a loop: (0,0), (20,10), (0,20), (-20,10).
		Assert.Equal(new[] { "0,0", "20,10", "0,20", "-20,10" }, nodes.Select(n => n.transform.position.x + "," + n.transform.position.y));
		// Each node's m_next is the following one, and the last wraps to node 0, closing the loop.
		Assert.Equal(new[] { nodes[1], nodes[2], nodes[3], nodes[0] }, nodes.Select(n => n.m_next));
		Assert.Same(nodes[0], mine.m_currentNode);
		Assert.Same(nodes[0], theirs.m_currentNode);
		// After 9 s both moves have reached node 1 at (20, 10) and now target node 2.
		Engine.Run(9f);
		foreach (Move move in new[] { mine, theirs }) {
			Assert.Same(nodes[2], move.m_currentNode);
			Assert.InRange(Vector3.Distance(move.transform.position, new Vector3(20f, 10f, 0f)), 0f, 1f);
		}
	}

	[Fact]
	public void ProbeGridAddsAndRemovesProbes() {
		// Grid and Probe are built directly, with no scene or frames.
		Grid grid = new Grid();
		Probe a = new Probe(), b = new Probe();
		grid.AddProbe(a);
		grid.AddProbe(b);
		Assert.Equal(new[] { a, b }, grid.probes);
		// Deleting a probe keeps the order of those left.
		grid.DeleteProbe(a);
		Assert.Equal(new[] { b }, grid.probes);
	}
}
