// The shared pop-ups: the message alert, the shortfall prompt, the quick-purchase board and the streak revive prompt.
using UnityEngine;

public static class AlertPrefabs {
	[Prefabs]
	static void Register() {
		// Alert: AlertScprit grows the "Board" sprite and writes the "Title" label; its button closes it.
		GameObject alert = Make.Go("Alert", null);
		alert.AddComponent<AlertScprit>();
		GameObject board = Make.Sprite(alert, "Board", "Board").gameObject;
		Make.Label(board, "Title", string.Empty);
		Make.Button(board, "AlertConfirm", alert, "conFirmClicked");
		Engine.Prefab("Prefab/Alert", alert);

		// SelectAlert: "not enough gold/medals, get more?" (confirm opens the matching board) or "quit?".
		GameObject select = Make.Go("SelectAlert", null);
		SelectAlert selectAlert = select.AddComponent<SelectAlert>();
		selectAlert._board = Make.Sprite(select, "Board", "Board");
		selectAlert.title = Make.Label(selectAlert._board.gameObject, "Title", string.Empty);
		Make.Button(selectAlert._board.gameObject, "SelectConfirm", select, "confirmClicked");
		Make.Button(selectAlert._board.gameObject, "SelectCancel", select, "cancelClicked");
		Engine.Prefab("Prefab/SelectAlert", select);

		// QuickPurchaseView: five offers tagged 1-5 (gold for medals, or medals by SMS through its own mmCallback), close.
		GameObject quick = Make.Go("QuickPurchaseView", null);
		QuickPurchase purchase = quick.AddComponent<QuickPurchase>();
		purchase.mm = Billing(quick, 1);
		purchase.mm.purchase = purchase;
		board = Make.Sprite(quick, "Board", "Board").gameObject;
		purchase.parent = board;
		Make.Label(board, "QuickTitle", string.Empty);
		for (int i = 1; i <= 5; i++) {
			Make.Label(board, "Cost0" + i, string.Empty);
			Make.Label(board, "Get0" + i, string.Empty);
			Make.Button(board, "Buy0" + i, quick, "ButtonClicked", i.ToString());
		}
		Make.Button(board, "QuickClose", quick, "CloseClicked");
		Common.QuickPurchase = Engine.Prefab("Prefab/QuickPurchaseView", quick);

		// ContinueStreak: revive with gold (the "small" group) or with medals by SMS through its mmCallback; cancel asks again, then goes on.
		GameObject prompt = Make.Go("ContinueStreak", null);
		ContinueStreak streak = prompt.AddComponent<ContinueStreak>();
		streak.mm = Billing(prompt, 3);
		streak.mm.CSObj = streak;
		streak._board = Make.Sprite(prompt, "Board", "Board").gameObject;
		streak.containLbl = Make.Label(streak._board, "StreakText", string.Empty);
		streak.small = Make.Go("Small", streak._board);
		streak.goldLbl = Make.Label(Make.Button(streak.small, "GoldRevive", prompt, "goldClicked"), "Label", string.Empty);
		streak.moneyLbl = Make.Label(Make.Button(streak._board, "MedalRevive", prompt, "moneyClicked"), "Label", string.Empty);
		streak.cancelLbl = Make.Label(Make.Button(streak._board, "StreakCancel", prompt, "cancelClicked"), "Label", "取 消");
		streak.spLabel = Make.Go("SpLabel", streak._board);
		streak.normalLabel = Make.Go("NormalLabel", streak._board);
		Make.Button(streak._board, "StreakClose", prompt, "closeClicked");
		Engine.Prefab("Prefab/ContinueStreak", prompt);
	}

	static mmCallback Billing(GameObject go, int type) {
		mmCallback mm = go.AddComponent<mmCallback>();
		mm.type = type;
		return mm;
	}
}
