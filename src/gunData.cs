/*
 * Plain data record with no behavior; its public fields fall in two groups separated by a blank
 * line.
 */
using UnityEngine;

public class gunData {
	public int gunId;
	public float firingRate;
	public float damage;
	public float critDamager;
	public float superHeat;
	public int bulletMax;
	public float reloadSpeed;
	public string modelId;
	
	public float useTime;//攻击间隔用到
	public float nowHeat;
	public int nowBullet;
	public float bulletTime;
	public float coolDownTime;
}
