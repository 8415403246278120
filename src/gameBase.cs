/*
 * Runs one play session of a stage-based laser shooting game: it builds containers, player, map
 * chips, floor and targets from prefabs under the Resources root, then drives shots, the countdown
 * timer, stage clears, game over and result saving. gameBaseInit and GameInit pick a mode
 * controller and build stage 1 through ResetGame; the countdown chain ends in ActionStart, which
 * starts the map chips and the TimeCounter coroutine. A hit passes through callbacks queued by
 * method name with iTween until the next stage scrolls in or AllClear runs. STAGE indexes the
 * per-stage arrays, and IS_GAMEOVER halts queued steps once time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ServerInfo;
using ClientInfo;
using System.Linq;
using System;

/// <summary>
/// ゲームのインスタンスを制御を行う
/// </summary>
public class gameBase : Singleton<gameBase> {

    // クラス定数
    /// <summary>
    /// 本来の子供の画面サイズから右側に何ピクセルあるのかを計算した数値
    /// </summary>
    private const float NEXT_POS = 1689f;
    /// <summary>
    /// Used in place of NEXT_POS outside MainMode, both as the x where the next stage container is
    /// spawned and as the fixed gap OnUpdate_ScrollStage keeps between the new stage and the one
    /// leaving.
    /// </summary>
    private const float NEXT_POS_TAG = 1729f;

    /// <summary>
    /// エフェクト用パネルのTransform取得関数
    /// </summary>
    /// <returns>EffectPanelTransformパネルのTransform</returns>
    private Transform getEffectPanelTransform() {
        // Parent for the "Effects" container that ResetGame recreates on each reset; PlayEffect
        // and the blast helpers place their instances inside that container rather than directly
        // on this panel.
        return EffectPanel.transform;
    }

    /// <summary>
    /// エフェクトScriptProject実体のTransform
    /// </summary>
    /// <returns>エフェクトプレハブデータのTransform</returns>
    public Transform getEffectPanelObjTransform() {
        // Returns null before ResetGame has made the container, and also after it is destroyed,
        // because Unity's overloaded == treats a destroyed object as null; instantiation helpers
        // then receive a null parent.
        if (EffectPanel_Obj == null) {
            return null;
        }
        return EffectPanel_Obj.transform;
    }

    /// <summary>
    /// ステータス用パネルのTransform取得関数
    /// </summary>
    /// <returns>StatusPanelの格納されたTransform</returns>
    public Transform getStatusPanelTransform() {
        return StatusPanel.transform;
    }

    public Transform getStatusButtonPanelTransform()
    {
        // Unlike the neighbouring getters there is no null check, so the panel must be assigned in
        // the inspector.
        return StatusButtonPanel.transform;
    }

    /// <summary>
    /// メインゲーム格納用のゲームオブジェクトの取得関数
    /// </summary>
    /// <returns>ngui_game_obj場所の位置</returns>
    public Transform getGameObjTransform() {
        // GameInit uses this as the parent for GameContainer, so ngui_game_obj must be assigned
        // before a game is started.
        if (ngui_game_obj == null) {
            return null;
        }
        return ngui_game_obj.transform;
    }

    /// <summary>
    /// ゲーム全体を格納している場所のTransformデータ取得用
    /// </summary>
    /// <returns>Game全体を格納した場所のTransformデータ</returns>
    public Transform getGameContainerObjTransform() {
        if (GameContainer_Obj == null) {
            return null;
        }
        return GameContainer_Obj.transform;
    }

    /// <summary>
    /// ステータス専用格納場所の取得関数
    /// </summary>
    /// <returns>ステータス用オブジェクトが格納されている場所で返します</returns>
    public Transform getGameContainerStatusObjTransform() {
        // The status container exists only after StageClearedInit has run inside GameInit; EndGame
        // destroys it again.
        return GameContainer_Status_Obj.transform;
    }

    /// <summary>
    /// 順序のあるゲームオブジェクトが全て格納されている場所のTransform
    /// </summary>
    /// <returns>全てのアタックタグのゲームオブジェクトが格納されている場所</returns>
    public Transform getStageContainer_ObjTransform() {
        // STAGE must lie within the array bounds, which gameBaseInit sets to getStageLimit() + 1;
        // after the final clear STAGE becomes limit + 1, and on that path this getter is not
        // reached.
        if (StageContainer_Obj[STAGE] == null) {
            return null;
        }
        return StageContainer_Obj[STAGE].transform;
    }

    /// <summary>
    /// マップチップ専用の格納場所を取得
    /// </summary>
    /// <returns>マップチップ専用格納場所のTransformを返す</returns>
    public Transform getMapChips_ObjTransform() {
        // No null check: the map-chip slot for STAGE must already be filled by SetStageObject.
        return MapChip_Obj[STAGE].transform;
    }


    /// <summary>
    /// 指定したオブジェクトのtransformデータを取得するための関数
    /// </summary>
    /// <param name="_obj">座標をほしいオブジェクトのGameObject</param>
    /// <returns>オブジェクトのLocalPosition(ローカル)</returns>
    private Vector3 getLocalPos(GameObject _obj) {
        // Local position, so the result is relative to the object's parent container, not world
        // space.
        return _obj.transform.localPosition;
    }

    [SerializeField] public UnityEngine.Camera UIcamera;    // このゲーム用新規UnityCameraの格納先
    public GameObject ngui_game_obj;      // メインゲームのデータ部
    public UIPanel EffectPanel;           // gamebase専用のエフェクトを格納するパネル
    private GameObject EffectPanel_Obj;   // エフェクトパネルのプレハブを格納する変数
    public UIPanel StatusPanel;           // TimeやらパネルやRetryボタンが入っている場所
    /// <summary>
    /// StatusPanelSet only toggles this panel in MainMode, so in other modes it keeps whatever
    /// state the scene gave it.
    /// </summary>
    public UIPanel StatusButtonPanel;
    public UILabel TimeText;              // 残り時間表示
    public UILabel TimeLabel;             // 制限時間をLimitの文字で伝えるテキスト
    public UISprite UIBG;                 // テキスト背景画像
    public UISprite UIButton;             // ゲーム画面上で使用するメニューボタン
    public UITiledSprite OverEffect;          // 制限時間が数秒以下になった際に表示される画面いっぱいに赤い色が流れるエフェクト
    public UITiledSprite UIBGEffect;          // 制限時間切れ等で表示される画面いっぱいの黒い画面
    public UISprite FaderUI;              // フェードする用に使用している画面効果のUI

    private GameObject GameContainer_Obj;        // ゲームのメイン格納場所
    private GameObject GameContainer_Status_Obj; // 画面上部のステータスが格納されている場所

    private UIResultClear GameResult_Obj;        // ゲーム終了時に表示させるデータ格納

    /// <summary>
    /// Assigned only by the MainMode branch of CreateTarget; LaserShotCheck and TargetCrash read it
    /// for the hit position and crash call.
    /// </summary>
    private GameObject Target_Obj;        // ターゲットのオブジェクト
    private GameObject GateU_Obj;         // 扉に枠を乗せるオブジェクト

    private GameObject Human_Obj;         // 人のプレハブ
    private GameObject Floor_Obj;         // 足場のプレハブ
    private GameObject BackGround_Obj;    // 背景のデータ

    /// <summary>
    /// ゲーム内に表示されているブロック全て
    /// </summary>
    private GameObject[] MapChip_Obj;

    /// <summary>
    /// 各ステージの格納場所
    /// </summary>
    private GameObject[] StageContainer_Obj;

    /// <summary>
    /// Only one beam exists at a time: LaserShotView destroys the previous trail before creating a
    /// new one.
    /// </summary>
    private GameObject LaserShotViewObj; // レーザーが飛んでいくオブジェクト格納場所

    
    /// <summary>
    /// ブロックのオブジェクト格納場所(デバッグ用)
    /// </summary>
    private GameObject BlockObj_test;


    private GameObject BT_reset_Obj;

    /// <summary>
    /// Holds the stage number to destroy once the scroll finishes, because the previous stage has
    /// to stay alive while OnUpdate_ScrollStage moves it off screen.
    /// </summary>
    private int DELETE_STAGE;       // メモリ処理をするために、前フレームのデータを格納しておく

    /// <summary>
    /// Reset to 0 in ActionStart at each stage start; BonusDisp shows the main-mode bonus only
    /// while it is 1 or less.
    /// </summary>
    private int ShotCountOnStage;   // 今いるステージでのショットした回数
    private int ShotCountAllStage;  // 全ステージ中でのショットした回数



    /// <summary>
    /// 残りのステージを選択している間、表示しておくあのライトの様なものを格納
    /// </summary>
    private GameObject[] Lights_Obj;

    
    /// <summary>
    /// TimeCounter skips its tick while this is true; gameBasePause, gameOver and the all-clear
    /// branch set it.
    /// </summary>
    private bool IS_GAMEBASE_PAUSE; // 壁その他を移動を止めるか、あるいは動かすかを判断するため
    /// <summary>
    /// Tested at the top of the shot handler and each queued stage-clear callback, so tweens still
    /// pending when time runs out do nothing; only GameBaseParamReset clears it.
    /// </summary>
    private bool IS_GAMEOVER;       // 時間が亡くなって、ゲームオーバーになったかどうか

    /// <summary>
    /// ゲームプレイモードの種類
    /// </summary>
    public enum GamePlayMode {
        MainMode,
        /// <summary>
        /// ModeControllerInit uses this member's numeric value (1) as the base index into
        /// getModeControllerInst, so reordering the enum changes which controller is picked.
        /// </summary>
        TagMode,
        AutoTagPlay,
        ModeMax
    }

    /// <summary>
    /// ゲームプレイモードを保存する変数
    /// </summary>
    private GamePlayMode playMode;

    /// <summary>
    /// Chosen in ModeControllerInit and set to null in GameBaseParamReset; some callers test for
    /// null, while ResetGame, ActionStart and SetStageObject need it set by GameInit first.
    /// </summary>
    private ModeControllerBase modeController;


    /// <summary>
    /// Both the wait between timer ticks and the amount added to Elapsed_time per tick, so elapsed
    /// time advances in 0.1 s steps.
    /// </summary>
    private float TIME_SPAN = 0.1f;   // よく使用する時間量の管理

    /// <summary>
    /// ターゲットの初期X座標
    /// </summary>
    private float defaultTargetObjX = 570f;

    /// <summary>
    /// 各ステージタイプの残り時間(10倍した値)を保存する
    /// </summary>
    private int[] rest_time_save = new int[3];

    /// <summary>
    /// 自動でショットを行うかどうか
    /// </summary>
    private bool autoPlayer;

    #region Gate

    /// <summary>
    /// Gateオブジェクトのインスタンス保存変数
    /// </summary>
    private GateDestroy gateObject;

    #endregion Gate

    #region Effect

    // レーザーエフェクトが発射し始めたときのフラグ
    private bool IsLaserShotEffect;

    /// <summary>
    /// エフェクトストップ判定
    /// </summary>
    public bool IsEffectStop;

    #endregion Effect
    #region Shot



    /// <summary>
    /// Update's auto-play path tests this flag; LaserShotCheck itself does not, and other code
    /// reads it through getIsShotOK.
    /// </summary>
    private bool IsShotOk;          // レーザーが発射できるかどうか

    /// <summary>
    /// SynchronismStart keeps waiting until this equals 1; ResetGame sets it to 0 and the
    /// TagGameStartFlag setter is the only other writer here.
    /// </summary>
    private byte tagGameStartFlag;

    #endregion Shot
    #region EffectPrefab

    /// <summary>
    /// ブロックを爆破させたときに出力されるエフェクトのプレハブ
    /// </summary>
    private GameObject prefabBomb3;

    /// <summary>
    /// ゲートを壊したときに出力されるエフェクトのプレハブ
    /// </summary>
    private GameObject prefabGateBomb;

    /// <summary>
    /// ターゲットの赤い盾が爆発したときのエフェクトのプレハブ
    /// </summary>
    private GameObject prefabBarrierBlastRed;

    /// <summary>
    /// ターゲットの青い盾が爆発したときのエフェクトのプレハブ
    /// </summary>
    private GameObject prefabBarrierBlastBlue;

    #endregion EffectPrefab
    #region Time

    /// <summary>
    /// ゲームにかかった時間
    /// </summary>
    private float Elapsed_time;

    /// <summary>
    /// 時間をカウントするかどうか
    /// </summary>
    private bool IsTimeCountStop;

    /// <summary>
    /// 残り時間のカウント色を何色にするか判定するために使用
    /// 0だと、白
    /// 1だと、黄色
    /// 2だと、赤
    /// </summary>
    private int TIME_COLOR_MODE;

    #endregion Time

    #region Target

    /// <summary>
    /// ターゲットオブジェクトが敵にブロック内に落ちていって爆破したときのエフェクトのプレハブを格納する変数
    /// </summary>
    private GameObject prefabTargetBlast;

    #endregion Target

    #region LaserEffect

    /// <summary>
    /// ショットしたときの最初のエフェクトプレハブ
    /// </summary>
    private GameObject prefabShotStartEffect;

    #endregion LaserEffect

    /// <summary>
    /// 現在のステージ値
    /// </summary>
    private int STAGE = 1;
    public int getNowStage() {
        return STAGE;
    }

    /// <summary>
    /// ゲームのステージ数上限
    /// </summary>
    public int getStageLimit() {
        // Every mode other than MainMode, including AutoTagPlay, uses the tag stage limit.
        return playMode == GamePlayMode.MainMode ? ConstGame.STAGE_LIMIT : ConstGame.STAGE_TAG_LIMIT;
    }

    /// <summary>
    /// ステージ数を設定する
    /// </summary>
    /// <param name="_stage">ステージ数</param>
    /// <returns>STAGEの値</returns>
    private int setStageVal(int _stage) {
        // Returns the value just stored so a caller can assign and read in one step.
        STAGE = _stage;
        return STAGE;
    }

    /// <summary>
    /// Stage types are used 1-based: STAGE_TYPE - 1 indexes rest_time_save, which has three slots,
    /// and save-data game counts.
    /// </summary>
    private int STAGE_TYPE = ConstGame.STAGETYPE_Normal;

    public int p_StageType {
        set {
            STAGE_TYPE = value;
        }

        get {
            return STAGE_TYPE;
        }
    }

    public int getNowStageType()
    {
        return this.STAGE_TYPE;
    }

    /// <summary>
    /// DELETE_STAGEに値を代入
    /// </summary>
    /// <param name="_delete_stage">削除するステージ値</param>
    private void setDeleteStage(int _delete_stage) {
        DELETE_STAGE = _delete_stage;
    }

    /// <summary>
    /// ゲーム終了後に消しておくのステージを取得する
    /// </summary>
    /// <returns>ゲーム終了後に消しておくステージ</returns>
    private int getDeleteStage() {
        return DELETE_STAGE;
    }

    /// <summary>
    /// プレハブが保存してあるResources以下のディレクトリ
    /// </summary>
    /// <returns>プレハブの保存場所</returns>
    public String getRootDir() {
        // Prefix for every Resources.Load path this class builds, including the "_Effect/" and
        // "_MapChips/" subpaths.
        return ConstGame.PREFABS_ROOTDIR;
    }

    /// <summary>
    /// 今いるステージで、ショットボタンを押した回数を取得する用の関数
    /// </summary>
    /// <returns>そのステージで何回ショットボタンを押したか</returns>
    public int getShotCountOnStage() {
        return ShotCountOnStage;
    }

    /// <summary>
    /// 今いるステージで、ショットボタンを押した回数の情報を更新する用の関数
    /// </summary>
    /// <param name="_count">そのステージで何回ショットボタンを押したか</param>
    private void setShotCountOnStage(int _count) {
        ShotCountOnStage = _count;
    }

    /// <summary>
    /// ゲームオーバー判定を取得する関数
    /// </summary>
    public bool IsNotInGame {
        get {
            // True from gameOver until GameBaseParamReset runs for the next game.
            return IS_GAMEOVER;
        }
    }

    /// <summary>
    /// 現在のゲームの動作モードを取得する
    /// </summary>
    public GamePlayMode GameMode {
        // Must be set before gameBaseInit, since getStageLimit sizes the stage arrays from it and
        // ModeControllerInit picks the controller from it.
        set {
            playMode = value;
        }
        get {
            return playMode;
        }
    }

    /// <summary>
    /// ModeControllerの実体を取得する
    /// </summary>
    public ModeControllerBase ModeControllerInst {
        get {
            return modeController;
        }
    }

    /// <summary>
    /// ステータスパネルのOn Off切り替え用
    /// </summary>
    /// <param name="_isset">表示するならtrueを入れる</param>
    public void StatusPanelSet(bool _isset) {
        if (GameMode == GamePlayMode.MainMode) {
            StatusButtonPanel.enabled = _isset;
        }
        StatusPanel.enabled = _isset;
        TimeText.enabled = _isset;
        TimeLabel.enabled = _isset;
        UIBG.enabled = _isset;
        UIButton.enabled = _isset;
        // The collider and key-binding component are switched along with the sprite, so a hidden
        // menu button takes neither tap nor key input.
        UIButton.GetComponent<BoxCollider>().enabled = _isset;
        UIButton.GetComponent<UIButtonKeyBinding>().enabled = _isset;
    }

    /// <summary>
    /// ベストタイムを取得する
    /// </summary>
    /// <returns></returns>
    public int GetNewRecord() {
        // The value is remaining seconds times ten for the current stage type, truncated: 47.5 s
        // left is stored as 475.
        return rest_time_save[STAGE_TYPE - 1];
    }

    public int [] GetSingleNewRecord() {
        // Copies only the first two slots, i.e. stage types 1 and 2.
        int [] n = { rest_time_save[0],rest_time_save[1] };
        return n;
    }

    /// <summary>
    /// ゲートのオブジェクトを帰してくれる人
    /// </summary>
    public GateDestroy GateObj {
        get {
            return gateObject;
        }
    }

    #region Unity_Function

    /// <summary>
    /// 起動時に前回までのプレイ回数を送信し、回数をリセットする
    /// </summary>
    void Start() {
        // Loads saved play counts; if either is above zero it reports them as one path, e.g.
        // counts 3 and 1 give "/Play/N3H1", then zeroes and saves both so the same plays are not
        // reported on the next launch.
        CustomSaveData.Load();
        if (CustomSaveData.save_field.gameCount[0] > 0 || CustomSaveData.save_field.gameCount[1] > 0) {
            Native.TrackPageView("/Play/N" + CustomSaveData.save_field.gameCount[0] + "H" + CustomSaveData.save_field.gameCount[1]);
        }
        CustomSaveData.save_field.gameCount[0] = CustomSaveData.save_field.gameCount[1] = 0;
        CustomSaveData.Save();
    }

    /// <summary>
    /// フレーム毎に実行されるスクリプト
    /// </summary>
    void Update() {

        // Auto-play fires only outside AutoTagPlay, with autoPlayer set and shooting unlocked, and
        // only when the human's raycast finds no blocking block, so each automatic shot is one
        // that reaches the target.
        if (GameMode == GamePlayMode.AutoTagPlay) {
            return;
        }
        // 自動遷移モードじゃなかったら何もしない
        if (!autoPlayer) {
            return;
        }
        // ショットの発射ができないようになっている場合は処理しない
        if (!IsShotOk) {
            return;
        }
        // レーザーの射線上にブロックがあれば何もしない
        if (Human_Obj.GetComponent<Human>().LaserShotRayCast()) {

        } else {
            // レーザーを発射する
            LaserShotCheck();
        }

    }
    #endregion

    /// <summary>
    /// ゲーム終了後のゲーム初期化処理
    /// </summary>
    public void gameBaseInit() {
        // ランキング送信するためにローカルから消去
        if (App.Ranking.IsSendSuccess[0]) {
            // Slot 0 matches the normal local score and slot 1 the hard one; a locally kept score
            // is cleared once its ranking send has succeeded.
            CustomSaveData.SetLocalScoreTime(0);
            PlayerPrefs.Save();

        }

        if (App.Ranking.IsSendSuccess[1]) {
            CustomSaveData.SetLocalHardScoreTime(0);
            PlayerPrefs.Save();

        }

        // Stage numbers are 1-based, so index 0 of each array is never filled by stage creation;
        // with a limit of 5 the arrays have 6 entries and stages use indices 1 to 5.
        int length = getStageLimit() + 1; //ステージ数+エラー時の項目で+1する

        StageContainer_Obj = new GameObject[length];
        MapChip_Obj = new GameObject[length];

        // Outside MainMode the menu sprite is hidden again right after StatusPanelSet(true) turned
        // it on; its collider remains enabled.
        StatusPanelSet(true);
        if (GameMode != GamePlayMode.MainMode) {
            UIButton.enabled = false;
        }


        // Arrays must be allocated before GameInit, because ResetGame inside it writes stage 1
        // into them.
        GameInit();
    }

    IEnumerable<ModeControllerBase> getModeControllerInst() {
        // ElementAt walks this iterator from the start, so every controller before the chosen
        // index is also constructed and then discarded; index 3 yields null.
        yield return new ModeControllerBase();
        yield return new ServerModeController();
        yield return new ClientModeController();
        yield return null;
    }

    /// <summary>
    /// 各モードのコントローラを呼び出しくれるプレイヤー
    /// </summary>
    private void ModeControllerInit() {
        // Both tag modes count from TagMode (enum value 1), so the server gets index 1
        // (ServerModeController) and the client index 2 (ClientModeController).
        int modeNum = (int)GamePlayMode.TagMode + ((ServerInfo.ServerCommon.IsServer) ? 0 : 1);
        // MainMode always takes index 0, overriding the server/client choice, which then applies
        // to TagMode and AutoTagPlay alike.
        if (GameMode == GamePlayMode.MainMode) {
            modeNum = 0;
        }
        modeController = this.getModeControllerInst().ElementAt(modeNum);
    }

    private GameObject GameBase_Instantiate(string _dir_str, Transform _parent, float _local_pos_x, float _local_pos_y, float _local_pos_z, float _local_scale_x, float _local_scale_y, float _local_scale_z, string _name, GameObject prefabObj = null) {
        GameObject tempObj;

        // A supplied prefab is used as is; otherwise it is loaded from the path, which must exist
        // because Instantiate rejects a null original. Unity's bool conversion treats a destroyed
        // prefab reference as absent too.
        GameObject prefab = (!prefabObj) ? Resources.Load(_dir_str) as GameObject : prefabObj;

        tempObj = Instantiate(prefab) as GameObject;
        // Parent is assigned before the local position and scale, so both values are interpreted
        // relative to the new parent.
        tempObj.transform.parent = _parent;
        tempObj.transform.localPosition = new Vector3(_local_pos_x, _local_pos_y, _local_pos_z);
        tempObj.transform.localScale = new Vector3(_local_scale_x, _local_scale_y, _local_scale_z);
        tempObj.name = _name;
        return tempObj;
    }

    public static GameObject GameObjectInstantiate(GameObject prefabObj, Transform p, Vector3 loc, Vector3 size)
    {
        // Static variant with no rename; scale is set before position, and position is local to p.
        GameObject obj = Instantiate(prefabObj) as GameObject;
        obj.transform.parent = p;
        obj.transform.localScale = size;
        obj.transform.localPosition = loc;
        return obj;
    }

    /// <summary>
    /// ゲームの変数などを元に戻す
    /// </summary>
    private void GameBaseParamReset()
    {
        // Cancels every iTween on this object, so timers queued by name (stage-clear chain,
        // countdown, fade) cannot fire into the game being set up.
        iTween.Stop(base.gameObject);
        DELETE_STAGE = 0;
        STAGE = 1;

        setShotCountOnStage(0);
        ShotCountAllStage = 0;

        IS_GAMEBASE_PAUSE = false;
        IS_GAMEOVER = false;

        // Stopping by name matches TimeCounterInit, which starts the coroutine by the same string.
        StopCoroutine("TimeCounter");

        SwitchShotEnable(false);

        // Also makes a still-running TimeCounter loop exit at its next flag check.
        IsTimeCountStop = true;


        // Shows the full limit with one decimal, e.g. a limit of 60 gives "60.0"; setElapsedtime
        // then rewrites the text from getLeastTime while the previous controller, if any, is still
        // assigned.
        TimeText.text = ConstGame.LIMIT_TIME.ToString() + ".0";
        setElapsedtime(0);

        // ステージクリア時のチカチカと、赤画面を無くす
        OverEffectEnabledChange(false);
        UIBGEffectEnabledChange(false);


        // Mode 0 and this colour match the branch TimeOverCheck uses at 10 s or more, so the first
        // warning fires when time first drops to 10 s.
        TIME_COLOR_MODE = 0;
        time_color_change(0.75f, 0.9f, 0.8f);

        // Left null until ModeControllerInit runs in GameInit.
        modeController = null;
    }

    /// <summary>
    /// ゲーム立ち上げ時や再生成時の初期化
    /// </summary>
    private void GameInit() {

        // Order matters: reset, then the controller, then GameContainer under ngui_game_obj, then
        // the human and lights that are parented inside it, and finally ResetGame, which needs all
        // of them to build stage 1.
        GameBaseParamReset();


        ModeControllerInit();

        //++++++メインゲーム格納場所実装
        this.GameContainer_Obj = GameBase_Instantiate(this.getRootDir() + "Container", this.getGameObjTransform(), 0f, 0f, 0f, 1f, 1f, 1f, "GameContainer");

        // 人型オブジェクトの生成
        modeController.CreateHuman();

        StageClearedInit();

        ResetGame();

        // Counts one play for normal or hard, stored at p_StageType - 1; Start reports and zeroes
        // these counts on the next launch.
        if (p_StageType == ConstGame.STAGETYPE_Normal || p_StageType == ConstGame.STAGETYPE_Hard) {
            CustomSaveData.Load();
            CustomSaveData.save_field.gameCount[p_StageType - 1]++;
            CustomSaveData.Save();
        }
        if (GameMode == GamePlayMode.TagMode) {
            // Only the server side reports the tag-mode play.
            if (ServerInfo.ServerCommon.IsServer) {

                Native.TrackPageView("/Stage-T/Play");
            }
        }
    }

    /// <summary>
    /// ゲームオブジェクトを作成し直す
    /// ステージ0に戻したときに一回呼ぶ
    /// </summary>
    public void CreateHuman() {
        // Requires GameContainer to exist because the human is parented to it at local (-440, 128,
        // -8) with scale 128; any previous human is destroyed first so only one exists.
        if (Human_Obj != null) {
            Destroy(Human_Obj);
        }

        //Human_Obj
        Human_Obj = GameBase_Instantiate(this.getRootDir() + "Human", getGameContainerObjTransform(), -440f, 128f, -8f, 128f, 128f, 1f, "Human");

        Human_Obj.GetComponent<UISprite>().enabled = true;
    }



    /// <summary>
    /// ステージのコンテナを作成し、その名前はStage_[ステージタイプ]_[ステージ数]となる
    /// ステージ毎に初期化されるようなものはここに置く
    /// </summary>
    /// <param name="_AddVal"></param>
    private void SetStageObject(float _AddVal = 0f) {
        // ステージのゲームオブジェクトを使いまわす
        StageContainer_Obj[getNowStage()] = GameBase_Instantiate(this.getRootDir() + "Container", getGameContainerObjTransform(), _AddVal, 0f, 0f, 1f, 1f, 1f, "Stage_" + getNowStageType() + "_"+getNowStage());

        // マップチップ生成
        MapChip_Obj[getNowStage()] = GameBase_Instantiate(this.getRootDir() + "_MapChips/TYPE_" + getNowStageType() + "/MapChips_" + getNowStage(), getStageContainer_ObjTransform(), 0f, 0f, 0, 1f, 1f, 1f, "MapChips_" + getNowStage());


        // 足場オブジェクトの生成
        Floor_Obj = GameBase_Instantiate(this.getRootDir() + modeController.FloorPrefabName, getStageContainer_ObjTransform(), 0f, 0f, 10f, 1f, 1f, 1f, "Floor");
        // The container is stored in the slot for the current STAGE first, because the map chips
        // and floor are parented through getStageContainer_ObjTransform, which reads that slot;
        // the floor prefab name comes from the mode controller.
        Floor_Obj.GetComponent<FloorControll>().imageChange();

        // Exposed through GateObj; null when the floor has no GateDestroy child.
        gateObject = Floor_Obj.GetComponentInChildren<GateDestroy>();

        // Runs last because in tag modes it reads the MapChips component of the map-chip prefab
        // just created.
        CreateTarget();
    }

    private void CreateTarget() {
        // Only MainMode stores Target_Obj; tag modes create targets without storing them and hand
        // one to HumanController as NPCTargetObject.
        if (GameMode == GamePlayMode.MainMode) {
            Target_Obj = CreateTargetObject();
            return;
        }

        MapChips mapChips = MapChip_Obj[getNowStage()].GetComponent<MapChips>();

        // DoubleTarget creates both targets, the upper one at y 254 and the lower at y 6; the
        // server registers the lower as NPC target, the client the upper. SingleUpTarget creates
        // only the upper one (registered on the client), SingleDownTarget only the lower one
        // (registered on both); other tag types create no target.
        if(mapChips.mapTagType == MapChips.MapTagType.DoubleTarget) {
            // Defのマップチップを生成したときは

            // サーバかクライアントの両方に通常ターゲットは配置しておく
            if(ServerInfo.ServerCommon.IsServer) {
                // 自分はサーバ

                // 素通りする方を発射するので、通常ターゲットを配置
                CreateTargetObject();

                // NPCを操作する方のプレイヤーなのでNPCターゲットを作成
                Singleton<HumanController>.GetInstance().NPCTargetObject = CreateNPCTarget();
            }else {
                // 自分はクライアント

                // NPCターゲットは発射する方のターゲットなので生成しておく
                Singleton<HumanController>.GetInstance().NPCTargetObject = CreateTargetObject();

                // 素通りする方のプレイヤーだったら通常ターゲット
                CreateNPCTarget();
            }
        }else if(mapChips.mapTagType == MapChips.MapTagType.SingleUpTarget) {
            // 自分が上部の方にいるオブジェクトだったら

            // 発射する時の方
            if(ServerInfo.ServerCommon.IsServer) {
                // 自分自身がサーバなら発射する方なので通常ターゲット配置
                CreateTargetObject();
            }else {
                // 自分自身がクライアントなら発射しない方なので、NPC操作用の通常ターゲット配置
                Singleton<HumanController>.GetInstance().NPCTargetObject = CreateTargetObject();
            }

        }else if(mapChips.mapTagType == MapChips.MapTagType.SingleDownTarget) {
            // 自分が下部の方にいるオブジェクトだったら

            // 発射する時の方
            if(ServerInfo.ServerCommon.IsServer) {
                // 自分自身がサーバなら発射する方なので通常ターゲット配置
                Singleton<HumanController>.GetInstance().NPCTargetObject = CreateNPCTarget();
            }else {
                // 自分自身がクライアントなら発射しない方なので、NPC操作用の通常ターゲット配置
                Singleton<HumanController>.GetInstance().NPCTargetObject = CreateNPCTarget();
            }
        }


    }

    /// <summary>
    /// ターゲットの規定X座標
    /// </summary>
    public float TargetDefaultPositionX {
        get {
            return defaultTargetObjX;
        }
    }

    public GameObject CreateTargetObject() {
        // Upper target height is 128 in MainMode and 254 otherwise, at x 570; new Vector3(64f,
        // 64f) leaves z at 0, so the local z scale becomes 0.
        float height = (playMode == GamePlayMode.MainMode) ? 128f : 254f;
        string objName = "Target";
        string pathName = this.getRootDir() + objName;
        Vector3 objSize = new Vector3(64f, 64f);
        Vector3 objPos = new Vector3(this.defaultTargetObjX, height, 1f);

        return GameBase_Instantiate(pathName, getStageContainer_ObjTransform(), objPos.x, objPos.y, objPos.z, objSize.x, objSize.y, objSize.z, objName);
    }

    public GameObject CreateNPCTarget() {
        string objName = "Target";
        string pathName = this.getRootDir() + objName;
        Vector3 objSize = new Vector3(64f, 64f);
        // Same prefab, x and scale as CreateTargetObject but at y 6, independent of the mode.
        Vector3 objPos = new Vector3(defaultTargetObjX, 6f, 1f);

        return GameBase_Instantiate(pathName, getStageContainer_ObjTransform(), objPos.x, objPos.y, objPos.z, objSize.x, objSize.y, objSize.z, objName);
    }

    public GameObject TargetInstantiate( string pathName, Vector3 objPos, Vector3 objSize, string objName) {
        // Unlike the other target helpers, the caller supplies path, position and scale; the
        // Resources root is prefixed here and the parent is the current stage container.
        pathName = this.getRootDir() + pathName;

        return GameBase_Instantiate(pathName, getStageContainer_ObjTransform(), objPos.x, objPos.y, objPos.z, objSize.x, objSize.y, objSize.z, objName);
    }

    /// <summary>
    /// レーザー発射状態を表す細長い棒を表示する用
    /// </summary>
    /// <param name="_end_x">レーザーが届く座標</param>
    private void LaserShotView(float _end_x) {

        /* レーザー表示の格納先を用意 */
        if (LaserShotViewObj != null) {
            // Unity's == also treats an already destroyed trail as null, so Destroy is skipped for
            // it.
            Destroy(LaserShotViewObj);
        }

        // The beam starts 48 right of and 1 above the human's local position, e.g. a human at
        // (-440, 128) gives (-392, 129); the end point reuses the human's y so the beam stays
        // horizontal.
        LaserShotViewObj = GameBase_Instantiate(this.getRootDir() + "TrailShot", getGameContainerObjTransform(), (getLocalPos(Human_Obj).x + 48f), (getLocalPos(Human_Obj).y + 1f), -10f, 16f, 16f, 1f, "Trail");

        /*   レーザー表示用のスクリプト格納場所の格納  */
        Vector3 targetPos = new Vector3(_end_x, getLocalPos(Human_Obj).y, LaserShotViewObj.transform.position.z);
        LaserShotViewObj.GetComponent<TrailShot>().SetEndPosition(targetPos);

        /* レーザー発射時のエフェクト。発射したときのレーザーガンのところにだす */
        PlayEffect(LaserShotViewObj.transform.localPosition, "ShotHit");


        /* レーザー発射中に火花の散らすエフェクトを出すフラグを初期化 */
        IsLaserShotEffect = false;

        //全体を見た際にレーザーを発射してボタンを押せなくなる時間調整
        iTweenValueTo(getLocalPos(Human_Obj).x, (_end_x), 0.3f, "OnUpdate_LaserShotView", "OnComplete_LaserShotView");

    }

    public void NPCLaserShotView(float _end_x, bool blockhit) {

        // Only the server counts block hits, and only when the caller reports one; both sides then
        // let HumanController fire the NPC shot.
        if(ServerInfo.ServerCommon.IsServer) {
            if (blockhit) {
                ServerInfo.ServerData.blockHitNum++;
            }
        }

        // NPC操作
        Singleton<HumanController>.GetInstance().NPCShot(_end_x);
    }


    /// <summary>
    /// レーザー発射している間に実行されるコールバック関数
    /// iTweenとかで呼び出されたやつ	
    /// </summary>
    /// <param name="_param"></param>
    private void OnUpdate_LaserShotView(float _param) {
        /* 最初の一回だけ火花を散らすエフェクトを起動 */
        if (!IsLaserShotEffect) {
            // The flag, cleared in LaserShotView before the tween starts, makes the spark effect
            // and MoveEndPosition run on the first update only.
            IsLaserShotEffect = true;

            LaserShotViewObj.GetComponent<TrailShot>().MoveEndPosition();
            /* ローカルのポジションデータでのポジションを格納して該当の場所に表示させる */
            PlayEffect(LaserShotViewObj.transform.localPosition, "ShotHit");
        }

    }

    /// <summary>
    /// レーザーを発射後、最初の発射位置でのレーザーの長さを変えて伸びたように見せる
    /// </summary>
    private void OnComplete_LaserShotView() {
        // The trail may already be gone when the tween completes, for example destroyed together
        // with GameContainer_Obj by EndGame or RetryGame.
        if(LaserShotViewObj == null) {
            return ;
        }
        LaserShotViewObj.GetComponent<TrailShot>().LaserFinish();
    }

    /// <summary>
    /// ユーザーがショットボタンを押したときに呼ばれ、そこからあらゆる処理に移行する
    /// </summary>
    public void LaserShotCheck() {


        /* ゲームオーバーだったら何もしない */
        if (IS_GAMEOVER) {
            // Once time is up, shots are ignored; LaserShotCheck itself does not test IsShotOk.
            return;
        }


        /* 連続で撃てないようにショットをロックする */
        SwitchShotEnable(false);

        /* キャラクターアニメーションを発射モーションにして、*/
        Human_Obj.GetComponent<Human>().AnimationChange(Human.CHARA_ANIMATION.GUN_SHOT);

        /* このステージでの撃った回数を+1に更新する */
        setShotCountOnStage(getShotCountOnStage() + 1);
        /* 全てのステージでの撃った回数も+1する */
        ShotCountAllStage++;


        /* レーザーの射線上に遮るブロックがあった場合 true
         * つまりここで判定されたのは、ターゲットを外したかどうか
         */
        if (Human_Obj.GetComponent<Human>().LaserShotRayCast()) {
            // A true raycast means a block stands in the beam's path, so the shot misses and the
            // beam is cut at the recorded hit x; otherwise the beam runs to the target's x.
            App.Sound.PlaySE("SHOT_02");

            /* ブロックに当たった位置までレーザーを表示する */
            GameBase_TargetOut(Human_Obj.GetComponent<Human>().get_hit_pos_x());

        } else {
            /* ターゲットに命中したので、命中後の処理を行う */
            App.Sound.PlaySE("SHOT_01");

            // Reads Target_Obj, which only the MainMode branch of CreateTarget assigns.
            GameBase_TargetHit(getLocalPos(Target_Obj).x);
        }
    }




    /// <summary>
    /// ターゲットを外したときにレーザーを表示して、
    /// 待機後に再びショットできるようにする
    /// </summary>
    /// <param name="_end_pos">レーザーショットをターゲットが外した場所</param>
    public void GameBase_TargetOut(float _end_pos = 0f) {

        // Locks shooting again because this method is public and can be entered without
        // LaserShotCheck.
        SwitchShotEnable(false);
        LaserShotView(_end_pos);

        // The 0.85 s wait outlasts the 0.3 s beam tween, so the beam has finished before
        // OnComplete_TargetOutWait unlocks the next shot.
        iTweenTimer(0.85f, "OnComplete_TargetOutWait");
    }

    /// <summary>
    /// 外したときに処理されるコールバック処理
    /// </summary>
    private void OnComplete_TargetOutWait() {
        // アニメーションチェンジ
        Human_Obj.GetComponent<Human>().AnimationChange(Human.CHARA_ANIMATION.GUN_WAIT);

        // Unlocks without checking IS_GAMEOVER; after game over LaserShotCheck still refuses the
        // shot.
        SwitchShotEnable(true);

    }


    /// <summary>
    /// ターゲットに命中した後、マップチップを止めて扉を開く処理
    /// </summary>
    public void LaserTargetHitAfter() {

        /*ゲームが停止したら何もしない	*/
        if (IS_GAMEOVER) {
            // Same stop-and-open steps as GameBase_TargetHit, but without the beam, target crash,
            // shot lock or page report, and it joins the same 0.3 s OnComplete_TargetHitWait
            // chain.
            return;
        }

        IsTimeCountStop = true;

        /* マップチップのブロックエフェクト再生をしない */
        IsEffectStop = true;

        /* マップチップの停止 */
        MapChip_Obj__AllStop();

        /* 扉の開く処理 */
        Floor_Obj.GetComponent<FloorControll>().GateOpen();



        /* 数秒停止してから、処理移動処理を描くように */
        iTweenTimer(0.3f, "OnComplete_TargetHitWait");


        // タグモードなら1フレーム遅らせてボーナス表示のエフェクト処理をする。
        if (GameMode == GamePlayMode.AutoTagPlay || GameMode == GamePlayMode.TagMode) {
            
            // TagBonusTimer yields one frame before BonusDisp.
            StartCoroutine(TagBonusTimer());
        }

    }

    IEnumerator TagBonusTimer() {
        yield return null;
        BonusDisp();
    }

    /// <summary>
    /// ターゲットの盾が当たったかどうかを処理する関数
    /// 移動処理はここ
    /// </summary>
    /// <param name="_end_pos">ターゲットが終了したら、触れる座標を格納しておく（ターゲットを外したときはなにもしない）</param>
    public void GameBase_TargetHit(float _end_pos = 0f) {

        // ゲームオーバー時は何もしない
        if (IS_GAMEOVER) {
            // Steps run in a fixed order: timer stop, map chips frozen, shot lock, beam, target
            // crash, gate open, bonus, report, then the 0.3 s wait before the blocks are
            // destroyed.
            return;
        }


        /* 時間量をストップさせる　*/
        IsTimeCountStop = true;

        /* マップチップのブロックエフェクト再生をしない */
        IsEffectStop = true;

        /* マップチップは全て停止する */
        MapChip_Obj__AllStop();

        /* その場で固まるのでショットボタン押せなくしておく */
        SwitchShotEnable(false);

        /* 撃ったレーザーを表示しておく*/
        LaserShotView(_end_pos);

        /* ターゲットが当たったので爆散エフェクトを処理しにいく */
        TargetCrash();

        /* 壊したエフェクトと共に半分のドアを開く */
        Floor_Obj.GetComponent<FloorControll>().GateOpen();


        BonusDisp();

        string typeKind = (p_StageType == ConstGame.STAGETYPE_Normal ? "N" :"H");
        // Every stage type other than normal is reported as "H"; for example normal stage 3
        // cleared with 2 shots gives "/Stage-N/03/2".
        Native.TrackPageView("/Stage-" + typeKind + "/" + getNowStage().ToString("00") + "/" + getShotCountOnStage().ToString());

        /* 数秒停止してから、処理移動処理を描くように */
        iTweenTimer(0.3f, "OnComplete_TargetHitWait");
    }

    /// <summary>
    /// ショット一発で終わったときのボーナスエフェクトを表示させる関数
    /// </summary>
    public void BonusDisp() {

        // ショット１発ならボーナスエフェクトを出す
        if(GameMode == GamePlayMode.TagMode || GameMode == GamePlayMode.AutoTagPlay) {
            // In tag modes the bonus shows on every clear and its local position is set again
            // after creation; in MainMode it shows only for a clear with at most one shot. Both
            // are parented beside OverEffect.
            Vector3 pos = new Vector3(-64f, -64f, -5f);
            Singleton<gameBase>.GetInstance().PlayBonusEffect(pos, "BonusBackTag").transform.localPosition = pos;
        }else if (getShotCountOnStage() <= 1) {
            Vector3 pos = new Vector3(-64f, -64f, -5f);
            Singleton<gameBase>.GetInstance().PlayBonusEffect(pos, "BonusBack");
        }
    }

    /// <summary>
    /// ターゲットの盾が当たったときのみのターゲットが爆散する関数
    /// </summary>
    public void TargetCrash() {
        // The target receives its own local y at the moment of the hit.
        if (IS_GAMEOVER) {
            return;
        }
        /* ターゲットにヒットしたときに呼ばれるターゲットスクリプトの処理を呼び
         * ターゲットを爆散させる処理を行う */
        Target_Obj.GetComponent<Target>().Crushtarget(Target_Obj.transform.localPosition.y);

    }

    /// <summary>
    /// ターゲットの盾に当たった後に爆散エフェクトを処理した後に実行する処理
    /// </summary>
    private void OnComplete_TargetHitWait() {
        // Destroys the current stage's blocks, then waits 0.3 s before the bridge step.
        if (IS_GAMEOVER) {
            return;
        }

        /* Shotマップチップのブロック爆散処理を行う  */
        MapChip_Obj__DeleteInit();
        // 処理移動処理オブジェクトを呼ぶために少し遅延を加える
        iTweenTimer(0.3f, "OnComplete_GateWait");
    }

    /// <summary>
    /// 扉が外れて、ターゲットを撃つ人間の場所の集まりを初期に戻し、
    /// 壁等を移動を開始させる。
    /// </summary>
    private void OnComplete_GateWait() {

        // Block effects are re-enabled once the bridge object exists, and OnComplete_BridgeWait
        // follows after 1 s.
        if (IS_GAMEOVER) {
            return;
        }

        /* 処理移動処理オブジェクトの生成 */
        GameBase_Instantiate(this.getRootDir() + "BridgeController", getStageContainer_ObjTransform(), 0f, 0, 0, 1f, 1f, 1f, "BridgeController");
        IsEffectStop = false;

        // 処理移動処理オブジェクトが、人を初期位置に戻し、直後にステージ移動が起動し、オールクリアおよび
        // MapChips.ToNextMap();を起動させ、次々にMapChips のブロックが衝突して、ブロックが親オブジェクトとなって動き出す
        iTweenTimer(1f, "OnComplete_BridgeWait");

    }

    /// <summary>
    /// タグアプリから時間を受け取る。
    /// </summary>
    /// <param name="message"></param>
    public void ReceiveClearTime(string message) {
        // Takes the text after the first ':'; with no ':' IndexOf returns -1, so the whole message
        // is used, e.g. a message ending ":12.3" gives "12.3".
        string timeData = message.Substring(message.IndexOf(':') + 1);

        // float.Parse follows the current culture's decimal separator and throws FormatException
        // on text that is not a number.
        float date = float.Parse(timeData);

        // Written directly, without modeController.GetElapsedTime, which setElapsedtime applies.
        Elapsed_time = date;

        if (getLeastTime() > 0) {
            TimeText.text = string.Format("{0,0:0.0}", getLeastTime());
            // Remaining time times ten, truncated: 47.56 is rounded by getLeastTime to 47.6 and
            // stored as 476.
            rest_time_save[STAGE_TYPE - 1] = (int)(getLeastTime() * 10.0f);



        } else {

            TimeText.text = "0";
        }

    }

    /// <summary>
    /// 処理移動処理オブジェクトの移動後に呼ばれ、
    /// オブジェクトデータのクラス変数IS_GAMEOVERの値をチェック、
    /// もしIS_GAMEOVERの値がtrueだった場合処理を全てストップさせます。
    /// 
    /// 
    /// IS_GAMEOVERがfalseだったら、次のステージを、ユーザー目線で右側の場所に生成して、
    /// スクロールさせます。最終ステージを越えたらオールクリア処理を行います。
    /// </summary>
    private void OnComplete_BridgeWait() {
        /* ゲームオーバー状態だったら何もしない */
        if (IS_GAMEOVER) {
            return;
        }

        // メニュー表示中に通って欲しくないので、表示がまだなら処理飛ばす
        if (App.UI.Menu.gameObject.activeSelf) {
            // When the menu is open, the method returns before advancing STAGE and nothing here
            // queues it again, so the clear sequence stops at this point.
            return;
        }

        /* 攻撃したときの回数が取得できないと処理できない */
        int attack_count = modeController != null ? modeController.ShotCountOnStage() : 0;

        /* 攻撃回数が１回だった場合、ボーナス演出を出力し、
         * 制限時間が１秒回復する処理を行う */
        if (attack_count <= 1 && GameMode == GamePlayMode.MainMode) {

            // ボーナスエフェクトをいれる
            Vector3 pos = new Vector3(0f, 64f, -50f);
            // TimeRecovery(1.0f) removes one second of elapsed time, clamped at 0, so the
            // remaining time grows by up to a second.
            GameObject effect = Singleton<gameBase>.GetInstance().PlayEffect(pos, "BonusEF2");
            effect.transform.localPosition = pos;

            TimeRecovery(1.0f);

        } else if(GameMode == GamePlayMode.TagMode || GameMode == GamePlayMode.AutoTagPlay) {
            // In tag modes the server always gets the bonus and recovery regardless of shot count;
            // the client only shows the effect and keeps its time.
            if (ServerInfo.ServerCommon.IsServer) {

                // ボーナスエフェクトをいれる
                Vector3 pos = new Vector3(0f, 64f, -50f);
                GameObject effect = Singleton<gameBase>.GetInstance().PlayEffect(pos, "BonusEF2");
                effect.transform.localPosition = pos;

                TimeRecovery(1.0f);

                // サーバなら
                if(STAGE == ConstGame.STAGE_TAG_LIMIT) {
                    // STAGE still holds the stage just cleared here, so the elapsed time,
                    // formatted to one decimal (34.56 becomes "34.6"), is sent when the final tag
                    // stage is cleared.
                    BluetoothManager.ServerSendBluetoothMessage(BluetoothManager.BluetoothMessage.Time,
                            getElapsedTime().ToString("F1")); 
                }
                
            }else if(ClientCommon.IsClient) {
                // ボーナスエフェクトをいれる
                Vector3 pos = new Vector3(0f, 64f, -50f);
                GameObject effect = Singleton<gameBase>.GetInstance().PlayEffect(pos, "BonusEF2");
                effect.transform.localPosition = pos;

            }

        }

        /* 削除候補に今のステージを格納しておく
         * MapChips.ToNextMap();をしないとエラーが出るので
         * ステージ数は残しておく
         */
        setDeleteStage(getNowStage());

        /* 現在のステージを１増やす */
        setStageVal(getNowStage() + 1);


        /* ステージがステージ数上限値に達したとき、
         * オールクリア処理を行う
         * オールクリア処理とは、クリアエフェクトの発動と、ゲームクリアに変動する演出発動処理
         * を行うこと
         * */
        if (getNowStage()>getStageLimit()) {
            /* メニューボタンを押せないようにしておく */
            UIButton.GetComponent<BoxCollider>().enabled = false;
            // 勝利演出表現のために暗転させる


            /*　ゲームを置いておく場所を停止し、
             * 時間のカウントを止める
             * */

            IS_GAMEBASE_PAUSE = true;
            // The timer is stopped together with the pause, so the remaining time stored in
            // rest_time_save now is the score AllClear reads three seconds later.
            IsTimeCountStop = true;
            FaderUIEnabledChange(true);

            Vector3 pos = new Vector3(0f, 64f, -5f);
            if(STAGE_TYPE == ConstGame.STAGETYPE_Tag) {
                // The tag all-clear effect sits lower than the others, and HumanController's
                // humans are removed.
                PlayEffect(new Vector3(0f, -130f, -5f), "AllClearRunTag");
                // 人間を削除
                Singleton<HumanController>.GetInstance().DestroyHuman();
            }else {
                PlayEffect(pos, "AllClearRun");

                CustomSaveData.Load();
                if (STAGE_TYPE == ConstGame.STAGETYPE_Normal) {
                    // The hard-mode unlock effect needs a normal clear with more than 29.99 s left
                    // while hardStage is still 0; 30.0 s qualifies.
                    if (CustomSaveData.save_field.hardStage == 0 && getLeastTime() > 29.99f) {
                        PlayEffect(new Vector3(0f, 0f, -50f), "ModeRelease(Hard)");
                    }
                } else if (STAGE_TYPE == ConstGame.STAGETYPE_Hard) {
                    if (CustomSaveData.save_field.tagStage == 0) {
                        PlayEffect(new Vector3(0f, 0f, -50f), "ModeRelease(Tag)");
                    }
                }
            }


            /* 音楽停止 */
            if (STAGE_TYPE == ConstGame.STAGETYPE_Tag) {
                // Each stage type has its own track, stopped with a 1.5 s argument.
                App.Sound.StopBGM("GAME_00", 1.5f);
            } else if (STAGE_TYPE == ConstGame.STAGETYPE_Hard) {
                App.Sound.StopBGM("HARD_GAME", 1.5f);
            } else if (STAGE_TYPE == ConstGame.STAGETYPE_Normal) {
                App.Sound.StopBGM("NORMAL_GAME", 1.5f);
            }

            App.Sound.PlaySE("CLEAR");

            // Three seconds matches the fader's 3 s fade, so the result opens after the screen has
            // faded.
            iTweenTimer(3f, "AllClear");



        } else {
            /* ゲームがまだ終わってない場合処理を行う			 */

            if(ServerInfo.ServerCommon.IsServer) {
                // On every clear that is not the last, the server sends a RetryGame message with
                // an empty payload.
                BluetoothManager.ServerSendBluetoothMessage(BluetoothManager.BluetoothMessage.RetryGame,string.Empty);
            }

            /* ショットボタンを押せない状態にもしておく */
            SwitchShotEnable(false);

            // ステージをクリアの色に変える
            StageCleared(getNowStage());

            // 次のマップへ進める
            if(modeController != null) {
                // Runs before the new stage is created, so the controller acts while only the
                // current stage exists.
                modeController.ToNextMap();
            }

            App.Sound.PlaySE("SIREN_01");

            // ステージクリアの演出表現を出すために色を変化させる
            OverEffectEnabledChange(true);


            // ステージコンテナ取得
            if (playMode == GamePlayMode.MainMode) {
                // The new stage is spawned NEXT_POS to the right in the slot of the already
                // incremented STAGE, while the old one remains in slot STAGE - 1; a linear 1.5 s
                // tween then moves the new stage's x from there to 0.
                SetStageObject(NEXT_POS);
            } else {
                SetStageObject(NEXT_POS_TAG);
            }

            /* マップチップ初期化 基本的にオーバーライドしたやつを使用するので
             mapChips関数の引数はほとんど関係ない
             */
            MapChip_Obj__MapInit(0);



            /* ステージとステージ移動でスクロールする演出の開始前に
             * ローカルポジションを取得して、演出を削除前のステージを画面外に、
             * 演出後のステージを画面内に移動をはじめ、
             * その間は何もできないようにし、
             * 演出移動が完了したらボタンが押せるようになり、
             * オブジェクトを削除するといった処理を行う 
             */
            iTweenValueTo(getLocalPos(StageContainer_Obj[getNowStage()]).x, 0f, 1.5f, "OnUpdate_ScrollStage", "OnComplete_StageMove");

        }

    }



    /// <summary>
    /// プレイヤー(NPCを含む)を走らせる。
    /// </summary>
    public void PlayerRunAnimation() {

        // The human may not exist yet or may have been destroyed.
        if (Human_Obj == null) {
            return;
        }

        Human_Obj.GetComponent<Human>().AnimationChange(Human.CHARA_ANIMATION.RUN);
    }




    /// <summary>
    /// オールクリア
    /// </summary>
    private void AllClear() {

        // ランキング送信するためにローカルから消去
        if (App.Ranking.IsSendSuccess[0]) {
            // Same clearing of sent local scores as gameBaseInit, done again before results are
            // shown.
            CustomSaveData.SetLocalScoreTime(0);
            PlayerPrefs.Save();

        }

        if (App.Ranking.IsSendSuccess[1]) {
            CustomSaveData.SetLocalHardScoreTime(0);
            PlayerPrefs.Save();

        }



        // The stored value is shown as seconds with one decimal, e.g. 475 becomes "47.5", and the
        // same stored value picks the rank class.
        AppUI_ResultInit(string.Format("{0,0:0.0}", (GetNewRecord() * 0.1f)) + App.UI.GetGameMessage(Message.Game_msg.SECONDS), getRankingClass(rest_time_save[STAGE_TYPE - 1]));
    }




    /// <summary>
    /// tweenPosition関数で処理し終わった時に呼ばれるコールバック処理
    /// 
    /// ステージ移動完了した！
    /// ボタンが押せるようになるらしい
    /// </summary>
    private void OnComplete_StageMove() {
        // ステージクリアの演出表現の為に出したエフェクトを消す
        OverEffectEnabledChange(false);


        /* 前のステージを攻略して、現在のステージが増えたタイミングで
         * 削除したいステージを削除する。
         * */
        deleteStage(getDeleteStage());

        // deleteStage also unlocks shooting; the mode controller's ActionStart then resumes play
        // on the new stage.
        if (modeController != null) {
            modeController.ActionStart();
        }
    }

    /// <summary>
    /// マップチップ以外を動かす処理。
    /// 主にターゲットやレーザー
    /// </summary>
    public void MainModeActionStart() {
        // Passes false so the timer keeps its elapsed time across stages.
        ActionStart(false);
    }

    /// <summary>
    /// タグモードでの同期開始処理
    /// </summary>
    public void TagModeActionStart() {
        StartCoroutine(ActionStartSync());
    }

    IEnumerator ActionStartSync() {

        // A full garbage collection is forced before waiting for the other device.
        System.GC.Collect();
        Singleton<HumanController>.GetInstance().StageSyncStartInit();
        while (true) {
            // 同期したら
            if (Singleton<HumanController>.GetInstance().StageSyncStart()) {
                // 動き出せるのでbreak
                break;
            }
            // Waits about one frame between polls; the loop's only exit is StageSyncStart
            // returning true.
            yield return new WaitForSeconds(Time.deltaTime);
        }
        ActionStart(false);
    }


    #region iTween
    /// <summary>
    /// 背景のオブジェクトデータのX座標を変更するコールバック処理
    /// </summary>
    /// <param name="_obj">変更したいオブジェクト</param>
    /// <param name="_param">変更するX座標の値量</param>
    private void set_posX(GameObject _obj, float _param)
    {
        // Only x changes; y and z are kept.
        _obj.transform.localPosition = new Vector3(_param, _obj.transform.localPosition.y, _obj.transform.localPosition.z);

    }


    /// <summary>
    /// ステージを次のステージに移動させる処理で
    /// 値を連続的にUpdate関数代わりに少しずつ変化させていく処理。
    /// 
    /// この処理に移行する前に、ステージを右側に表されていない場所に表示しておいて、
    /// このiTween系処理でそのステージを画面の真ん中に、左側に表示されていたステージを
    /// 画面外に移動させるように設定しておく。
    /// </summary>
    /// <param name="_param">iTween動作する値</param>
    private void OnUpdate_ScrollStage(float _param) {
        /* NEXT_POS を元に座標を演算 */
        set_posX(StageContainer_Obj[getNowStage()], _param);
        
        if(playMode == GamePlayMode.MainMode) {
            // The old stage trails the new one by exactly NEXT_POS, e.g. at a tween value of 1000
            // the new stage sits at 1000 and the old at -689, so both slide as one strip.
            set_posX(StageContainer_Obj[getNowStage() - 1], (_param - NEXT_POS));
        }else {
            set_posX(StageContainer_Obj[getNowStage() - 1], (_param - NEXT_POS_TAG));
        }

    }
    #endregion




    /// <summary>
    /// ステージを削除して、ショットできるように戻す処理
    /// </summary>
    /// <param name="_stage">削除するステージ</param>
    private void deleteStage(int _stage) {
        // Destroying the container also removes its children (map chips, floor, targets, bridge);
        // the slot must still hold a live object, since a null entry throws here.
        Destroy(StageContainer_Obj[_stage].gameObject);
        SwitchShotEnable(true);
    }

    /// <summary>
    /// ショット可能かどうかの切り替え用
    /// </summary>
    /// <param name="_IsShot">ショットを有効にするならtrue</param>
    private void SwitchShotEnable(bool _IsShot) {
        IsShotOk = _IsShot;
    }

    /// <summary>
    /// ショット可能かどうかを取得する用
    /// </summary>
    /// <returns>trueだったらショット可能、falseだったらショットできない</returns>
    public bool getIsShotOK() {
        return IsShotOk;
    }

    /// <summary>
    /// カウントダウンを開始する関数
    /// </summary>
    public void AccessStartWaitCountDown() {
        // Public entry to the private countdown chain.
        StartWaitCountDown();
    }

    /// <summary>
    /// カウントダウンを開始する。
    /// </summary>
    private void StartWaitCountDown() {
        // The countdown steps every 0.5 s through 3, 2, 1 and "go", then 0.1 s later
        // CountDownFinish starts play, 2.1 s in total; each step is reached by its method name, so
        // renaming one breaks the chain.
        iTweenTimer(0.5f, "CountDown3");
    }

    /// <summary>
    /// 3秒前
    /// </summary>
    private void CountDown3() {
        App.Sound.PlaySE("OK", 1.0f);
        Vector3 eventPos = new Vector3(0f,64f, -5f);
        Singleton<gameBase>.GetInstance().PlayEffect(eventPos, "CountDown3");
        iTweenTimer(0.5f, "CountDown2");
    }

    /// <summary>
    /// 2秒前
    /// </summary>
    private void CountDown2() {
        App.Sound.PlaySE("OK", 1.0f);
        Vector3 eventPos = new Vector3(0f,64f, -5f);
        Singleton<gameBase>.GetInstance().PlayEffect(eventPos, "CountDown2");
        iTweenTimer(0.5f, "CountDown1");
    }

    /// <summary>
    /// 1秒前
    /// </summary>
    private void CountDown1() {
        App.Sound.PlaySE("OK", 1.0f);
        Vector3 eventPos = new Vector3(0f,64f, -5f);
        Singleton<gameBase>.GetInstance().PlayEffect(eventPos, "CountDown1");
        iTweenTimer(0.5f, "CountDownGo");
    }

    /// <summary>
    /// ゲームスタート
    /// </summary>
    private void CountDownGo() {
        Vector3 eventPos = new Vector3(0f,64f, -5f);
        Singleton<gameBase>.GetInstance().PlayEffect(eventPos, "CountDown0");
        iTweenTimer(0.1f, "CountDownFinish");
    }


    /// <summary>
    /// ステータス初期化
    /// </summary>
    private void CountDownFinish() {
        // The first start passes true so the clock begins from zero; stage transitions pass false.
        ActionStart(true);
    }


    /// <summary>
    /// ゲームをリセットする関数
    /// </summary>
    /// <param name="IsNotFirst">初回でなければtrueを入れ、今のステージを削除する</param>
    public void ResetGame(bool IsNotFirst = false) {

        // Cleared so SynchronismStart waits for a fresh start signal instead of reusing an old
        // one.
        tagGameStartFlag = 0;

        setShotCountOnStage(0);
        ShotCountAllStage = 0;

        IS_GAMEBASE_PAUSE = false;

        OverEffectEnabledChange(false);

        UIBGEffectEnabledChange(false);


        modeController.HumanResetGame(Human_Obj);


        // Effects still playing from the previous run go with the old container; Destroy takes
        // effect at frame end, so old and new containers coexist briefly.
        Destroy(EffectPanel_Obj);



        EffectPanel_Obj = GameBase_Instantiate(this.getRootDir() + "Container", getEffectPanelTransform(), 0f, 0f, 0f, 1f, 1f, 1f, "Effects");


        // GameInit passes false because RetryGame has already destroyed GameContainer_Obj along
        // with every stage in it.
        if (IsNotFirst) {
            setDeleteStage(getNowStage());
            deleteStage(getDeleteStage());
        }

        setStageVal(1);

        SetStageObject(0f);

        // Stage 1 gets gameStart 1, while later stages are initialised with 0 from
        // OnComplete_BridgeWait.
        MapChip_Obj__MapInit(1);

        if (STAGE_TYPE == ConstGame.STAGETYPE_Normal) {
            // gameBasePause pauses the normal and hard tracks with true, so that pause is cleared
            // before the track is started again.
            App.Sound.PauseBGM("NORMAL_GAME", false);
            App.Sound.PlayBGM("NORMAL_GAME");
        }else if (STAGE_TYPE == ConstGame.STAGETYPE_Hard) {
            App.Sound.PauseBGM("HARD_GAME", false);
            App.Sound.PlayBGM("HARD_GAME");
        } else if (STAGE_TYPE == ConstGame.STAGETYPE_Tag) {
            App.Sound.PauseBGM("GAME_00", false);
            App.Sound.PlayBGM("GAME_00");
        }

        // Delegated to the controller, which decides for its mode how the countdown gets started.
        modeController.TagGameStart();


        // Hides the fader and resets it to transparent after a game-over or all-clear fade.
        FaderUIEnabledChange(false);
    }

    /// <summary>
    /// タグモード用にゲームをスタートさせる。
    /// 同期をするように
    /// </summary>
    public void TagGameStart() {
        // Runs as a coroutine because it waits for the other device frame by frame.
        StartCoroutine(SynchronismStart());
    }

    public byte TagGameStartFlag
    {
        set {
            tagGameStartFlag = value;
        }
    }

    IEnumerator SynchronismStart() {
        int syncCnt = 0;
        // Loops until another component sets the flag to 1 through TagGameStartFlag. ResetGame
        // sets it to 0 before this can start.
        while(tagGameStartFlag != 1) { // 1が開始の判定。
            // When the link is off the loop ends through TimeOut, and the coroutine still falls
            // through to the countdown below.
            if (BluetoothManager.State == BluetoothManager.BluetoothState.Off) {
                BluetoothManager.TimeOut();
                break;
            }
            BluetoothManager.SynchronicStart(syncCnt);
            yield return new WaitForSeconds(Time.deltaTime);
            syncCnt++;
        }

        // The server starts its countdown 0.1 s later than it would otherwise.
        if (ServerInfo.ServerCommon.IsServer) {
            yield return new WaitForSeconds(0.1f);
        }

        StartWaitCountDown();
    }

    /// <summary>
    /// ゲーム(処理だけ)を開始する
    /// </summary>
    /// <param name="_timer_reset">タイマーをリセットするかどうか</param>
    private void ActionStart(bool _timer_reset) {
        // HumanController is initialised first and the shot count reset before the map chips move
        // and shooting is unlocked, so the new stage starts from zero shots.
        Singleton<HumanController>.GetInstance().StageInit();

        setShotCountOnStage(0);
        MapChip_Obj__AllMove();

        App.Sound.PlaySE("SIREN_02");
        SwitchShotEnable(true);

        modeController.PlayerAnimInit();

        // Restarts TimeCounter; elapsed time is zeroed only when the caller asks for it.
        TimeCounterInit(_timer_reset);

        UIButton.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// 規定プレイヤー姿勢に持っていく。
    /// </summary>
    public void MainModePlayerAnimInit() {
        if (Human_Obj == null) {
            return;
        }

        Human_Obj.GetComponent<Human>().AnimationChange(Human.CHARA_ANIMATION.GUN_WAIT);
    }

    /// <summary>
    /// ゲームを終了させる
    /// </summary>
    public void EndGame() {

        // No null checks here, unlike RetryGame, so the status and game containers must still
        // exist.
        if(STAGE_TYPE == ConstGame.STAGETYPE_Tag) {
            App.Sound.StopBGM("GAME_00", 0.5f);
        }else if(STAGE_TYPE == ConstGame.STAGETYPE_Hard) {
            App.Sound.StopBGM("HARD_GAME", 0.5f);
        }else if(STAGE_TYPE == ConstGame.STAGETYPE_Normal) {
            App.Sound.StopBGM("NORMAL_GAME", 0.5f);
        }

        Destroy(EffectPanel_Obj);
        Destroy(GameContainer_Status_Obj.gameObject);
        Destroy(GameContainer_Obj.gameObject);

        StatusPanelSet(false);

        // Also stops the timer coroutine and every pending iTween and clears the controller.
        GameBaseParamReset();
    }


    /// <summary>
    /// ゲームをリトライする
    /// </summary>
    public void RetryGame() {

        // Each container is destroyed only if it exists, then GameInit rebuilds all of them and
        // the controller; the stage arrays from gameBaseInit are reused and slot 1 is overwritten.
        if (EffectPanel_Obj != null) {
            Destroy(EffectPanel_Obj);
        }
        if (GameContainer_Status_Obj != null) {
            Destroy(GameContainer_Status_Obj.gameObject);
        }
        if (GameContainer_Obj != null) {
            Destroy(GameContainer_Obj.gameObject);
        }


        /* 初期化処理をして、それぞれ新規作成するようにしてある */
        GameInit();

    }

    private void gameOver() {
        // The flag is set first so every pending shot and clear callback returns early; the
        // game-over UI opens 3 s later, when the 3 s fade has completed.
        IS_GAMEOVER = true;
        UIButton.GetComponent<BoxCollider>().enabled = false;

        IS_GAMEBASE_PAUSE = true;
        IsTimeCountStop = true;

        FaderUIEnabledChange(true);

        iTweenTimer(3f, "GameOverAnimation");
        SwitchShotEnable(false);
        MapChip_Obj__AllStop();

        // Overrides the timer text, since setElapsedtime shows "0" only once remaining time is not
        // above zero.
        TimeText.text = "0";

        if (STAGE_TYPE == ConstGame.STAGETYPE_Tag) {
            App.Sound.StopBGM("GAME_00",0.5f);
        } else if (STAGE_TYPE == ConstGame.STAGETYPE_Hard) {
            App.Sound.StopBGM("HARD_GAME",0.5f);
        } else if (STAGE_TYPE == ConstGame.STAGETYPE_Normal) {
            App.Sound.StopBGM("NORMAL_GAME",0.5f);
        }


        /* 爆発エフェクト */
        App.Sound.PlaySE("BLAST_01");
        Vector3 pos = new Vector3(0, 64f, -5f);
        PlayEffect(pos, "GameOverBlasts");
        
    }



    private void GameOverAnimation() {
        AppUI_GameOverInit();
    }







    /// <summary>
    /// ゲームベースの一時停止状態を取得する
    /// </summary>
    public bool getIsGameBasePause() {
        return IS_GAMEBASE_PAUSE;
    }


    /// <summary>
    /// ゲーム全体を止めたいときに呼ぶ関数
    /// これが呼ばれたときは、メニューとかが出るタイミング
    /// </summary>
    /// <param name="_IsPause"></param>
    public void gameBasePause(bool _IsPause) {
        // Only the normal and hard tracks are paused or resumed here; the tag track is left
        // playing.
        IS_GAMEBASE_PAUSE = _IsPause;

        if(_IsPause) {
            UIButton.GetComponent<BoxCollider>().enabled = false;
            App.Sound.PlaySE("OK",0.6f);

            if (STAGE_TYPE == ConstGame.STAGETYPE_Normal) {
                App.Sound.PauseBGM("NORMAL_GAME", true);
            }else if (STAGE_TYPE == ConstGame.STAGETYPE_Hard) {
                App.Sound.PauseBGM("HARD_GAME", true);
            }

            AppUI_PauseMenuInit();
            // Time.timeScale 0 also halts scaled-time waits such as TimeCounter's WaitForSeconds
            // until the pause is lifted.
            Time.timeScale = 0f;
        }else {
            UIButton.GetComponent<BoxCollider>().enabled = true;
            App.Sound.PlaySE("CANCEL", 0.6f);

            if (STAGE_TYPE == ConstGame.STAGETYPE_Normal) {
                App.Sound.PauseBGM("NORMAL_GAME", false);
            } else if (STAGE_TYPE == ConstGame.STAGETYPE_Hard) {
                App.Sound.PauseBGM("HARD_GAME", false);
            }

            Time.timeScale = 1f;
        }
    }
    #region Bomb


    /// <summary>
    /// ブロックを爆破させたエフェクトを出力する用の関数
    /// </summary>
    /// <param name="_pos">レーザーがブロックを貫通した位置</param>
    public void effect_bomb(Vector3 _pos) {
        // The prefab is loaded once and cached, so the path passed below is used only if the cache
        // is empty; blasts sit at z -30 with scale 32.
        if (!prefabBomb3) {
            prefabBomb3 = Resources.Load(this.getRootDir() + "_Effect/BlockBlast3") as GameObject;
        }

        GameBase_Instantiate(this.getRootDir() + "_Effect/BlockBlast3", getEffectPanelObjTransform(), _pos.x, _pos.y, -30f, 32f, 32f, 1f, "bomb_BlockBlast3", prefabBomb3);
    }

    /// <summary>
    /// ゲートが破壊したときに出力するエフェクト用関数
    /// </summary>
    /// <param name="_pos">ゲートが破壊した場所</param>
    public void effect_GateCrush(Vector3 _pos) {
        // Same caching as effect_bomb, but at scale 1.
        if (!prefabGateBomb) {
            prefabGateBomb = Resources.Load(this.getRootDir() + "_Effect/BlockBlast4") as GameObject;
        }
        GameBase_Instantiate(this.getRootDir() + "_Effect/BlockBlast4", getEffectPanelObjTransform(), _pos.x, _pos.y, -30f, 1f, 1f, 1f, "bomb_GateEffect", prefabGateBomb);

    }

    #endregion Bomb

    /// <summary>
    /// エフェクトを再生するコンポーネント
    /// 
    /// どこに再生するかは作成したエフェクトに依存してこの関数に与える座標は
    /// この関数を行う時の座標となる。
    /// </summary>
    /// <param name="_pos">該当する場所に出力する際に与える座標</param>
    /// <param name="_name">プレハブの名前</param>
    public GameObject PlayEffect(Vector3 _pos, string _name, GameObject prefabObj = null) {
        // The name is both the prefab under "_Effect/" and the instance name; z is always 1, so
        // _pos.z is dropped: (0, 64, -5) becomes local (0, 64, 1).
        return GameBase_Instantiate(this.getRootDir() + "_Effect/" + _name, getEffectPanelObjTransform(), _pos.x, _pos.y, 1f, 1f, 1f, 1f, _name, prefabObj);
    }

    public GameObject PlayBonusEffect(Vector3 _pos, string _name, GameObject prefabObj = null) {
        // Parented beside OverEffect instead of inside the effects container, so destroying
        // EffectPanel_Obj does not remove it.
        return GameBase_Instantiate(this.getRootDir() + "_Effect/" + _name, OverEffect.transform.parent, _pos.x, _pos.y, 1f, 1f, 1f, 1f, _name, prefabObj);
    }

    /// <summary>
    /// マップチップの初期化を行わせる処理
    /// </summary>
    /// <param name="gameStart">ゲームスタート判定であれば、ステージを１~4にしても初期化されず、０にしてもリトライ以外初期化されない</param>
    private void MapChip_Obj__MapInit(int gameStart) {
        // The check skips a null or destroyed entry, but STAGE must still be inside the array
        // bounds.
        if (MapChip_Obj[STAGE])
            MapChip_Obj[STAGE].GetComponent<MapChips>().MapInit(gameStart);
    }

    /// <summary>
    /// マップチップの破壊を行う関数
    /// </summary>
    private void MapChip_Obj__DeleteInit() {
        if (MapChip_Obj[STAGE])
            MapChip_Obj[STAGE].GetComponent<MapChips>().CrashBlocks();
    }

    /// <summary>
    /// マップチップを停止させる関数
    /// </summary>
    private void MapChip_Obj__AllStop() {
        if (MapChip_Obj[STAGE])
            MapChip_Obj[STAGE].GetComponent<MapChips>().StopBlocks();
    }

    /// <summary>
    /// マップチップの移動を開始させる関数
    /// 
    /// MapInitで初期化を行わないとオブジェクトが作成されおらず、エラーが出てしまので注意
    /// </summary>
    private void MapChip_Obj__AllMove() {
        if (MapChip_Obj[STAGE])
            MapChip_Obj[STAGE].GetComponent<MapChips>().MoveBlocks();
    }


    /// <summary>
    /// 特定のマップチップの場所のゲームオブジェクトを取得する関数
    /// </summary>
    /// <param name="index">マップ位置を数字化して対象の座標を取得する</param>
    /// <returns>特定の位置のマップチップ</returns>
    public GameObject MapChipObj(int index)
    {
        // No null check on the current map-chip slot, unlike the MapChip_Obj__ helpers.
        return MapChip_Obj[this.STAGE].GetComponent<MapChips>().SearchChipObject(index);
    }

    /// <summary>
    /// マップチップの鉱物のインデックス位置を検索する関数
    /// </summary>
    /// <param name="go">鉱物のブロックオブジェクトを所得する</param>
    /// <returns>鉱物のインデックスを返す</returns>
    public int GetIndexOfMapChipObj(GameObject go)
    {
        return MapChip_Obj[this.STAGE].GetComponent<MapChips>().SearchChipIndex(go);
    }

    public MapChips GetMapChipComp() {
        return MapChip_Obj[this.STAGE].GetComponent<MapChips>();
    }

    #region iTween
    /// <summary>
    /// ビヘイビアーが動く場合での関数で、時間経過を用いて計算・演出を行うもの
    /// </summary>
    /// <param name="_from">初期値</param>
    /// <param name="_to">目的地点</param>
    /// <param name="_time">所用時間</param>
    /// <param name="_onUpdate">動作中に呼ばれるコールバック処理</param>
    /// <param name="_onComplete">動作が完了したら呼ばれるコールバック処理</param>
    private void iTweenValueTo(float _from, float _to, float _time, string _onUpdate, string _onComplete) {

        /* 数値変化の速度量は、_from,_to,_timeから算出されている */
        iTween.ValueTo(base.gameObject, iTween.Hash("from", _from, "to", _to, "time", _time,
                                                        "onupdate", _onUpdate, "easeType", iTween.EaseType.linear,
                                                        "oncomplete", _onComplete, "oncompletetarget", base.gameObject));
    }

    /// <summary>
    /// タイマー用に何もしない更新コールバック
    /// </summary>
    /// <param name="_param"></param>
    private void OnUpdate_Timer(float _param)
    {

    }

    /// <summary>
    /// 独自のタイマーを作成する場合に使用する関数
    /// 中身はiTween上の処理で
    /// テキトーな値を入れると値が動き、数値が変化するのに従って
    /// 処理が行われ、値が変化し終わったら
    /// _onCompleteに入れた関数を実行するだけ
    /// </summary>
    /// <param name="_time">インスペクタとかでみる時間ではなく、許容する遅延時間量</param>
    /// <param name="_onComplete">遅延して処理を行った後に行いたい関数</param>
    private void iTweenTimer(float _time, string _onComplete)
    {
        /* 内部に適当な値を与えて処理を開始させて
         * 所要時間過ぎたら処理してほしい内容の関数に移行する
         */
        iTweenValueTo(0f, _time, _time, "OnUpdate_Timer", _onComplete);
    }

    #endregion
    #region Time  時間管理

    /// <summary>
    /// 時間を０にして再度計測する
    /// </summary>
    /// <param name="_is_timer_reset"></param>
    private void TimeCounterInit(bool _is_timer_reset) {
        // The old coroutine is stopped before starting a new one so two loops never add time twice
        // per tick.
        if (_is_timer_reset) {
            setElapsedtime(0);
        }
        StopCoroutine("TimeCounter");

        IsTimeCountStop = false;
        StartCoroutine("TimeCounter");
    }

    public bool IsTimeCountStopProperty
    {
        get {
            return IsTimeCountStop;
        }
    }



    /// <summary>
    /// ゲーム開始してから、止まるまでの制限時間量
    /// </summary>
    /// <returns>ゲームを止めるまでの最大秒数</returns>
    public float getLimitTime() {
        return ConstGame.LIMIT_TIME;
    }

    /// <summary>
    /// ゲーム残り時間を取得する
    /// </summary>
    /// <returns>残り時間</returns>
    private float getLeastTime() {
        // Below 10 s the value is rounded to hundredths, otherwise to tenths: 9.876 becomes 9.88
        // and 23.46 becomes 23.5; the result is then clamped to 0 through the limit, so recovery
        // cannot push it past the limit.
        float tempTime = 0f;
        float getTime = getLeastTimeBasic();
        float calcTime = 0f;
        if (getTime < 10f) {
            calcTime = Mathf.Round(getTime * 100.0f);
            tempTime = calcTime * 0.01f;
        } else {
            calcTime = Mathf.Round(getTime * 10.0f);
            tempTime = calcTime * 0.1f;
        }


        // TimeRecoveryなどオーバーの値を加算しても戻るように
        if (tempTime <= 0.0f) {
            tempTime = 0f;
        }
        if (tempTime >= getLimitTime()) {
            tempTime = getLimitTime();
        }
        return tempTime;
    }

    /// <summary>
    /// ゲーム残り時間の基礎計算式
    /// </summary>
    /// <returns>Float残り時間</returns>
    public float getLeastTimeBasic() {
        // Unrounded and unclamped, so it can be negative once elapsed time passes the limit.
        float tempTime = getLimitTime() - Elapsed_time;
        return tempTime;
    }

    /// <summary>
    /// ゲーム開始からの経過時間を取得する
    /// </summary>
    /// <returns>経過時間</returns>
    public float getElapsedTime() {
        return Elapsed_time;
    }

    /// <summary>
    /// ゲーム開始からの経過時間を設定する
    /// </summary>
    /// <param name="_time">設定する経過時間</param>
    private void setElapsedtime(float _time) {

        // The controller may transform the value before it is stored; then the text shows one
        // decimal (9.88 shows "9.9") and the score stores (int)(9.88 * 10) = 98. At zero or below,
        // the stored score keeps its last value.
        Elapsed_time = (modeController != null) ? modeController.GetElapsedTime(_time): _time;

        // 残り時間を表示し、保存する
        if (getLeastTime() > 0) {
            TimeText.text = string.Format("{0,0:0.0}", getLeastTime());
            rest_time_save[STAGE_TYPE - 1] = (int)(getLeastTime() * 10.0f);
        } else {
            TimeText.text = "0";

        }
    }

    /// <summary>
    /// 制限時間のカウント変化に従って色を決めていく
    /// </summary>
    /// <param name="_r">red</param>
    /// <param name="_g">Green</param>
    /// <param name="_b">Blue</param>
    private void time_color_change(float _r, float _g, float _b) {
        // Only the tween's start colour is replaced; what is shown depends on that TweenColor
        // running.
        TimeText.GetComponent<TweenColor>().from = new Color(_r, _g, _b, 1f);
    }

    /// <summary>
    /// 残り時間を見て、時間切れならゲームオーバーにし、
    /// 残り時間によって表示色を変える関数。
    /// 
    /// TIME_SPAN毎にこの関数がコールされる。
    /// </summary>
    private void TimeOverCheck() {
        // Exactly 10 s takes the yellow branch because the red and yellow tests come first;
        // climbing back above 10 s restores the normal colour but leaves OverEffect as it was.
        float rest_time = getLeastTime();

        if (rest_time <= 0.0f) {
            /* 時間切れだった */
            gameOver();
            return;
        }


        /* 判定５秒以下なのでエフェクト層を赤色に、時間表示は赤色に */
        if (rest_time <= 5f) {
            if (TIME_COLOR_MODE != 2) {
                App.Sound.PlaySE("SIREN_02");
                TIME_COLOR_MODE = 2;
                time_color_change(1f, 0.2f, 0.2f);
                OverEffectEnabledChange(true);
            }
        }
        /* 判定10秒以下5秒より上なので表示色を黄色に */
        else if (rest_time > 5f && rest_time <= 10f) {
            if (TIME_COLOR_MODE != 1) {
                App.Sound.PlaySE("SIREN_02");
                TIME_COLOR_MODE = 1;
                time_color_change(0.8f, 0.8f, 0.2f);
                OverEffectEnabledChange(true);
            }
        }
        /*  それ以上なら通常の色に戻す */
        else if (rest_time >= 10f && TIME_COLOR_MODE != 0) {
            TIME_COLOR_MODE = 0;
            time_color_change(0.75f, 0.9f, 0.8f);
        }
    }

    /// <summary>
    /// 残り時間を計算する処理関数
    /// ゲーム開始直後から処理が継続的に演算しているので注意
    /// </summary>
    /// <returns></returns>
    private IEnumerator TimeCounter() {
        // The stop flag is tested again after the wait, so a stop requested during the wait ends
        // the loop without one more tick.
        while (true) {

            /* 停止中フラグがオンだったら終了 */
            if (IsTimeCountStop) {
                break;
            }


            yield return new WaitForSeconds(TIME_SPAN);

            /* 停止中フラグがオンだったら終了	*/
            if (IsTimeCountStop) {
                break;
            }


            /* 一時停止中は時間を進めない */
            if (getIsGameBasePause()) {
                continue;
            }


            /* 時間経過が終わったかどうかを判定する */
            TimeOverCheck();
            // With 0.1 s left the check passes and elapsed time reaches the limit; the following
            // tick's TimeOverCheck sees 0 and calls gameOver.
            if (getLeastTime() > 0) {
                setElapsedtime(getElapsedTime() + TIME_SPAN);
            }
        }
        yield break;
    }






    /// <summary>
    /// 時間を戻す関数。
    /// 
    /// 制限時間に足すものです。
    /// </summary>
    /// <param name="_add">足す時間量を指定</param>
    private void TimeRecovery(float _add) {
        // Clamped so elapsed time never goes below zero: 0.6 s elapsed minus 1 s gives 0, i.e. the
        // full limit remains.
        float tempTime = getElapsedTime() - _add;
        if (tempTime <= 0f) {
            tempTime = 0f;
        }
        setElapsedtime(tempTime);
    }

    #endregion Time
    /// <summary>
    /// オールクリアしたときに呼び出されるリザルト処理
    /// </summary>
    /// <param name="_score"></param>
    private void AppUI_ResultInit(string _score = "", string _rank = "") {

        CustomSaveData.Load();
        // The count rises only while it is 1 or less, so it stops at 2; after this step it is at
        // least 1, so the review request runs on the first result with reviewFlag still false.
        if(CustomSaveData.save_field.resultCount <= 1) {
            CustomSaveData.save_field.resultCount++;
        }

        if(!CustomSaveData.save_field.reviewFlag && CustomSaveData.save_field.resultCount >= 1) {  
            Native.goReview();
            CustomSaveData.save_field.reviewFlag = true;
        }

        // Scores are remaining seconds times ten, higher is better, and a saved best is replaced
        // only when strictly exceeded; bestScore shows the saved best, e.g. 475 as "47.5".
        bool isUpdate = false;
        int new_score = GetNewRecord();
        int saveScore = 0;
        string bestScore = _score;
        
        switch (STAGE_TYPE) {
            case ConstGame.STAGETYPE_Normal:
                saveScore = CustomSaveData.save_field.highScoreTime;
                if (saveScore < new_score) {
                    CustomSaveData.save_field.highScoreTime = new_score;
                    isUpdate = true;
                }

                bestScore = (CustomSaveData.save_field.highScoreTime * 0.1f).ToString("F1");
                // ランキング送信
                if (CustomSaveData.GetLocalScoreTime() < new_score) {
                    CustomSaveData.SetLocalScoreTime(new_score);
                }
                break;

            case ConstGame.STAGETYPE_Hard:
                saveScore = CustomSaveData.save_field.hardHighScoreTime;
                if (saveScore < new_score) {
                    CustomSaveData.save_field.hardHighScoreTime = new_score;
                    isUpdate = true;
                }

                bestScore = (CustomSaveData.save_field.hardHighScoreTime * 0.1f).ToString("F1");

                // ランキング送信
                if (CustomSaveData.GetLocalHardScoreTime() < new_score) {
                    CustomSaveData.SetLocalHardScoreTime(new_score);
                }
                break;

            case ConstGame.STAGETYPE_Tag:
                // Tag results are saved as a high score but have no local ranking score.
                if(ServerCommon.IsServer) {
                    Native.TrackPageView("/Stage-T/Clear");
                }
                saveScore = CustomSaveData.save_field.tagHighScoreTime;
                if (saveScore < new_score) {
                    CustomSaveData.save_field.tagHighScoreTime = new_score;
                    isUpdate = true;
                }
                bestScore = (CustomSaveData.save_field.tagHighScoreTime * 0.1f).ToString("F1");
                break;
            default:
                break;
        }

        if(STAGE_TYPE == ConstGame.STAGETYPE_Normal) {
            // Timing is already stopped by the all-clear branch, so this reads the same remaining
            // time used for the score.
            if (CustomSaveData.save_field.hardStage < 1 && getLeastTime() > 29.9f) {
                CustomSaveData.save_field.hardStage = 1;
                Native.TrackPageView("/Release/H");
            }
        }else if(STAGE_TYPE == ConstGame.STAGETYPE_Hard) {
            if(CustomSaveData.save_field.tagStage < 1) {
                CustomSaveData.save_field.tagStage = 1;
                Native.TrackPageView("/Release/T");
            }
            if (CustomSaveData.save_field.thanksTagPlay == 0) {
                CustomSaveData.save_field.thanksTagPlay = ThanksUIState.PLAYED;
            }
        }
        



        // All save-field changes above are written with this one Save call.
        CustomSaveData.Save();


        App.Sound.PlayBGM("GAME_01");

        // A 0-based stage-type index for the result screen, unrelated to save_field.resultCount.
        int resultCount = STAGE_TYPE - 1;


        App.UI.CreateBestResult(_score, _rank, resultCount, isUpdate, bestScore);

    }

    private void AppUI_GameOverInit() {
        App.Sound.PlaySE("RESULT");
        App.UI.GameOver.Open();
    }

    private void AppUI_PauseMenuInit() {
        App.UI.PauseMenu.Open();
    }



    #region GameUIStatus


    /// <summary>
    /// ステータス処理を行う用にゲームオブジェクトを作成し、
    /// ライトのようなものを初期化する
    /// </summary>
    private void StageClearedInit()
    {
        // Lights go into a fresh status container under StatusPanel, which EndGame and RetryGame
        // destroy with it.
        GameContainer_Status_Obj = GameBase_Instantiate(this.getRootDir() + "Container", getStatusPanelTransform(), 0f, 0f, 0f, 1f, 1f, 1f, "GameContainerStatus");

        // Index 0 stays empty so light numbers match stage numbers.
        Lights_Obj = new GameObject[getStageLimit() + 1];

        for (int count = getStageLimit(), ct = 1; ct <= count; ct++)
        {
            // -getStageLimit() / 2 is integer division truncated toward zero: with a limit of 5 it
            // is -2, giving x = -52 for light 1 and 108 for light 5, spaced 40 apart.
            float calc = ((-getStageLimit() / 2 + ct) * 40) - 12f;
            Vector3 pos = new Vector3(calc, ConstGame.LIGHTSOBJ_START_POS_Y, -20f);

            Lights_Obj[ct] = GameBase_Instantiate(getRootDir() + "StageLights", getGameContainerStatusObjTransform(), pos.x, pos.y, pos.z, 36f, 40f, -20f, "StageLights_" + ct);

            // Only the last light gets the distinct last-stage sprite.
            if(ct >= getStageLimit()) {
                Lights_Obj[ct].GetComponent<UISprite>().spriteName = "game_stagelast_off";
            }
        }
        //初期値
        Lights_Obj[1].GetComponent<UISprite>().spriteName = "game_stage_on";
    }

    /// <summary>
    /// ステータス処理に置いてあるクリアしたかどうかを表現するのもを薄くするもしくは、最後まで行ける最後のみ強く点灯する処理を行う
    /// </summary>
    /// <param name="_stage"></param>
    private void StageCleared(int _stage) {
        // Called with STAGE already incremented, so clearing stage 2 lights slot 3 and marks slot
        // 2 cleared; the final slot uses the last-stage sprite instead.
        if (_stage >= getStageLimit()) {
            // 最後のステージで、クリア時に〇マークを出す
            if (Lights_Obj[_stage])
                Lights_Obj[_stage].GetComponent<UISprite>().spriteName = "game_stagelast_on";
        } else {
            // 次のライトポイントを薄く・・・
            if (Lights_Obj[_stage])
                Lights_Obj[_stage].GetComponent<UISprite>().spriteName = "game_stage_on";
        }

        // 　前のステージのライトポイントを当たっているように点灯する
        if (Lights_Obj[_stage - 1])
            Lights_Obj[_stage - 1].GetComponent<UISprite>().spriteName = "game_stage_clear";
    }


    /// <summary>
    /// 制限時間の値に応じて変化する赤色のエフェクトのON OFF の切り替え用
    /// </summary>
    /// <param name="_enabled">赤色のエフェクトを有効にするならtrueを入れる</param>
    public void OverEffectEnabledChange(bool _enabled) {
        // The colour tween is switched along with the sprite so the red flow stops when the
        // overlay is hidden.
        OverEffect.enabled = _enabled;
        OverEffect.GetComponent<TweenColor>().enabled = _enabled;
    }
    public void UIBGEffectEnabledChange(bool _enabled){
        UIBGEffect.enabled = _enabled;
    }


    /// <summary>
    /// フェードUIの表示切替用
    /// </summary>
    /// <param name="_enabled">表示するならtrueを入れる</param>
    private void FaderUIEnabledChange(bool _enabled) {
        FaderUI.enabled = _enabled;

        // Enabling starts a 3 s fade of the sprite's alpha from 0 to 1; disabling leaves it
        // transparent.
        if (_enabled) {
            FaderUI_FadeOut();
        } else {
            FaderUI.color = new Color(1f, 1f, 1f, 0f);
        }
    }

    private void FaderUI_ResetColor() {
    }

    /// <summary>
    /// フェードUIにフェード演出を行う用
    /// </summary>
    private void FaderUI_FadeOut() {
        iTweenValueTo(0.0f, 1.0f, 3f
                        , "OnUpDate_FaderUI_FadeOut", "OnComplete_FaderUI_FadeOut");
    }

    private void OnUpDate_FaderUI_FadeOut(float _param) {
        // Only alpha follows the tween; the tint stays white.
        FaderUI.color = new Color(1f, 1f, 1f, _param);
    }

    private void OnComplete_FaderUI_FadeOut() {
        // Once the fade completes the effects container is destroyed, so PlayEffect receives a
        // null parent until ResetGame creates a new one.
        Destroy(EffectPanel_Obj);
        FaderUI.enabled = false;
        OverEffectEnabledChange(false);
        UIBGEffectEnabledChange(true);
    }
    #endregion  GameUIStatus

    /// <summary>
    /// 人型オブジェクトを非表示にする
    /// </summary>
    public void HumanObjOff() {
        // Hides this class's own human sprite, then lets HumanController remove its humans.
        if (Human_Obj != null) {
            Human_Obj.GetComponent<UISprite>().enabled = false;
        }

        Singleton<HumanController>.GetInstance().DestroyHuman();
    }



    #region Other

    /// <summary>
    /// 最初にステータスやエフェクトの表示を切っておく
    /// </summary>
    public void FirstParamSet() {
        // Status UI and both full-screen overlays start hidden until gameBaseInit turns the status
        // on.
        StatusPanelSet(false);
        OverEffectEnabledChange(false);
        UIBGEffectEnabledChange(false);
    }

    public void AddRankingViewCount() {
    }

    private void OnApplicationQuit() {
    }

    #endregion Other

    /// <summary>
    /// ユーザーの残り時間から何クラスかを判定する処理。
    /// </summary>
    /// <param name="_score"> ステージのクリアタイムを入れてください </param>
    /// <returns></returns>
    public string getRankingClass(int _score) {
        // An unknown stage type gives an empty string.
        if (p_StageType == ConstGame.STAGETYPE_Normal) {
            return getRankingNormalClass(_score);
        } else if(p_StageType == ConstGame.STAGETYPE_Hard) {
            return getRankingHardClass(_score);
        } else if(p_StageType == ConstGame.STAGETYPE_Tag) {
            return getRankingTagClass(_score);
        }

        return string.Empty;
    }

    public string getRankingNormalClass(int _score) {
        string tempStr = string.Empty;

        int converScore = 0;
        // The stored score is divided into whole seconds remaining: 475 becomes 47, which falls in
        // the over 45 to 50 band; zero or negative scores fall in the lowest band.
        if (_score > 0) {
            converScore = _score / 10;
        }

        // Bands are one to five seconds wide and grow wider near the top; 51 seconds or more
        // reaches the highest class.
        if (converScore <= 2) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_000);
        } else if (converScore > 2 && converScore <= 3) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_001);
        } else if (converScore > 3 && converScore <= 4) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_002);
        } else if (converScore > 4 && converScore <= 5) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_003);
        } else if (converScore > 5 && converScore <= 6) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_004);
        } else if (converScore > 6 && converScore <= 8) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_005);
        } else if (converScore > 8 && converScore <= 10) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_006);
        } else if (converScore > 10 && converScore <= 11) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_007);
        } else if (converScore > 11 && converScore <= 13) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_008);
        } else if (converScore > 13 && converScore <= 14) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_009);
        } else if (converScore > 14 && converScore <= 16) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_010);
        } else if (converScore > 16 && converScore <= 17) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_011);
        } else if (converScore > 17 && converScore <= 19) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_012);
        } else if (converScore > 19 && converScore <= 20) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_013);
        } else if (converScore > 20 && converScore <= 21) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_014);
        } else if (converScore > 21 && converScore <= 22) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_015);
        } else if (converScore > 22 && converScore <= 24) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_016);
        } else if (converScore > 24 && converScore <= 25) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_017);
        } else if (converScore > 25 && converScore <= 26) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_018);
        } else if (converScore > 26 && converScore <= 28) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_019);
        } else if (converScore > 28 && converScore <= 30) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_020);
        } else if (converScore > 30 && converScore <= 32) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_021);
        } else if (converScore > 32 && converScore <= 34) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_022);
        } else if (converScore > 34 && converScore <= 35) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_023);
        } else if (converScore > 35 && converScore <= 36) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_024);
        } else if (converScore > 36 && converScore <= 38) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_025);
        } else if (converScore > 38 && converScore <= 41) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_026);
        } else if (converScore > 41 && converScore <= 45) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_027);
        } else if (converScore > 45 && converScore <= 50) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_028);
        } else if (converScore > 50) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_029);
        } else {
            tempStr = "---";
        }

        return tempStr;
    }

    /// <summary>
    /// Same thresholds as the normal table, mapped to the hard class messages.
    /// </summary>
    public string getRankingHardClass(int _score) {
        string tempStr = string.Empty;

        int converScore = 0;
        if (_score > 0) {
            converScore = _score / 10;
        }

        if (converScore <= 2) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_100);
        } else if (converScore > 2 && converScore <= 3) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_101);
        } else if (converScore > 3 && converScore <= 4) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_102);
        } else if (converScore > 4 && converScore <= 5) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_103);
        } else if (converScore > 5 && converScore <= 6) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_104);
        } else if (converScore > 6 && converScore <= 8) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_105);
        } else if (converScore > 8 && converScore <= 10) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_106);
        } else if (converScore > 10 && converScore <= 11) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_107);
        } else if (converScore > 11 && converScore <= 13) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_108);
        } else if (converScore > 13 && converScore <= 14) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_109);
        } else if (converScore > 14 && converScore <= 16) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_110);
        } else if (converScore > 16 && converScore <= 17) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_111);
        } else if (converScore > 17 && converScore <= 19) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_112);
        } else if (converScore > 19 && converScore <= 20) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_113);
        } else if (converScore > 20 && converScore <= 21) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_114);
        } else if (converScore > 21 && converScore <= 22) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_115);
        } else if (converScore > 22 && converScore <= 24) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_116);
        } else if (converScore > 24 && converScore <= 25) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_117);
        } else if (converScore > 25 && converScore <= 26) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_118);
        } else if (converScore > 26 && converScore <= 28) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_119);
        } else if (converScore > 28 && converScore <= 30) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_120);
        } else if (converScore > 30 && converScore <= 32) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_121);
        } else if (converScore > 32 && converScore <= 34) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_122);
        } else if (converScore > 34 && converScore <= 35) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_123);
        } else if (converScore > 35 && converScore <= 36) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_124);
        } else if (converScore > 36 && converScore <= 38) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_125);
        } else if (converScore > 38 && converScore <= 41) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_126);
        } else if (converScore > 41 && converScore <= 45) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_127);
        } else if (converScore > 45 && converScore <= 50) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_128);
        } else if (converScore > 50) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_129);
        } else {
            tempStr = "---";
        }

        return tempStr;
    }

    /// <summary>
    /// Same thresholds again, mapped to the tag class messages.
    /// </summary>
    public string getRankingTagClass(int _score) {
        string tempStr = string.Empty;

        int converScore = 0;
        if (_score > 0) {
            converScore = _score / 10;
        }

        if (converScore <= 2) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_200);
        } else if (converScore > 2 && converScore <= 3) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_201);
        } else if (converScore > 3 && converScore <= 4) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_202);
        } else if (converScore > 4 && converScore <= 5) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_203);
        } else if (converScore > 5 && converScore <= 6) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_204);
        } else if (converScore > 6 && converScore <= 8) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_205);
        } else if (converScore > 8 && converScore <= 10) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_206);
        } else if (converScore > 10 && converScore <= 11) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_207);
        } else if (converScore > 11 && converScore <= 13) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_208);
        } else if (converScore > 13 && converScore <= 14) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_209);
        } else if (converScore > 14 && converScore <= 16) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_210);
        } else if (converScore > 16 && converScore <= 17) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_211);
        } else if (converScore > 17 && converScore <= 19) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_212);
        } else if (converScore > 19 && converScore <= 20) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_213);
        } else if (converScore > 20 && converScore <= 21) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_214);
        } else if (converScore > 21 && converScore <= 22) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_215);
        } else if (converScore > 22 && converScore <= 24) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_216);
        } else if (converScore > 24 && converScore <= 25) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_217);
        } else if (converScore > 25 && converScore <= 26) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_218);
        } else if (converScore > 26 && converScore <= 28) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_219);
        } else if (converScore > 28 && converScore <= 30) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_220);
        } else if (converScore > 30 && converScore <= 32) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_221);
        } else if (converScore > 32 && converScore <= 34) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_222);
        } else if (converScore > 34 && converScore <= 35) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_223);
        } else if (converScore > 35 && converScore <= 36) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_224);
        } else if (converScore > 36 && converScore <= 38) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_225);
        } else if (converScore > 38 && converScore <= 41) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_226);
        } else if (converScore > 41 && converScore <= 45) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_227);
        } else if (converScore > 45 && converScore <= 50) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_228);
        } else if (converScore > 50) {
            tempStr = App.UI.GetGameMessage(Message.Game_msg.CLASS_229);
        } else {
            tempStr = "---";
        }

        return tempStr;

    }

    public Message.Game_msg GetResultSNS_Type_0() {
        // Any type that is neither hard nor tag, normal included, uses the first message set.
        if (p_StageType == ConstGame.STAGETYPE_Hard) {
            return Message.Game_msg.RESULT_SNS_10_MSG;
        } else if (p_StageType == ConstGame.STAGETYPE_Tag) {
            return Message.Game_msg.RESULT_SNS_20_MSG;
        } else {
            return Message.Game_msg.RESULT_SNS_00_MSG;
        }
    }

    public Message.Game_msg GetResultSNS_Type_1() {
        if (p_StageType == ConstGame.STAGETYPE_Hard) {
            return Message.Game_msg.RESULT_SNS_11_MSG;
        } else if (p_StageType == ConstGame.STAGETYPE_Tag) {
            return Message.Game_msg.RESULT_SNS_21_MSG;
        } else {
            return Message.Game_msg.RESULT_SNS_01_MSG;
        }
    }

    public Message.Game_msg GetResultSNS_Type_2() {
        if (p_StageType == ConstGame.STAGETYPE_Hard) {
            return Message.Game_msg.RESULT_SNS_12_MSG;
        } else if (p_StageType == ConstGame.STAGETYPE_Tag) {
            return Message.Game_msg.RESULT_SNS_22_MSG;
        } else {
            return Message.Game_msg.RESULT_SNS_02_MSG;
        }
    }

    /// <summary>
    /// ブルートゥース繋いでいる場合にゲーム終了をさせるための措置で作ったメソッド
    /// </summary>
    public void BluetoothFinish() {
        // Opens the pause menu only while a controller exists, i.e. between GameInit and the next
        // parameter reset; time scale is left unchanged.
        if(modeController != null) {
            App.UI.PauseMenu.Open();
        }
    }


    /// <summary>
    /// ターゲットが爆破したときのパーティクルを出す
    /// </summary>
    /// <param name="effectPos"></param>
    public void TargetBlast(Vector3 effectPos) {
        // Loaded once and reused through PlayEffect's prefab argument.
        if (!prefabTargetBlast) {
            prefabTargetBlast = Resources.Load(this.getRootDir() + "_Effect/TargetBlast") as GameObject;
        }
        PlayEffect(effectPos,"TargetBlast",prefabTargetBlast);
    }

    /// <summary>
    /// ターゲットの盾が爆発したときのエフェクトを出す
    /// </summary>
    /// <param name="effectPos">爆発させるローカル情報</param>
    /// <param name="red">赤い盾のエフェクトならtrue</param>
    public void BarrierBlast(Vector3 effectPos,bool red) {
        // Each shield colour caches its own prefab on first use.
        if (red) {
            if (!prefabBarrierBlastRed) {
                prefabBarrierBlastRed = Resources.Load(this.getRootDir() + "_Effect/BarrierRedBlast") as GameObject;
            }
            PlayEffect(effectPos, "BarrierRedBlast", prefabBarrierBlastRed);
        } else {
            if (!prefabBarrierBlastBlue) {
                prefabBarrierBlastBlue = Resources.Load(this.getRootDir() + "_Effect/BarrierBlueBlast") as GameObject;
            }
            PlayEffect(effectPos, "BarrierBlueBlast", prefabBarrierBlastBlue);
        }
    }

    /// <summary>
    /// レーザーガンの場所からレーザーを発射したときに出る初期位置でのエフェクトを表示する
    /// </summary>
    /// <param name="pos">Prefabを起動する場所を渡します</param>
    public void ShotStartEffect(Vector3 pos) {
        // Caches the same "ShotHit" prefab that LaserShotView loads by path on every shot.
        if (!prefabShotStartEffect) {
            prefabShotStartEffect = Resources.Load(this.getRootDir() + "_Effect/ShotHit") as GameObject;
        }
        PlayEffect(pos, "ShotHit",prefabShotStartEffect);
    }



    public void GoTitle() {
        // With no active retry menu, a title fade runs: notify the controller, fade out over 1 s,
        // then in the callback notify again, switch to the menu state and fade back in; otherwise
        // the active retry menu handles the return.
        UIRetryMenuBase activeMenu = BluetoothManager.GetActiveRetryMenu();
        if (activeMenu == null) {
            App.GameControl.SendMessage("OnRequestTitleFadeStart");
            App.UI.FadeOut(() => {
                App.GameControl.SendMessage("OnCompleteTitleFadeOut");
                // シーンの変更を行います
                App.State.Change(ApplicationManager.STATE.MENU);

                App.UI.FadeIn(null, 1f);
            }, 1f);
        } else {
            activeMenu.TimeOutToTitle();
        }
        
    }
}
