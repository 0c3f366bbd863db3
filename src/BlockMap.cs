/*
 * Builds a stage's block wall from a 12×6 character map. Start copies the inspector prefabs into
 * static fields, works out a left x that centres the row on the camera, then calls CreateBlock for
 * the current stage. CreateBlock has InitMap fill mapArry from that stage's map string, then
 * instantiates one prefab per non-empty cell on a fixed grid. Each block is placed under the
 * object named Blocks.
 */
using UnityEngine;

public class BlockMap : MonoBehaviour
{
    /// <summary>
    /// The same grid size drives both loops and the map string layout, so a map string must hold at
    /// least SizeX × SizeY = 72 characters.
    /// </summary>
    internal static int SizeX = 12;
    internal static int SizeY = 6;
    /// <summary>
    /// The array is indexed [column, row], with ix running 0..11 and iy running 0..5.
    /// </summary>
    internal char[,] mapArry { get; set; } = new char[SizeX, SizeY];

    //ブロックの種類毎に色違いのブロックのプレハブを作っておく
    public GameObject block01;
    public GameObject block02;
    public GameObject block03;
    public GameObject block04;
    public GameObject block05;
    public GameObject block06;
    public GameObject block07;
    public GameObject block08;
    public GameObject block09;
    public GameObject block10;
    public GameObject block11;
    public GameObject block12;
    public GameObject block13;

    /// <summary>
    /// These static copies are filled in Start, and CreateBlock reads them rather than the instance
    /// fields, so Start must have run first.
    /// </summary>
    public static GameObject block_01;
    public static GameObject block_02;
    public static GameObject block_03;
    public static GameObject block_04;
    public static GameObject block_05;
    public static GameObject block_06;
    public static GameObject block_07;
    public static GameObject block_08;
    public static GameObject block_09;
    public static GameObject block_10;
    public static GameObject block_11;
    public static GameObject block_12;
    public static GameObject block_13;

    //画面上部の余白/左の余白
    float posX = -4.75f; //左端のブロックの位置
    /// <summary>
    /// posX's starting value is overwritten in Start, while posY sets the height of the bottom row.
    /// </summary>
    float posY = 0.7f;
    // Start is called before the first frame update
    void Start()
    {
        //ブロックのPrefabを静的変数に入れる
        block_01 = block01;
        block_02 = block02;
        block_03 = block03;
        block_04 = block04;
        block_05 = block05;
        block_06 = block06;
        block_07 = block07;
        block_08 = block08;
        block_09 = block09;
        block_10 = block10;
        block_11 = block11;
        block_12 = block12;
        block_13 = block13;

        //ブロック一つ当たりの幅を取得。切りのいいサイズである確認前提
        float blockSize_x = block_01.transform.localScale.x;

        //メインカメラから横幅最大ポジションを取得。横幅・2でカメラの幅
        float cameraWidth =
            Camera.main.ViewportToWorldPoint(Vector2.one).x * 2;

        // restSize is the row's spread at 0.9 units per column, which is 10.8 for 12 columns.
        // cameraWidth doubles the x of the top-right corner, so it equals the view width only for
        // a camera centred on x = 0. All prefabs are assumed to share block01's width.
        float restSize = 0.9f * SizeX; //微調整規模に応じて変更

        //ブロック左上位置を指定 Cameraの左下を考慮する
        Vector3 posLeftBottom =
            Camera.main.ViewportToWorldPoint(Vector2.zero);

        // The left edge plus half a block sets the first block flush with the edge, and adding
        // half the leftover width centres the row. With edges at ±6, cameraWidth is 12; with a 0.8
        // block, posX = -6 + 0.4 + 0.6 = -5.0.
        posX = posLeftBottom.x
               + blockSize_x / 2
               + (cameraWidth - restSize) / 2;

        //マップを作成
        CreateBlock(GameManager.stageId);
    }

