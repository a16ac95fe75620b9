// The fight's art and pop-ups: the enemy's fire, missiles, the rank badge effect, the streak boxes, the loss offers'
// info frame and pay tips; and the parts the fight looks up inside the plane and gun models that the shops share.
using UnityEngine;

public static class FightPrefabs {
	[Prefabs]
	static void Register() {
		// Hits on the enemy light these fires (children of the effect the fight hangs behind the enemy).
		GameObject fire = Make.Go("enemyFire", null);
		for (int i = 1; i <= 2; i++) {
			Make.Go("fire" + i, fire).AddComponent<ParticleSystem>();
		}
		// The muzzle flash: a 4-frame sheet played once at 16 frames a second each time the fire is shown.
		GameObject flash = Make.Go("flash", fire);
		flash.AddComponent<Renderer>();
		anisprite sheet = flash.AddComponent<anisprite>();
		sheet.columnSize = 4;
		sheet.rowSize = 1;
		sheet.totalFrames = 4;
		sheet.framesPerSecond = 16;
		sheet.totalTime = 0.25f;
		Engine.Prefab("Models/plane/firestars/enemyFire", fire);
		for (int i = 1; i <= 4; i++) {
			Engine.Prefab("Models/Missile/missile_effects/missile0" + i, Make.Go("missile0" + i, null));
		}

		// The rank badge effect shown on award confirm, with its animated badge.
		GameObject rank = Make.Go("rank_effects", null);
		Make.Go("Rank_anima", rank).AddComponent<Animation>().AddClip("Rank_anima", 1f);
		Engine.Prefab("Models/Items/Rank/effects/rank_effects", rank);

		// A streak box: its glow and the box whose lid animation a pick plays.
		GameObject box = Make.Go("boxeffects1", null);
		Make.Go("boxeffect", box).AddComponent<ParticleSystem>();
		Make.Go("boxAni", Make.Go("box", box)).AddComponent<Animation>().AddClip("open", 1f);
		Engine.Prefab("Models/Items/BOX/BOXeffects/boxeffects1", box);

		// The loss offers' info frame, and the pay tips of an offer: its texts by carrier, confirm and close.
		GameObject frame = Make.Go("infoFrame", null);
		Make.Label(frame, "Info", string.Empty);
		Engine.Prefab("Prefab/infoFrame", frame);

		GameObject panel = Make.Go("giftInfoPanel", null);
		GiftTips tips = panel.AddComponent<GiftTips>();
		GameObject board = Make.Sprite(panel, "Board", "Board").gameObject;
		tips.bigLabel = Make.Label(board, "Info", string.Empty);
		tips.smallLabel = Make.Label(board, "Price", string.Empty);
		tips.spLabel = Make.Go("spLabel", board);
		tips.spInfoLabel = Make.Label(tips.spLabel, "Label", string.Empty);
		tips.normalLabel = Make.Label(board, "normalLabel", "短信资费").gameObject;
		GameObject confirm = Make.Sprite(board, "Confirm", "Button").gameObject;
		confirm.AddComponent<UIButton>();
		tips.btnLable = Make.Label(confirm, "Label", "确 定");
		Make.Button(board, "TipsClose", panel, "closeCallBack");
		Engine.Prefab("prefab/giftInfoPanel", panel);
	}

	/// <summary>
	/// The plane and gun models are registered by the shops, which show them; the fight looks deeper into the same
	/// assets. Called as the fight scene is built, after every registration, this gives the model the
	/// fight's parts when it lacks them: under the mesh (the child named after the
	/// model, tagged model) the hit zones jm01 (body), Object01 (the two wings), Object02 (empennage) and Object03 (head),
	/// collider spheres around the point the chase camera aims at (two units above the origin); beside it the fires
	/// planefire-S/M/L (particle emitters), the missile explosions Explosion_l/m/r and the smoke yanwu1/2.
	/// </summary>
	public static void FitPlane(string model) {
		GameObject root = (GameObject)Resources.Load("Models/plane/planeeffects/" + model, typeof(GameObject));
		if (root.transform.Find("planefire-M") != null) {
			return;
		}
		Transform meshT = root.transform.Find(model);
		GameObject mesh = meshT != null ? meshT.gameObject : Make.Go(model, root);
		mesh.tag = "model";
		if (mesh.renderer == null) {
			mesh.AddComponent<Renderer>();
		}
		Zone(Make.Go("jm01", mesh, "body"), 0f, 2f, 0f, 1.2f);
		GameObject wing = Make.Go("Object01", mesh, "wing");
		Zone(wing, -2.4f, 2f, 0.3f, 1.2f);
		Zone(wing, 2.4f, 2f, 0.3f, 1.2f);
		Zone(Make.Go("Object02", mesh, "empennage"), 0f, 3.1f, -2.4f, 0.85f);
		Zone(Make.Go("Object03", mesh, "head"), 0f, 1.5f, 2.8f, 1.2f);
		foreach (string size in new[] { "S", "M", "L" }) {
			Make.Go("planefire-" + size, root).AddComponent<ParticleEmitter>();
		}
		foreach (string side in new[] { "l", "m", "r" }) {
			Make.Go("Explosion_" + side, root).AddComponent<ParticleSystem>();
		}
		for (int i = 1; i <= 2; i++) {
			Make.Go("yanwu" + i, root).AddComponent<ParticleSystem>();
		}
	}

	static void Zone(GameObject part, float x, float y, float z, float radius) {
		Collider zone = part.AddComponent<Collider>();
		zone.center = new Vector3(x, y, z);
		zone.radius = radius;
	}

	/// <summary>The gun model with the effects the fight switches (repair, overload, level-up, fire, cooling) and its firing animation.</summary>
	public static void FitGun(string path) {
		GameObject gun = (GameObject)Resources.Load(path, typeof(GameObject));
		foreach (string effect in new[] { "repair", "gun_overload", "gun_levelup", "gunfire", "cooling" }) {
			if (gun.transform.Find(effect) == null) {
				Make.Go(effect, gun);
			}
		}
		if (gun.animation == null) {
			gun.AddComponent<Animation>().AddClip("fire", 0.3f);
		}
	}
}
