/*
 * Plain data record with an ID, two flags and a string.
 */
using UnityEngine;

public class itemsState {

	public int ID;
	public bool bNull;
	public string show;
	public bool bUse;
}
