/*
 * Plain value records describe planes, guns, items, missiles, buffs, supply offers and gift packs.
 * Purchase code reads them from global collections, changes fields and writes them back. Because
 * they are structs, any change made to a copy is lost unless the copy is stored back into the same
 * slot.
 */
using UnityEngine;


/// <summary>
/// Gift purchases find a plane by comparing _id as a string, set _hasGet on a copy, then assign
/// that copy back to the list slot.
/// </summary>
public struct PlaneData{
	
	public string _id;
	public string _name;
	public string _missilrId;
	public int _type;
	public string _lv;
	public int _lv_a;
	public int _lv_b;
	public float _lv_a_up;
	public float _lv_b_up;
	public int _cost;
	public int _costType;
	public int _speed;
	public int _hp;
	public int _bulletNum;
	public bool _hasGet;
	public bool _lock;
	public bool _choosed;
	public bool _new;
	public string _modelId;
	public string _material;
	public int _evolutionLv;
	public int _durability;
	public int _durability_full;
	public string _des;

}

/// <summary>
/// Gun grants use the same string _id match and copy-and-write-back step as PlaneData.
/// </summary>
public struct GunData{
	
	public string _id;
	public string _name;
	public string _modelId;
	public int _type;
	public string _lv;
	public int _lv_a;
	public int _lv_b;
	public float _lv_a_up;
	public float _lv_b_up;
	public int _cost;
	public int _costType;
	public bool _new;
	
	public float _speed;
	public float _damage;
	public float _hit;
	public float _hot;
	public bool _hasGet;

	
	public bool _isEquiped;
	
}


public struct ItemData{
	
	public string _id;
	public string _name;
	public string _des;
	/// <summary>
	/// Gift purchases raise _num in place in the global item array; array elements are variables,
	/// so no write-back step is needed there.
	/// </summary>
	public int _num;
	public bool _isEquiped;
	public int _cost;


}

public struct MissileData{
	
	public string _id;
	public string _name;
	public string _des;
	public int _cost;
	public int _num;
	public bool _isEquiped;
	
}

public struct BuffData{


	public string _id;
	public string _name;
	public string _des;
	/// <summary>
	/// Buff counts with _id 11017 and 11018 both go up by 10 or by 5, depending on which gift pack
	/// was bought.
	/// </summary>
	public int _num;
	public int _cost;

}

public struct SuppliesData{


	public string _title;
	public string _contain;
	public string _id;
	public int _cost;
	public int _type;

}

public struct GiftData{

	public int count;
	public int addGold;
	public int addMoney;
	public int costMoney;
	public float costRMB;
	public string name;
	public string id;
	public int[] giftId;
	public int[] giftNum;
	public string mmId;
	
}
