/*
 * Shows a start-menu button for normal, hard or tag mode. One frame after enable, it reads the
 * save data and shows the button as locked, newly unlocked with a NEW mark, or unlocked. It also
 * lights or dims the button on selection and writes the chosen mode into gameBase at game start.
 * hardStage and tagStage act as a state: 0 is locked, 1 shows NEW once and is moved to 2, and any
 * other value is unlocked.
 */
using UnityEngine;
using System.Collections;
public class StartButtonActive:MonoBehaviour{
//ボタン表示
	public GameObject refActiveButton;
//ボタン非表示
	public GameObject refNotActiveButton;
//フォントオブジェクト
	public exSpriteFont refFont;
//NEWスプライトオブジェクト
	public GameObject refNewSprite;
//ボタンタイプ
	public ButtonType buttonType = new ButtonType();
	/// <summary>
	/// Max only counts the modes. ButtonInit changes nothing for Normal or Max, and CheckUnlock
	/// treats Normal as always unlocked and Max as locked.
	/// </summary>
	public enum ButtonType:int
	{
	//ノーマルモード
		Normal = 0,
	//ハードモード
		Hard,
	//タグモード
		Tag,
	//ボタンタイプの数
		Max,
	}
//ボタンの状態を初期化する
	void OnEnable()
	{
		// This restarts on every enable, so the lock state and NEW mark are refreshed each time
		// the menu reappears.
		StartCoroutine(Initialize());
	}
//ボタンの状態を初期化するコルーチン
	IEnumerator Initialize()
	{
	//1フレーム待つ
		yield return null;
	//ボタンの初期化
		ButtonInit();
	}
//ボタン初期化メソッド
	void ButtonInit()
	{
	//ボタンタイプがハードモードの時
		if(buttonType == ButtonType.Hard)
		{
		//セーブデータのロード
			CustomSaveData.Load();
		//ハードモードをクリアしていないとき
			if(CustomSaveData.save_field.hardStage == 0)
			{
			//ロック状態にする
				Lock();
			//ボタンのフォントを目標補給中にする
				refFont.text = App.UI.GetCommonMessage(Message.Common_msg.SECRETGAMESTART);
			}
		//ハードモードをクリアして、メニュー画面に戻ってくる時
			else if(CustomSaveData.save_field.hardStage == 1)
			{
			//NEW表示
				NewActive();
			//ボタンの状態を解禁にする
				CustomSaveData.save_field.hardStage = 2;
				// Saving 2 at once means NEW shows only on the first return after unlocking; later
				// enables take the else branch.
				CustomSaveData.Save();
			//ボタンにHardModeと表示する
				refFont.text = "Hard Mode";
			}
		//ハードモード既にクリアしている時、
		//既にNEWに触れている時
			else
			{
			//アンロック状態にする
				UnLock();
			}
		}
	//ボタンタイプがタグモードの時
		else if(buttonType == ButtonType.Tag)
		{
		//セーブデータのロード
			CustomSaveData.Load();
		//タグモードをクリアしていないとき
			if(CustomSaveData.save_field.tagStage == 0)
			{
			//ロック状態にする
				Lock();
			//ボタンのフォントを目標補給中にする
				refFont.text = App.UI.GetCommonMessage(Message.Common_msg.SECRETGAMESTART);
			}
		//タグモードをクリアして、メニュー画面に戻ってくる時
			else if(CustomSaveData.save_field.tagStage == 1)
			{
			//NEW表示
				NewActive();
			//ボタンの状態を解禁にする
				CustomSaveData.save_field.tagStage = 2;
				// This is the same one-time step for tag mode: tagStage 1 becomes 2 and is saved
				// immediately.
				CustomSaveData.Save();
			//ボタンにTagModeと表示する
				refFont.text = "Tag Mode";
			}
		//ハードモード既にクリアしている時、
		//既にNEWに触れている時
			else
			{
			//アンロック状態にする
				UnLock();
			}
		}
	}
//ロックメソッド
	void Lock()
	{
	//NEW非表示
		refNewSprite.SetActive(false);
	//ボタンのコライダーをレイヤースルーにする
		refActiveButton.collider.enabled = true;
	//ボタンの色を暗くする
		refActiveButton.GetComponent<exSprite>().color = new Color(0.25f,0.25f,0.25f,1.0f);
		// Both the lit and the unlit images are dimmed to quarter brightness, so the button looks
		// dark whichever one is showing.
		refNotActiveButton.GetComponent<exSprite>().color = new Color(0.25f,0.25f,0.25f,1.0f);
	}
//NEW表示メソッド
	void NewActive()
	{
	//NEW表示
		refNewSprite.SetActive(true);
	//ボタンのコライダーをレイヤースルーにする
		refActiveButton.collider.enabled = true;
	//ボタンの色を明るくする
		refActiveButton.GetComponent<exSprite>().color = Color.white;
		// NewActive and UnLock set the same colours and collider; they differ only in whether the
		// NEW sprite is shown.
		refNotActiveButton.GetComponent<exSprite>().color = Color.white;
	}
//アンロックメソッド
	void UnLock()
	{
	//NEWを非表示にする
		refNewSprite.SetActive(false);
	//ボタンのコライダーをレイヤースルーにする
		refActiveButton.collider.enabled = true;
	//ボタンの色を明るい色にする
		refActiveButton.GetComponent<exSprite>().color = Color.white;
		refNotActiveButton.GetComponent<exSprite>().color = Color.white;
	}

// Use this for initialization
	void Start () {
	
	}
	
// Update is called once per frame
	void Update () {
	
	}
///*選択中ボタン処理*///
    //Activeメソッド
	public void ButtonActive()
	{
	//ボタンのフォントカラーを明るい色にする
		refFont.topColor = Color.white;
		refFont.botColor = Color.white;
	//ボタンの状態を点灯状態にする
		refNotActiveButton.SetActive(false);
		// Only one of the two button images is active at a time, and ButtonNotActive swaps them
		// back.
		refActiveButton.SetActive(true);
	}
	//非Activeメソッド
	public void ButtonNotActive()
	{
	//ボタンのフォントカラーを暗い色にする
		refFont.topColor = new Color(0.40f,0.40f,0.40f,1.0f);
		// The top of the text is slightly lighter than the bottom, 0.40 against 0.25, which gives
		// a dim gradient.
		refFont.botColor = new Color(0.25f,0.25f,0.25f,1.0f);
		//ボタンの状態を非点灯状態にする
		refNotActiveButton.SetActive(true);
		refActiveButton.SetActive(false);
	}
//ゲームスタート時の初期化メソッド
	public void GameStartInit()
	{
	//選択中ボタンのタイプに応じて、ゲームベースの情報を初期化する
    //ノーマルモードの時
        if(buttonType == ButtonType.Normal)
        {
        //ステージタイプをノーマルにする
            Singleton<gameBase>.GetInstance().p_StageType = ConstGame.STAGETYPE_Normal;
        //プレイモードをノーマルモードにする
            Singleton<gameBase>.GetInstance().GameMode = gameBase.GamePlayMode.MainMode;
        }
    //ハードモードの時
        else if(buttonType == ButtonType.Hard)
        {
        //ステージタイプをハードにする
            Singleton<gameBase>.GetInstance().p_StageType = ConstGame.STAGETYPE_Hard;
        //プレイモードをノーマルモードにする
            Singleton<gameBase>.GetInstance().GameMode = gameBase.GamePlayMode.MainMode;
        }
    //タグモードの時
        else if(buttonType == ButtonType.Tag)
        {
        //ステージタイプをタグにする
            Singleton<gameBase>.GetInstance().p_StageType = ConstGame.STAGETYPE_Tag;
        //プレイモードをタグモードにする
            Singleton<gameBase>.GetInstance().GameMode = gameBase.GamePlayMode.TagMode;
        }
	}
///*ボタンロック状態処理*///
    //解禁チェック関数
    public bool CheckUnlock()
    {
    //セーブデータの読み込み
        CustomSaveData.Load();

    //ボタンタイプがノーマルの時
        if(buttonType == ButtonType.Normal)
        {
        //trueを返す
            return true;
        }
    //ボタンタイプがハードの時
        else if(buttonType == ButtonType.Hard)
        {
        //ハードモードをクリアしていないとき
            if(CustomSaveData.save_field.hardStage == 0)
            {
            //falseを返す
                return false;
            }
            else
            {
                // CheckUnlock reloads the save data on each call, and any nonzero hardStage,
                // including 1 before ButtonInit moves it to 2, counts as unlocked.
                return true;
            }
        }
    //ボタンタイプがタグモードの時
        else if(buttonType == ButtonType.Tag)
        {
        //タグモードをクリアしていないとき
            if(CustomSaveData.save_field.tagStage == 0)
            {
            //falseを返す
                return false;
            }
        //タグモードをクリアした時
            else
            {
            //trueを返す
                return true;
            }
        }
    //それ以外の時
        return false;
    }
}
