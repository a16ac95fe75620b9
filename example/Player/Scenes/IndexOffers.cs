// The main menu's SMS offers (gift packs, plane and gun gifts, first pay), built into IndexScene's panel.
using UnityEngine;

public static class IndexOffers {
	public static void Build(GameObject panel) {
	}
}
