using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICircle : EX2D_EventBase {

    public UIMenu uiMenu;
    /// <summary>
    /// Values double as indices into circleObjects: Front is element 0, Under 1 and Top 2; Max is
    /// only a count.
    /// </summary>
    public enum ButtonType : int
    {
        Front,
        Under,
        Top,
        Max
    }
    public List<GameObject> circleObjects = new List<GameObject>();
    /// <summary>
    /// With a negative radius, at theta 0 the first button sits at y = 0, z = -60.
    /// </summary>
    float R = -60.0f;
    /// <summary>
    /// One offset per button, 120 degrees apart; Moving indexes this array by the circleObjects
    /// index, so the list may hold at most three entries.
    /// </summary>
    float[] thetaOffsets = { 0, Mathf.PI * 2 / 3, -Mathf.PI * 2 / 3 };
    /// <summary>
    /// After each completed rotation this is 0, ±2π/3 or ±4π/3, and a full turn is snapped back to
    /// 0.
    /// </summary>
    float theta = 0;

    ButtonType buttonType = ButtonType.Front;

    bool movingFlag = false;

    /// <summary>
    /// Holds the popup returned by CreateHardMode, CreateTagMode or CreateTagMenu; once that object
    /// is destroyed, Unity's null test becomes true and input is accepted again.
    /// </summary>
    GameObject tagPanel = null;

    protected override void Init()
    {
        base.Init();
        Moving();
        currentState = State.Idle;
    }
    void OnDisable()
    {
        currentState = State.Closed;
    }

    IEnumerator CircleUnderMoving(float endTheta,float initValue)
    {
        movingFlag = true;
        while(true)
        {
            theta += Time.deltaTime * 5.0f;
            // At 5 rad per second a 2π/3 step takes about 0.42 s; on arrival theta is snapped to
            // initValue, so no overshoot remains.
            if(theta >= endTheta)
            {
                theta = initValue;
                Moving();
                break;
            }
            Moving();
            yield return null;
        }
        movingFlag = false;
    }

    IEnumerator CircleUpMoving(float endTheta, float initValue)
    {
        movingFlag = true;
        while (true)
        {
            theta -= Time.deltaTime * 5.0f;
            if (theta < endTheta)
            {
                theta = initValue;
                Moving();
                break;
            }
            Moving();
            yield return null;
        }
        movingFlag = false;
    }

    void Moving()
    {
        for(int i = 0; i < circleObjects.Count; i++)
        {
            float new_theta = theta - thetaOffsets[i];
            // Example at theta 0: button 1 gets new_theta -2π/3, so y = sin(-2π/3)·-60·1.1 ≈ 57.2
            // and z = cos(-2π/3)·-60 = 30.
            Vector3 pos = new Vector3(0,Mathf.Sin(new_theta) * R * 1.1f, Mathf.Cos(new_theta) * R);
            circleObjects[i].transform.localPosition = pos;
        }
    }

    public override void OnButtonPressed ( EX2D_Button iButton )
    {
        if(tagPanel != null)
        {
            return;
        }

        if (CommonCollision.IsDisplay)
        {
            return;
        }

        // Start and Tag presses are handled before the movingFlag check, so they take effect even
        // during a rotation.
        if (iButton.gameObject.name.Contains("(Active)"))
        {
            if (iButton.transform.parent.gameObject.GetComponent<StartButtonActive>().CheckUnlock())
            {
                //ゲームスタートボタンのタップ判定
                uiMenu.OnPushGameStart();
                // OnPushGameStart runs before the button's own GameStartInit.
                GameStart( iButton.gameObject );
            }
            else
            {
                tagPanel = uiMenu.gameObject.GetComponent<CreateCommonUI>().CreateHardMode();
            }
            return;
        }
        else if (iButton.gameObject.name.Contains("Tag"))
        {
            if (iButton.transform.parent.gameObject.GetComponent<StartButtonActive>().CheckUnlock())
            {
                CustomSaveData.Load();
                if (CustomSaveData.save_field.thanksTagPlay == ThanksUIState.PLAYED)
                {
                    CustomSaveData.save_field.thanksTagPlay = ThanksUIState.END;
                    uiMenu.gameObject.GetComponent<CreateTagUI>().CreateThanks();
                }
                tagPanel = uiMenu.gameObject.GetComponent<CreateTagUI>().CreateTagMenu();
                GameStart( iButton.gameObject );

                // Saving writes the thanks state change to END, so the thanks message appears only
                // once.
                CustomSaveData.Save();
            }
            else
            {
                tagPanel = uiMenu.gameObject.GetComponent<CreateCommonUI>().CreateTagMode();
            }
            return;
        }

        //アニメーション中は操作できない
        else if (movingFlag)
        {
            return;
        }
        else if (iButton.gameObject.name == "ToDown")
        {
            movingUp();
            return;
        }
        else if (iButton.gameObject.name == "ToUp")
        {
            movingDown();
            return;
        }
    }

    /// <summary>
    /// ゲームスタートの共通部分
    /// </summary>
    /// <param name="button"></param>
    private void GameStart(GameObject button)
    {
        if (button != null)
        {
            if (button.transform.parent.gameObject.GetComponent<StartButtonActive>() != null)
                button.transform.parent.gameObject.GetComponent<StartButtonActive>().GameStartInit();
        }
    }

    void movingDown()
    {
        foreach(GameObject obj in circleObjects)
        {
            if(obj.GetComponent<StartButtonActive>() == null)
            {
                continue;
            }
            obj.GetComponent<StartButtonActive>().ButtonNotActive();
        }

        // Starting from Front at theta 0, the steps go 0 → 2π/3 (Under) → 4π/3 (Top) → 2π, which
        // is snapped to 0 (Front).
        float stackAngle = theta + Mathf.PI * 2/3;

        if (buttonType == ButtonType.Front)
        {
            StartCoroutine(CircleUnderMoving(stackAngle, stackAngle));
            buttonType = ButtonType.Under;
        }
        else if (buttonType == ButtonType.Under)
        {
            StartCoroutine(CircleUnderMoving(stackAngle, stackAngle));
            buttonType = ButtonType.Top;
        }
        else if (buttonType == ButtonType.Top)
        {
            StartCoroutine(CircleUnderMoving(stackAngle, 0));
            buttonType = ButtonType.Front;
        }
        // buttonType has already moved on, so the button highlighted here is the one arriving at
        // the front.
        circleObjects[(int)buttonType].GetComponent<StartButtonActive>().ButtonActive();
    }

    void movingUp()
    {
        foreach (GameObject obj in circleObjects)
        {
            if (obj.GetComponent<StartButtonActive>() == null)
            {
                continue;
            }
            obj.GetComponent<StartButtonActive>().ButtonNotActive();
        }
        // The mirror of movingDown: from Front, theta goes 0 → -2π/3 (Top) → -4π/3 (Under) → -2π,
        // which is snapped to 0.
        float stackAngle = theta - Mathf.PI * 2 / 3;

        if (buttonType == ButtonType.Front)
        {
            StartCoroutine(CircleUpMoving(stackAngle, stackAngle));
            buttonType = ButtonType.Top;
        }
        else if (buttonType == ButtonType.Top)
        {
            StartCoroutine(CircleUpMoving(stackAngle, stackAngle));
            buttonType = ButtonType.Under;
        }
        else if (buttonType == ButtonType.Under)
        {
            StartCoroutine(CircleUpMoving(stackAngle, 0));
            buttonType = ButtonType.Front;
        }
        // Highlights circleObjects[2] after reaching Top, [1] after Under, and [0] on returning to
        // Front.
        circleObjects[(int)buttonType].GetComponent<StartButtonActive>().ButtonActive();
    }
}
