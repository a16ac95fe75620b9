// The parts several scenes share: the UI root with its music camera, the top bar and the root menu.
using UnityEngine;

public static class Common {
	/// <summary>Prefabs handed to the top bar's and root menu's fields; registered at start by the [Prefabs] methods.</summary>
	public static GameObject Settings, QuickPurchase, Phone, Mail;

	/// <summary>"UI Root" with its "Camera" (tagged audioCamera, carrying the music) and a "Panel" to hold the scene's UI; returns the panel.</summary>
	public static GameObject UiRoot() {
		GameObject root = Make.Go("UI Root", null);
		Make.Go("Camera", root, "audioCamera").AddComponent<AudioSource>();
		return Make.Go("Panel", root);
	}

	/// <summary>The top bar under panel: gold, medals, rank and name, with its power, gold, medal, settings and phone buttons.</summary>
	public static TopBar TopBar(GameObject panel) {
		GameObject go = Make.Go("TopBar", panel);
		TopBar bar = go.AddComponent<TopBar>();
		bar.settingObj = Settings;
		bar.quickPurchaseObj = QuickPurchase;
		bar.phoneObj = Phone;
		bar.gold = Make.Label(go, "Gold", "0");
		bar.money = Make.Label(go, "Money", "0");
		bar.rank = Make.Sprite(go, "Rank", "Rank_000");
		bar.name = Make.Label(go, "Name", string.Empty);
		Make.Button(go, "PowerBtn", go, "powerClicked");
		Make.Button(go, "GoldBtn", go, "goldClicked");
		Make.Button(go, "MoneyBtn", go, "moneyClicked");
		Make.Button(go, "SettingBtn", go, "settingClicked");
		Make.Button(go, "PhoneBtn", go, "phoneClicked");
		return bar;
	}

	/// <summary>The root menu under panel with its six buttons; current names the button of this scene.</summary>
	public static RootMenu RootMenu(GameObject panel, string current) {
		GameObject go = Make.Go("RootMenu", panel);
		RootMenu menu = go.AddComponent<RootMenu>();
		menu.mailPre = Mail;
		menu.currentScene = current;
		Make.Button(go, "Arms", go, "armsClicked");
		Make.Button(go, "Invite", go, "inviteClicked");
		Make.Button(go, "Mail", go, "mailClicked");
		Make.Button(go, "Main", go, "mainClicked");
		Make.Button(go, "Plane", go, "planeClicked");
		Make.Button(go, "Shop", go, "shopClicked");
		return menu;
	}
}
