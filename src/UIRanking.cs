/*
 * Ranking screen that shows up to 100 rows from one of three lists (weekly, top and the player's
 * own), all supplied by UpdateRanking, along with the player's name, rank and high score. Start
 * builds the row panels once under the grid and records the scroll panel's starting offsets.
 * OnEnter resets the tabs and title, then starts a coroutine chain that waits while
 * RankingController.sendNow is set, sends pending Normal and Hard scores, and requests data for
 * the current view mode. The tab handlers reset the scroll and swap the shown list, and
 * ChangeRankingViewMode toggles between the Normal and Hard boards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRanking : UIController {
	/// <summary>
	/// This is a fixed number of row panels: longer lists are cut off at 100 rows, and shorter ones
	/// leave the remaining rows hidden.
	/// </summary>
	const int RANKING_LIST_NUM = 100;
	UIRankingPanel[] m_RankingPanelList = new UIRankingPanel[RANKING_LIST_NUM];
	[SerializeField] private GameObject m_RankingPanel_Prefab;
	[SerializeField] private UILabel m_MyNameLabel;
	[SerializeField] private UILabel m_MyRankLabel;
	[SerializeField] private UILabel m_MyHighScoreLabel;
	[SerializeField] private UIRankingTabButton m_TopLankerButton;
	[SerializeField] private UIRankingTabButton m_WeeklyButton;
	[SerializeField] private UIRankingTabButton m_MyRankingButton;
	[SerializeField] private UILabel m_RankingTitle;
	[SerializeField] UnityEngine.Color m_MyScoreColor = Color.white;

	/// <summary>
	/// These hold the scroll panel's original clip center and local y; they are captured in Start
	/// and restored by ResetRankingDisp to scroll back to the top.
	/// </summary>
	private float m_OriginalClippingCenter_y;
	private float m_OriginalLocalPosition_y;

	private UIGrid m_UIGrid;
	private UIDraggablePanel m_DraggablePanel;
	private RankingData m_MyRankingData;
	private List<RankingData> m_WeeklyRankingList;
	private List<RankingData> m_Top100RankingList;
	private List<RankingData> m_MyRankingList;
	private RankingViewState m_ViewMode;

	GameObject[] m_MyTrackRecords = new GameObject[(int)SaveData.TRACK_RECORD.MAX_NUM];

	protected override void OnEnter() {
		m_WeeklyButton.SetActiveButton(true);
		m_MyRankingButton.SetActiveButton(false);
		m_TopLankerButton.SetActiveButton(false);
		// While hardStage is 0 the Hard board's label falls back to a different message. The title
		// shows the Normal label in Normal mode and this stage label otherwise.
		string stage_name = App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_01);
        if( CustomSaveData.save_field.hardStage == 0 ) {
            stage_name =  App.UI.GetCommonMessage(Message.Common_msg.SECRET_MSG_MAIN_01);
        }
		string title = (m_ViewMode == RankingViewState.Normal) ? App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_00) : stage_name;
		m_RankingTitle.text = App.UI.GetCommonMessage(Message.Common_msg.RANKING) + " " + title;
		App.UI.FadeIn( OnCompleteFade );
		Native.TrackPageView("/Ranking");
        // Slot 0 of CurrentRankingPoint gates the Normal send and slot 1 the Hard send. The Hard
        // send runs in a coroutine so it can wait for the Normal send to finish.
        if( SaveData.SystemSaveData.CurrentRankingPoint[ 0 ] != -1 ) {
            App.Ranking.sendData( (int)RankingViewState.Normal );
        }
        StartCoroutine( SendRankingHard() );
	}

    IEnumerator SendRankingHard() {
        // This polls once per frame until no send is in progress, so the two sends and the later
        // fetch do not overlap.
        while( RankingController.sendNow ) {
            yield return null;
        }
        // The Hard score is sent only when slot 1 is not -1 and tagStage is positive; the fetch
        // follows either way.
        if(SaveData.SystemSaveData.CurrentRankingPoint[1] != -1 && CustomSaveData.save_field.tagStage > 0) {
            App.Ranking.sendData((int)RankingViewState.Hard);
        }
        StartCoroutine( StartGetRankingData() );
    }

    void OnCompleteFade() {
    }

    IEnumerator StartGetRankingData() {
        while( RankingController.sendNow ) {
            yield return null;
        }
        App.Ranking.getData( (int)m_ViewMode );
    }

	void Start() {
		Transform grid_object = transform.FindChild("DraggablePanel/Grid");
		if( grid_object != null ) {
			// Each row is instantiated from the prefab and named Item_00 to Item_99, since D2 pads
			// the index to two digits.
			for( int i=0; i<RANKING_LIST_NUM; ++i ) {
				GameObject obj = NGUITools.AddChild(grid_object.gameObject, m_RankingPanel_Prefab);
				if( obj != null ) {
					obj.name = "Item_"+i.ToString("D2");
					UIRankingPanel panel = obj.GetComponent<UIRankingPanel>();
					m_RankingPanelList[i] = panel;
				}
			}
			Transform draggablePanel = transform.FindChild("DraggablePanel");
			if (draggablePanel != null) {
				m_DraggablePanel = draggablePanel.gameObject.GetComponent<UIDraggablePanel>();
				if (m_DraggablePanel != null) {
					// The baseline offsets used by ResetRankingDisp are taken here, before any
					// scrolling has happened.
					m_OriginalClippingCenter_y = m_DraggablePanel.panel.clipRange.y;
					m_OriginalLocalPosition_y = m_DraggablePanel.transform.localPosition.y;
					if (m_DraggablePanel.verticalScrollBar != null && m_DraggablePanel.horizontalScrollBar != null) {
						// The scrollbars are refreshed and the vertical one moved to 0 only when
						// both bars exist.
						m_DraggablePanel.UpdateScrollbars(true);
						m_DraggablePanel.verticalScrollBar.scrollValue = 0.0f;
					}
				}
			}
			m_UIGrid = grid_object.gameObject.GetComponent<UIGrid>();
			if (m_UIGrid != null) {
				m_UIGrid.Reposition();
			}
			// Every row starts hidden and marked static until ChangeRankingMode fills it.
			foreach(UIRankingPanel panel in m_RankingPanelList) {
				panel.gameObject.isStatic = true;
				NGUITools.SetActive(panel.gameObject, false);
			}
		}
	}

	void OnPushClose() {
		// The screen fades out, the application state switches to MENU and the screen closes while
		// it is dark. It then fades back in over 1.0, and ButtonLock is cleared only after that
		// fade.
		OnButtonPush( () => {
			App.UI.FadeOut( ()=> {
				App.State.Change(ApplicationManager.STATE.MENU);
				Close();
				App.UI.FadeIn(()=> {
					ButtonLock = false;
				}, 1.0f);
			} );
		} );
	}

	/// <summary>
	/// Stores all three lists for the tab handlers, fills the player's own labels, then shows the
	/// weekly list, which matches the weekly tab that OnEnter marks active.
	/// </summary>
	public void UpdateRanking(ref RankingData my_rank_data, List<RankingData> weekly_list, List<RankingData> top_100_list, List<RankingData> my_list, int total_count ) {
		m_MyRankingData = my_rank_data;
		m_WeeklyRankingList = weekly_list;
		m_Top100RankingList = top_100_list;
		m_MyRankingList = my_list;

        // This builds an NGUI color tag: each channel from 0–1 is scaled to 0–255 and written as
        // two hex digits, so (1, 0.5, 0) gives [FF7F00]. The [-] after the text ends the color.
        string strR = ((int)(m_MyScoreColor.r*255)).ToString("X2");
        string strG = ((int)(m_MyScoreColor.g*255)).ToString("X2");
        string strB = ((int)(m_MyScoreColor.b*255)).ToString("X2");
        string colorString = "[" + strR + strG + strB + "]";
		m_MyNameLabel.text = colorString + SaveData.SystemSaveData.UserName + "[-]";
		// Ranks 1 to 9999 are shown with the rank suffix; 0, negative values or 10000 and above
		// show the out-of-rank message.
		if( my_rank_data.rank > 0 && 10000 > my_rank_data.rank ) {
			m_MyRankLabel.text = colorString + my_rank_data.rank.ToString() + App.UI.GetCommonMessage(Message.Common_msg.RANKING_RANK) + "[-]";
		}else {
			m_MyRankLabel.text = colorString + App.UI.GetCommonMessage(Message.Common_msg.RANKING_OUT_OF_RANK) + "[-]";
		}
        string score = App.GameControl.RankingHighScore;
        // In Hard mode the score is a time stored in tenths, so 123 shows as 12.3 followed by the
        // seconds suffix; a stored 0 or less shows 0.0.
        if (m_ViewMode == RankingViewState.Hard) {
            float time = 0;
            if (CustomSaveData.save_field.hardHighScoreTime > 0) { 
                time = CustomSaveData.save_field.hardHighScoreTime / 10.0f;
            }
            score = string.Format("{0,0:0.0}", time) + App.UI.GetGameMessage(Message.Game_msg.SECONDS);
        }
        m_MyHighScoreLabel.text = colorString + score + "[-]";
		// The saved track record's marker is shown only when its value lies strictly between NONE
		// and MAX_NUM and that slot holds an object.
		if( (int)SaveData.SystemSaveData.TrackRecord > (int)SaveData.TRACK_RECORD.NONE && (int)SaveData.SystemSaveData.TrackRecord < (int)SaveData.TRACK_RECORD.MAX_NUM && m_MyTrackRecords[(int)SaveData.SystemSaveData.TrackRecord] != null ) {
			NGUITools.SetActive(m_MyTrackRecords[(int)SaveData.SystemSaveData.TrackRecord], true);
		}
		ChangeRankingMode(weekly_list);
	}

	private void ChangeRankingMode(List<RankingData> list) {
		if( list == null ) {
			return;
		}
		// Rows are unmarked as static while they are changed and the grid is repositioned, then
		// all are marked static again.
		for( int i=0; i<RANKING_LIST_NUM; ++i ) {
			m_RankingPanelList[i].gameObject.isStatic = false;
			if( list.Count <= i) {
				NGUITools.SetActive(m_RankingPanelList[i].gameObject, false);
				continue;
			}
			NGUITools.SetActive(m_RankingPanelList[i].gameObject, true);
            SaveData.TRACK_RECORD track_record = SaveData.TRACK_RECORD.NONE;
            int num;
		// The track record arrives as text; if it does not parse as an integer it stays NONE.
		if( int.TryParse(list[i].track_record, out num) ) {
				track_record = (SaveData.TRACK_RECORD)num;
		}
			// A row is highlighted as the player's when both its name and its score equal those in
			// m_MyRankingData.
			bool mine = (list[i].name == m_MyRankingData.name && list[i].score == m_MyRankingData.score);
			m_RankingPanelList[i].SetRankScore(list[i].rank, list[i].name, list[i].score, track_record, mine);
	    }
		m_UIGrid.Reposition();
		for (int i = 0; i < RANKING_LIST_NUM; ++i) {
			m_RankingPanelList[i].gameObject.isStatic = true;
		}
	}

	private void ResetRankingDisp() {
		m_WeeklyButton.SetActiveButton(false);
		m_MyRankingButton.SetActiveButton(false);
		m_TopLankerButton.SetActiveButton(false);
		// Only the y of the position and of the clip center are restored, undoing any scroll; x, z
		// and the clip size keep their current values.
		m_DraggablePanel.transform.localPosition = new Vector3(m_DraggablePanel.transform.localPosition.x, m_OriginalLocalPosition_y, m_DraggablePanel.transform.localPosition.z);
		m_DraggablePanel.panel.clipRange = new Vector4(m_DraggablePanel.panel.clipRange.x, m_OriginalClippingCenter_y, m_DraggablePanel.panel.clipRange.z, m_DraggablePanel.panel.clipRange.w );
	}

	private void OnPushMyRanking() {
		ResetRankingDisp();
		m_MyRankingButton.SetActiveButton(true);
		ChangeRankingMode(m_MyRankingList);
	}

	private void OnPushWeeklyRanking() {
		ResetRankingDisp();
		m_WeeklyButton.SetActiveButton(true);
		ChangeRankingMode(m_WeeklyRankingList);
	}

	private void OnPushTopRankerRanking() {
		ResetRankingDisp();
		m_TopLankerButton.SetActiveButton(true);
		ChangeRankingMode(m_Top100RankingList);
	}

	private enum RankingViewState {
		Normal = 0,
		Hard,
		Max
	}

	public void ChangeRankingViewMode( GameObject button ) {
        if( RankingController.sendNow ) {
            return;
        }
		// The toggle is ignored while a send is in progress; otherwise the mode flips between
		// Normal and Hard.
		m_ViewMode = ((m_ViewMode == RankingViewState.Normal) ? RankingViewState.Hard : RankingViewState.Normal);
        string stage_name = App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_01);
        if( CustomSaveData.save_field.hardStage == 0 ) {
            stage_name = App.UI.GetCommonMessage(Message.Common_msg.SECRET_MSG_MAIN_01);
        }
		// The button label names the other board, the one a further press would switch to, while
		// the title names the board now shown.
		if( m_ViewMode == RankingViewState.Normal ) {
			button.GetComponentInChildren<UILabel>().text = stage_name;
		}else {
			button.GetComponentInChildren<UILabel>().text = App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_00);
		}
        string title = (m_ViewMode == RankingViewState.Normal) ? App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_00) : stage_name;
		m_RankingTitle.text = App.UI.GetCommonMessage(Message.Common_msg.RANKING) + " " + title;
		// Fresh data is requested for the new mode, and the scroll and tabs are reset with the
		// weekly tab marked active.
		App.Ranking.getData( (int)m_ViewMode );
		ResetRankingDisp();
		m_WeeklyButton.SetActiveButton(true);
	}

}
