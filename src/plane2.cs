/*
 * Holds a fixed table of 80 plane rows with 8 string columns as a lazily created singleton, and
 * answers lookups by row index and column name. The rows come in 20 blocks of four. Within a
 * block, planeName, planeHp, speed, needGold, needMoney and chartletId are the same, and only the
 * last digit of planeId and the describe text change. get returns the raw text, and getInt and
 * getFloat parse it.
 */
using UnityEngine;
/// <summary>
/// Implements the csvDataParent members, so code written against that base type can read this table
/// like any other.
/// </summary>
public class plane2 : csvDataParent {

    /// <summary>
    /// The column order must match every row of _DataArray, because get maps a name to its index
    /// here. Adding a key means adding a value at the same position in all 80 rows.
    /// </summary>
    private string[] _AllKey = new string[]{"planeId","planeName","planeHp","speed","needGold","needMoney","chartletId","describe"};
    /// <summary>
    /// planeId equals 120000 + block × 10 + digit, with blocks 1 to 20 and digits 1 to 4, so index
    /// = (block − 1) × 4 + (digit − 1); for 120072 that is 6 × 4 + 1 = 25, and 120204 is the last
    /// row, 79. In every row exactly one of needGold and needMoney is non-zero, for example 10000
    /// and 0 in block 1, or 0 and 4 in block 3. describe holds one text in rows ending in 1 or 3
    /// and a longer text, with a run of spaces inside, in rows ending in 2 or 4.
    /// </summary>
    private string[,] _DataArray = new string[,]{ {
        "120011",
        "角斗士-MKI",
        "1488",
        "1240",
        "10000",
        "0",
        "fighter_12456_1",
        "飞机速度+3.41%"},
        {
        "120012",
        "角斗士-MKI",
        "1488",
        "1240",
        "10000",
        "0",
        "fighter_12456_1",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120013",
        "角斗士-MKI",
        "1488",
        "1240",
        "10000",
        "0",
        "fighter_12456_1",
        "飞机速度+3.41%"},
        {
        "120014",
        "角斗士-MKI",
        "1488",
        "1240",
        "10000",
        "0",
        "fighter_12456_1",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120021",
        "角斗士-MKII1",
        "1488",
        "1488",
        "35000",
        "0",
        "fighter_12456_4",
        "飞机速度+3.41%"},
        {
        "120022",
        "角斗士-MKII1",
        "1488",
        "1488",
        "35000",
        "0",
        "fighter_12456_4",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120023",
        "角斗士-MKII1",
        "1488",
        "1488",
        "35000",
        "0",
        "fighter_12456_4",
        "飞机速度+3.41%"},
        {
        "120024",
        "角斗士-MKII1",
        "1488",
        "1488",
        "35000",
        "0",
        "fighter_12456_4",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120031",
        "P-36A",
        "1488",
        "1736",
        "0",
        "4",
        "fighter_378_3",
        "飞机速度+3.41%"},
        {
        "120032",
        "P-36A",
        "1488",
        "1736",
        "0",
        "4",
        "fighter_378_3",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120033",
        "P-36A",
        "1488",
        "1736",
        "0",
        "4",
        "fighter_378_3",
        "飞机速度+3.41%"},
        {
        "120034",
        "P-36A",
        "1488",
        "1736",
        "0",
        "4",
        "fighter_378_3",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120041",
        "角斗士-MKII2",
        "1736",
        "1488",
        "0",
        "4",
        "fighter_12456_2",
        "飞机速度+3.41%"},
        {
        "120042",
        "角斗士-MKII2",
        "1736",
        "1488",
        "0",
        "4",
        "fighter_12456_2",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120043",
        "角斗士-MKII2",
        "1736",
        "1488",
        "0",
        "4",
        "fighter_12456_2",
        "飞机速度+3.41%"},
        {
        "120044",
        "角斗士-MKII2",
        "1736",
        "1488",
        "0",
        "4",
        "fighter_12456_2",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120051",
        "P-36B1",
        "1860",
        "1860",
        "70000",
        "0",
        "fighter_378_8",
        "飞机速度+3.41%"},
        {
        "120052",
        "P-36B1",
        "1860",
        "1860",
        "70000",
        "0",
        "fighter_378_8",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120053",
        "P-36B1",
        "1860",
        "1860",
        "70000",
        "0",
        "fighter_378_8",
        "飞机速度+3.41%"},
        {
        "120054",
        "P-36B1",
        "1860",
        "1860",
        "70000",
        "0",
        "fighter_378_8",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120061",
        "P-36B2",
        "1860",
        "2170",
        "0",
        "7",
        "fighter_378_7",
        "飞机速度+3.41%"},
        {
        "120062",
        "P-36B2",
        "1860",
        "2170",
        "0",
        "7",
        "fighter_378_7",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120063",
        "P-36B2",
        "1860",
        "2170",
        "0",
        "7",
        "fighter_378_7",
        "飞机速度+3.41%"},
        {
        "120064",
        "P-36B2",
        "1860",
        "2170",
        "0",
        "7",
        "fighter_378_7",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120071",
        "角斗士-MKIII",
        "2170",
        "1860",
        "0",
        "7",
        "fighter_12456_6",
        "飞机速度+3.41%"},
        {
        "120072",
        "角斗士-MKIII",
        "2170",
        "1860",
        "0",
        "7",
        "fighter_12456_6",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120073",
        "角斗士-MKIII",
        "2170",
        "1860",
        "0",
        "7",
        "fighter_12456_6",
        "飞机速度+3.41%"},
        {
        "120074",
        "角斗士-MKIII",
        "2170",
        "1860",
        "0",
        "7",
        "fighter_12456_6",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120081",
        "喷火-A1",
        "2170",
        "2170",
        "99000",
        "0",
        "fighter_9.11.12_11",
        "飞机速度+3.41%"},
        {
        "120082",
        "喷火-A1",
        "2170",
        "2170",
        "99000",
        "0",
        "fighter_9.11.12_11",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120083",
        "喷火-A1",
        "2170",
        "2170",
        "99000",
        "0",
        "fighter_9.11.12_11",
        "飞机速度+3.41%"},
        {
        "120084",
        "喷火-A1",
        "2170",
        "2170",
        "99000",
        "0",
        "fighter_9.11.12_11",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120091",
        "喷火-A2",
        "2170",
        "2532",
        "0",
        "11",
        "fighter_9.11.12_9",
        "飞机速度+3.41%"},
        {
        "120092",
        "喷火-A2",
        "2170",
        "2532",
        "0",
        "11",
        "fighter_9.11.12_9",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120093",
        "喷火-A2",
        "2170",
        "2532",
        "0",
        "11",
        "fighter_9.11.12_9",
        "飞机速度+3.41%"},
        {
        "120094",
        "喷火-A2",
        "2170",
        "2532",
        "0",
        "11",
        "fighter_9.11.12_9",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120101",
        "BF110-B",
        "2532",
        "2170",
        "0",
        "11",
        "fighter_10.13.22_10",
        "飞机速度+3.41%"},
        {
        "120102",
        "BF110-B",
        "2532",
        "2170",
        "0",
        "11",
        "fighter_10.13.22_10",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120103",
        "BF110-B",
        "2532",
        "2170",
        "0",
        "11",
        "fighter_10.13.22_10",
        "飞机速度+3.41%"},
        {
        "120104",
        "BF110-B",
        "2532",
        "2170",
        "0",
        "11",
        "fighter_10.13.22_10",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120111",
        "BF110-C1",
        "2532",
        "2532",
        "130000",
        "0",
        "fighter_10.13.22_22",
        "飞机速度+3.41%"},
        {
        "120112",
        "BF110-C1",
        "2532",
        "2532",
        "130000",
        "0",
        "fighter_10.13.22_22",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120113",
        "BF110-C1",
        "2532",
        "2532",
        "130000",
        "0",
        "fighter_10.13.22_22",
        "飞机速度+3.41%"},
        {
        "120114",
        "BF110-C1",
        "2532",
        "2532",
        "130000",
        "0",
        "fighter_10.13.22_22",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120121",
        "喷火-B",
        "2532",
        "2954",
        "0",
        "15",
        "fighter_9.11.12_12",
        "飞机速度+3.41%"},
        {
        "120122",
        "喷火-B",
        "2532",
        "2954",
        "0",
        "15",
        "fighter_9.11.12_12",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120123",
        "喷火-B",
        "2532",
        "2954",
        "0",
        "15",
        "fighter_9.11.12_12",
        "飞机速度+3.41%"},
        {
        "120124",
        "喷火-B",
        "2532",
        "2954",
        "0",
        "15",
        "fighter_9.11.12_12",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120131",
        "BF110-C2",
        "2954",
        "2532",
        "0",
        "15",
        "fighter_10.13.22_13",
        "飞机速度+3.41%"},
        {
        "120132",
        "BF110-C2",
        "2954",
        "2532",
        "0",
        "15",
        "fighter_10.13.22_13",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120133",
        "BF110-C2",
        "2954",
        "2532",
        "0",
        "15",
        "fighter_10.13.22_13",
        "飞机速度+3.41%"},
        {
        "120134",
        "BF110-C2",
        "2954",
        "2532",
        "0",
        "15",
        "fighter_10.13.22_13",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120141",
        "P-47",
        "2110",
        "3376",
        "0",
        "15",
        "fighter_16",
        "飞机速度+3.41%"},
        {
        "120142",
        "P-47",
        "2110",
        "3376",
        "0",
        "15",
        "fighter_16",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120143",
        "P-47",
        "2110",
        "3376",
        "0",
        "15",
        "fighter_16",
        "飞机速度+3.41%"},
        {
        "120144",
        "P-47",
        "2110",
        "3376",
        "0",
        "15",
        "fighter_16",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120151",
        "伊-153",
        "3376",
        "2110",
        "0",
        "15",
        "fighter_15",
        "飞机速度+3.41%"},
        {
        "120152",
        "伊-153",
        "3376",
        "2110",
        "0",
        "15",
        "fighter_15",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120153",
        "伊-153",
        "3376",
        "2110",
        "0",
        "15",
        "fighter_15",
        "飞机速度+3.41%"},
        {
        "120154",
        "伊-153",
        "3376",
        "2110",
        "0",
        "15",
        "fighter_15",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120161",
        "福克",
        "3200",
        "3200",
        "0",
        "21",
        "fighter_21",
        "飞机速度+3.41%"},
        {
        "120162",
        "福克",
        "3200",
        "3200",
        "0",
        "21",
        "fighter_21",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120163",
        "福克",
        "3200",
        "3200",
        "0",
        "21",
        "fighter_21",
        "飞机速度+3.41%"},
        {
        "120164",
        "福克",
        "3200",
        "3200",
        "0",
        "21",
        "fighter_21",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120171",
        "P-55",
        "2954",
        "3446",
        "0",
        "21",
        "fighter_18",
        "飞机速度+3.41%"},
        {
        "120172",
        "P-55",
        "2954",
        "3446",
        "0",
        "21",
        "fighter_18",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120173",
        "P-55",
        "2954",
        "3446",
        "0",
        "21",
        "fighter_18",
        "飞机速度+3.41%"},
        {
        "120174",
        "P-55",
        "2954",
        "3446",
        "0",
        "21",
        "fighter_18",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120181",
        "眼镜蛇",
        "3446",
        "2954",
        "0",
        "21",
        "fighter_17",
        "飞机速度+3.41%"},
        {
        "120182",
        "眼镜蛇",
        "3446",
        "2954",
        "0",
        "21",
        "fighter_17",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120183",
        "眼镜蛇",
        "3446",
        "2954",
        "0",
        "21",
        "fighter_17",
        "飞机速度+3.41%"},
        {
        "120184",
        "眼镜蛇",
        "3446",
        "2954",
        "0",
        "21",
        "fighter_17",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120191",
        "P-38",
        "3939",
        "2462",
        "0",
        "21",
        "fighter_19",
        "飞机速度+3.41%"},
        {
        "120192",
        "P-38",
        "3939",
        "2462",
        "0",
        "21",
        "fighter_19",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120193",
        "P-38",
        "3939",
        "2462",
        "0",
        "21",
        "fighter_19",
        "飞机速度+3.41%"},
        {
        "120194",
        "P-38",
        "3939",
        "2462",
        "0",
        "21",
        "fighter_19",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120201",
        "九一式",
        "2462",
        "3939",
        "0",
        "21",
        "fighter_20",
        "飞机速度+3.41%"},
        {
        "120202",
        "九一式",
        "2462",
        "3939",
        "0",
        "21",
        "fighter_20",
        "飞机速度+6.71%           飞机耐力+8.5%"},
        {
        "120203",
        "九一式",
        "2462",
        "3939",
        "0",
        "21",
        "fighter_20",
        "飞机速度+3.41%"},
        {
        "120204",
        "九一式",
        "2462",
        "3939",
        "0",
        "21",
        "fighter_20",
        "飞机速度+6.71%           飞机耐力+8.5%"}};