    internal void CreateBlock(int mapId)
    {
        //マップの初期化：文字配列に0～d文字で色を表現
        InitMap(mapId);

        char[,] ary = mapArry;
        // Row iy = 0 is placed lowest, at y = posY, with each later row 0.61 higher and each
        // column 0.9 further right. InitMap reads row iy from character iy*12 onward, so the first
        // 12 characters of a map string form the bottom row.
        for (int iy = 0; iy < SizeY; iy++)
        {
            for (int ix = 0; ix < SizeX; ix++)
            {
                //生成位置座標
                Vector3 pos = new Vector3
                              (ix * 0.9f + posX + 0f,
                               iy * 0.61f + posY,
                               0f);
                //表側の色ブロック指定
                GameObject newBlock;

                // The characters '1' to '9' and 'a' to 'd' select the 13 prefabs. Any other
                // character, '0' among them, leaves the cell empty: continue skips the positioning
                // below.
                switch (ary[ix, iy])
                {
                    case '1': newBlock = Instantiate(block_01); break;
                    case '2': newBlock = Instantiate(block_02); break;
                    case '3': newBlock = Instantiate(block_03); break;
                    case '4': newBlock = Instantiate(block_04); break;
                    case '5': newBlock = Instantiate(block_05); break;
                    case '6': newBlock = Instantiate(block_06); break;
                    case '7': newBlock = Instantiate(block_07); break;
                    case '8': newBlock = Instantiate(block_08); break;
                    case '9': newBlock = Instantiate(block_09); break;
                    case 'a': newBlock = Instantiate(block_10); break;
                    case 'b': newBlock = Instantiate(block_11); break;
                    case 'c': newBlock = Instantiate(block_12); break;
                    case 'd': newBlock = Instantiate(block_13); break;
                    default:
                        continue; //ブロックを置かない
                }
                //生成ブロックを位置指定
                newBlock.transform.position = pos;
                // Blocks is looked up by name once per block, and BallController finds the same
                // object by that name.
                newBlock.transform.parent = GameObject.Find("Blocks").transform;
            }
        }
    }
    /// <summary>
    /// Copies map mapId into mapArry one character at a time, since each 1-character Substring
    /// parses to that character. A map string shorter than 72 characters makes Substring throw.
    /// </summary>
    internal void InitMap(int mapId)
    {
        for (int iy = 0; iy < SizeY; iy++)
        {
            for (int ix = 0; ix < SizeX; ix++)
            {
                // Ids 0–29 pick their own string; any other id, whether negative or above 29,
                // reuses mapData29.
                switch (mapId)
                {
                    case 0: mapArry[ix, iy] = char.Parse(MapData.mapData0.Substring(iy * SizeX + ix, 1)); break;
                    case 1: mapArry[ix, iy] = char.Parse(MapData.mapData1.Substring(iy * SizeX + ix, 1)); break;
                    case 2: mapArry[ix, iy] = char.Parse(MapData.mapData2.Substring(iy * SizeX + ix, 1)); break;
                    case 3: mapArry[ix, iy] = char.Parse(MapData.mapData3.Substring(iy * SizeX + ix, 1)); break;
                    case 4: mapArry[ix, iy] = char.Parse(MapData.mapData4.Substring(iy * SizeX + ix, 1)); break;
                    case 5: mapArry[ix, iy] = char.Parse(MapData.mapData5.Substring(iy * SizeX + ix, 1)); break;
                    case 6: mapArry[ix, iy] = char.Parse(MapData.mapData6.Substring(iy * SizeX + ix, 1)); break;
                    case 7: mapArry[ix, iy] = char.Parse(MapData.mapData7.Substring(iy * SizeX + ix, 1)); break;
                    case 8: mapArry[ix, iy] = char.Parse(MapData.mapData8.Substring(iy * SizeX + ix, 1)); break;
                    case 9: mapArry[ix, iy] = char.Parse(MapData.mapData9.Substring(iy * SizeX + ix, 1)); break;
                    case 10: mapArry[ix, iy] = char.Parse(MapData.mapData10.Substring(iy * SizeX + ix, 1)); break;
                    case 11: mapArry[ix, iy] = char.Parse(MapData.mapData11.Substring(iy * SizeX + ix, 1)); break;
                    case 12: mapArry[ix, iy] = char.Parse(MapData.mapData12.Substring(iy * SizeX + ix, 1)); break;
                    case 13: mapArry[ix, iy] = char.Parse(MapData.mapData13.Substring(iy * SizeX + ix, 1)); break;
                    case 14: mapArry[ix, iy] = char.Parse(MapData.mapData14.Substring(iy * SizeX + ix, 1)); break;
                    case 15: mapArry[ix, iy] = char.Parse(MapData.mapData15.Substring(iy * SizeX + ix, 1)); break;
                    case 16: mapArry[ix, iy] = char.Parse(MapData.mapData16.Substring(iy * SizeX + ix, 1)); break;
                    case 17: mapArry[ix, iy] = char.Parse(MapData.mapData17.Substring(iy * SizeX + ix, 1)); break;
                    case 18: mapArry[ix, iy] = char.Parse(MapData.mapData18.Substring(iy * SizeX + ix, 1)); break;
                    case 19: mapArry[ix, iy] = char.Parse(MapData.mapData19.Substring(iy * SizeX + ix, 1)); break;
                    case 20: mapArry[ix, iy] = char.Parse(MapData.mapData20.Substring(iy * SizeX + ix, 1)); break;
                    case 21: mapArry[ix, iy] = char.Parse(MapData.mapData21.Substring(iy * SizeX + ix, 1)); break;
                    case 22: mapArry[ix, iy] = char.Parse(MapData.mapData22.Substring(iy * SizeX + ix, 1)); break;
                    case 23: mapArry[ix, iy] = char.Parse(MapData.mapData23.Substring(iy * SizeX + ix, 1)); break;
                    case 24: mapArry[ix, iy] = char.Parse(MapData.mapData24.Substring(iy * SizeX + ix, 1)); break;
                    case 25: mapArry[ix, iy] = char.Parse(MapData.mapData25.Substring(iy * SizeX + ix, 1)); break;
                    case 26: mapArry[ix, iy] = char.Parse(MapData.mapData26.Substring(iy * SizeX + ix, 1)); break;
                    case 27: mapArry[ix, iy] = char.Parse(MapData.mapData27.Substring(iy * SizeX + ix, 1)); break;
                    case 28: mapArry[ix, iy] = char.Parse(MapData.mapData28.Substring(iy * SizeX + ix, 1)); break;
                    case 29: mapArry[ix, iy] = char.Parse(MapData.mapData29.Substring(iy * SizeX + ix, 1)); break;
                    default: mapArry[ix, iy] = char.Parse(MapData.mapData29.Substring(iy * SizeX + ix, 1)); break;//マップデータ30用を指定
                }
            }
        }
    }

}
