// The fight's art and pop-ups: the enemy's fire, missiles, the rank badge effect, the streak boxes, the loss offers'
// info frame and pay tips. The plane and gun models, with the parts the fight looks up in them, are ShopPrefabs'.
using UnityEngine;

public static class FightPrefabs {
	[Prefabs]
	static void Register() {
		// Hits on the enemy light these fires (children of the effect the fight hangs behind the enemy).
		GameObject fire = Make.Go("enemyFire", null);
		for (int i = 1; i <= 2; i++) {
			Make.Go("fire" + i, fire).AddComponent<ParticleSystem>();
		}
		// The muzzle flash: a 4-frame sheet stepped at 16 frames a second, with no end, for as long as the fire is shown.
		GameObject flash = Make.Go("flash", fire);
		flash.AddComponent<Renderer>();
		anisprite sheet = flash.AddComponent<anisprite>();
		sheet.columnSize = 4;
		sheet.rowSize = 1;
		sheet.totalFrames = 4;
		sheet.framesPerSecond = 16;
		sheet.totalTime = 0;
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
}
