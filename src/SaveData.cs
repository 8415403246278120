/*
 * Keeps one static system save record in memory and persists it through SerializeHelper under a
 * key built from SYSTEM_SAVEDATA_VERSION, with an optional custom record stored under a key built
 * from Property.SAVE_VERSION. Each Save stamps the system record with the current custom key,
 * serializes, then flushes PlayerPrefs. Load<T> reads the system record first and returns the
 * custom record only if that stamp matches the current custom key, so a custom format change
 * discards old custom data. RankingController reads and writes this record, for example the user
 * name, ranking points and track record.
 */
using UnityEngine;
/// <summary>
/// セーブデータ
/// 
/// システム系セーブデータはゲーム内では利用しないようにしてください。
/// ※ゲーム内ではCustomSaveDataのみを利用してください。
/// </summary>
public static class SaveData
{
	/// <summary>
	/// Load reads only the key built from this number, so raising it leaves earlier system records
	/// unread and the defaults below in use.
	/// </summary>
	private const int SYSTEM_SAVEDATA_VERSION = 10;
	
	//===システムセーブデータ===//
	[System.Serializable]
	public class SystemSaveField
	{
		/// <summary>
		/// Holds the whole custom key string, such as "SaveData_" plus the version, written on
		/// every Save and compared in Load&lt;T&gt;.
		/// </summary>
		private string m_CustomSaveDataVersion 	= null;
		
		private string m_UserName = null;
		
		// サウンド設定
		private bool m_BGMEnabled = true;
		private bool m_SEEnabled  = true;
		
		// ランキング
		private int[] m_CurrentRankingPoint = new int[RankingController.Ranking_Num]{-1 , -1};
		
		//ランキングを最後にやった時に送られてきた自分の順位
		private TRACK_RECORD m_TrackRecord = TRACK_RECORD.NONE;

		//登録しましたフラグ
		private bool m_RegisterFlag = false;
		
		//経過時間
		private System.DateTime m_OldPlayDate;
		
		/// <summary>
		///カスタムセーブデータのバージョン
		/// </summary>
		/// <value>The Custom Save data version</value>
		public string CustomSaveDataVersion{
			get{
				return m_CustomSaveDataVersion;
			}set{
				m_CustomSaveDataVersion = value;
			}
		}

		public bool BGEnabled{
			get{
				return m_BGMEnabled;
			}set{
				m_BGMEnabled = value;
			}
		}
		public bool SEEnabled{
			get{
				return m_SEEnabled;
			}set{
				m_SEEnabled = value;
			}
		}
		public string UserName{
			set{
				m_UserName = value;
			}get{
				return m_UserName;
			}
		}
		/// <summary>
		/// The getter returns the array itself, so a caller writing into it changes the stored
		/// record without calling SetCurrentRankingPoint.
		/// </summary>
		public int[] CurrentRankingPoint{
			get{
				return this.m_CurrentRankingPoint;
			}
		}
		/// <summary>
		/// The array has Ranking_Num entries, so index must be 0 or 1; any other value throws
		/// IndexOutOfRangeException.
		/// </summary>
		public void SetCurrentRankingPoint(int score , int index)
		{
			m_CurrentRankingPoint[index] = score;
		}
		public TRACK_RECORD TrackRecord{
			get{return m_TrackRecord;}
			set{m_TrackRecord = value;}
		}
		public bool RegisterFlag {
			get{return m_RegisterFlag;}
			set{m_RegisterFlag = value;}
		}
		public System.DateTime OldPlayDate{
			get{return m_OldPlayDate;}
			set{m_OldPlayDate = value;}
		}
		
	}

	//===バージョンに応じてセーブのキーを生成===//
	public static string CreateCustomSaveDataKey()
	{
		return "SaveData_" + Property.SAVE_VERSION;
	}
	public static string CreateSystemSaveDataKey()
	{
		return "SystemSaveData_" + SYSTEM_SAVEDATA_VERSION.ToString();
	}
	
	//===システムセーブデータ===//
	private static SystemSaveField m_SystemSave = new SystemSaveField();
	
	public static SystemSaveField SystemSaveData{
		set{
			m_SystemSave = value;
		}
		get{
			return m_SystemSave;
		}
	}

	//===セーブ系===//
	public static void Save()
	{
		// The stamp is set before serializing so the stored system record names the custom key
		// that matches it.
		SystemSaveData.CustomSaveDataVersion 	= CreateCustomSaveDataKey();
		SerializeHelper.Serialize<SystemSaveField>(CreateSystemSaveDataKey(), m_SystemSave);

		PlayerPrefs.Save();
	}
	
	public static void Save<T>(T custom_savedata)
		where T : class
	{
		SystemSaveData.CustomSaveDataVersion = CreateCustomSaveDataKey();
		SerializeHelper.Serialize<SystemSaveField>(CreateSystemSaveDataKey(), m_SystemSave);
		SerializeHelper.Serialize<T>(CreateCustomSaveDataKey(), custom_savedata);
		
		PlayerPrefs.Save();
	}
	
	public static void Load()
	{
		SystemSaveField load_object = SerializeHelper.Deserialize<SystemSaveField>(CreateSystemSaveDataKey());
		// A null result keeps the in-memory record, so the defaults stay in place on a first run.
		if(load_object != null) {
			m_SystemSave = load_object;
		}
	}
	
	public static T Load<T>()
		where T : class
	{
		SystemSaveField load_object = SerializeHelper.Deserialize<SystemSaveField>(CreateSystemSaveDataKey());
		if(load_object != null) {
			m_SystemSave = load_object;
		}
		string custom_savedata_key = CreateCustomSaveDataKey();

		//===セーブデータのバージョンが異なる場合にはロードさせない===//
		if(SystemSaveData.CustomSaveDataVersion != custom_savedata_key)
		{
			if(!Property.release)
			{
				Debug.LogError("Save Data Version is Defferent");
			}
			// Also reached on a first run, when the stamp is still null and cannot equal the key.
			return null;
		}
		
		return SerializeHelper.Deserialize<T>(custom_savedata_key);
	}

	/// <summary>
	/// Values 1 to 10 equal weekly ranks, so RankingController casts a rank straight to this type;
	/// NONE is -1 and compares lower than every rank, so callers check it separately.
	/// </summary>
	public enum TRACK_RECORD{
		NONE = -1,
			MASTER = 0,
			FIRST  = 1,
			SECOND = 2,
			THIRD  = 3,
			FOURTH = 4,
			FIFTH  = 5,
			SIXTH  = 6,
			SEVENTH= 7,
			EIGHTH = 8,
			NINTH  = 9,
			TENTH  = 10,
			MAX_NUM
	}
}
