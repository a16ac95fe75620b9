// The start scene: the login screen with its loading bar, the splash and the name box.
using UnityEngine;

public static class LoginGameScene {
	[Scene("LoginGame")]
	static void Build() {
		// The camera sits at the scene root, outside the UI Root, and carries the scene's
		// AudioSource.
		Make.Go("Main Camera", null).AddComponent<AudioSource>();
		GameObject panel = Make.Go("Panel", Make.Go("UI Root", null));
		GameObject go = Make.Go("LoginGame", panel);
		LoginGame login = go.AddComponent<LoginGame>();
		login.progressBoard = Make.Go("ProgressBoard", panel);
		login.progress = Make.Sprite(login.progressBoard, "Progress", "progress");
		login.progress.gameObject.AddComponent<Progress>();
		login.progressLbl = Make.Label(login.progressBoard, "ProgressLabel", string.Empty);
		login.sp = Make.Sprite(panel, "sp", "splash").gameObject;
		login.inPutName = Make.Go("inPutName", panel);
		// The input shows its text through the Label child made on the next line.
		login.inputLbl = Make.Go("Input", login.inPutName).AddComponent<UIInput>();
		login.inputLbl.label = Make.Label(login.inputLbl.gameObject, "Label", string.Empty);
		// Confirm sends confirmClicked to the LoginGame object, not to the name box it sits in.
		login.btn = Make.Button(login.inPutName, "confirm", go, "confirmClicked");
		// The name box is hidden last, after its input and button are wired into login.
		Make.Hidden(login.inPutName);
	}
}
