using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The manager that lives across scenes: language, sounds (printed, there is no audio), the general
/// message window, the screen filter shown while a video plays, the hamster atlases and the user
/// status line.
/// </summary>
public class MainManager : MonoBehaviour
{
	public enum SoundType
	{
		Cry,
		EatFood,
		Stroke,
		SetFood,
		DrinkWater,
	}

	public enum BgmType
	{
		BgmCage,
	}

	/// <summary>
	/// The atlas of each hamster. There is no art, so an atlas is a placeholder named from the
	/// number, made once and kept under the manager.
	/// </summary>
	public class CatAtlasList
	{
		public Transform parent;
		Dictionary<int, UIAtlas> atlasList = new Dictionary<int, UIAtlas>();

		public UIAtlas GetAtlas(int catNo)
		{
			UIAtlas atlas;
			if (!atlasList.TryGetValue(catNo, out atlas) || atlas == null)
			{
				GameObject go = new GameObject("hamster_" + catNo);
				go.transform.parent = parent;
				atlas = go.AddComponent<UIAtlas>();
				atlasList[catNo] = atlas;
			}
			return atlas;
		}
	}

	public static MainManager instance;

	/// <summary>
	/// メッセージウインドウ。
	/// </summary>
	public MessageWindow messageWindow;
	/// <summary>
	/// ハムスターのアプリか。(名前入力はお家の名前になる。)
	/// </summary>
	public bool catFlag;
	/// <summary>
	/// 動画再生中に画面を覆うフィルター。
	/// </summary>
	public GameObject fillter;
	/// <summary>
	/// ユーザー名ラベル。
	/// </summary>
	public UILabel userNameLabel;

	public CatAtlasList catAtlasList = new CatAtlasList();

	void Awake()
	{
		// Only the first manager lives; one that comes with a later scene goes.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		catAtlasList.parent = transform;
	}

	void Start()
	{
		InitUserStatus();
	}

	/// <summary>
	/// Japanese when the device's country is Japan; unknownIsJapanese answers when the country is
	/// not known.
	/// </summary>
	public static bool Japanese(bool unknownIsJapanese = false)
	{
		if (string.IsNullOrEmpty(Global.country))
		{
			return unknownIsJapanese;
		}
		return Global.country == "JP";
	}

	public bool GetLanguageIsJapanese(bool unknownIsJapanese = false)
	{
		return Japanese(unknownIsJapanese);
	}

	public void PlaySound(SoundType soundType)
	{
		Debug.Log("Sound: " + soundType);
	}

	public void StopSoundAll()
	{
		Debug.Log("Sound: stop all");
	}

	public void SetBGM(BgmType bgmType)
	{
		Debug.Log("BGM: " + bgmType);
	}

	public bool DisplayFillter
	{
		get
		{
			return fillter.activeSelf;
		}
		set
		{
			fillter.SetActive(value);
		}
	}

	/// <summary>
	/// ユーザー情報の表示を更新。
	/// </summary>
	public void InitUserStatus()
	{
		userNameLabel.text = SaveData.instance.data.userName;
	}

	/// <summary>
	/// Sprites with Japanese lettering end in "_jp"; outside Japan the sprite without it is shown.
	/// </summary>
	public void AllSpriteTranslationInit()
	{
		if (Japanese())
		{
			return;
		}
		UISprite[] sprites = Resources.FindObjectsOfTypeAll(typeof(UISprite)) as UISprite[];
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i].spriteName != null && sprites[i].spriteName.EndsWith("_jp"))
			{
				sprites[i].spriteName = sprites[i].spriteName.Substring(0, sprites[i].spriteName.Length - 3);
			}
		}
	}
}
