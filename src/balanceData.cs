/*
 * Plain data record of public float fields and one int field.
 */
using UnityEngine;

public class balanceData {
	public float gunAllHurt;
	public float shellAllHurt;
	public float gunAllHit;
	public float shellAllHit;
	public float hitNumber;
	public float aimNumber;
	public int criticalNumber;
}
