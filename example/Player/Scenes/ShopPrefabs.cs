// The plane and arms shops' prefabs (the list cells, the models and effects they show) and the parts both shops lay out alike.
using UnityEngine;

public static class ShopPrefabs {
	[Prefabs]
	static void Register() {
		Cell("Prefab/PlaneCell").AddComponent<PlaneCell>().Link();
		Cell("Prefab/ArmCell").AddComponent<ArmCell>().Link();
		// Planes: an effects prefab per model, holding the model itself (tagged model: it takes the plane's material),
		// a line of its trail, and what the fight looks up in the enemy: under the model the hit zones jm01 (body),
		// Object01 (the two wings), Object02 (empennage) and Object03 (head), collider spheres around the point the
		// chase camera aims at (two units above the origin); beside it the fires planefire-S/M/L, the missile
		// explosions Explosion_l/m/r and the smoke yanwu1/2.
		for (int i = 0; i < plane.Instance().num(); i++) {
			string model = plane.Instance().get(i, "modelId");
			GameObject effects = Make.Go(model, null);
			GameObject mesh = Make.Go(model, effects, "model");
			mesh.AddComponent<Renderer>();
			Make.Go("Line", Make.Go("Line001", effects)).AddComponent<Renderer>();
			Zone(Make.Go("jm01", mesh, "body"), 0f, 2f, 0f, 1.2f);
			GameObject wing = Make.Go("Object01", mesh, "wing");
			Zone(wing, -2.4f, 2f, 0.3f, 1.2f);
			Zone(wing, 2.4f, 2f, 0.3f, 1.2f);
			Zone(Make.Go("Object02", mesh, "empennage"), 0f, 3.1f, -2.4f, 0.85f);
			Zone(Make.Go("Object03", mesh, "head"), 0f, 1.5f, 2.8f, 1.2f);
			foreach (string size in new[] { "S", "M", "L" }) {
				Make.Go("planefire-" + size, effects).AddComponent<ParticleEmitter>();
			}
			foreach (string side in new[] { "l", "m", "r" }) {
				Make.Go("Explosion_" + side, effects).AddComponent<ParticleSystem>();
			}
			for (int n = 1; n <= 2; n++) {
				Make.Go("yanwu" + n, effects).AddComponent<ParticleSystem>();
			}
			Engine.Prefab("Models/plane/planeeffects/" + model, effects);
		}
		Engine.Prefab("Models/levelupeffects/planelevelup", Make.Go("planelevelup", null));
		// Gun models: an idle animation that a touch plays, and the effects the shop hides and shows.
		for (int i = 0; i < machineGun.Instance().num(); i++) {
			string model = machineGun.Instance().get(i, "modelId");
			GameObject gun = Make.Go(model, null);
			gun.AddComponent<Animation>().AddClip("idle", 1f);
			// The effects the shop hides and shows and the fight switches.
			foreach (string effect in new[] { "gun_overload", "gun_levelup", "gunfire", "cooling", "repair" }) {
				Make.Go(effect, gun);
			}
			Engine.Prefab("Models/gun/guneffects/" + model, gun);
		}
	}

	static void Zone(GameObject part, float x, float y, float z, float radius) {
		Collider zone = part.AddComponent<Collider>();
		zone.center = new Vector3(x, y, z);
		zone.radius = radius;
	}

	// A list cell: its sprite, the type and "new" icons, a message to the shop's cellClicked (the shop sets the target).
	static GameObject Cell(string path) {
		GameObject cell = Make.Button(null, path.Substring(path.IndexOf('/') + 1), null, "cellClicked");
		Make.Sprite(cell, "Type", string.Empty);
		Make.Sprite(cell, "New", "Icon_New");
		return Engine.Prefab(path, cell);
	}

	static void Link(this PlaneCell cell) {
		cell._typeIcon = cell.transform.FindChild("Type").GetComponent<UISprite>();
		cell._newIcon = cell.transform.FindChild("New").GetComponent<UISprite>();
	}

