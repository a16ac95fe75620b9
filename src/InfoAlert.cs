/*
 * Shows the equipped gun's damage, the plane's missile damage and HP, and the player's record in
 * two labels. The selected ids and tallies come from Globle and its gun and plane lists. Awake
 * loads an atlas and then fills the labels once.
 */
using UnityEngine;

public class InfoAlert : MonoBehaviour {
	public UILabel attribute;
	public UILabel gameInfo;
	
	public UIAtlas _atlas;
	
	void Awake(){
		_atlas 	= Resources.Load("Atlas/UI_A",typeof(UIAtlas)) as UIAtlas;
		initInfo();
	}
	
	public void initInfo(){
		string tempStr = string.Empty;
		
		PlaneData tempPlaneData;
		tempPlaneData = new PlaneData ();
		GunData tempGunData;
		tempGunData = new GunData ();
		
		for (int i=0;i<Globle.allPlanes.Count;i++){
			if(((PlaneData)Globle.allPlanes[i])._id == Globle.usedPlane){
				tempPlaneData = (PlaneData)Globle.allPlanes[i];
			}
		}
		
		for (int i=0;i<Globle.allGuns.Count;i++){
			if (((GunData)Globle.allGuns[i])._id == Globle.usedGun){
				tempGunData = (GunData)Globle.allGuns[i];
			}
		}

		// Stats grow with the upgrade level: damage 10, _lv_b 3 and _lv_b_up 0.1 give
		// 10*(1+0.3)=13, truncated by the int cast. If no id matched above, the default new
		// GunData or PlaneData is used.
		int tempDamage = (int)(tempGunData._damage * (1 + tempGunData._lv_b * tempGunData._lv_b_up));
		int tempPlaneHp = (int)(tempPlaneData._hp * (1 + tempPlaneData._lv_b * tempPlaneData._lv_b_up));
		// The missile id minus 11001 is the items row, so "11006" reads row 5.
		int tempBulletHarm = items.Instance().getInt(int.Parse(tempPlaneData._missilrId)-11001,"itemDamager");
			
		tempStr = string.Format ("{0}\n{1}\n{2}",tempDamage,tempBulletHarm,tempPlaneHp);
		attribute.text = tempStr;
		
		string tempVictory = string.Format ("胜{0}负{1}",Globle.win,Globle.lose);
		string tempVs = string.Format ("胜{0}负{1}", Globle.win_weak,Globle.lose_wrak);
			
		tempStr = string.Format ("{0}\n{1}\n{2}",Globle.streak,tempVictory,Globle.fly_time);
		gameInfo.text = tempStr;
		}
}
