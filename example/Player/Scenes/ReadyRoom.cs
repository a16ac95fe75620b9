// The ready room: own pilot and plane, matching an opponent, the items board, the countdown and the
// model fly-outs whose clip events hand over to the fight.
using UnityEngine;

public static class ReadyRoomScene {
	[Scene("ReadyRoomScene")]
	static void Build() {
		GameObject panel = Common.UiRoot();
		GameObject go = Make.Go("ReadyRoom", panel);
		ReadyRoom room = go.AddComponent<ReadyRoom>();

		room.items = new UIButton[2];
		for (int i = 0; i < 2; i++) {
			room.items[i] = Make.Button(go, "ItemSlot" + (i + 1), go, "itemClicked").GetComponent<UIButton>();
			room.items[i].GetComponent<UISprite>().spriteName = "Frame_Item_Empty02";
		}
		room.missile = Make.Button(go, "MissileSlot", go, "itemClicked").GetComponent<UIButton>();
		room.missile.GetComponent<UISprite>().spriteName = "Frame_Item_Empty01";
		room.rank = Make.Sprite(go, "Rank", "Rank_000");
		room.gun = Make.Sprite(go, "Gun", "Weapon");
		room.planeSp = Make.Sprite(go, "Plane", "Plane");
		room.name = Make.Label(go, "Name", string.Empty);
		room.streak = Make.Label(go, "Streak", "0");
		room.searchLbl = Make.Label(go, "SearchLbl", string.Empty).gameObject;
		room.searchLbl.AddComponent<SearchLbl>();
		room._enemy = Make.Go("Enemy", go);
		room.enemyStreak = Make.Label(room._enemy, "EnemyStreak", "0");

		// The VS badge, and the countdown whose clip shows 3, 2, 1, 0 a second apart.
		room._VS = Make.Sprite(go, "VS", "VS");
		room._VS.gameObject.AddComponent<Animation>().AddClip("VS", 1f);
		room._cutDownNum = Make.Sprite(go, "CutDownNum", "Countdown03");
		room._cutDownNum.gameObject.AddComponent<CutDown>().mainObject = go;
		AnimationEvent[] counts = new AnimationEvent[4];
		for (int i = 0; i < 4; i++) {
			counts[i] = new AnimationEvent { time = i, functionName = "Event", intParameter = 3 - i };
		}
		room._cutDownNum.gameObject.AddComponent<Animation>().AddClip("CutDown", 3.5f, counts);

		room._botBtns = Make.Go("BotBtns", go);
		room._backBtn = Make.Button(room._botBtns, "BackBtn", go, "back");
		room._fightBtn = Make.Button(room._botBtns, "GoFightBtn", go, "goFight");

		// The enemy's model flies out first, then the pilot's; the last one's event loads the fight.
		GameObject one = Make.Go("ModelOne", null);
		one.AddComponent<ModelOne>().mianObject = go;
		one.AddComponent<Animation>().AddClip("ModelOne", 1.5f, new AnimationEvent { time = 1.5f, functionName = "Event" });
		GameObject two = Make.Go("ModelTwo", null);
		two.AddComponent<ModelTwo>().mainObject = go;
		two.AddComponent<Animation>().AddClip("ModelTwo", 1.5f, new AnimationEvent { time = 1.5f, functionName = "Event" });
		room._modelOne = one;
		room._modelTwo = two;

		room.itemsBoard = Board(go);
	}

	// The items board, open at start: five items and five missiles with their counts, two item markers and
	// the missile marker (Board/Selected03), the two resets and confirm.
	static GameObject Board(GameObject room) {
		GameObject board = Make.Go("Board", room);
		EquipItem equip = board.AddComponent<EquipItem>();
		equip.itemsBtn = new UIButton[5];
		equip.missilesBtn = new UIButton[5];
		for (int i = 0; i < 5; i++) {
			equip.itemsBtn[i] = BoardButton(board, "ItemBtn" + i, "itemClicked", i, 60);
			equip.missilesBtn[i] = BoardButton(board, "MissileBtn" + i, "missileClicked", i, -80);
		}
		equip.selected = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			equip.selected[i] = Make.Sprite(board, "Selected0" + (i + 1), "Selected").gameObject;
			equip.selected[i].AddComponent<ItemSelected>();
		}
		Make.Sprite(board, "Selected03", "Selected");
		Make.Button(board, "ItemResetBtn", board, "itemReset");
		Make.Button(board, "MissileResetBtn", board, "missileReset");
		Make.Button(board, "ConfirmBtn", board, "ConfirmClicked");
		return board;
	}

	static UIButton BoardButton(GameObject board, string name, string function, int i, float y) {
		GameObject go = Make.Button(board, name, board, function, i.ToString());
		go.transform.localPosition = new Vector3(-200 + 100 * i, y, 0);
		Make.Label(go, "Num", "0");
		return go.GetComponent<UIButton>();
	}
}
