/*
 * Plain data record of public item fields, with no behavior.
 */
using UnityEngine;

public class itemData {
	public int itemId;
	public int effectType;
	public float cd;
	public int range;
	public int useType;
	public int useMax;
	public float value;
	public float useTime;
}
