/*
 * Holds the game's fixed tuning and content tables as public static fields with no methods, so
 * every reader indexes them directly through the type name. The per-level arrays run in parallel.
 * Index i of the speed, acceleration, duration and capacity arrays holds the value at level i. The
 * description arrays hold the text for the step from level i to i + 1, plus a final max-level
 * entry, and the cost arrays hold one entry fewer. Chapter-keyed dictionaries use keys 0 to 4,
 * while the item and monster tables keep their fields as boxed values in Hashtables under string
 * keys. Everything is built once during static initialization in textual order, which matters
 * where one field reads another, and none of the fields is readonly, so any code can replace or
 * edit them at run time.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The class has no instance fields or methods, so creating an instance gains nothing, and every
/// table is reached as SettingData.fieldName.
/// </summary>
public class SettingData{
    /// <summary>
    /// These are the float keys of chapterFeverSpeedList, so lookups there must pass these exact
    /// constants: a literal that rounds differently will not match a key.
    /// </summary>
    public const float FEVER_SPEED_HIGH = 0.9f;
    /// <summary>
    /// Of the three keys, 0.75f and 0.5f are exact in binary floating point but 0.9f is not. A key
    /// produced by arithmetic, such as a sum or a product, can therefore differ from 0.9f in the
    /// last bit and miss that entry.
    /// </summary>
    public const float FEVER_SPEED_MIDDLE = 0.75f;
    /// <summary>
    /// Every chapter entry in chapterFeverSpeedList holds exactly these three keys, and in each
    /// chapter the three counts add to 100. For example, chapter 3 gives 40 + 50 + 10 and chapter 4
    /// gives 10 + 60 + 30, so retuning one count changes that total unless another count is
    /// adjusted to match.
    /// </summary>
    public const float FEVER_SPEED_LOW = 0.5f;

    /// <summary>
    /// Ten capacities indexed by level 0 to 9, rising by 5 per level. The values match the 5 to 50
    /// figures written into cageLevelDescriptionList, so changing a number here leaves that text
    /// stale unless both arrays are edited together.
    /// </summary>
    public static int[] dropCountMaxList = {
        5,10,15,20,25,30,35,40,45,50
    };

    /// <summary>フィールド移動速度の最大値の定数【フィールドレベル】</summary>
    public static float[] speedMaxLevelList = {
        0.50f,0.65f,0.80f,0.95f,1.10f,1.25f,1.50f,2.00f,2.50f,3.00f
    };

    /// <summary>フィールド移動速度の最低値の定数【フィールドレベル】</summary>
    public static float[] speedMinLevelList = {
        0.05f,0.10f,0.15f,0.20f,0.25f,0.30f,0.40f,0.60f,0.80f,1.00f
    };

    /// <summary>フィールド移動の加減速の定数</summary>
    public static float[] accelBrakeLevelList = {
        -0.008f,-0.0075f,-0.007f,-0.00650f,-0.006f,-0.0055f,-0.005f,-0.0045f,-0.004f,-0.0035f
    };

    /// <summary>フィールド移動に全力の時間の最大の定数</summary>
    public static float[] continuationMaxTimeLevelList = {
        0.5f,1.0f,2.0f,4.0f,6.0f,8.0f,10.0f,15.0f,20.0f,30.0f
    };

    /// <summary>
    /// Nine costs for ten levels, which fits entry i being the cost of the step from level i to i +
    /// 1. Valid indexes are 0 to 8, and indexing with the top level 9 throws
    /// IndexOutOfRangeException, so the max-level case must be handled before this lookup.
    /// </summary>
    public static int[] motorLevelNeedMoneyList = {
        5000,50000,100000,250000,600000,1500000,3500000,8500000,18800000
    };

    /// <summary>
    /// Holds the same nine values as motorLevelNeedMoneyList but as a separate array, so editing an
    /// element in one leaves the others unchanged. The same index range of 0 to 8 applies.
    /// </summary>
    public static int[] oilLevelNeedMoneyList = {
        5000,50000,100000,250000,600000,1500000,3500000,8500000,18800000
    };

    /// <summary>
    /// Third copy of the cost curve, for the capacity upgrade. Each step costs more than the one
    /// before, from 5000 up to 18800000, and the largest value stays well inside the int range.
    /// </summary>
    public static int[] cageLevelNeedMoneyList = {
        5000,50000,100000,250000,600000,1500000,3500000,8500000,18800000
    };

    /// <summary>
    /// Entry i describes the step from level i to i + 1, quoting the speed arrays scaled by 100.
    /// Entry 0 shows 50 → 65 km/h from speedMaxLevelList[0] = 0.50 and [1] = 0.65, and 5 → 10 km/h
    /// from speedMinLevelList[0] = 0.05 and [1] = 0.10. The tenth entry is the max-level text, so
    /// this array has one element more than the cost lists and can be indexed at level 9.
    /// </summary>
    public static string[] motorLevelDescriptionList = {
        "フィールド移動の\n最低速度と最高速度がアップ\n　最高速度：50 → 65km/h\n　最低速度：5 → 10km/h",
        "フィールド移動の\n最低速度と最高速度がアップ\n　最高速度：65 → 80km/h\n　最低速度：10 → 15km/h",
        "フィールド移動の\n最低速度と最高速度がアップ\n　最高速度：80 → 95km/h\n　最低速度：15 → 20km/h",
        "フィールド移動の\n最低速度と最高速度がアップ\n　最高速度：95 → 110km/h\n　最低速度：20 → 25km/h",
        "フィールド移動の\n最低速度と最高速度がアップ\n　最高速度：110 → 125km/h\n　最低速度：25 → 30km/h",
        "フィールド移動の\n最低速度と最高速度がアップ\n　最高速度：125 → 150km/h\n　最低速度：30 → 40km/h",
        "フィールド移動の\n最低速度と最高速度がアップ\n　最高速度：150 → 200km/h\n　最低速度：40 → 60km/h",
        "フィールド移動の\n最低速度と最高速度がアップ\n　最高速度：200 → 250km/h\n　最低速度：60 → 80km/h",
        "フィールド移動の\n最低速度と最高速度がアップ\n　最高速度：250 → 300km/h\n　最低速度：80 → 100km/h",
        "ステータスレベルは最大です。\n　最高速度：300km/h\n　最低速度：100km/h",
    };

    /// <summary>
    /// Entry i quotes continuationMaxTimeLevelList[i] → [i + 1] in seconds, so entry 2 shows +2 →
    /// +4 from the values 2.0 and 4.0. Entry 0 shows only the new value of +1 and leaves out the
    /// level-0 value of 0.5, and the last entry states the cap of 30.
    /// </summary>
    public static string[] oilLevelDescriptionList = {
        "フィールド移動の\n最高速度の継続時間がアップ\n\n　継続時間：+1秒",
        "フィールド移動の\n最高速度の継続時間がアップ\n\n　継続時間：+1 → +2秒",
        "フィールド移動の\n最高速度の継続時間がアップ\n\n　継続時間：+2 → +4秒",
        "フィールド移動の\n最高速度の継続時間がアップ\n\n　継続時間：+4 → +6秒",
        "フィールド移動の\n最高速度の継続時間がアップ\n\n　継続時間：+6 → +8秒",
        "フィールド移動の\n最高速度の継続時間がアップ\n\n　継続時間：+8 → +10秒",
        "フィールド移動の\n最高速度の継続時間がアップ\n\n　継続時間：+10 → +15秒",
        "フィールド移動の\n最高速度の継続時間がアップ\n\n　継続時間：+15 → +20秒",
        "フィールド移動の\n最高速度の継続時間がアップ\n\n　継続時間：+20 → +30秒",
        "ステータスレベルは最大です。\n\n　継続時間： +30秒",
    };

    /// <summary>
    /// Follows the same layout for capacity. Entry i quotes dropCountMaxList[i] → [i + 1], so entry
    /// 0 reads 5 → 10, and the final entry reports the cap of 50. The full-width spaces and \n
    /// breaks in these strings are part of the displayed layout, so trimming or splitting them
    /// changes what is shown.
    /// </summary>
    public static string[] cageLevelDescriptionList = {
        "魔法陣のモンスター\n収容数がアップ\n\n　収容数：5 → 10個",
        "魔法陣のモンスター\n収容数がアップ\n\n　収容数：10 → 15個",
        "魔法陣のモンスター\n収容数がアップ\n\n　収容数：15 → 20個",
        "魔法陣のモンスター\n収容数がアップ\n\n　収容数：20 → 25個",
        "魔法陣のモンスター\n収容数がアップ\n\n　収容数：25 → 30個",
        "魔法陣のモンスター\n収容数がアップ\n\n　収容数：30 → 35個",
        "魔法陣のモンスター\n収容数がアップ\n\n　収容数：35 → 40個",
        "魔法陣のモンスター\n収容数がアップ\n\n　収容数：40 → 45個",
        "魔法陣のモンスター\n収容数がアップ\n\n　収容数：45 → 50個",
        "ステータスレベルは最大です。\n\n　収容数：50個",
    };

    /// <summary>チャプターレベル[バトルレベル]</summary>
    public static Dictionary<int,Hashtable> chapterDataList = new Dictionary<int,Hashtable>{
        {
            0,
            new Hashtable{
                {"goalMeter", 5},//ゴールに指定したメーターの数
                {"interval", 0.1f},//コンボ継続中の次の発生の時間
                {"flicker", 0.5f},//フリキカウント毎の進行フレーバー
                {"specialPer",2},//フリキフレバー時のメーター溜まる倍率
            }
        },{
            1,
            new Hashtable{
                {"goalMeter", 150},//ゴールに指定したメーターの数
                {"interval", 0.25f},//コンボ継続中の次の発生の時間
                {"flicker", 0.25f},//フリキカウント毎の進行フレーバー
                {"specialPer",1.5f},//フリキフレバー時のメーター溜まる倍率
            }
        },{
            2,
            new Hashtable{
                {"goalMeter", 600},//ゴールに指定したメーターの数
                {"interval", 0.4f},//コンボ継続中の次の発生の時間
                {"flicker", 0.143f},//フリキカウント毎の進行フレーバー
                {"specialPer",1.2f},//フリキフレバー時のメーター溜まる倍率
            }
        },{
            3,
            new Hashtable{
                {"goalMeter", 1500},//ゴールに指定したメーターの数
                {"interval", 0.55f},//コンボ継続中の次の発生の時間
                {"flicker", 0.075f},//フリキカウント毎の進行フレーバー
                {"specialPer",1},//フリキフレバー時のメーター溜まる倍率
            }
        },{
            4,
            new Hashtable{
                {"goalMeter", 4500},//ゴールに指定したメーターの数
                {"interval", 0.75f},//コンボ継続中の次の発生の時間
                {"flicker", 0.02f},//フリキカウント毎の進行フレーバー
                {"specialPer",1},//フリキフレバー時のメーター溜まる倍率
            }
        },
    };

    /// <summary>チャプターレベルに対するフィーバー回数</summary>
    public static Dictionary<int ,Dictionary<float ,int >> chapterFeverSpeedList = new Dictionary<int ,Dictionary<float ,int>>(){
        //０〜４チャプター
        {
            0,
            new Dictionary<float, int>{
                {FEVER_SPEED_LOW, 100},
                {FEVER_SPEED_MIDDLE, 0},
                {FEVER_SPEED_HIGH, 0}
            }
        },{
            1,
            new Dictionary<float, int>{
                {FEVER_SPEED_LOW, 80},
                {FEVER_SPEED_MIDDLE, 20},
                {FEVER_SPEED_HIGH, 0}
            }
        },{
            2,
            new Dictionary<float, int>{
                {FEVER_SPEED_LOW, 60},
                {FEVER_SPEED_MIDDLE, 40},
                {FEVER_SPEED_HIGH, 0}
            }
        },{
            3,
            new Dictionary<float, int>{
                {FEVER_SPEED_LOW, 40},
                {FEVER_SPEED_MIDDLE, 50},
                {FEVER_SPEED_HIGH, 10}
            }
        },{
            4,
            new Dictionary<float, int>{
                {FEVER_SPEED_LOW, 10},
                {FEVER_SPEED_MIDDLE, 60},
                {FEVER_SPEED_HIGH, 30}
            }
        }
    };

    /// <summary>チャプター毎のコレクションアイテムのID</summary>
    public static Dictionary<int, Dictionary<int, int>> chapterBaggageIdList = new Dictionary<int,Dictionary<int,int>>{
        //第一章
        {
            0,
            new Dictionary<int, int>{
                {0, 200},//やくそう
                {1, 250},//どくけし草
                {2, 300},//ひのきのぼう
                {3, 350},//こんぼう
                {8, 2000},//鉄の盾
                {17, 10000},//まほう聖水
                {30, 1000},//小さなメダル
            }
        },
        //第二章
        {
            1,
            new Dictionary<int, int>{
                {0, 300},//やくそう
                {1, 350},//どくけし草
                {2, 400},//ひのきのぼう
                {4, 500},//木の盾
                {5, 600},//かわのよろい
                {6, 700},//大きづち
                {8, 4000},//鉄の盾
                {14, 1400},//ファイヤーソード
                {18, 20000},//まほう使いのぼうし
                {30, 2000},//小さなメダル
            }
        },
        //第三章
        {
            2,
            new Dictionary<int, int>{
                {1, 450},//  どくけし草
                {3, 550},//  こんぼう
                {4, 600},//  木の盾
                {5, 700},//  かわのよろい
                {7, 900},//  鉄の斧
                {8, 6000},//鉄の盾
                {9, 1000},// ダガー
                {15, 1600},// アクアソード
                {19, 30000},// イーグルソード
                {30, 3000},// 小さなメダル
            }
        },
        //第四章
        {
            3,
            new Dictionary<int, int>{
                {0, 500}, // やくそう
                {2, 600},//  ひのきのぼう
                {4, 700},//  木の盾
                {5, 800},//  かわのよろい
                {6, 900},//  大きづち
                {8, 8000},// 鉄の盾
                {10, 1100},// サンダーソード
                {12, 1400},// はがねのよろい
                {16, 1800},// 魔道士のぼう
                {20, 40000},// 鋼のかぶと
                {30, 4000},// 小さなメダル
            }
        },
        //第五章
        {
            4,
            new Dictionary<int, int>{
                {0, 600},// やくそう
                {1, 650},// どくけし草
                {2, 700},// ひのきのぼう
                {3, 750},// こんぼう
                {4, 800},// 木の盾
                {5, 900},// かわのよろい
                {6, 1000},// 大きづち
                {7, 1100},// 鉄の斧
                {8, 10000},// 鉄の盾
                {9, 1200},// ダガー
                {10, 1300},// サンダーソード
                {11, 1400},// くさりかたびら
                {12, 1500},// はがねのよろい
                {13, 1600},// 賢者の杖
                {14, 1700},// ファイヤーソード
                {15, 1800},// アクアソード
                {16, 1900},// 魔道士のぼう
                {21, 50000},// 銅の剣
                {30, 5000},// 小さなメダル
            }
        }
    };

    /// <summary>
    /// Keys run without gaps from 1 to 99, and the values rise strictly from 0 to 11291. The step
    /// between neighbours grows from 2 between keys 1 and 2 to 248 between keys 98 and 99. The
    /// indexer throws KeyNotFoundException for 0, 100 or any other key outside that range, so a
    /// level that can pass 99 needs TryGetValue or a clamp first.
    /// </summary>
    public static Dictionary<int,int> braveLevelList = new Dictionary<int, int>{
        {1,0},
        {2,2},
        {3,6},
        {4,11},
        {5,18},
        {6,27},
        {7,37},
        {8,49},
        {9,63},
        {10,79},
        {11,97},
        {12,117},
        {13,138},
        {14,162},
        {15,188},
        {16,216},
        {17,246},
        {18,278},
        {19,312},
        {20,348},
        {21,387},
        {22,428},
        {23,471},
        {24,516},
        {25,564},
        {26,614},
        {27,666},
        {28,720},
        {29,777},
        {30,836},
        {31,898},
        {32,962},
        {33,1028},
        {34,1097},
        {35,1169},
        {36,1242},
        {37,1318},
        {38,1397},
        {39,1478},
        {40,1562},
        {41,1648},
        {42,1737},
        {43,1828},
        {44,1922},
        {45,2018},
        {46,2117},
        {47,2219},
        {48,2323},
        {49,2429},
        {50,2539},
        {51,2651},
        {52,2765},
        {53,2883},
        {54,3002},
        {55,3125},
        {56,3250},
        {57,3378},
        {58,3509},
        {59,3642},
        {60,3778},
        {61,3917},
        {62,4059},
        {63,4203},
        {64,4350},
        {65,4500},
        {66,4652},
        {67,4808},
        {68,4966},
        {69,5127},
        {70,5291},
        {71,5457},
        {72,5626},
        {73,5799},
        {74,5974},
        {75,6151},
        {76,6332},
        {77,6516},
        {78,6702},
        {79,6891},
        {80,7084},
        {81,7279},
        {82,7477},
        {83,7678},
        {84,7881},
        {85,8088},
        {86,8298},
        {87,8510},
        {88,8726},
        {89,8944},
        {90,9165},
        {91,9390},
        {92,9617},
        {93,9847},
        {94,10080},
        {95,10317},
        {96,10556},
        {97,10798},
        {98,11043},
        {99,11291},
    };

    /// <summary>
    /// Shared heading text for the messages below. As a static field that is not const, it can be
    /// reassigned at run time, unlike the token constants further down.
    /// </summary>
    public static string localNotificationTitle = "フェアリーブラッド";
    /// <summary>
    /// Four messages indexed 0 to 3, each worded for a different situation. Callers choose a
    /// message by position, so reordering the array changes which text a given index shows, and
    /// index 4 or above throws IndexOutOfRangeException.
    /// </summary>
    public static string[] localNotificationMessageList = {
        "モンスターを倒しに行いこうぜ！",
        "モンスターが溜まったので仕分けて倒そう！",
        "魔法陣が非常停止中！急いで戻らないとっ！",
        "ザコモンスターが溜まったけど、宝箱があるといいな♪"
    };

    //ソーシャル連携
    public const string socialItemName = "ITEM_NAME";
    /// <summary>
    /// The two monster templates embed MONSTER_NAME inside 【】 brackets. This constant and the token
    /// text inside those templates must stay character-for-character identical, or any lookup keyed
    /// on the constant will not find the token.
    /// </summary>
    public const string socialMonsterName = "MONSTER_NAME";
    /// <summary>
    /// TITLE_NAME sits inside 『』 in both story templates, whereas the item and monster tokens sit
    /// inside 【】.
    /// </summary>
    public const string socialStoryTitle = "TITLE_NAME";

    /// <summary>
    /// The templates come in pairs for each kind: item, monster and story. The first of each pair
    /// ends with a hashtag line, while the second carries the game title line instead. This item
    /// variant, like the first monster one, ends with two newlines after the hashtag.
    /// </summary>
    public static string socialItemTwitterText = "【ITEM_NAME】をゲット！\nhttp://app.example/share\n #フェアブラ \n\n";
    /// <summary>
    /// In this second item variant the title line sits between the message line and the final line,
    /// and the text ends with a single newline.
    /// </summary>
    public static string socialItemLineText = "【ITEM_NAME】をゲット！\nフェアリーブラッド\nhttp://app.example/share\n";
    /// <summary>
    /// Mirrors the first item template line for line, differing only in the token and the message
    /// wording.
    /// </summary>
    public static string socialMonsterTwitterText = "【MONSTER_NAME】を図鑑に登録\nhttp://app.example/share\n #フェアブラ \n\n";
    /// <summary>
    /// Mirrors the second item template, so both monster variants keep the same trailing newlines
    /// as their item counterparts.
    /// </summary>
    public static string socialMonsterLineText = "【MONSTER_NAME】を図鑑に登録\nフェアリーブラッド\nhttp://app.example/share\n";
    /// <summary>
    /// This story variant adds a second descriptive line before the final lines. Unlike the item
    /// and monster versions, it ends right after the hashtag with no trailing newline.
    /// </summary>
    public static string socialStoryTwitterText = "ボスを倒して『TITLE_NAME』をクリア！\nさらわれた妖精の王女を助けに向かう２人の戦士\nhttp://app.example/share\n #フェアブラ ";
    /// <summary>
    /// The last story variant has no trailing newline at all, so any text appended to it continues
    /// on the same line.
    /// </summary>
    public static string socialStoryLineText = "ボスを倒して『TITLE_NAME』をクリア！\nフェアリーブラッド\nhttp://app.example/share";

    /// <summary>
    /// Keys 0 to 4 match the chapter keys used by chapterDataList, chapterFeverSpeedList and
    /// chapterBaggageIdList, and the initial capacity of 5 equals the entry count. Entry i names
    /// the same boss as collectionMonsterBossList key 17 + i, so key 0 pairs with boss 17 and key 4
    /// with boss 21.
    /// </summary>
    public static Dictionary<int,string> storyTitle = new Dictionary<int, string>(5){
        {0, "四天王レッドデーモン"},
        {1, "四天王ブルードラゴン"},
        {2, "四天王グリフォン"},
        {3, "四天王ケルベロス"},
        {4, "大魔導師ハドラス"}
    };

    /// <summary>
    /// Built by concatenation from storyTitle during type initialization, so storyTitle must stay
    /// declared above this field. Static initializers run in textual order, and if the order
    /// flipped, storyTitle would still be null here and the first use of SettingData would fail
    /// with a TypeInitializationException. The strings are computed once, so later edits to
    /// storyTitle do not reach this list.
    /// </summary>
    public static Dictionary<int, string> socialStoryTitleList = new Dictionary<int, string>(5){
        {0, "第１章　"+storyTitle[0]},
        {1, "第２章　"+storyTitle[1]},
        {2, "第３章　"+storyTitle[2]},
        {3, "第４章　"+storyTitle[3]},
        {4, "第５章　"+storyTitle[4]}
    };

    /// <summary>
    /// The declared size of 26 must equal the number of initializers, or the code does not compile,
    /// and each entry's id equals its array position, so collectionGoodsList[i] is item i. Values
    /// are boxed. Score and probability are ints, but price is a string, so reading it as a number
    /// needs a parse, for example int.Parse of "250" for id 3. Entries 0 to 15 carry a probability,
    /// but entries 16 to 25 do not, and the Hashtable indexer returns null for them, so an (int)
    /// cast on that lookup throws NullReferenceException.
    /// </summary>
    public static Hashtable[] collectionGoodsList = new Hashtable[26]{
        new Hashtable{/* ID 0*/
            {"id", 0},
            {"name", "薬草"},
            {"description","・体力を少し回復する。\n・草をすり潰して傷口に塗ると傷を治すことができる。"},
            {"hint","確率で出現"},
            {"price","10"},
            {"score",1},
            {"limit","none"},
            {"probability",100}
        },new Hashtable{
            {"id", 1},
            {"name", "毒消し草"},
            {"description","・解毒して毒状態を回復する。"},
            {"hint","確率で出現"},
            {"price","50"},
            {"score",1},
            {"limit","none"},
            {"probability",100}
        },new Hashtable{
            {"id", 2},
            {"name", "ヒノキの棒"},
            {"description","・一般人向けの護身用の武器。\n・ヒノキを削った木の棒。"},
            {"hint","確率で出現"},
            {"price","100"},
            {"score",1},
            {"limit","none"},
            {"probability",100}
        },new Hashtable{
            {"id", 3},
            {"name", "こん棒"},
            {"description","・戦士向けの打撃用の武器。\n・堅い木の形状を生かしている。"},
            {"hint","確率で出現"},
            {"price","250"},
            {"score",2},
            {"limit","none"},
            {"probability",90}
        },new Hashtable{
            {"id", 4},
            {"name", "木の盾"},
            {"description","・軽量な木製の盾。\n・木の板を組み合わせて作られている。\n・火属性の攻撃に弱い。"},
            {"hint","確率で出現"},
            {"price","300"},
            {"score",2},
            {"limit","none"},
            {"probability",90}
        },new Hashtable{
            {"id", 5},
            {"name", "革の鎧"},
            {"description","・軽量な革製の鎧。\n・乾燥させた革に特殊な樹液で塗り固めているため、強度は高い。"},
            {"hint","確率で出現"},
            {"price","30000"},
            {"score",4},
            {"limit","none"},
            {"probability",40}
        },new Hashtable{
            {"id", 6},
            {"name", "大金槌"},
            {"description","・戦士向けの打撃用の武器。\n・重量があるため、パワーがないと使いこなせない。\n・元々は鍛冶屋が武器を作る際に使用していた道具。"},
            {"hint","確率で出現"},
            {"price","650"},
            {"score",2},
            {"limit","none"},
            {"probability",90}
        },new Hashtable{
            {"id", 7},
            {"name", "鉄の斧"},
            {"description","・戦士向けの両刃の斧。\n・斬撃と打撃の性質がある。\n・投げて攻撃することもできる。"},
            {"hint","確率で出現"},
            {"price","800"},
            {"score",3},
            {"limit","none"},
            {"probability",70}
        },new Hashtable{
            {"id", 8},
            {"name", "鉄の盾"},
            {"description","・鉄製の盾。\n・重量があるので取り回しが悪い。"},
            {"hint","確率で出現"},
            {"price","1000"},
            {"score",3},
            {"limit","none"},
            {"probability",70}
        },new Hashtable{
            {"id", 9},
            {"name", "ダガー"},
            {"description","・護身用の小型の剣。\n・切れ味は鋭いが、攻撃力は低い。"},
            {"hint","確率で出現"},
            {"price","1200"},
            {"score",4},
            {"limit","none"},
            {"probability",40}
        },new Hashtable{
            {"id", 10},
            {"name", "サンダーソード"},
            {"description","・雷属性の剣。\n・斬撃のダメージ以外に麻痺させる効果もある。"},
            {"hint","確率で出現"},
            {"price","250000"},
            {"score",3},
            {"limit","none"},
            {"probability",70}
        },new Hashtable{
            {"id", 11},
            {"name", "鎖かたびら"},
            {"description","・鎖を編みこんだ防具。\n・重量があるため、非力だと装備できない。\n・弱い斬撃であればダメージを無効にできる。"},
            {"hint","確率で出現"},
            {"price","2500"},
            {"score",3},
            {"limit","none"},
            {"probability",70}
        },new Hashtable{
            {"id", 12},
            {"name", "鋼の鎧"},
            {"description","・鋼で全身を覆った重厚な防具。\n・鉄よりも軽量で強度があり、ほとんどの国の軍隊で使用されている。"},
            {"hint","確率で出現"},
            {"price","10000"},
            {"score",4},
            {"limit","none"},
            {"probability",40}
        },new Hashtable{
            {"id", 13},
            {"name", "賢者の杖"},
            {"description","・魔法使い向けの杖。\n・装備すると魔力と賢さが上がる。\n・打撃武器としては攻撃力が低いが、雷属性が付加される。"},
            {"hint","確率で出現"},
            {"price","298000"},
            {"score",5},
            {"limit","none"},
            {"probability",15}
        },new Hashtable{
            {"id", 14},
            {"name", "ファイヤーソード"},
            {"description","・火属性の炎をまとった剣。\n・戦士イグニスが愛用している。"},
            {"hint","確率で出現"},
            {"price","450000"},
            {"score",5},
            {"limit","none"},
            {"probability",10}
        },new Hashtable{
            {"id", 15},
            {"name", "アクアソード"},
            {"description","・水属性の冷気を帯びた剣。\n・戦士クラウドが愛用している。"},
            {"hint","確率で出現"},
            {"price","450000"},
            {"score",5},
            {"limit","none"},
            {"probability", 5}
        },new Hashtable{
            {"id", 16},
            {"name", "魔道士の杖"},
            {"description","・魔法使い向けの木製の杖。\n・樹齢100年以上の木を使っている。\n・装備すると魔力が上がる。"},
            {"hint","体力のレベルを6にする"},
            {"price","200"},
            {"score",3},
            {"limit","none"}
        },new Hashtable{
            {"id", 17},
            {"name", "魔法の聖水"},
            {"description","・魔力を少し回復する。\n・アンデッド系モンスターに使うとダメージを与えることができる。"},
            {"hint","スタミナのレベルを6にする"},
            {"price","150"},
            {"score",3},
            {"limit","none"}
        },new Hashtable{
            {"id", 18},
            {"name", "魔法使いの帽子"},
            {"description","・魔法使い向けの帽子。\n・装備すると魔力が上がる。\n・防御力はほとんどない。"},
            {"hint","魔力のレベルを6にする"},
            {"price","900"},
            {"score",3},
            {"limit","none"}
        },new Hashtable{
            {"id", 19},
            {"name", "イーグルソード"},
            {"description","・戦士向けの剣。\n・軽量なため、1度の攻撃で2回の斬撃ができる。"},
            {"hint","150コンボを達成する"},
            {"price","350000"},
            {"score",5},
            {"limit","none"}
        },new Hashtable{
            {"id", 20},
            {"name", "鋼の兜"},
            {"description","・鋼で頭部を覆った兜。\n・視界は悪くなるが、目の部分を覆うことができる。"},
            {"hint","twitter、facebook、LINEに\n5回シェアする"},
            {"price","8000"},
            {"score",4},
            {"limit","none"}
        },new Hashtable{
            {"id", 21},
            {"name", "銅の剣"},
            {"description","・戦士の入門用の剣。\n・銅を鋳造で作られているため、切れ味は悪い。"},
            {"hint","アプリのレビュー評価をする\n（設定画面の「アプリを評価」から遷移）"},
            {"price","400"},
            {"score",2},
            {"limit","none"}
        },new Hashtable{
            {"id", 22},
            {"name", "世界樹の葉"},
            {"description","・死者を生き返らせる。\n・草をすり潰して死者の口に含ませて使用する。"},
            {"hint","[12:00-13:00]の時間帯に\nプレイする"},
            {"price","1500"},
            {"score",4},
            {"limit","none"}
        },new Hashtable{
            {"id", 23},
            {"name", "女王の杖"},
            {"description","・宝石で装飾された儀式用の杖。\n・100年前に滅ぼされた国の女王が所有していた。\n・打撃武器にはなるが攻撃力はない。"},
            {"hint","イグニスとクラウドの\nLvを40以上にする"},
            {"price","1000000"},
            {"score",5},
            {"limit","none"}
        },new Hashtable{
            {"id", 24},
            {"name", "ビキニの水着"},
            {"description","・踊り子向けの服。\n・男性も着ることはできる。"},
            {"hint","フィールド移動の速度を\n150km/h以上で150秒間継続する"},
            {"price","300000"},
            {"score",5},
            {"limit","none"}
        },new Hashtable{
            {"id", 25},
            {"name", "勇者の剣"},
            {"description","・勇者向けの大型の剣。\n・魔王を倒した勇者が愛用したと言われている。"},
            {"hint","？？？"},
            {"price","3000000"},
            {"score",5},
            {"limit","none"}
        }
    };

    /// <summary>
    /// Keys run 0 to 16, and each Hashtable holds a name, a description and six int stats under
    /// fixed string keys. The default Hashtable comparison is case-sensitive, so "HP" and "MP" must
    /// be read in upper case and the other keys in lower case. A missing key returns null rather
    /// than throwing.
    /// </summary>
    public static Dictionary<int, Hashtable> collectionMonsterList = new Dictionary<int, Hashtable>{
        {
            0,
            new Hashtable{
                {"name", "スライム"},
                {"description","・ゼリーのような透き通った弾力性のある体をしている。\n・おとなしいので人間を襲うことは少ない。\n・戦闘時は体当たりで攻撃をする。"},
                {"HP", 80}, {"MP", 0}, {"clever", 20}, {"attack", 25}, {"defense", 25}, {"speed", 30}
            }
        },{
            1,
            new Hashtable{
                {"name", "ゴブリン"},
                {"description", "・邪悪な妖精。\n・単独よりも群れで協力しながら戦闘をするのが得意。\n・動物の骨を削って作ったナイフを装備。\n・劣勢時はすぐに逃げる。"},
                {"HP", 100}, {"MP", 0}, {"clever", 50}, {"attack", 35}, {"defense", 20}, {"speed", 35}
            }
        },{
            2,
            new Hashtable{
                {"name", "オオトカゲ"},
                {"description", "・獰猛な性格の大きいトカゲ。\n・尻尾をつかむと自ら切り離すことができる。\n・自己再生能力があり、尻尾であれば数日で元の状態に戻せる。\n・鋭い爪のひっかきと強靭なアゴで噛みつく攻撃をする。"},
                {"HP", 120}, {"MP", 50}, {"clever", 30}, {"attack", 50}, {"defense", 30}, {"speed", 40}
            }
        },{
            3,
            new Hashtable{
                {"name", "ヨロイムシ"},
                {"description", "・昆虫系のモンスターで、表皮が甲羅のように固い。\n・甲羅は剣で斬ったり、ハンマーで叩き潰すことが難しい。\n・体の裏（腹部分）が弱点。\n・防御に徹する際には団子のように丸くなって、弱点を隠す。\n・魔法攻撃が効果的。"},
                {"HP", 150}, {"MP", 50}, {"clever", 15}, {"attack", 45}, {"defense", 50}, {"speed", 30}
            }
        },{
            4,
            new Hashtable{
                {"name", "オオサソリ"},
                {"description", "・大きいハサミと毒針の尻尾で攻撃する。\n・体は甲羅で覆われて、攻守に優れている。\n・毒針に刺されるとすぐに体に毒がめぐり、毒消し草がないと死ぬ危険がある。"},
                {"HP", 250}, {"MP", 80}, {"clever", 20}, {"attack", 80}, {"defense", 75}, {"speed", 60}
            }
        },{
            5,
            new Hashtable{
                {"name", "ドクキノコ"},
                {"description", "・森をさまよう人型のキノコ。\n・好戦的な性格で、毒性のある胞子を飛ばして攻撃する。\n・属性によって毒の効果が異なる。\n・火属性は燃えるような痛みが体中に走る。\n・水属性は体が麻痺状態になって動けなくなる。"},
                {"HP", 150}, {"MP", 150}, {"clever", 60}, {"attack", 70}, {"defense", 45}, {"speed", 35}
            }
        },{
            6,
            new Hashtable{
                {"name", "ゾンビ"},
                {"description", "・元は人間だったアンデッド系のモンスター。\n・生命力は強いが、頭部を破壊すると倒せる。\n・回復魔法や聖水でダメージを与えることができる。"},
                {"HP", 300}, {"MP", 50}, {"clever", 30}, {"attack", 80}, {"defense", 90}, {"speed", 20}
            }
        },{
            7,
            new Hashtable{
                {"name", "ゴーストアーマー"},
                {"description", "・リュージュ国の騎士の鎧をまとったモンスターだが、鎧の中身は空っぽ。\n・ハドラスの魔力で操られていると考えられている。\n・人間が近づくと攻撃をしてくる。"},
                {"HP", 250}, {"MP", 100}, {"clever", 50}, {"attack", 100}, {"defense", 150}, {"speed", 40}
            }
        },{
            8,
            new Hashtable{
                {"name", "レアスライム"},
                {"description", "・宝石などの希少な鉱物を体内に取り込んでいるスライム。\n・生け捕りにすると高値で取引される。\n・攻撃力は普通のスライムと同じ。\n・臆病な性格のため、遭遇する機会は少ない。"},
                {"HP", 80}, {"MP", 200}, {"clever", 30}, {"attack", 100}, {"defense", 50}, {"speed", 750}
            }
        },{
            9,
            new Hashtable{
                {"name", "ベアゾンビ"},
                {"description", "・クマの人形が魔力によってモンスターになった。\n・人形の素材や道具を使って、自分自身を生産している。\n・鋭い爪で攻撃するが、攻撃力は低い。\n・人間の子供を狙うことが多い。"},
                {"HP", 350}, {"MP", 250}, {"clever", 90}, {"attack", 120}, {"defense", 150}, {"speed", 150}
            }
        },{
            10,
            new Hashtable{
                {"name", "ファントム"},
                {"description", "・布のシーツを被ったようなアンデッド系のモンスター。\n・空中に浮いている。\n・布の中は空っぽで実体はないが、体当たり攻撃をする。\n・暗い場所でしか遭遇しない。"},
                {"HP", 400}, {"MP", 300}, {"clever", 110}, {"attack", 150}, {"defense", 100}, {"speed", 150}
            }
        },{
            11,
            new Hashtable{
                {"name", "ドクロ騎士"},
                {"description", "・アンデッド系のドクロ。\n・100年前に滅びた国の戦士がモンスター化しているらしい。\n・剣術は優れているが、装備品は古びている。"},
                {"HP", 600}, {"MP", 150}, {"clever", 100}, {"attack", 300}, {"defense", 250}, {"speed", 200}
            }
        },{
            12,
            new Hashtable{
                {"name", "魔道士"},
                {"description", "・モンスター化した妖精の種族。\n・攻撃魔法が得意で、たまに強力な魔法を使う。\n・魔法を無効化すると容易に倒せる。"},
                {"HP", 300}, {"MP", 550}, {"clever", 200}, {"attack", 350}, {"defense", 100}, {"speed", 200}
            }
        },{
            13,
            new Hashtable{
                {"name", "九尾キツネ"},
                {"description", "・9本の尻尾を持つキツネのモンスター。\n・大昔から存在しているという文献はあるが、生態は謎が多い。\n・魔力が強く、強力な魔法を使えるらしい。\n・動きが素早く、攻撃を当てるのは難しい。"},
                {"HP", 800}, {"MP", 450}, {"clever", 350}, {"attack", 200}, {"defense", 200}, {"speed", 300}
            }
        },{
            14,
            new Hashtable{
                {"name", "キングイーグル"},
                {"description", "・獰猛な大型の鳥。\n・鋭い爪とクチバシで攻撃する。\n・翼を羽ばたかせて突風を発生させることもできる。\n・人間を爪でつかんで飛び去る事件が近年多発している。"},
                {"HP", 1300}, {"MP", 200}, {"clever", 150}, {"attack", 250}, {"defense", 150}, {"speed", 300}
            }
        },{
            15,
            new Hashtable{
                {"name", "デスウッド"},
                {"description", "・かつては妖精の森の番人をしていたが、邪悪な魔力によってモンスターになった。\n・攻撃魔法が得意で、属性によって効果が異なる。\n・素早さはないが、根っこを足のように動かして移動する。"},
                {"HP", 1800}, {"MP", 250}, {"clever", 250}, {"attack", 250}, {"defense", 300}, {"speed", 100}
            }
        },{
            16,
            new Hashtable{
                {"name", "ゴーレム"},
                {"description", "・岩から生まれたモンスター。\n・怪力を生かした、拳の殴打で攻撃をする。\n・溶岩のゴーレムは火属性ダメージが付加される。\n・氷河のゴーレムは水属性ダメージが付加される。"},
                {"HP", 2500}, {"MP", 100}, {"clever", 100}, {"attack", 200}, {"defense", 450}, {"speed", 200}
            }
        }
    };

    /// <summary>
    /// Boss keys continue from 17 to 21, so they never collide with the regular monster keys 0 to
    /// 16 and one id space covers both dictionaries. The entries use the same field keys and value
    /// types as collectionMonsterList, so code written for one table reads the other the same way,
    /// and the capacity of 5 equals the entry count.
    /// </summary>
    public static Dictionary<int, Hashtable> collectionMonsterBossList = new Dictionary<int, Hashtable>(5){
        {
            17,
            new Hashtable{
                {"name", "レッドデーモン"},
                {"description","・ハドラス四天王。\n・魔族で空を飛べる。\n・火属性。"},
                {"HP", 1000}, {"MP", 350}, {"clever", 250}, {"attack", 400}, {"defense", 300}, {"speed", 500}
            }
        },{
            18,
            new Hashtable{
                {"name", "ブルードラゴン"},
                {"description", "・ハドラス四天王。\n・竜族のモンスター。\n・水属性。"},
                {"HP", 2000}, {"MP", 400}, {"clever", 110}, {"attack", 350}, {"defense", 400}, {"speed", 450}
            }
        },{
            19,
            new Hashtable{
                {"name", "グリフォン"},
                {"description", "・ハドラス四天王。\n・上半身がワシ、下半身はライオンの合成獣。"},
                {"HP", 3000}, {"MP", 700}, {"clever", 400}, {"attack", 600}, {"defense", 850}, {"speed", 150}
            }
        },{
            20,
            new Hashtable{
                {"name", "ケルベロス"},
                {"description", "・ハドラス四天王。\n・頭が3つある犬のモンスター。"},
                {"HP", 4000}, {"MP", 650}, {"clever", 650}, {"attack", 900}, {"defense", 500}, {"speed", 350}
            }
        },{
            21,
            new Hashtable{
                {"name", "大魔導師ハドラス"},
                {"description", "・強大な魔力と優れた知力を持つモンスター。\n・かつて、倒された魔王の参謀をしていたらしい。"},
                {"HP", 5000}, {"MP", 950}, {"clever", 900}, {"attack", 850}, {"defense", 650}, {"speed", 400}
            }
        }
    };
}
