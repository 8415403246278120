/*
 * Tab button whose label always stays visible while exactly one of its on and off objects is
 * active, chosen by SetActiveButton.
 */
using UnityEngine;

public class UIRankingTabButton : MonoBehaviour {
	[SerializeField] private GameObject m_Label;
	[SerializeField] private GameObject m_OnButton;
	[SerializeField] private GameObject m_OffButton;

	/// <summary>
	/// ボタンのアクティブ状態の設定
	/// </summary>
	public void SetActiveButton(bool active) {
		NGUITools.SetActive(m_Label, true);
		NGUITools.SetActive(m_OnButton, active);
		NGUITools.SetActive(m_OffButton, !active);
	}
}
