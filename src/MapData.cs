/*
 * The twenty stage layouts that BlockMap.InitMap reads, one string a stage. Each is 6 rows of 12
 * characters, and the first row written is the bottom row of the stage. '1'–'7' is a block of that
 * prefab (Block06 takes two hits, Block07 adds a ball); '0' is an empty cell.
 */

/// <summary>
/// ステージごとのブロック配置
/// </summary>
public static class MapData
{
    /// <summary>
    /// The six 12-character literals join into one 72-character string; here 16 cells are non-zero,
    /// all '1', eight in each of the first two rows written.
    /// </summary>
    public static readonly string mapData0 =
        "001111111100" +
        "001111111100" +
        "000000000000" +
        "000000000000" +
        "000000000000" +
        "000000000000";
    /// <summary>
    /// 30 filled cells in three rows of ten, with the outermost column empty on both sides.
    /// </summary>
    public static readonly string mapData1 =
        "011111111110" +
        "022222222220" +
        "011111111110" +
        "000000000000" +
        "000000000000" +
        "000000000000";
    /// <summary>
    /// Also 30 cells; the first row written holds this layout's only 6 and 7, one near each end.
    /// </summary>
    public static readonly string mapData2 =
        "161111111171" +
        "022222222220" +
        "003333333300" +
        "000000000000" +
        "000000000000" +
        "000000000000";
    /// <summary>
    /// Rows of 4, 3 and 2 alternate with empty rows, 36 cells in all.
    /// </summary>
    public static readonly string mapData3 =
        "444444444444" +
        "000000000000" +
        "333333333333" +
        "000000000000" +
        "222222222222" +
        "000000000000";
    /// <summary>
    /// 38 cells, with two 7s in the middle row and a short row of four 1s above it.
    /// </summary>
    public static readonly string mapData4 =
        "110011110011" +
        "220022220022" +
        "337033330733" +
        "440044440044" +
        "000011110000" +
        "000000000000";
    /// <summary>
    /// 40 cells: three full rows of 5 joined by 1s at both edges.
    /// </summary>
    public static readonly string mapData5 =
        "555555555555" +
        "100000000001" +
        "155555555551" +
        "100000000001" +
        "155555555551" +
        "000000000000";
    /// <summary>
    /// The digits 1 to 7 repeat in sequence across the first three rows; 48 cells.
    /// </summary>
    public static readonly string mapData6 =
        "123456712345" +
        "234567123456" +
        "345671234567" +
        "000000000000" +
        "111111111111" +
        "000000000000";
    /// <summary>
    /// 52 cells, with a pair of 7s in the fifth row written.
    /// </summary>
    public static readonly string mapData7 =
        "000066660000" +
        "000666666000" +
        "006622226600" +
        "066222222660" +
        "662227722266" +
        "111111111111";
    /// <summary>
    /// 54 cells; every second row is half empty, and the last row written holds six 7s.
    /// </summary>
    public static readonly string mapData8 =
        "111111111111" +
        "010101010101" +
        "333333333333" +
        "030303030303" +
        "555555555555" +
        "070707070707";
    /// <summary>
    /// 60 cells, with four 7s at the centre of the fourth row written.
    /// </summary>
    public static readonly string mapData9 =
        "666666666666" +
        "111111111111" +
        "222222222222" +
        "333377773333" +
        "444444444444" +
        "000000000000";
    /// <summary>
    /// 68 cells; only the last row written has gaps.
    /// </summary>
    public static readonly string mapData10 =
        "111111111111" +
        "222222222222" +
        "333333333333" +
        "444444444444" +
        "555555555555" +
        "660066660066";
    /// <summary>
    /// Also 68 cells; only the first row written has gaps.
    /// </summary>
    public static readonly string mapData11 =
        "700111111007" +
        "171111111171" +
        "217111111712" +
        "321711117123" +
        "432171171234" +
        "543216612345";
    public static readonly string mapData12 =
        "666066660666" +
        "666066660666" +
        "117711117711" +
        "223322223322" +
        "445544445544" +
        "115511115511";
    /// <summary>
    /// From this layout on, every one of the 72 cells is non-zero.
    /// </summary>
    public static readonly string mapData13 =
        "123451234512" +
        "666666666666" +
        "712345123457" +
        "666666666666" +
        "234512345123" +
        "345123451234";
    public static readonly string mapData14 =
        "515151515151" +
        "666666666666" +
        "151515151515" +
        "777777777777" +
        "121212121212" +
        "343434343434";
    public static readonly string mapData15 =
        "111111111111" +
        "166666666661" +
        "162222222261" +
        "162277772261" +
        "162222222261" +
        "111111111111";
    public static readonly string mapData16 =
        "666666666666" +
        "565656565656" +
        "454545454545" +
        "373737373737" +
        "232323232323" +
        "121212121212";
    public static readonly string mapData17 =
        "667766776677" +
        "666666666666" +
        "545454545454" +
        "434343434343" +
        "323232323232" +
        "212121212121";
    public static readonly string mapData18 =
        "676767676767" +
        "666666666666" +
        "555555555555" +
        "444477774444" +
        "333333333333" +
        "222222222222";
    /// <summary>
    /// Only 6 and 7 are used here: 54 sixes and 18 sevens.
    /// </summary>
    public static readonly string mapData19 =
        "666666666666" +
        "676767676767" +
        "666666666666" +
        "777777777777" +
        "666666666666" +
        "666666666666";
}
