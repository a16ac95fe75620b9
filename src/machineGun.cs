/*
 * Serves a fixed table of machine gun rows held as strings through one shared instance. A column
 * name is turned into a column index by its position in the key list, and a row number picks the
 * row. get returns the raw text, and getInt and getFloat parse that text.
 */
using UnityEngine;

public class machineGun : csvDataParent
{
	/// <summary>
	/// The position of each name here is its column index in _DataArray, so both arrays must keep
	/// the same order and the same count of 20.
	/// </summary>
	string[] _AllKey = 
	{
		"machineGunId",
		"machineGunName",
		"machineGunValue",
		"machineGunLv",
		"firingRate",
		"damage",
		"critDamager",
		"superheat",
		"damagerLv",
		"superHeatLv",
		"needGold",
		"needMoney",
		"machineGunLock",
		"damageUpgrade",
		"heatUpgrade",
		"bulletMax",
		"reloadSpeed",
		"lockType",
		"modelId",
		"isShock"
	};

	/// <summary>
	/// Each row is one gun, and the row index is the num passed to get.
	/// </summary>
	string[,] _DataArray = 
	{
		{"10001","通用轻机枪","1","C","13.05","21","0","6.9","0","0","0","0","-1","0.1","0.1","450","3","0","gun01_animation","0"},
		{"10002","眼镜蛇轻机枪","1","B","20.3","24.5","0","8.05","0","0","0","110","-1","0.1","0.1","450","3","0","gun02_animation","0"},
		{"10004","复仇者重机枪","1","A","24.65","28","0","9.2","0","0","0","150","-1","0.1","0.1","450","3","0","gun04_animation","0"},
		{"10007","地狱之火重机枪","1","S","26.1","38.5","0","13.8","0","0","0","210","-1","0.1","0.1","450","3","0","gun07_animation","0"},
		{"10011","马克芯重机枪","1","SS","35.0625","38","0","13.23","0","0","0","0","100","0.1","0.1","450","3","0","-1","0"},
	};

	private machineGun()
	{
	}

	private static volatile machineGun _instance = null;
	private static readonly object lockHelper = new object();
	/// <summary>
	/// The outer null test skips the lock once the instance exists. The inner test stops two
	/// threads that both saw null from each building an instance.
	/// </summary>
	public static machineGun Instance()
	{
		if (_instance == null)
		{
			lock (lockHelper)
			{
				if (_instance == null)
				{
					_instance = new machineGun();
				}
			}
		}
		
		return _instance;
	}

	public override void print()
	{
		int rows = _DataArray.GetLength(0);
		int col = _DataArray.GetLength(1);
		
		for(int i = 0; i < rows; ++i)
		{
			string logStr = i + "row: ";
			for(int j = 0; j < col; ++j)
			{
				logStr = logStr + _DataArray[i, j] + " ";
			}
			
			Debug.Log(logStr);
		}
	}
	
	public override string[] getKeyArray()
	{
		// The array itself is returned, so a caller that writes into it changes the shared table.
		return _AllKey;
	}
	
	public override string[,] getDataArray()
	{
		return _DataArray;
	}
	
	//返回有多少条数据
	public override int num()
	{
		return _DataArray.GetLength(0);
	}
	
	//返回有多少个属性
	public override int keynum()
	{
		return _AllKey.Length;
	}
	
	//查找属性对应的列序号
	//属性存在返回序号
	//属性不存在返回-1
	private int getTypeNum(string typeName)
	{
		// A linear scan where the first match wins, so "damage" gives 5.
		for(int i = 0; i < keynum(); ++i)
		{
			if(_AllKey[i] == typeName)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	//获取数据
	//如果num超出数据范围，会引起IndexOutOfRange异常
	//如果typeName不存在，返回值为"-1"
	public override string get(int num, string typeName)
	{
		int type = getTypeNum(typeName);
		if(type == -1)
		{
			Debug.Log(typeName + "   " + num + "  error");
			return "-1";
		}
		
		// For example, get(1, "damage") finds column 5 and returns "24.5".
		return _DataArray[num, type];
	}
	
	//在Get的基础上，进行类型转换为int
	public override int getInt(int num, string typeName)
	{
		// An unknown column comes back as "-1", which parses to -1 without throwing. Decimal text
		// such as "13.05" throws FormatException.
		string valueStr = get(num, typeName);
		return int.Parse(valueStr);
	}
	
	//在Get的基础上，进行类型转换为float
	public override float getFloat(int num, string typeName)
	{
		string valueStr = get(num, typeName);
		// Dot decimals such as "13.05" are read the same whatever the device culture;
		// "gun01_animation" in a numeric column throws FormatException.
		return float.Parse(valueStr, System.Globalization.CultureInfo.InvariantCulture);
	}
}
