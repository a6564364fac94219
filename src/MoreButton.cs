using UnityEngine;

public class MoreButton : MonoBehaviour {
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	void OnClick()
	{
		// moreUrl is static, so changing it affects every button.
		Application.OpenURL(moreUrl);
	}

	public static string moreUrl = "http://games.example/";
}
