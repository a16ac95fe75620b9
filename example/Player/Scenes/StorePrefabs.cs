// The store's prefab: a supplies cell (title, text, price, cost type and its buy button).
using UnityEngine;

public static class StorePrefabs {
	[Prefabs]
	static void Register() {
		// Type 0 keeps these sprites (medals); SuppliesCell swaps them for gold on type 1.
		GameObject cell = Make.Go("SuppliesCell", null);
		SuppliesCell script = cell.AddComponent<SuppliesCell>();
		script._title = Make.Label(cell, "Title", string.Empty);
		script._contain = Make.Label(cell, "Contain", string.Empty);
		script._cost = Make.Label(cell, "Cost", string.Empty);
		script._type = Make.Sprite(cell, "CostType", "Icon_Merit");
		GameObject buy = Make.Button(cell, "Buy", cell, "purchase");
		script._btnBcak = buy.GetComponent<UISprite>();
		script._btnBcak.spriteName = "ButtonB_001";
		script._btn = buy.GetComponent<UIButton>();
		Engine.Prefab("Prefab/SuppliesCell", cell);
	}
}
