// The invite screen: the top bar and the root menu, so one can go back.
using UnityEngine;

public static class InviteScene {
	[Scene("Invite")]
	static void Build() {
		GameObject panel = Common.UiRoot();
		Common.TopBar(panel);
		Common.RootMenu(panel, "Invite");
	}
}
