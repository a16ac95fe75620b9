/*
 * Holds a fixed table of 50 level rows with seven string columns as a lazily created singleton,
 * and answers lookups by row index and column name as the plane tables do. Row i has updateLv i +
 * 1 and updateId 14000 + updateLv, so level 23 sits at index 22 with id 14023.
 */
using UnityEngine;
public class update : csvDataParent {

    /// <summary>
    /// The positions here are the column indexes get uses. updateName is text; the other six
    /// columns hold whole numbers that getInt can read.
    /// </summary>
    private string[] _AllKey = new string[]{"updateId","updateLv","updateType","updateName","updateStar","updateAwardGold","updateAwardMoney"};
    /// <summary>
    /// Across the rows, updateType is always 1. updateStar is 0 at level 1, 3 for levels 2 to 22, 4
    /// for levels 23 to 37, and 5 for levels 38 to 50. updateAwardGold never decreases, running
    /// from 0 to 8000. updateAwardMoney is non-zero only at levels 5, 10, 15, 20, 30, 40 and 50,
    /// with values 1, 2, 3, 4, 5, 5 and 5.
    /// </summary>
    private string[,] _DataArray = new string[,]{ {
        "14001",
        "1",
        "1",
        "新兵",
        "0",
        "0",
        "0"},
        {
        "14002",
        "2",
        "1",
        "列兵IV",
        "3",
        "2000",
        "0"},
        {
        "14003",
        "3",
        "1",
        "列兵III",
        "3",
        "2500",
        "0"},
        {
        "14004",
        "4",
        "1",
        "列兵II",
        "3",
        "2650",
        "0"},
        {
        "14005",
        "5",
        "1",
        "列兵I",
        "3",
        "2800",
        "1"},
        {
        "14006",
        "6",
        "1",
        "三等兵",
        "3",
        "3000",
        "0"},
        {
        "14007",
        "7",
        "1",
        "二等兵",
        "3",
        "3200",
        "0"},
        {
        "14008",
        "8",
        "1",
        "一等兵",
        "3",
        "3400",
        "0"},
        {
        "14009",
        "9",
        "1",
        "兵长",
        "3",
        "3600",
        "0"},
        {
        "14010",
        "10",
        "1",
        "下士",
        "3",
        "3800",
        "2"},
        {
        "14011",
        "11",
        "1",
        "中士",
        "3",
        "4000",
        "0"},
        {
        "14012",
        "12",
        "1",
        "上士",
        "3",
        "4200",
        "0"},
        {
        "14013",
        "13",
        "1",
        "军士长",
        "3",
        "4400",
        "0"},
        {
        "14014",
        "14",
        "1",
        "准尉III",
        "3",
        "4600",
        "0"},
        {
        "14015",
        "15",
        "1",
        "准尉II",
        "3",
        "4800",
        "3"},
        {
        "14016",
        "16",
        "1",
        "准尉I",
        "3",
        "5000",
        "0"},
        {
        "14017",
        "17",
        "1",
        "少尉III",
        "3",
        "5000",
        "0"},
        {
        "14018",
        "18",
        "1",
        "少尉II",
        "3",
        "5000",
        "0"},
        {
        "14019",
        "19",
        "1",
        "少尉I",
        "3",
        "5000",
        "0"},
        {
        "14020",
        "20",
        "1",
        "中尉III",
        "3",
        "5000",
        "4"},
        {
        "14021",
        "21",
        "1",
        "中尉II",
        "3",
        "5500",
        "0"},
        {
        "14022",
        "22",
        "1",
        "中尉I",
        "3",
        "5500",
        "0"},
        {
        "14023",
        "23",
        "1",
        "上尉III",
        "4",
        "5500",
        "0"},
        {
        "14024",
        "24",
        "1",
        "上尉II",
        "4",
        "5500",
        "0"},
        {
        "14025",
        "25",
        "1",
        "上尉I",
        "4",
        "5500",
        "0"},
        {
        "14026",
        "26",
        "1",
        "少校III",
        "4",
        "6000",
        "0"},
        {
        "14027",
        "27",
        "1",
        "少校II",
        "4",
        "6000",
        "0"},
        {
        "14028",
        "28",
        "1",
        "少校I",
        "4",
        "6000",
        "0"},
        {
        "14029",
        "29",
        "1",
        "中校III",
        "4",
        "6000",
        "0"},
        {
        "14030",
        "30",
        "1",
        "中校II",
        "4",
        "6000",
        "5"},
        {
        "14031",
        "31",
        "1",
        "中校I",
        "4",
        "6500",
        "0"},
        {
        "14032",
        "32",
        "1",
        "上校III",
        "4",
        "6500",
        "0"},
        {
        "14033",
        "33",
        "1",
        "上校II",
        "4",
        "6500",
        "0"},
        {
        "14034",
        "34",
        "1",
        "上校I",
        "4",
        "6500",
        "0"},
        {
        "14035",
        "35",
        "1",
        "准将III",
        "4",
        "6500",
        "0"},
        {
        "14036",
        "36",
        "1",
        "准将II",
        "4",
        "7000",
        "0"},
        {
        "14037",
        "37",
        "1",
        "准将I",
        "4",
        "7000",
        "0"},
        {
        "14038",
        "38",
        "1",
        "少将III",
        "5",
        "7000",
        "0"},
        {
        "14039",
        "39",
        "1",
        "少将II",
        "5",
        "7000",
        "0"},
        {
        "14040",
        "40",
        "1",
        "少将I",
        "5",
        "7000",
        "5"},
        {
        "14041",
        "41",
        "1",
        "中将III",
        "5",
        "8000",
        "0"},
        {
        "14042",
        "42",
        "1",
        "中将II",
        "5",
        "8000",
        "0"},
        {
        "14043",
        "43",
        "1",
        "中将I",
        "5",
        "8000",
        "0"},
        {
        "14044",
        "44",
        "1",
        "上将III",
        "5",
        "8000",
        "0"},
        {
        "14045",
        "45",
        "1",
        "上将II",
        "5",
        "8000",
        "0"},
        {
        "14046",
        "46",
        "1",
        "上将I",
        "5",
        "8000",
        "0"},
        {
        "14047",
        "47",
        "1",
        "元帅IV",
        "5",
        "8000",
        "0"},
        {
        "14048",
        "48",
        "1",
        "元帅III",
        "5",
        "8000",
        "0"},
        {
        "14049",
        "49",
        "1",
        "元帅II",
        "5",
        "8000",
        "0"},
        {
        "14050",
        "50",
        "1",
        "元帅I",
        "5",
        "8000",
        "5"}};