    /// <summary>
    /// The constructor is private, so Instance is the only way to get the table.
    /// </summary>
    private plane2() { }
    /// <summary>
    /// The field is volatile so that the unlocked first test in Instance does not see a reference
    /// to a table that is not yet fully built.
    /// </summary>
    private static volatile plane2 _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Creates the instance on the first call and returns the same one afterwards. The second null
    /// test inside the lock stops two threads that both passed the first test from each building a
    /// table.
    /// </summary>
    public static plane2 Instance()
    {
        if (_instance == null) {
            lock (lockHelper)
            {
                if (_instance == null)
                    _instance = new plane2();
            }
        }
        return _instance;
    }
    /// <summary>
    /// Logs one Debug line per row: the row index followed by "row: ", then the values separated by
    /// spaces. With 80 rows this gives 80 log lines.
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
    /// Returns the live key array, not a copy. Changing an entry renames that column for all later
    /// get calls.
    /// </summary>
    public override string[] getKeyArray(){
        return _AllKey;
    }
  
    /// <summary>
    /// Returns the live data array, so writing a cell changes what every later lookup returns.
    /// </summary>
    public override string[,] getDataArray(){
        return _DataArray;
    }
  
    /// <summary>
    /// Returns the row count, 80 here; valid row arguments to get are 0 to num() − 1.
    /// </summary>
    public override int num(){
        return _DataArray.GetLength(0);
    }
    /// <summary>
    /// Returns the column count, 8 here, which getTypeNum uses as its search bound.
    /// </summary>
    public override int keynum(){
        return _AllKey.Length;
    }
    /// <summary>
    /// A linear, case-sensitive search that returns the first exact match, or -1 when the name is
    /// absent. For example, "planeType" gives -1 because this table has no such column, though the
    /// plane table has one.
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
    /// The column is looked up first, so a bad name logs and yields "-1" even when num is out of
    /// range. With a valid name, a num outside 0 to 79 throws IndexOutOfRangeException.
    /// </summary>
    public override string get(int num,string typeName){
        int keyNum = getTypeNum(typeName);
        if (keyNum == -1) {
            // The log line names the column and the row, so a misspelt name can be traced to its
            // call.
            Debug.Log(typeName + "   " + num + "  error");
            return "-1";
        }
        return _DataArray[num, keyNum];
    }
    /// <summary>
    /// Suits planeId, planeHp, speed, needGold and needMoney. planeName, chartletId and describe
    /// are not integers, so int.Parse throws FormatException on them; an unknown column name gives
    /// -1.
    /// </summary>
    public override int getInt(int num,string typeName){
        string temps = get(num, typeName);
        return int.Parse(temps);
    }
    /// <summary>
    /// Reads dot decimals whatever the device culture, as the other tables do.
    /// </summary>
    public override float getFloat(int num,string typeName){
        // chartletId values such as fighter_9.11.12_11 contain dots but are not numbers, so
        // parsing them still throws. The numeric columns here are all whole numbers and parse as
        // floats unchanged, for example speed 1240 becomes 1240f.
        string temps = get(num, typeName);
        return float.Parse(temps, System.Globalization.CultureInfo.InvariantCulture);
    }
   
}
