/*
 * Plays a rewarded video from AppLovin, Chartboost or Unity Ads when the button is clicked, and
 * turns each completed view into one saved heart point. Each source's completion path ends in
 * GetMediationReward, which increments SaveData's unityAdsHeartNum and posts a log record. Every
 * frame, Update keeps the button's visibility, animates the loading window's dots and timeout, and
 * eases the heart gauge toward unityAdsHeartNum / DiamondShop.UnityAdsHeartMaxNum. When the
 * displayed gauge reaches full, GetItem grants the configured item, zeroes the saved count and
 * hides the button.
 */
using UnityEngine;

/// <summary>
/// ボタンに適用、Hit時のアクション。
/// </summary>
public class UnityAdsButton : MonoBehaviour
{
	/// <summary>
	/// ハートゲージの増加速度
	/// </summary>
	private const float HeartSpeed = 0.008333334f;
	/// <summary>
	/// ロードサインの文字数
	/// </summary>
	private const int LoadPointMax = 3;
	/// <summary>
	/// ロードサインが１つ増える間隔（フレーム指定）
	/// </summary>
	private const int LoadPointFrame = 20;

	/// <summary>
	/// ボタンのオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject buttonObject = null;
	/// <summary>
	/// ロードウィンドウ
	/// </summary>
	[SerializeField]
	private MessageWindow loadWindow = null;
	/// <summary>
	/// アイテム獲得ウィンドウ
	/// </summary>
	[SerializeField]
	private MessageWindow getItemWindow = null;
	/// <summary>
	/// アイテム獲得ウィンドウ画像
	/// </summary>
	[SerializeField]
	private UISprite getItemSprite = null;
	/// <summary>
	/// 説明ウィンドウ
	/// </summary>
	[SerializeField]
	private MessageWindow infoWindow = null;
	/// <summary>
	/// ハートゲージ画像
	/// </summary>
	[SerializeField]
	private UISprite heartSprite = null;
	/// <summary>
	/// 説明文表示ラベル
	/// </summary>
	[SerializeField]
	private UILabel infoLabel = null;
	/// <summary>
	/// 残り表示ラベル
	/// </summary>
	[SerializeField]
	private UILabel restNumLabel = null;

	/// <summary>
	/// アイテム獲得カテゴリー
	/// </summary>
	[SerializeField]
	private BuyDiamondWindow.Category category = BuyDiamondWindow.Category.LifeUp;
	/// <summary>
	/// アイテム獲得個数
	/// </summary>
	[SerializeField]
	private int itemNum = 1;

	/// <summary>
	/// ゲージの最終地点
	/// </summary>
	private float heartPercent = 0;
	/// <summary>
	/// 表示ゲージ
	/// </summary>
	private float heartDispPercent = 0;

	/// <summary>
	/// アニメーションフラグ
	/// </summary>
	public static bool AnimationFlag = false;
	/// <summary>
	/// アニメーションフィルター
	/// </summary>
	[SerializeField]
	private GameObject animationFilter = null;

	/// <summary>
	/// ロードウィンドウ表示用カウンター
	/// </summary>
	private int loadCount = 0;
	/// <summary>
	/// ロードウィンドウ消失用カウンター
	/// </summary>
	private float loadWindowTime = 0f;
	/// <summary>
	/// ビデオ結果出力フラグ
	/// </summary>
	[SerializeField]
	private bool resultTouchMessageOnly = false;
	/// <summary>
	/// ビデオ結果のメッセージ
	/// </summary>
	[SerializeField]
	private TouchMessage resultTouchMessage = null;
	/// <summary>
	/// ルーレットチェック
	/// </summary>
	[SerializeField]
	private bool rouletteFlag = false;
	/// <summary>
	/// ビデオプレイ中フラグ
	/// </summary>
	public static bool VideoPlaying = false;
	
	/// <summary>
	/// admob用
	/// </summary>
	public AdmobVideoMediationManager admobvideomediation;

	/// <summary>
	/// チャートブーストの成功フラグ
	/// </summary>
	private bool chartReward = false;

	/// <summary>
	/// 開始時に呼び出す処理
	/// </summary>
	private void Start()
	{
		AnimationFlag = false;

		// AppLovin's Unity plugin finds its listener by GameObject name and delivers events to
		// onAppLovinEventReceived on that object.
		AppLovin.SetUnityAdListener("Unity Ads Button");

		// The callbacks are static, so each assignment replaces the previous handler. Whichever
		// button ran Start most recently receives Chartboost's reward and close events.
		ChartboostCustom.RewardAction = null;
		ChartboostCustom.RewardAction = ChartboostReward;
		ChartboostCustom.CloseAction = null;
		ChartboostCustom.CloseAction = ChartboostClose;
	}
	
