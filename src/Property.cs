using UnityEngine;

/// <summary>
/// 基本設定値
/// </summary>
public static class Property
{
	/// <summary>
	///  バンドルID
	/// </summary>
	public static string BundleIdentifier = "jp.example.sukimaduel";
	
	public static bool enBinary = true;
	
	public static string enIdentifier = "jp.example.sukimaduel";
	
	/// <summary>
	/// API接続先
	/// </summary>
	public static string DEVELOPMENT_API_URL = "http://stg.api.example/";
	public static string PRODUCTION_API_URL = "http://api.example/";
	
	/// <summary>
	/// 本実装時に頂けるアプリケーションのID
	/// </summary>
	public static int APP_ID = 24;
	
	//--------------------
	// ランキングの設定
	//--------------------
	
	/// <summary>
	/// ランキング増加タイプ
	/// </summary>
	public static int RANKING_TYPE_INCREMENT = 0;
	
    /// <summary>
    /// ランキングID（本番リリースまではマスターのIDを利用する（API側の認識））
    /// </summary>
    public static int RANKING_ID_NORMAL = 0;	// ノーマルモードなので、0

    /// <summary>
    /// 周期
    /// </summary>
    public static int RANKING_TERM_TOTAL = 0;
    /// <summary>
    /// Period ids for the ranking requests: 0 total, 1 daily, 2 weekly.
    /// </summary>
    public static int RANKING_TERM_DAILY = 1;
    public static int RANKING_TERM_WEEKLY = 2;

    /// <summary>
    /// ランキングの表示数
    /// </summary>
    public static int RANKING_MAX_LIMIT = 100;
	
	
	/// <summary>
	/// セーブファイルのバージョン
	/// </summary>
	public static string SAVE_VERSION = "10011"; 
	
	/// <summary>
	/// 本アプリケーションフラグ
	/// </summary>
	public static bool release = true;
	
	/// <summary>
	/// 言語情報
	/// </summary>
    public static SystemLanguage language = SystemLanguage.Japanese;	//現在の言語
    public static SystemLanguage targetLanguage = SystemLanguage.Japanese;	// 表示用言語設定
	
	/// <summary>
	/// DataList の 言語
	/// </summary>
	public static int LanguageIndex = 0;		//データリストセルの言語を使う
	
	/// <summary>
	/// 解析タグの使用フラグ
	/// </summary>
	public static bool analytics = false;
	
	/// <summary>
	/// ゲームのデバッグ強イフラグ
	/// </summary>
	public static bool debugMax = false;
	
	
	/// <summary>
	/// デバッグログのフラグ
	/// </summary>
	public static bool debugLog = false;

	/// <summary>
	/// 画面サイズ
	/// </summary>
	public static Vector3 screen = new Vector3(480,800,0);
	
	///////////////////////////////////////////////
	
	/// <summary>
	/// 接続先の選択
	/// </summary>
	public static string ApiUrl = DEVELOPMENT_API_URL;
	
	
	/// <summary>
	/// 初期化
	/// </summary>
	static Property(){
		// init runs once on first access, so release settings override the defaults above before
		// any other static is read.
		init();
	}
	
	public static string SaveVersion(){
		// The trailing underscore separates the version from whatever key text follows it.
		return SAVE_VERSION +"_";
	}
	public static void init(){
		if(release){
			// Release builds use a different save version, so save data from development builds is
			// not read.
			SAVE_VERSION = "9999";
			// In release builds the language comes from the device instead of the fixed Japanese
			// default.
			language = Application.systemLanguage;
			LanguageIndex = 0;//0:japanese
			analytics = true;
			debugMax = false;
			debugLog = false;
            // ApiUrl defaults to the development server and switches to production only when
            // release is true.
            ApiUrl = PRODUCTION_API_URL;
			
			if(enBinary){
				// With enBinary set, the bundle id becomes enIdentifier.
				BundleIdentifier = enIdentifier;
			}
		}
	}
	
	
}
