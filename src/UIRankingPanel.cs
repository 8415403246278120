/*
 * One row of the ranking list. SetRankScore shows a medal sprite for ranks 1 to 3 or a text rank
 * otherwise, writes the name and score, colors both when the row is the player's, and hides every
 * track record sprite. Awake caches the drag contents component that DragPanelContents exposes.
 */
using UnityEngine;

public class UIRankingPanel : MonoBehaviour {
	private const int MAX_TRACK_RECORD_NUM = 11;
	[SerializeField] private UILabel m_NameLabel;
	[SerializeField] private UILabel m_ScoreLabel;
	[SerializeField] private GameObject m_RankParentObject;
	[SerializeField] private UILabel m_RankLabel;
	[SerializeField] private UISprite m_TopRankSprite;
	[SerializeField] private UISprite m_SecondRankSprite;
	[SerializeField] private UISprite m_ThirdRankSprite;
	UIDragPanelContents m_DragPanelContents;
	[SerializeField] UnityEngine.Color m_MyScoreColor = Color.white;
	[SerializeField] UISprite[] m_TrackRecords = new UISprite[MAX_TRACK_RECORD_NUM];

	public UIDragPanelContents DragPanelContents {
		get { return m_DragPanelContents; }
	}

	void Awake() {
		m_DragPanelContents = gameObject.GetComponent<UIDragPanelContents>();
	}

	public void SetRankScore(int rank, string name, string score, SaveData.TRACK_RECORD track_record = SaveData.TRACK_RECORD.NONE, bool mine = false) {
		// All rank children are hidden first, so a reused row does not keep the previous rank's
		// sprite or label.
		NGUITools.SetActiveChildren(m_RankParentObject, false);
		switch(rank) {
		case 1:
			NGUITools.SetActive(m_TopRankSprite.gameObject, true);
			break;
		case 2:
			NGUITools.SetActive(m_SecondRankSprite.gameObject, true);
			break;
		case 3:
			NGUITools.SetActive(m_ThirdRankSprite.gameObject, true);
			break;
		default:
			NGUITools.SetActive(m_RankLabel.gameObject, true);
			// Any other rank, including 0 or a negative value, is shown as the number plus the
			// rank suffix.
			m_RankLabel.text = rank.ToString("")+App.UI.GetCommonMessage(Message.Common_msg.RANKING_RANK);
			break;
		}

		if( mine) {
	        // This uses the same hex color tag as the ranking screen's own labels; pure white
	        // gives [FFFFFF].
	        string strR = ((int)(m_MyScoreColor.r*255)).ToString("X2");
	        string strG = ((int)(m_MyScoreColor.g*255)).ToString("X2");
	        string strB = ((int)(m_MyScoreColor.b*255)).ToString("X2");
			string colorString = "[" + strR + strG + strB + "]";
			m_NameLabel.text = colorString + name + "[-]";
			m_ScoreLabel.text = colorString + score + "[-]";
		}else {
			m_NameLabel.text = name;
			m_ScoreLabel.text = score;
		}
		foreach( UISprite rec in m_TrackRecords) {
			NGUITools.SetActive(rec.gameObject, false);
		}
	}
}