    /// <summary>
    /// The constructor is private, so every caller shares the single table from Instance.
    /// </summary>
    private update() { }
    private static volatile update _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// The first call builds the table under the lock, re-checking for null there so two racing
    /// threads do not both build it. Later calls return the stored instance without locking.
    /// </summary>
    public static update Instance()
    {
        if (_instance == null) {
            lock (lockHelper)
            {
                if (_instance == null)
                    _instance = new update();
            }
        }
        return _instance;
    }
    /// <summary>
    /// Writes every row to the Debug log, 50 lines, each headed by its row index.
    /// </summary>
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
    /// Returns the key array itself, so an edited name changes which column get finds from then on.
    /// </summary>
    public override string[] getKeyArray(){
        return _AllKey;
    }
  
    /// <summary>
    /// Returns the data array itself, so edits by a caller are seen by all later lookups.
    /// </summary>
    public override string[,] getDataArray(){
        return _DataArray;
    }
  
    /// <summary>
    /// Returns 50 for this data. Because levels run 1 to 50 in order, num() is also the highest
    /// updateLv.
    /// </summary>
    public override int num(){
        return _DataArray.GetLength(0);
    }
    public override int keynum(){
        return _AllKey.Length;
    }
    /// <summary>
    /// Returns the first index whose name equals typeName exactly, or -1 otherwise; a wrong-case
    /// name such as "updatelv" ends up at -1.
    /// </summary>
    private int getTypeNum(string typeName){
        for (int i = 0; i < keynum(); i++) {
            if (_AllKey[i] == typeName) {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// For an unknown column this logs and returns "-1", which getInt turns into -1 and which could
    /// be read as data. An index outside 0 to 49 throws instead.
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
    /// int.Parse reads the digit columns directly; on updateName it throws FormatException.
    /// </summary>
    public override int getInt(int num,string typeName){
        string temps = get(num, typeName);
        return int.Parse(temps);
    }
    /// <summary>
    /// No column in this table holds decimals, but getFloat still reads whole numbers, for example
    /// 5500 from updateAwardGold at index 20.
    /// </summary>
    public override float getFloat(int num,string typeName){
        string temps = get(num, typeName);
        return float.Parse(temps, System.Globalization.CultureInfo.InvariantCulture);
    }
   
}
