// The top bar's and root menu's panels: settings, phone service and mail, handed to their prefab fields.
using UnityEngine;

public static class MenuPrefabs {
	[Prefabs]
	static void Register() {
		// Settings: toggles tagged 1-8 and buttons tagged 9 (quit), 10, 11 (mail), all reporting to OptionBtn.
		GameObject settings = Make.Go("Settings", null);
		settings.AddComponent<OptionBtn>();
		for (int i = 1; i <= 8; i++) {
			GameObject toggle = Make.Sprite(settings, "OptionToggle" + i, "OptionToggle" + i).gameObject;
			toggle.tag = i.ToString();
			toggle.AddComponent<UIToggle>();
			UIButtonMessage message = toggle.AddComponent<UIButtonMessage>();
			message.target = settings;
			message.functionName = "ToggleClick";
		}
		for (int i = 9; i <= 11; i++) {
			Make.Button(settings, "OptionBtn" + i, settings, "ButtonClick", i.ToString());
		}
		Make.Button(settings, "SettingClose", settings, "CloseClicked");
		Common.Settings = Engine.Asset(settings);

		GameObject phone = Make.Go("Phone", null);
		phone.AddComponent<phoneObjBtn>();
		Make.Button(phone, "Call", phone, "callBack");
		Make.Button(phone, "PhoneClose", phone, "closeCallBack");
		Common.Phone = Engine.Asset(phone);

		// Mail: CreateMail lays out three copies of the cell; MailBtn receives all and closes.
		GameObject cell = Make.Go("MailCell", null);
		Make.Label(cell, "MailTitle", string.Empty);
		Make.Label(cell, "Count", string.Empty);
		GameObject mail = Make.Go("MailPanel", null);
		mail.AddComponent<MailBtn>();
		CreateMail list = Make.Go("MailList", mail).AddComponent<CreateMail>();
		list._mailCellObj = Engine.Asset(cell);
		list.cellHeight = 100;
		Make.Button(mail, "ReceiveAll", mail, "ReceiveAllClicked");
		Make.Button(mail, "MailClose", mail, "CloseClicked");
		Common.Mail = Engine.Asset(mail);
	}
}
