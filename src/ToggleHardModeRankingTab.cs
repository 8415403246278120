/*
 * Sets the ranking tab label from the save data already in memory (Load is not called here): the
 * secret message while hardStage is 0, otherwise the start button text.
 */
using UnityEngine;

public class ToggleHardModeRankingTab : MonoBehaviour {

    public UILabel label;
    public UISprite sprite;

	void OnEnable()
    {
        
	}

    void Start()
    {
        if (CustomSaveData.save_field.hardStage == 0)
        {
            label.text = App.UI.GetCommonMessage(Message.Common_msg.SECRET_MSG_MAIN_01);
        }
        else
        {
            label.text = App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_01);
        }
    }

	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
