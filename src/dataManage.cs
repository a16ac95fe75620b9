/// <summary>
/// Declares the members a CSV table class implements, and dataManage maps a table name to that
/// class's Instance() under one shared lock, returning null for any name it does not list.
/// </summary>
public abstract class csvDataParent
{
	public abstract void 	print();
	public abstract string[] getKeyArray();
	public abstract string[,] getDataArray();
	public abstract int 	num();
	public abstract int 	keynum();
	public abstract string 	get(int num, string typeName);
	public abstract int 	getInt(int num, string typeName);
	public abstract float 	getFloat(int num, string typeName);
	private int 			getTypeNum(string typeName)	// 得到typeName对应的在数组中的键索引
	{
		return -1;
	}
}


public class dataManage {

	private dataManage(){}

	private static readonly object lockHelper = new object();

	public static csvDataParent Instance(string className)
	{
		// The lock makes concurrent lookups run one at a time, so two threads never call a table's
		// Instance() together.
		lock(lockHelper)
		{
		  if(className == "update")
			return update.Instance();
		else if(className=="plane2")
			return    plane2.Instance();
		else if(className == "plane")
			        return	plane.Instance();
		    else if(className == "machineGun")
				return	machineGun.Instance();
			else if(className == "items")
				return	items.Instance();
			else if(className == "nameList")
				return	nameList.Instance();
		}
		return null;

	}
	
	
	}
