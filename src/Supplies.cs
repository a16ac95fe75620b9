/*
 * Builds the supplies shop: Awake fills Globle.allSupplies with 14 generated entries, then Start
 * builds a horizontal scroll view whose grid holds one SuppliesCell prefab per entry. Start reads
 * allSupplies by index 0 to 13, so it relies on Awake having run first.
 */
using UnityEngine;

public class Supplies : MonoBehaviour {
	public UIScrollBar scrollbar;

	private GameObject _pre;
	// Use this for initialization
	void Awake () {
		// Awake refills the shared Globle.allSupplies with 14 rows each time it runs.
		Globle.allSupplies.Clear();
		for(int i=0;i<14;i++)
		{
			SuppliesData _supply = new SuppliesData();
			_supply._title = "supply" + i;
			_supply._contain = "supply" + i;
			_supply._cost = 10 + i;
			// Entries 0 to 10 get type 0 and entries 11 to 13 get type 1, which SuppliesCell shows
			// with other sprites.
			if(i < 11)
			{
				_supply._type = 0;
			}
			else
			{
				_supply._type = 1;
			}
			Globle.allSupplies.Add(_supply);
		}
	}
	
	void Start () {
		_pre = Resources.Load("Prefab/SuppliesCell", typeof(GameObject)) as GameObject;

		UIScrollView scrollView = NGUITools.AddChild<UIScrollView>(this.gameObject);

		scrollView.movement = UIScrollView.Movement.Horizontal;
		scrollView.GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
		scrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 1260, 440);
		scrollView.GetComponent<UIPanel> ().depth = 5;
	
		scrollView.disableDragIfFits = true;
		scrollView.horizontalScrollBar = scrollbar;

		scrollView.showScrollBars = UIScrollView.ShowCondition.Always;

		// UIGrid用于对创建出来的格子的自动化排列
		UIGrid grid = NGUITools.AddChild<UIGrid>(scrollView.gameObject);
		grid.cellWidth = 350;
		grid.cellHeight = 418;
		for(int i = 0; i < 14; i++) {
			GameObject button = NGUITools.AddChild(grid.gameObject, _pre);
			button.name = string.Format("cell{0}", i + 1);
			button.transform.localScale = new Vector3(1f, 1f, 1);
			// The number passed is one more than the list index, so entry 0 builds cell1 with tag
			// 1 and entry 13 builds cell14 with tag 14.
			button.GetComponent<SuppliesCell>().initCell((SuppliesData)(Globle.allSupplies[i]), i+1);
		}
		scrollView.transform.localPosition = new Vector3 (-450, 15, 0);
		// The panel moves 450 left while its clip offset moves 450 right, so the 1260-wide clip
		// window stays centred on this object while the content shifts left.
		scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(450, 0);
	}
}
