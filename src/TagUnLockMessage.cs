/*
 * Sets this label from save data: while hardStage is 0 it shows the SECRETGAMESTART message three
 * times in a row, otherwise the SECRET_MSG_SUB_02 message.
 */
using UnityEngine;

public class TagUnLockMessage : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
        CustomSaveData.Load();
        if (CustomSaveData.save_field.hardStage == 0)
        {
            string str = App.UI.GetCommonMessage(Message.Common_msg.SECRETGAMESTART);
            GetComponent<UILabel>().text = str + str + str;
        }
        else
        {
            GetComponent<UILabel>().text = App.UI.GetCommonMessage(Message.Common_msg.SECRET_MSG_SUB_02);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