	/// <summary>
	/// 毎フレーム呼出し処理
	/// </summary>
	private void Update()
	{
		//表示チェック
		if (buttonObject != null)
		{
			// Visibility follows DiamondShop.UnityAdsActive on every frame. The Cage scene check
			// below overrides it, so the button is never shown in that scene.
			buttonObject.SetActive(DiamondShop.UnityAdsActive);
			//表示ステージ限定
			if (Application.loadedLevelName == "Cage")
			{
				buttonObject.SetActive(false);
			}
		}
		
		//ロード用表示
		if (loadWindow != null && loadWindow.gameObject.activeSelf)
		{
			loadWindow.text = "Loading";
			// Dot count is loadCount / 20 + 1. Counts 0–19 give "Loading.", 20–39 give "Loading.."
			// and 40–59 give "Loading...".
			for (int i = 0, num = loadCount / LoadPointFrame + 1; i < num; i++) {loadWindow.text += ".";}
			//表示用カウンターの動作
			++loadCount;
			// The counter wraps at 3 × 20 = 60, so the dots cycle from one to three.
			if (loadCount >= LoadPointMax * LoadPointFrame) {loadCount = 0;}
			//消失用カウンターの動作
			loadWindowTime -= Time.deltaTime;
			// loadWindowTime is set to UnityAdsManager.TimeLimit + 0.5 seconds when a Unity Ads
			// video is requested. The window hides itself if no result arrives before then.
			if (loadWindowTime <= 0f)
			{
				loadWindowTime = 0f;
				loadWindow.gameObject.SetActive(false);
			}
		}

		//残り表示
		if (heartSprite != null && heartSprite.gameObject.activeInHierarchy)
		{
			//ハートパーセントの計算
			heartPercent = (float)SaveData.instance.data.unityAdsHeartNum / DiamondShop.UnityAdsHeartMaxNum;
			
			// gaugeMoving is true only on frames where the displayed fill still differs from the
			// target.
			bool gaugeMoving = false;
			if (heartDispPercent < heartPercent)
			{//増加状態
				gaugeMoving = true;
				// HeartSpeed is 1/120, so a full gauge takes about 120 frames to fill from empty.
				heartDispPercent += HeartSpeed;
				// Clamps so a step never overshoots. For example, with a target of 0.5, a display
				// of 0.495 plus 0.00833 gives 0.503, which is set back to 0.5.
				if (heartDispPercent >= heartPercent)
				{
					heartDispPercent = heartPercent;
				}
			}
			else if (heartDispPercent > heartPercent)
			{//減少状態
				gaugeMoving = true;
				heartDispPercent -= HeartSpeed;
				if (heartDispPercent <= heartPercent)
				{
					heartDispPercent = heartPercent;
				}
			}
			//特殊な動作
			if (heartDispPercent >= 1f)
			{
				// Display can reach 1 only when the saved count has reached the max. The gauge is
				// reset and the item granted on that frame. GetItem zeroes the saved count, so
				// later frames compute a target of 0 and the gauge stays empty.
				gaugeMoving = false;
				heartDispPercent = 0;
				heartPercent = 0;
				GetItem();
			}
			// On the award frame this is already 0, so the full gauge is never drawn as a resting
			// state.
			heartSprite.fillAmount = heartDispPercent;

			//説明
			if (infoLabel != null)
			{
				infoLabel.text = MainManager.Japanese() ? "動画を見てライフをゲットしちゃおう！" : "Watch videos to recover hearts!";
			}
			//残り表示
			if (restNumLabel != null)
			{
				// For example, with a max of 5 and 3 saved, num is 2 and the label reads
				// "あと2回でライフ1つゲット！". At or above the max it shows the complete text.
				int num = DiamondShop.UnityAdsHeartMaxNum - SaveData.instance.data.unityAdsHeartNum;
				if (num > 0)
				{
					restNumLabel.text = MainManager.Japanese() ? "あと" + num + "回でライフ1つゲット！" : num + "more videos.";
				}
				else
				{
					restNumLabel.text = MainManager.Japanese() ? "満タン！" : "Complete!";
				}
			}

			//アニメーションチェック
			AnimationFlag = gaugeMoving && (SaveData.instance.data.unityAdsHeartNum >= DiamondShop.UnityAdsHeartMaxNum);
			//フィルター
			if (animationFilter != null)
			{
				animationFilter.SetActive(AnimationFlag);
			}
		}
	}
	
	/// <summary>
	/// ボタンをクリック時の挙動
	/// </summary>
	private void OnClick()
	{
		Show();
	}
	
	/// <summary>
	/// 動画を表示する
	/// </summary>
	private void Show()
	{//表示するものの判定
		//順序をつける
		int turn = Random.Range(0, 100);
		// The roll is 0–99. For example, with AppLovinParcent 30 and ChartboostParcent 20: roll 10
		// goes to AppLovin, roll 40 becomes 10 and goes to Chartboost, and roll 70 becomes 40 and
		// goes to Unity Ads. If AppLovin is not ready, roll 10 becomes −20 and falls to
		// Chartboost. rouletteFlag forces Unity Ads.
		if (turn < DiamondShop.AppLovinParcent && !rouletteFlag && AppLovin.IsIncentInterstitialReady())
		{
			AppLovin.ShowRewardedInterstitial();
		}
		else
		{
			turn -= DiamondShop.AppLovinParcent;
			if (turn < DiamondShop.ChartboostParcent && !rouletteFlag && ChartboostCustom.HasRewardedVideo)
			{
				// VideoPlaying is set before the video shows, so a reward callback arriving
				// mid-video is deferred until close.
				VideoPlay(true);
				ChartboostCustom.ShowRewardedVideo();
			}
			else
			{
				UnityAdsPlay();
				
				if (loadWindow != null)
				{
					loadWindow.gameObject.SetActive(true);
					loadWindowTime = UnityAdsManager.TimeLimit + 0.5f;
				}
			}
		}
	}
	
