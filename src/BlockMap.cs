/*
 * Builds a stage's block layout. Start copies the inspector prefabs into static fields, works out
 * a left offset that centres the 12-column grid on screen, and calls CreateBlock with
 * GameManager.stageId. InitMap reads that stage's MapData string into the 12 × 6 char grid
 * mapArry, and CreateBlock turns each '1'–'7' cell into an instance of the matching prefab placed
 * under the "Blocks" object.
 */
using UnityEngine;

/// <summary>
/// ブロックマップを表示する
/// </summary>
public class BlockMap:MonoBehaviour
{
    public GameObject block01;
    public GameObject block02;
    public GameObject block03;
    public GameObject block04;
    public GameObject block05;
    public GameObject block06;
    public GameObject block07;
    /// <summary>
    /// The static copies let other code reach the prefabs without a reference to this component;
    /// they are set only in Start.
    /// </summary>
    public static GameObject block_01;
    public static GameObject block_02;
    public static GameObject block_03;
    public static GameObject block_04;
    public static GameObject block_05;
    public static GameObject block_06;
    public static GameObject block_07;

    /// <summary>
    /// SizeX and SizeY are static, so they already hold 12 and 6 when this instance initializer
    /// runs.
    /// </summary>
    internal char[,] mapArry { get; set; } = new char[SizeX, SizeY];

    internal static int SizeX = 12;
    internal static int SizeY = 6;

    // Start is called before the first frame update
    void Start()
    {
        block_01 = block01;
        block_02 = block02;
        block_03 = block03;
        block_04 = block04;
        block_05 = block05;
        block_06 = block06;
        block_07 = block07;

        // 左端から始まるとき
        float blockLevel = block_01.transform.localScale.x;
        // Twice the world x of the viewport's right edge is the visible width when the view is
        // centred on x = 0.
        float w = Camera.main.ViewportToWorldPoint(Vector2.one).x * 2;
        float allBlockW = 0.9f * SizeX;
        // This centres the grid. With a right edge at 6, w is 12 and the grid spans 10.8, leaving
        // a margin of 0.6; with a block 0.8 wide, posX = -6 + 0.4 + 0.6 = -5.0. It overwrites the
        // -4.75 default before CreateBlock runs.
        posX = Camera.main.ViewportToWorldPoint(Vector2.zero).x + blockLevel / 2 + (w - allBlockW) / 2;  
        CreateBlock(GameManager.stageId);
    }

    private float posX = -4.75f;
    private float posY = 0.7f;
    /// <summary>
    /// Fills mapArry first and then instantiates blocks; it does not remove any blocks already
    /// present.
    /// </summary>
    internal void CreateBlock(int mapId)
    {
        InitMap(mapId);
        for (int y = 0; y < SizeY; y++)
        {
            for (int x = 0; x < SizeX; x++)
            {
                // Cells are 0.9 wide and 0.61 high, and y grows upward, so the first 12 characters
                // of a map string form the bottom row.
                Vector3 pos = new Vector3((x * 0.9f) + posX, (0.61f * y) + posY, 0.0f);
                GameObject blockInst;
                switch (mapArry[x, y])
                {
                    case '1':
                        blockInst = Instantiate(block_01);
                        break;
                    case '2':
                        blockInst = Instantiate(block_02);
                        break;
                    case '3':
                        blockInst = Instantiate(block_03);
                        break;
                    case '4':
                        blockInst = Instantiate(block_04);
                        break;
                    case '5':
                        blockInst = Instantiate(block_05);
                        break;
                    case '6':
                        blockInst = Instantiate(block_06);
                        break;
                    case '7':
                        blockInst = Instantiate(block_07);
                        break;
                    default:
                        // Any character outside '1'–'7' leaves the cell empty.
                        continue;
                }
                blockInst.transform.position = pos;
                // The "Blocks" object is looked up by name for every block, so it must exist in
                // the scene.
                blockInst.transform.parent = GameObject.Find("Blocks").transform;
            }
        }
    }
    /// <summary>
    /// Each string is read row by row at 12 characters per row. Cell (3, 2) comes from index 2 × 12
    /// + 3 = 27, so every map string needs at least 72 characters.
    /// </summary>
    internal void InitMap(int mapId)
    {
        for(int y = 0;y<SizeY; y++)
        {
            for(int x = 0;x<SizeX; x++)
            {
                // Stage ids 0–19 each pick their own string; any other id, negative ones included,
                // falls back to mapData19.
                switch (mapId)
                {
                    case 0:
                        mapArry[x, y] = char.Parse(MapData.mapData0.Substring(y*SizeX+x,1));
                        break;
                    case 1:
                        mapArry[x, y] = char.Parse(MapData.mapData1.Substring(y*SizeX+x,1));
                        break;
                    case 2:
                        mapArry[x, y] = char.Parse(MapData.mapData2.Substring(y * SizeX + x, 1));
                        break;
                    case 3:
                        mapArry[x, y] = char.Parse(MapData.mapData3.Substring(y * SizeX + x, 1));
                        break;
                    case 4:
                        mapArry[x, y] = char.Parse(MapData.mapData4.Substring(y * SizeX + x, 1));
                        break;
                    case 5:
                        mapArry[x, y] = char.Parse(MapData.mapData5.Substring(y * SizeX + x, 1));
                        break;
                    case 6:
                        mapArry[x, y] = char.Parse(MapData.mapData6.Substring(y * SizeX + x, 1));
                        break;
                    case 7:
                        mapArry[x, y] = char.Parse(MapData.mapData7.Substring(y * SizeX + x, 1));
                        break;
                    case 8:
                        mapArry[x, y] = char.Parse(MapData.mapData8.Substring(y * SizeX + x, 1));
                        break;
                    case 9:
                        mapArry[x, y] = char.Parse(MapData.mapData9.Substring(y * SizeX + x, 1));
                        break;
                    case 10:
                        mapArry[x, y] = char.Parse(MapData.mapData10.Substring(y * SizeX + x, 1));
                        break;
                    case 11:
                        mapArry[x, y] = char.Parse(MapData.mapData11.Substring(y * SizeX + x, 1));
                        break;
                    case 12:
                        mapArry[x, y] = char.Parse(MapData.mapData12.Substring(y * SizeX + x, 1));
                        break;
                    case 13:
                        mapArry[x, y] = char.Parse(MapData.mapData13.Substring(y * SizeX + x, 1));
                        break;
                    case 14:
                        mapArry[x, y] = char.Parse(MapData.mapData14.Substring(y * SizeX + x, 1));
                        break;
                    case 15:
                        mapArry[x, y] = char.Parse(MapData.mapData15.Substring(y * SizeX + x, 1));
                        break;
                    case 16:
                        mapArry[x, y] = char.Parse(MapData.mapData16.Substring(y * SizeX + x, 1));
                        break;
                    case 17:
                        mapArry[x, y] = char.Parse(MapData.mapData17.Substring(y * SizeX + x, 1));
                        break;
                    case 18:
                        mapArry[x, y] = char.Parse(MapData.mapData18.Substring(y * SizeX + x, 1));
                        break;
                    case 19:
                        mapArry[x, y] = char.Parse(MapData.mapData19.Substring(y * SizeX + x, 1));
                        break;
                    default:
                        mapArry[x, y] = char.Parse(MapData.mapData19.Substring(y * SizeX + x, 1));
                        break;
                }
            }
        }
    }
}
