/*
 * Holds a fixed table of six plane rows with 21 string columns as a lazily created singleton, and
 * answers lookups by row index and column name. Values are stored as text, and getInt and getFloat
 * parse whatever string get finds.
 */
using UnityEngine;
public class plane : csvDataParent {

    /// <summary>
    /// These are the column names in the order of the columns of _DataArray. get uses a name's
    /// position here as the column index, so the two must stay aligned.
    /// </summary>
    private string[] _AllKey = new string[]{"planeId","planeName","planeType","planeVlue","weaponsId","planeHp","speed","hpLv","speedLv","needGold","needMoney","planeLock","planeWear","hpUpgrade","speedUpgrade","modelId","chartletId","lockType","bombLoad","followSpeed","followAngleSpeed"};
    /// <summary>
    /// Rows are addressed by position, not by planeId; for example, row 2 holds planeId 12005.
    /// </summary>
    private string[,] _DataArray = new string[,]{ {
        "12001",
        "角斗士-MKI",
        "3",
        "C",
        "11001",
        "1488",
        "1240",
        "0",
        "0",
        "0",
        "0",
        "0",
        "15",
        "0.1",
        "0.1",
        "fighter_01",
        "fighter_12456_1",
        "0",
        "1",
        "5",
        "1"},
        {
        "12002",
        "角斗士-MKII1",
        "1",
        "B",
        "11001",
        "1488",
        "1488",
        "0",
        "0",
        "35000",
        "0",
        "10",
        "20",
        "0.1",
        "0.1",
        "fighter_01",
        "fighter_12456_1",
        "1",
        "2",
        "6.25",
        "1.9"},
        {
        "12005",
        "P-36B1",
        "1",
        "A",
        "11001",
        "1860",
        "1860",
        "0",
        "0",
        "70000",
        "0",
        "20",
        "25",
        "0.1",
        "0.1",
        "fighter_01",
        "fighter_12456_1",
        "1",
        "2",
        "8.15",
        "3.25"},
        {
        "12008",
        "喷火-A1",
        "1",
        "S",
        "11001",
        "2170",
        "2170",
        "0",
        "0",
        "99000",
        "0",
        "30",
        "30",
        "0.1",
        "0.1",
        "fighter_01",
        "fighter_12456_1",
        "1",
        "3",
        "10.04",
        "4.6"},
        {
        "12011",
        "BF110-C1",
        "1",
        "SS",
        "11001",
        "2532",
        "2532",
        "0",
        "0",
        "130000",
        "0",
        "40",
        "40",
        "0.1",
        "0.1",
        "fighter_01",
        "fighter_12456_1",
        "1",
        "4",
        "12.56",
        "6.4"},
        {
        "12017",
        "P-55",
        "2",
        "U",
        "11001",
        "2954",
        "3446",
        "0",
        "0",
        "0",
        "210",
        "12",
        "50",
        "0.1",
        "0.1",
        "fighter_01",
        "fighter_12456_1",
        "6",
        "5",
        "16.34",
        "9.15"}};

    private plane() { }
    private static volatile plane _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked locking: the volatile field and the second null test inside the lock keep
    /// concurrent first calls from creating two instances.
    /// </summary>
    public static plane Instance()
    {
        if (_instance == null) {
            lock (lockHelper)
            {
                if (_instance == null)
                    _instance = new plane();
            }
        }
        return _instance;
    }
    public override void print(){
    
        int row = _DataArray.GetLength(0);
        int col = _DataArray.GetLength(1);
        for (int i = 0; i < row; i++) {
            string temps = i + "row: ";
            for (int j = 0; j < col; j++) {
                temps += _DataArray[i, j] + " ";
            }
            Debug.Log(temps);
        }
    }
  
    /// <summary>
    /// Returns the array itself rather than a copy, so a caller that writes to it changes the table
    /// for every user.
    /// </summary>
    public override string[] getKeyArray(){
        return _AllKey;
    }
  
    /// <summary>
    /// This is also the live array, so any cell a caller changes is what later lookups return.
    /// </summary>
    public override string[,] getDataArray(){
        return _DataArray;
    }
  
    public override int num(){
        return _DataArray.GetLength(0);
    }
    public override int keynum(){
        return _AllKey.Length;
    }
    private int getTypeNum(string typeName){
        for (int i = 0; i < keynum(); i++) {
            if (_AllKey[i] == typeName) {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// A name missing from _AllKey logs an error and yields "-1", which getInt and getFloat turn
    /// into -1. A row outside 0 to num() − 1 throws IndexOutOfRangeException instead.
    /// </summary>
    public override string get(int num,string typeName){
        int keyNum = getTypeNum(typeName);
        if (keyNum == -1) {
            Debug.Log(typeName + "   " + num + "  error");
            return "-1";
        }
        return _DataArray[num, keyNum];
    }
    /// <summary>
    /// Throws FormatException on text columns such as planeName or planeVlue, and on decimals like
    /// the 0.1 in hpUpgrade; use getFloat for those.
    /// </summary>
    public override int getInt(int num,string typeName){
        string temps = get(num, typeName);
        return int.Parse(temps);
    }
    public override float getFloat(int num,string typeName){
        string temps = get(num, typeName);
        // The invariant culture makes "0.1" parse as 0.1 even where the device uses a comma as its
        // decimal separator.
        return float.Parse(temps, System.Globalization.CultureInfo.InvariantCulture);
    }
   
}