	//ユニティアッド
	private void UnityAdsPlay()
	{
		// Only ShowResult.Finished grants the reward. Skipped or failed results just hide the
		// loading window.
		UnityAdsManager.Show((r) => {
			Debug.Log("Show : " + r);
			//ロード表示を消す
			if (loadWindow != null)
			{
				loadWindow.gameObject.SetActive(false);
			}
			
			//動画を見た判定
			if (r == UnityEngine.Advertisements.ShowResult.Finished)
			{
				GetMediationReward();
			}
		});
		
		if (loadWindow != null)
		{
			loadWindow.gameObject.SetActive(true);
			loadWindowTime = UnityAdsManager.TimeLimit + 0.5f;
		}
	}
	
	//チャートブースト
	private void ChartboostReward()
	{
		// The reward event may arrive before or after close. If the video is still playing, the
		// reward waits for ChartboostClose. Otherwise it is granted at once.
		chartReward = true;
		//動画終了していたらすぐに報酬
		if (!VideoPlaying)
		{
			GetChartboostReward();
		}
	}
	//チャートブースト
	private void ChartboostClose()
	{
		// Clears the playing state first, so the check below grants any reward that arrived during
		// playback.
		VideoPlay(false);
		//動画を見た判定
		if (chartReward)
		{
			GetChartboostReward();
		}
	}
	//チャートブースト
	private void GetChartboostReward()
	{
		// Clearing the flag before granting means one reward event yields one reward.
		chartReward = false;
		GetMediationReward();
	}
	//動画プレイフラグの管理
	private void VideoPlay(bool play)
	{
		VideoPlaying = play;
		// The screen filter follows the play state. Sound is stopped when a video starts, and
		// nothing here restarts it.
		MainManager.instance.DisplayFillter = play;
		//停止・再開
		if (play)
		{
			MainManager.instance.StopSoundAll();
		}
	}
	
	//アップルビン用
	private void onAppLovinEventReceived(string ev)
	{
		// Events are matched by substring. An approved reward grants the heart, a hidden rewarded
		// ad triggers loading the next one, and load success or failure events are ignored.
		if (ev.Contains("REWARDAPPROVEDINFO"))
		{//以上を満たしていたら再生完了と判定
			GetMediationReward();
		}
		else if (!ev.Contains("LOADEDREWARDED") && !ev.Contains("LOADREWARDEDFAILED"))
		{//条件を満たしていたら再生中断と判定
			if (ev.Contains("HIDDENREWARDED"))
			{
				AppLovin.LoadRewardedInterstitial();
			}
		}
	}

	/// <summary>
	/// 動画の報酬取得処理
	/// </summary>
	public void GetMediationReward()
	{
		// There is no cap here. Update notices when the count reaches the max and GetItem resets
		// it.
		SaveData.instance.data.unityAdsHeartNum++;

		//ロード終了
		if (loadWindow != null)
		{
			loadWindow.gameObject.SetActive(false);
		}

		//ログ送信
		var jsonOperation = ObveZa.MonoBehaviour.WWW.Json.JsonManager.Create(
			"https://lb1.example/Jewels7_2Web/rest//history/insertUserAction",
			new string[]
                    		{
					"device_id", Global.deviceId,
					"action_state01", DiamondShop.UnityAdsHeartMaxNum.ToString(),
					"action_state02", SaveData.instance.data.unityAdsHeartNum.ToString(),
					"action_state03", SaveData.instance.data.chancePoint.ToString(),
					"user_state01", DiamondShop.UnityAdsDailyDispNum.ToString(),
					"user_state02", (SaveData.instance.data.unityAdsDaily + 1).ToString(),
					"user_state03", SaveData.instance.data.diamondPoint.ToString(),
					"action_category", "120",
					"app_ver", "1",
				});
		// The record holds the count after the increment. Its result is not checked here.
		jsonOperation.Start();
	}

	/// <summary>
	/// アイテム獲得
	/// </summary>
	private void GetItem()
	{
		//ハートを空にする
		SaveData.instance.data.unityAdsHeartNum = 0;
		//ボタン消す
		DiamondShop.UnityAdsActive = false;

		// The item count comes from the Inspector's itemNum and category. The sprite and window
		// are updated only when both references are set.
		BuyDiamondWindow.GetItem(category, 0, itemNum, 0, true);
		if (getItemWindow != null && getItemSprite != null)
		{
			BuyDiamondWindow.SetSpriteName(getItemSprite, category, 0, false);
			getItemWindow.openFlag = true;
		}
		AnimationFlag = false;
		infoWindow.openFlag = false;
	}
}
