/*
 * Sets a start button's label and NEW sprite from the save data on each enable. A stage value of 0
 * shows the locked message, 1 shows the mode label and the sprite and is moved to 2, and 2 shows
 * the label alone. Normal buttons and values outside 0 to 2 keep their text, and the save data is
 * written back on every enable whether or not anything changed.
 */
using UnityEngine;

public class StartButtonType : MonoBehaviour {

	public enum StartButton
	{
		Normal = 0,
		Hard,
		Tag,
		Max,
	}

	public StartButton type;

	public UILabel text;
	public UISprite sprite;

	// Use this for initialization
	void OnEnable () {
		Init();
	}

	private void Init()
	{
		CustomSaveData.Load();

		if(sprite != null) {
            // The sprite is hidden first, so it shows only in the enable where a stage moves from
            // 1 to 2.
            sprite.enabled = false;
        }
		if(type == StartButton.Hard)
		{
			if(CustomSaveData.save_field.hardStage == 0)
			{
				text.text = App.UI.GetCommonMessage(Message.Common_msg.SECRETGAMESTART);
			}
			else if(CustomSaveData.save_field.hardStage == 1)
			{
				CustomSaveData.save_field.hardStage = 2;
				text.text = App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_01);
                if(sprite != null) {
                    sprite.enabled = true;
                }
			}
			else if(CustomSaveData.save_field.hardStage == 2)
			{
				text.text = App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_01);
			}
		}
		else if(type == StartButton.Tag)
		{
			if(CustomSaveData.save_field.tagStage == 0)
			{
				text.text = App.UI.GetCommonMessage(Message.Common_msg.SECRETGAMESTART);
			}
			else if(CustomSaveData.save_field.tagStage == 1)
			{
				CustomSaveData.save_field.tagStage = 2;
				text.text = App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_02);				
                if(sprite != null) {
                    sprite.enabled = true;
                }
			}
			else if(CustomSaveData.save_field.tagStage == 2)
			{
				text.text = App.UI.GetCommonMessage(Message.Common_msg.START_BUTTON_02);
			}
		}

		CustomSaveData.Save();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
