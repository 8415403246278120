/*
 * Additively loads every scene listed in m_MergeScene into the one being opened, skipping a listed
 * scene with the same name; the static flag makes any later instance destroy itself, so the merge
 * runs once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene manager.
/// </summary>
public class SceneManager : Singleton<SceneManager> {
	[SerializeField]
	private List<string> m_MergeScene = new List<string>();

	static bool m_Semaphore = false;

	void Awake()
	{
		if (m_Semaphore) {
			Destroy(gameObject);
			return;
		}

		m_Semaphore = true;

		string current_scene_name = Application.loadedLevelName;
		foreach (string scene_name in m_MergeScene) 
		{
			// シーン名が一緒だったら、ダメ
			if (scene_name == current_scene_name) 
			{ 
				continue; 
			}
			Application.LoadLevelAdditive(scene_name);
		}
	}
}
