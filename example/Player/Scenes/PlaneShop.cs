// The plane shop: the rank filter, the list of planes, the chosen plane's model, stats and buy / choose / upgrade, its evolution stages.
using UnityEngine;

public static class PlaneShopScene {
	[Scene("PlaneShop")]
	static void Build() {
		GameObject panel = Common.UiRoot();
		Common.TopBar(panel);
		Common.RootMenu(panel, "Plane");
		GameObject go = Make.Go("PlaneShop", panel);
		PlaneShop shop = go.AddComponent<PlaneShop>();
		shop._selectAlert = Resources.Load("Prefab/SelectAlert", typeof(GameObject)) as GameObject;
		// Ranks returns seven buttons: All (tag 1) first, then C to U with tags 2 to 7. So
		// ranks[0] to ranks[6] map onto the fields below in that order.
		GameObject[] ranks = ShopParts.Ranks(go, "C", "B", "A", "S", "SS", "U");
		shop.ALL = ranks[0];
		shop.LVC = ranks[1];
		shop.LVB = ranks[2];
		shop.LVA = ranks[3];
		shop.LVS = ranks[4];
		shop.LVSS = ranks[5];
		shop.LVU = ranks[6];
		// Adds the scroll bar, the model layer that a drag spins, the guide and the arrows. The
		// out parameters fill the shop's own fields.
		ShopParts.Common(go, out shop.scrollbar, out shop.modeLayerObj);
		shop.shadow = Make.Go("Shadow", go);
		shop.shadow.AddComponent<Renderer>();

		GameObject info = Make.Go("InfuBoard", go);
		shop.planeName = Make.Label(info, "PlaneName", string.Empty);
		shop.planeLv_a = Make.Label(info, "SpeedLv", string.Empty);
		shop.planeLv_b = Make.Label(info, "ArmourLv", string.Empty);
		shop.speedLine = Make.Sprite(info, "SpeedBar", "Bar");
		shop.hpLine = Make.Sprite(info, "ArmourBar", "Bar");
		shop.bulletNumLine = Make.Sprite(info, "BombBar", "Bar");
		// Owned and NotOwned build two sibling panels under go. Choosing sends choosePlaneClicked
		// and buying sends buyClicked.
		shop.planeHavGet = ShopParts.Owned(go, "Plane", "choosePlaneClicked");
		shop.planeNotGet = ShopParts.NotOwned(go, "Plane");

		// An evolution stage: its description, and the purchase button with its price.
		GameObject evolution = Make.Go("Evolution", go);
		Make.Label(Make.Go("EvolveInfo", evolution), "des", string.Empty);
		// The purchase button reports to the shop object as evolevClicked, not to the stage it
		// sits in.
		GameObject purchase = Make.Button(evolution, "purchase", go, "evolevClicked");
		Make.Label(purchase, "cost", string.Empty);
		Make.Sprite(purchase, "Icon", string.Empty);

		// Board places the Upgrade panel at y -318 and names its rows Speed and Armour. Its
		// a-fields are speed and its b-fields armour.
		ShopParts.Board board = new ShopParts.Board(go, "Speed", "Armour");
		shop.upgradeboard = board.panel;
		shop.nowLv_a = board.nowA;
		shop.upLv_a = board.upA;
		shop.cost_a = board.costA;
		shop.nowLv_b = board.nowB;
		shop.upLv_b = board.upB;
		shop.cost_b = board.costB;
	}
}
