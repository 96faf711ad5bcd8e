/*
 * Holds static item data shared by the shop and equipment rows: a stats table and Japanese and
 * English name lists, all indexed by the same item number, which is also the suffix of each item's
 * icon sprite name. Rows 0–20 are wands and rows 21–41 are clothing, matching the two name lists
 * entry for entry. GetInstance lazily creates a persistent GlobalParam component.
 */
using UnityEngine;

/// <summary>
/// Each ItemState row has four ints: column 0 is the bonus shown as "+N", column 1 is the gold
/// price, and column 2 is the slot type, 0 for the first 21 rows and 1 for the last 21; the
/// equipment rows use it as the index into GlobalParam.eqierItem and show the energy icon only for
/// 0. Example: row 2 shows "+20" and costs 300G.
/// </summary>
public class ItemParam : MonoBehaviour {

    //staticなので呼び出し方　　クラスの名前.ItemState
    //ステータスとか詳細とかが入っている
    public static int[,] ItemState = new int[,]{
        {1,10,0,2},
        {10,100,0,0},
        {20,300,0,0},
        {35,600,0,0},
        {50,1200,0,0},
        {65,2200,0,0},
        {80,3700,0,0},
        {100,5900,0,0},
        {125,8900,0,0},
        {150,12800,0,0},
        {175,17500,0,0},
        {200,23100,0,0},
        {240,30100,0,0},
        {280,38100,0,0},
        {320,47000,0,0},
        {360,57000,0,0},
        {410,70500,0,0},
        {460,85500,0,0},
        {520,103500,0,0},
        {590,128500,0,0},
        {800,228500,0,1},

        {1,10,1,2},
        {10,150,1,0},
        {30,400,1,0},
        {50,1000,1,0},
        {70,2000,1,0},
        {90,3500,1,0},
        {115,5500,1,0},
        {140,8200,1,0},
        {170,11700,1,0},
        {200,15900,1,0},
        {230,20900,1,0},
        {270,27100,1,0},
        {310,34500,1,0},
        {350,42900,1,0},
        {390,52300,1,0},
        {430,62100,1,0},
        {470,72600,1,0},
        {520,85600,1,0},
        {570,100600,1,0},
        {630,118600,1,0},
        {720,218600,1,1}
    };

    int m_difficultyMode;	//難易度

    //インスタンス宣言
    private static GlobalParam m_instance = null;

    /// <summary>
    /// Both name arrays must keep 42 entries in the same order as ItemState, since rows read them
    /// with the table's row number.
    /// </summary>
    public static string[] ItemName = new string[]{
        "木の杖",
        "見習いの杖",
        "白樺の杖",
        "鉄の杖",
        "エメラルドロッド",
        "賢者の杖",
        "呪術師の杖",
        "ユニコーンスタッフ",
        "ドクロッド",
        "水蛇の杖",
        "大地の杖",
        "導きの杖",
        "クリスタルワンド",
        "勇気の杖",
        "エンジェルロッド",
        "混沌の杖",
        "嵐の杖",
        "正義の杖",
        "大魔導士の杖",
        "シャイニングワンド",
        "王家の杖",
        "布の服",
        "丈夫な服",
        "見習いの服",
        "旅人のマント",
        "革のベスト",
        "魔法使いのローブ",
        "革のマント",
        "マジックコート",
        "聖職者の服",
        "上級魔術師のローブ",
        "ミラーコート",
        "ファイアーベスト",
        "漆黒のローブ",
        "チェインクロース",
        "蒼結晶のローブ",
        "ミスティックローブ",
        "古代の胸当て",
        "紅結晶のローブ",
        "魔力の鎧",
        "エンジェルクロース",
        "王家のローブ"
    };
    public static string[] ItemNameEn = new string[]{
        "Wand of tree",
        "Apprentice wand",
        "Wand of birch",
        "Rod of iron",
        "Emerald Staff",
        "Staff of the Magi",
        "sorcerer's Wand",
        "Unicorn staff",
        "Skull cane",
        "Wand water snake",
        "Wand of Gaia",
        "Wand of desire",
        "Crystal Wand",
        "Wand of courage",
        "Angel Rod",
        "Wand of chaos",
        "Wand storm",
        "Wand of justice",
        "Fairy wand",
        "Hallowed Wand",
        "Wand of the king",
        "Clothes of cloth",
        "Sturdy cloth",
        "Apprentice cloth",
        "Cloak of the traveler",
        "Best of leather",
        "Lobe of the witch",
        "Cloak of leather",
        "Magic Court",
        "Clothes of clergy",
        "Lobe of the gurus",
        "Mirror coat",
        "Best of flame",
        "Lobe of the jet-black",
        "Robe of steel",
        "Robe of blue crystal",
        "Mystic Robe",
        "Breastplate of the ancient",
        "Robe of red crystal",
        "Armor of magic",
        "Angel Clothe",
        "Lobe of the king"
    };

    //インスタンス取得、なければ作る
    public static GlobalParam GetInstance()
    {
        // The created object is kept across scene loads and cached in the static field, so later
        // calls return the same component.
        if (m_instance == null)
        {
            GameObject obj = new GameObject("GlobalParam");
            m_instance = obj.AddComponent<GlobalParam>();
            DontDestroyOnLoad(obj);
        }
        return m_instance;
    }

}