	static void Link(this ArmCell cell) {
		cell._typeIcon = cell.transform.FindChild("Type").GetComponent<UISprite>();
		cell._newIcon = cell.transform.FindChild("New").GetComponent<UISprite>();
	}
}

/// <summary>The parts the plane and arms shops share, built under the shop's object.</summary>
public static class ShopParts {
	/// <summary>"Menu" with "All" (tag 1) and a button per rank (tags 2 on, "LvC" …), each sending lvClicked.</summary>
	public static GameObject[] Ranks(GameObject shop, params string[] ranks) {
		GameObject menu = Make.Go("Menu", shop);
		GameObject[] buttons = new GameObject[ranks.Length + 1];
		buttons[0] = Make.Button(menu, "All", shop, "lvClicked", "1");
		for (int i = 0; i < ranks.Length; i++) {
			buttons[i + 1] = Make.Button(menu, "Lv" + ranks[i], shop, "lvClicked", (i + 2).ToString());
		}
		return buttons;
	}

	/// <summary>"<prefix>HavGet" (owned): ChoosePlane (its Sprite and Label) sending choose, and LvUp opening the upgrade board.</summary>
	public static UIPanel Owned(GameObject shop, string prefix, string choose) {
		GameObject owned = Make.Go(prefix + "HavGet", shop);
		GameObject button = Make.Button(owned, "ChoosePlane", shop, choose);
		Make.Sprite(button, "Sprite", string.Empty);
		Make.Label(button, "Label", string.Empty);
		Make.Button(owned, "LvUp", shop, "lvUpClicked");
		return owned.AddComponent<UIPanel>();
	}

	/// <summary>"<prefix>NotGet" (not owned): Buy with its currency Icon and Cost, sending buyClicked.</summary>
	public static UIPanel NotOwned(GameObject shop, string prefix) {
		GameObject notOwned = Make.Go(prefix + "NotGet", shop);
		GameObject buy = Make.Button(notOwned, "Buy", shop, "buyClicked");
		Make.Sprite(buy, "Icon", string.Empty);
		Make.Label(buy, "Cost", string.Empty);
		return notOwned.AddComponent<UIPanel>();
	}

	/// <summary>The upgrade board (below the screen until opened): now, next level and cost of the two stats a and b, their buttons and its close button.</summary>
	public class Board {
		public UIPanel panel;
		public UILabel nowA, upA, costA, nowB, upB, costB;

		public Board(GameObject shop, string a, string b) {
			GameObject board = Make.Go("Upgrade", shop);
			board.transform.localPosition = new Vector3(0f, -318f, 0f);
			panel = board.AddComponent<UIPanel>();
			nowA = Make.Label(board, a + "Now", "-");
			upA = Make.Label(board, a + "Next", "-");
			costA = Make.Label(board, a + "Cost", "-");
			nowB = Make.Label(board, b + "Now", "-");
			upB = Make.Label(board, b + "Next", "-");
			costB = Make.Label(board, b + "Cost", "-");
			Make.Button(board, "Up" + a, shop, "upLvA");
			Make.Button(board, "Up" + b, shop, "upLvB");
			Make.Button(board, "CloseUpgrade", shop, "closeUpgrade");
		}
	}

	/// <summary>The rest both shops have: the list's scroll bar, the model layer that a drag spins, the guide arrow (a click removes it) and the arrows (tags 0 and 2).</summary>
	public static void Common(GameObject shop, out UIScrollBar scrollbar, out GameObject modelLayer) {
		scrollbar = Make.Go("ScrollBar", shop).AddComponent<UIScrollBar>();
		modelLayer = Make.Go("Model", shop);
		TouchEvent spin = modelLayer.AddComponent<TouchEvent>();
		spin._y = 30;
		spin.speed = 100;
		spin.x_min = 400;
		spin.x_max = 1280;
		spin.y_min = 160;
		spin.y_max = 400;
		Make.Button(shop, "Guide", shop, "guideClicked").AddComponent<ArrowAnim>();
		Make.Button(shop, "ArrowBack", shop, "arrowClicked", "0");
		Make.Button(shop, "ArrowNext", shop, "arrowClicked", "2");
	}
}
