using UnityEngine;

/// <summary>
/// Loads scenes. Put it on MainManager's object so it lives across scenes.
/// </summary>
public class SceneManager2 : MonoBehaviour
{
	public static SceneManager2 instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void Load(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}
}
