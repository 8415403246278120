/*
 * Handles the start menu's Normal, Hard and Tag buttons; each handler first checks the shared
 * static onGameStartButton flag and the pressed button's name. Normal and unlocked Hard go through
 * UIMenu.OnPushGameStart and then set the stage type and play mode on gameBase. A locked Hard or
 * Tag mode opens a popup from CreateCommonUI, and an unlocked Tag opens the tag menu instead of
 * starting a game. The flag is cleared in OnEnable and is also set and cleared by TitlePopUpOn, so
 * while that popup exists these handlers do nothing.
 */
using UnityEngine;
/*************************************************
* クラス名:StartMenuLandscapeUI
* Date  :2014/02/26
* 処理内容:スタートメニューのボタン制御クラス
**************************************************/
public class StartMenuLandscapeUI : MonoBehaviour {
	//ボタンを押していないかのフラグ
	public static bool onGameStartButton = false;

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// オブジェクトがEnableになったときに呼び出される
	/// </summary>
	void OnEnable()
	{
		// Re-enabling the menu reopens it for input, even if an earlier press left the flag set.
		onGameStartButton = false;
	}

    public void PushNormalStartButton(GameObject button)
    {
        if (onGameStartButton)
        {
            return;
        }
        if (!button.name.Contains("Normal"))
        {
            return;
        }
		onGameStartButton = true;
        GameStart();
        gameBase.GetInstance().p_StageType = ConstGame.STAGETYPE_Normal;
        gameBase.GetInstance().GameMode = gameBase.GamePlayMode.MainMode;
    }

    public void PushHardStartButton(GameObject button)
    {
        if (onGameStartButton)
        {
            return;
        }
        if (!button.name.Contains("Hard"))
        {
            return;
        }
		onGameStartButton = true;
        // Load runs before hardStage is read, so the check uses the stored value rather than
        // whatever was already in memory.
        CustomSaveData.Load();
        //０だったらまだ開放されていない
        if (CustomSaveData.save_field.hardStage == 0)
        {
            GetComponent<CreateCommonUI>().CreateHardMode();
        }
        else
        {
            GameStart();
            gameBase.GetInstance().p_StageType = ConstGame.STAGETYPE_Hard;
            gameBase.GetInstance().GameMode = gameBase.GamePlayMode.MainMode;
        }
    }

    public void pushTagStartButton(GameObject button)
    {
        if (onGameStartButton)
        {
            return;
        }
        if (!button.name.Contains("Tag"))
        {
            return;
        }
        CustomSaveData.Load();
        if (CustomSaveData.save_field.tagStage == 0)
        {
            GetComponent<CreateCommonUI>().CreateTagMode();
        }
        else
        {
            // The thanks message is shown once: PLAYED becomes END here and the Save below writes
            // it, so later presses skip it.
            if (CustomSaveData.save_field.thanksTagPlay == ThanksUIState.PLAYED)
            {
                CustomSaveData.save_field.thanksTagPlay = ThanksUIState.END;
                GetComponent<CreateTagUI>().CreateThanks();
            }
            GetComponent<CreateTagUI>().CreateTagMenu();
            gameBase.GetInstance().p_StageType = ConstGame.STAGETYPE_Tag;
            gameBase.GetInstance().GameMode = gameBase.GamePlayMode.TagMode;

            CustomSaveData.Save();
        }
    }

    /// <summary>
    /// ゲームスタートボタンが押されたときに呼び出される
    /// </summary>
    private void GameStart()
    {
        GetComponent<UIMenu>().OnPushGameStart();
    }
}
