/*
 * Plain data record with no behavior; nowHp stands apart from the other fields.
 */
using UnityEngine;

public class planeData {
	public int planeId;
	public int gunId;
	public int shellId;
	public float maxHp;
	public float speed;
	public float hardiness;
	public string modelId;
	public string chartletId;
	public float followSpeed;
	public float followAngleSpeed;
	
	public float nowHp;
}
