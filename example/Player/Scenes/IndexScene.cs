// The main menu: top bar, the pilot's plane and name plate, the root menu, the fight button, the game-mode panel and the info panel.
using UnityEngine;

public static class IndexScene {
	[Scene("IndexScene")]
	static void Build() {
		GameObject panel = Common.UiRoot();
		Common.TopBar(panel);

		GameObject go = Make.Go("MainView", panel);
		MainView view = go.AddComponent<MainView>();
		view.modeLayerObj = Make.Go("ModelLayer", go);
		view.shadow = Make.Go("Shadow", go);
		view.shadow.AddComponent<Renderer>();
		view._plane = Make.Sprite(go, "Plane", string.Empty);
		view._gun = Make.Sprite(go, "Gun", string.Empty);
		view.rank = Make.Sprite(go, "Rank", string.Empty);
		view.planeName = Make.Label(go, "PlaneName", string.Empty);
		view.streak = Make.Label(go, "Streak", string.Empty);

		// The name plate: a click logs PlayerInfo and shows the info panel through its Activator; the panel's close hides it again.
		GameObject plate = Make.Go("NamePlate", go);
		plate.AddComponent<UISprite>().spriteName = "NamePlate";
		view.infoAlert = plate.AddComponent<UIButton>();
		plate.AddComponent<PlayerInfo>();
		view.name = Make.Label(plate, "PilotName", string.Empty);
		GameObject info = Make.Hidden(Make.Go("InfoAlert", panel));
		InfoAlert alert = info.AddComponent<InfoAlert>();
		alert.attribute = Make.Label(info, "Attribute", string.Empty);
		alert.gameInfo = Make.Label(info, "GameInfo", string.Empty);
		Make.Button(info, "InfoClose", plate, "TurnOff");
		plate.AddComponent<Activator>().super_parents = new GameObject[] { info };
		UIButtonMessage open = plate.AddComponent<UIButtonMessage>();
		open.target = plate;
		open.functionName = "TurnOn";

		Common.RootMenu(panel, "Main");

		GameObject fight = Make.Sprite(panel, "FightBtn", "FightBtn").gameObject;
		fight.AddComponent<UIButton>();
		fight.AddComponent<StartGame>();

		GameObject mode = Make.Go("GameMode", panel);
		mode.AddComponent<GameModeBtn>();
		for (int i = 1; i <= 5; i++) {
			Make.Button(mode, "Btn0" + i, mode, "Btn0" + i + "Clicked");
		}
		Make.Button(mode, "Close", mode, "CloseClicked");

		IndexOffers.Build(panel);
	}
}
