using UnityEngine;

/// <summary>
/// The one instance of T in the scene, found on first use and again once it has been destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_Instance = null;

	public static T GetInstance()
	{
		if( m_Instance == null )
		{
			m_Instance = FindObjectOfType<T>();
		}
		return m_Instance;
	}
}
