// The arms shop: the rank filter, the list of guns, the chosen gun's model with its effects, stats and buy / equip / upgrade.
using UnityEngine;

public static class ArmsShopScene {
	[Scene("ArmsShop")]
	static void Build() {
		GameObject panel = Common.UiRoot();
		Common.TopBar(panel);
		Common.RootMenu(panel, "Arms");
		GameObject go = Make.Go("ArmsShop", panel);
		ArmsShop shop = go.AddComponent<ArmsShop>();
		// Player's constructor runs the [Prefabs] registrations, including AlertPrefabs'
		// "Prefab/SelectAlert", before it loads any scene, so this lookup finds the registered
		// prefab.
		shop._selectAlert = Resources.Load("Prefab/SelectAlert", typeof(GameObject)) as GameObject;
		// Four names give five entries: entry 0 goes to ALL, then C, B, A and S in the order
		// passed.
		GameObject[] ranks = ShopParts.Ranks(go, "C", "B", "A", "S");
		shop.ALL = ranks[0];
		shop.LVC = ranks[1];
		shop.LVB = ranks[2];
		shop.LVA = ranks[3];
		shop.LVS = ranks[4];
		ShopParts.Common(go, out shop.scrollbar, out shop.modeLayerObj);

		GameObject info = Make.Go("InfuBoard", go);
		shop.armName = Make.Label(info, "ArmName", string.Empty);
		shop.armLv_a = Make.Label(info, "HeatLv", string.Empty);
		shop.armLv_b = Make.Label(info, "DamageLv", string.Empty);
		shop.speedLine = Make.Sprite(info, "RateBar", "Bar");
		shop.damageLine = Make.Sprite(info, "DamageBar", "Bar");
		shop.hitLine = Make.Sprite(info, "CritBar", "Bar");
		shop.hotLine = Make.Sprite(info, "HeatBar", "Bar");
		// Owned and NotOwned both build under the shop object; the owned part's button sends
		// chooseArmClicked to it.
		shop.armHavGet = ShopParts.Owned(go, "Arm", "chooseArmClicked");
		shop.armNotGet = ShopParts.NotOwned(go, "Arm");

		// The A side is Heat and the B side is Damage, matching armLv_a (HeatLv) and armLv_b
		// (DamageLv) above.
		ShopParts.Board board = new ShopParts.Board(go, "Heat", "Damage");
		shop.upgradeboard = board.panel;
		shop.nowLv_a = board.nowA;
		shop.upLv_a = board.upA;
		shop.cost_a = board.costA;
		shop.nowLv_b = board.nowB;
		shop.upLv_b = board.upB;
		shop.cost_b = board.costB;
	}
}
