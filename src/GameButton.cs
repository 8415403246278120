/*
 * Receives the on-screen shot and pause buttons and forwards them to the shared gameBase instance.
 */
using UnityEngine;

/// <summary>
/// ゲーム画面の操作ボタン押下検知
/// </summary>
public class GameButton : MonoBehaviour {

	// ============================================================
    ///<summary>
    /// 処理
    /// </summary>
    void Start () {
		
	}
	// ============================================================
    void Update () {
	}
	
	// ============================================================
    void OnNGUIButton_Shot(){
        // Shots are dropped while the game is paused.
        if (Singleton<gameBase>.GetInstance().getIsGameBasePause()) return;
        Singleton<gameBase>.GetInstance().ModeControllerInst.PushShotButton();
    }

	// ============================================================
    void OnNGUIButton_Pause(){
		// Tag mode has no pause. In other modes a pause happens only if the game is not already
		// paused, so repeated presses do nothing.
		if (Singleton<gameBase>.GetInstance().GameMode == gameBase.GamePlayMode.TagMode){
			return;
		}
        if (!Singleton<gameBase>.GetInstance().getIsGameBasePause()) Singleton<gameBase>.GetInstance().gameBasePause(true);
	}
}
