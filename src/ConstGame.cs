/*
 * Holds game-wide constants: the normal and tag stage ranges, the numbers for the three stage
 * types, the prefab folder prefix, the rank name levels, the stage time limit and a starting
 * position.
 */
using UnityEngine;

/// <summary>
/// ゲームメインに出てくる一部の文言を定数化
/// </summary>
public class ConstGame : MonoBehaviour {
	private const int release_ver = 1000;		// リリアースステージ：1000より小さい数値はデバッグ流通を許可
	
	public const int STAGE_MIN = 1;				// ノーマルモードの最小ステージ数
	public const int STAGE_LIMIT = 30;		// ノーマルモードの最大ステージ数
	
	public const int STAGE_TAG_LIMIT = 20;		// タッグモードの最大ステージ数
	
	public const int STAGETYPE_Normal = 1;		// ステージタイプ:ノーマルモード
	public const int STAGETYPE_Hard = 2;		// ステージタイプ:ハードモード
	public const int STAGETYPE_Tag = 3;			// ステージタイプ:タッグモード

	public const string PREFABS_ROOTDIR = "prefabs/";

    // ランク名
    public enum RANKNAME_LV {
        RANKNAME_DEFAULT = 0,
        RANKNAME_0,
        RANKNAME_1,
        RANKNAME_2,
        RANKNAME_3,
        RANKNAME_4,
        RANKNAME_5,
        /// <summary>
        /// From here on, values are set explicitly and skip numbers. For example, 7, 9 and 12 have
        /// no name, so code that casts an int to this enum cannot assume every value from 0 to 51
        /// is named.
        /// </summary>
        RANKNAME_6 = 8,
        RANKNAME_7 = 10,
        RANKNAME_8 = 11,
        RANKNAME_9 = 13,
        RANKNAME_10 = 14,
        RANKNAME_11 = 16,
        RANKNAME_12 = 17,
        RANKNAME_13 = 19,
        RANKNAME_14 = 20,
        RANKNAME_15 = 21,
        RANKNAME_16 = 22,
        RANKNAME_17 = 24,
        RANKNAME_18 = 25,
        RANKNAME_19 = 26,
        RANKNAME_20 = 28,
        RANKNAME_21 = 30,
        RANKNAME_22 = 32,
        RANKNAME_23 = 34,
        RANKNAME_24 = 35,
        RANKNAME_25 = 36,
        RANKNAME_26 = 38,
        RANKNAME_27 = 41,
        RANKNAME_28 = 45,
        RANKNAME_29 = 50,
        RANKNAME_MAX = 51
    };

	public const float LIMIT_TIME = 60.0f;			// 制限時間：1ステージ約60秒で終わるよう制作しています。

    // ライトスの初期位置
    public const float LIGHTSOBJ_START_POS_X = -612f;
    public const float LIGHTSOBJ_START_POS_Y = -142f;
}
