/*
 * Stage version of the rewarded-video button. It uses the same random choice among AppLovin,
 * Chartboost and Unity Ads and the same completion paths. A completed view instead adds one touch
 * to the StageModeManager, plays its +1 animation, closes its reward window and logs the action
 * under its own category. Update is empty, so the button's visibility, the loading dots and the
 * load-window timeout are not driven here. The load window is only shown and hidden.
 */
using UnityEngine;

/// <summary>
/// ボタンに適用、Hit時のアクション。
/// Stage用
/// </summary>
public class UnityAdsButtonStage : MonoBehaviour
{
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
	/// ロードウィンドウ表示用カウンター
	/// </summary>
	private int loadCount = 0;
	/// <summary>
	/// ロードウィンドウ消失用カウンター
	/// </summary>
	private float loadWindowTime = 0f;
	/// <summary>
	/// ビデオプレイ中フラグ
	/// </summary>
	public static bool VideoPlaying = false;
	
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
	/// admob用
	/// </summary>
	public AdmobVideoMediationManager admobvideomediation;
	
	/// <summary>
	/// GetMediationReward dereferences this without a null check, so it must be assigned whenever a
	/// reward can arrive.
	/// </summary>
	[SerializeField]
	private StageModeManager stagemodemanager = null;
	
	/// <summary>
	/// チャートブーストの成功フラグ
	/// </summary>
	private bool chartReward = false;
	
	/// <summary>
	/// 開始時に呼び出す処理
	/// </summary>
	private void Start()
	{
		// Uses the same listener name as UnityAdsButton, so AppLovin events go to whichever object
		// carries that name.
		AppLovin.SetUnityAdListener("Unity Ads Button");

		// These static handlers replace those set by any UnityAdsButton. The most recently started
		// button wins.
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
		// Same roll as the menu button. Rolls below AppLovinParcent try AppLovin, the remainder
		// below ChartboostParcent tries Chartboost, and everything else uses Unity Ads.
		// rouletteFlag forces Unity Ads.
		if (turn < DiamondShop.AppLovinParcent && !rouletteFlag && AppLovin.IsIncentInterstitialReady())
		{
			AppLovin.ShowRewardedInterstitial();
		}
		else
		{
			turn -= DiamondShop.AppLovinParcent;
			if (turn < DiamondShop.ChartboostParcent && !rouletteFlag && ChartboostCustom.HasRewardedVideo)
			{
				// This sets this class's own static VideoPlaying, separate from
				// UnityAdsButton.VideoPlaying.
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
		// Only a Finished result grants the extra touch.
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
		// If the video is still playing, the reward waits for ChartboostClose. Otherwise it is
		// granted immediately.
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
		// Clears the playing state first, so a reward received during playback is granted below.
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
		chartReward = false;
		GetMediationReward();
	}
	//動画プレイフラグの管理
	private void VideoPlay(bool play)
	{
		VideoPlaying = play;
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
		// Substring matches: an approved reward grants a touch, and a hidden rewarded ad triggers
		// loading the next one.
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
		// Each completed video gives exactly one extra touch.
		stagemodemanager.restTouch++;
		stagemodemanager.PlayPlusOneAnimation();
		stagemodemanager.rewardWindow.Close();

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
					"action_category", "121",
					"app_ver", "1",
				});
		// The action category differs from the menu button's. Otherwise the logged fields are the
		// same.
		jsonOperation.Start();
		
		//ロード終了
		if (loadWindow != null)
		{
			// The loading window is hidden only after the stage update and the log request.
			loadWindow.gameObject.SetActive(false);
		}
	}
}
