// The store: top bar, root menu, the shop menu's three tabs and boards (consumables, missiles, gift packs, with
// SendToSDK, the pay wrapper, beside the gift board) and the supplies board.
using UnityEngine;

public static class Store {
	[Scene("Store")]
	static void Build() {
		GameObject panel = Common.UiRoot();
		Common.TopBar(panel);
		Common.RootMenu(panel, "Shop");
		GameObject selectAlert = Resources.Load("Prefab/SelectAlert", typeof(GameObject)) as GameObject;

		GameObject menu = Make.Go("ShopMenu", panel);
		ShopMenu shop = menu.AddComponent<ShopMenu>();
		Make.Button(menu, "Consumables", menu, "consumablesClicked");
		Make.Button(menu, "Missile", menu, "missileClicked");
		Make.Button(menu, "Gifts", menu, "giftsClicked");

		// Consumables: five items, three buffs, double gold and the dodge level, tagged 1-10, each with its count.
		shop._consumablesBoard = Make.Sprite(menu, "BoardConsumables", "Board");
		GameObject board = shop._consumablesBoard.gameObject;
		ChooseConsumables consumables = board.AddComponent<ChooseConsumables>();
		consumables._itemsNum = new UILabel[5];
		consumables._buffNum = new UILabel[3];
		for (int i = 0; i < 10; i++) {
			string sprite = i < 5 ? "Item" + (11012 + i) : i < 9 ? "Buff" + (11012 + i) : "Sidestep";
			UILabel num = Make.Label(Pick(board, "ConsumablesUp_" + (char)('A' + i), sprite, "changeConsumablesOnShow", i), "Num", "0");
			if (i < 5) consumables._itemsNum[i] = num;
			else if (i < 8) consumables._buffNum[i - 5] = num;
			else if (i == 8) consumables._doubleGold = num;
			else consumables._sidestepLv = num;
		}
		Texts(board, "Consumables", "Name", "Des", "Cost");
		consumables._consumablesCostType = Make.Sprite(board, "ConsumablesCostType", "Icon_GMoney");
		consumables._toggle = Make.Sprite(board, "ConsumablesTen", "Toggle").gameObject.AddComponent<UIToggle>();
		consumables._buyBtn = Make.Button(board, "ConsumablesBuy", board, "purchaseClicked").GetComponent<UIButton>();
		consumables._selectAlert = selectAlert;

		// Missiles: five, one or ten at a time.
		shop._missileBoard = Make.Sprite(menu, "BoardMissile", "Board");
		board = shop._missileBoard.gameObject;
		ChooseMissile missiles = board.AddComponent<ChooseMissile>();
		missiles._missileNum = new UILabel[5];
		for (int i = 0; i < 5; i++) {
			char c = (char)('A' + i);
			missiles._missileNum[i] = Make.Label(Pick(board, "Missile_" + c, "Missile" + (11007 + i), "Choose" + c, i), "Num", "0");
		}
		Texts(board, "Missile", "Name", "Des", "Cost");
		GameObject ten = Make.Sprite(board, "MissileTen", "Toggle").gameObject;
		ten.AddComponent<UIToggle>();
		UIButtonMessage toggled = ten.AddComponent<UIButtonMessage>();
		toggled.target = board;
		toggled.functionName = "ToggleClicked";
		Make.Button(board, "MissileBuy", board, "purchaseClicked");
		missiles._selectAlert = selectAlert;

		// Gift packs tagged 1-10, the pool their contents are shown in, and the board's alert, whose confirm tag
		// says what confirming does (1 pay, 2 on to the medals, 3 close).
		shop._giftsBoard = Make.Sprite(menu, "BoardGifts", "Board");
		board = shop._giftsBoard.gameObject;
		ChooseGifts gifts = board.AddComponent<ChooseGifts>();
		for (int i = 0; i < 10; i++) {
			Pick(board, "ConsumablesUp_" + (char)('A' + i), "Gift" + (15001 + i), "changeConsumablesOnShow", i);
		}
		Make.Go("GiftsPool", board);
		Texts(board, "Consumables", "Name", "Cost");
		gifts._consumablesCostType = Make.Sprite(board, "GiftsCostType", "Icon_Merit");
		gifts._buyBtn = Make.Button(board, "GiftsBuy", board, "purchaseClicked").GetComponent<UIButton>();
		gifts._selectAlert = selectAlert;
		gifts._alert = Make.Hidden(Make.Go("GiftsAlert", board));
		gifts.alertLbl = Make.Label(gifts._alert, "GiftsAlertText", string.Empty);
		gifts.confirmBtn = Make.Button(gifts._alert, "GiftsConfirm", board, "confirmClicked").GetComponent<UIButton>();
		Make.Button(gifts._alert, "GiftsClose", board, "closeClicked");
		// The pay wrapper the billing plugin answers by name; a paid answer grants the pack chosen on the gift board.
		gifts.mm = Make.Go("SendToSDK", menu);
		gifts.mm.AddComponent<SendToSDK>().gifts = board;

		// Supplies: fourteen cells of Prefab/SuppliesCell in a scroll view.
		GameObject supplies = Make.Sprite(panel, "BoardSupplies", "Board").gameObject;
		supplies.AddComponent<Supplies>().scrollbar = Make.Go("SuppliesScrollBar", supplies).AddComponent<UIScrollBar>();
	}

	/// <summary>A board's picture button (its sprite is what the board shows when chosen), tagged with its 1-based place.</summary>
	static GameObject Pick(GameObject board, string name, string sprite, string function, int i) {
		GameObject go = Make.Button(board, name, board, function, (i + 1).ToString());
		go.GetComponent<UISprite>().spriteName = sprite;
		go.transform.localPosition = new Vector3(-540 + i % 5 * 130, i < 5 ? 120 : -40, 0);
		return go;
	}

	/// <summary>The chosen thing's name, text and price labels.</summary>
	static void Texts(GameObject board, string prefix, params string[] parts) {
		foreach (string part in parts) {
			Make.Label(board, prefix + part, string.Empty);
		}
	}
}
