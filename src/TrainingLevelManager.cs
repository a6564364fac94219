using UnityEngine;

/// <summary>
/// Drives the training screen: adds experience, spends and refills stamina, pays the level-up
/// reward, offers a paid stamina refill and fades in the coin count after coins are earned.
/// </summary>
public class TrainingLevelManager : MonoBehaviour
{
	#region Public member variables.
	/// <summary>
	/// Train level up window.
	/// </summary>
	public MessageWindow trainingLevelUpWindow;

	/// <summary>
	/// Training level meter.
	/// </summary>
	public TrainingLevelMeter trainingLevelMeter;

	/// <summary>
	/// Training effect base class.
	/// </summary>
	public TrainingEffect trainingEffectBase;

	/// <summary>
	/// Level label.
	/// </summary>
	public UILabel levelLabel;

	/// <summary>
	/// Stamina time label.
	/// </summary>
	public UILabel staminaTimeLabel;

	/// <summary>
	/// Training life meter.
	/// </summary>
	public UISprite trainingLife;

	/// <summary>
	/// Training level up window title.
	/// </summary>
	public UISprite levelUpTitle;

	/// <summary>
	/// Stamina meter parent.
	/// </summary>
	public GameObject staminaMeterParent;

	/// <summary>
	/// Stamina number of label.
	/// </summary>
	public UILabel staminaNumLabel;

	/// <summary>
	/// Item sprite.
	/// </summary>
	public UISprite itemSprite;

	/// <summary>
	/// Recovery window.
	/// </summary>
	public BuyDiamondWindow recoveryWindow;

	/// <summary>
	/// Recovery button.
	/// </summary>
	public BuyDiamondButton recoveryButton;

	/// <summary>
	/// Diamond shop set window.
	/// </summary>
	public MessageWindow diamondShopWindow;

	/// <summary>
	/// The recovery window completion window.
	/// </summary>
	public MessageWindow recoverySuccess;

	/// <summary>
	/// Recovery window completion message.
	/// </summary>
	public UILabel recoveryLabel;

	/// <summary>
	/// Whether the stamina recovery window has been closed.
	/// </summary>
	static bool staminaRecoveryClosed;

	/// <summary>
	/// Stamina at start up.
	/// </summary>
	int saveStartStamina;
	#endregion Public member variables.

	#region Serialize member variables.
	[SerializeField] UISprite coinNumSprite; // COINの所持数表示用スプライト
	[SerializeField] UISprite coinNumFrame; // COINの所持数表示用フレームスプライト
	[SerializeField] UILabel coinNumLabel; // COINの所持数表示用ラベル
	[SerializeField] GameObject rouletteButton; // ルーレットボタンゲームオブジェクト
	#endregion Serialize member variables.

	#region Private member variables.
	/// <summary>
	/// Declared but not read by any code in this class.
	/// </summary>
	const int OpenRecoveryLimit = 10;

	const float CoinNumStartClearlyDispTime = 0.5f; // くっきりと見えるようになるまでの時間
	const float CoinNumDispTime = 2.5f; // 獲得ポイントの表示時間
	const float CoinNumClearlyDispTime = 2f; // くっきりと見える時間
	float coinNumStartClearDsipTimer; // 獲得ポイントの見切りのタイマー
	float coinNumDispTimer; // 獲得ポイントの表示用タイマー
	#endregion Private member variables.

	#region MonoBehaviour functions
	/// <summary>
	/// Start is called on the frame when a script is enabled just before 
	/// any of the Update methods is called the first time.
	/// </summary>
	void Start()
	{
		if (VisitManager.VisitMode)
		{
			staminaMeterParent.SetActive(false);
			return;
		}
		
		// 残りの活力ゲージを設定
		this.SetTrainingLife();
		
		// 色々設定
		this.recoveryButton.itemType = BuyDiamondButton.ItemType.TrainingStamina;
		// Stamina on entering the screen; the paid refill window opens only if this was above
		// zero, so a player who arrives already out of stamina is not offered it.
		this.saveStartStamina = SaveData.instance.TrainingStamina;
	}
	#endregion MonoBehaviour functions

	#region Public member functions.
	/// <summary>
	/// Open the trainingLevelUp window.
	/// </summary>
	public void OpenTrainingLevelUpWindow()
	{
		if (this.trainingLevelUpWindow == null || this.trainingLevelUpWindow.gameObject.activeSelf)
			return;
		
		trainingLevelUpWindow.Open();
		if(MainManager.instance.GetLanguageIsJapanese(true))
		{
			levelLabel.text = trainingLevelUpWindow.titleJp + " " + ChangeLevelNum().ToString() + "\nになりました。";
			levelUpTitle.spriteName = "logo_level_up_1";
		}
		else
		{
			levelLabel.text = trainingLevelUpWindow.titleEn + " " + ChangeLevelNum().ToString();
			levelUpTitle.spriteName = "logo_level_up_2";
		}
	}

	/// <summary>
	/// Add level exp.
	/// </summary>
	/// <param name="num">Number.</param>
	public void AddLevelPoint(int num, bool staminaDown, Vector3 pos, Vector3 scl)
	{
		// Actions that cost stamina are refused at zero stamina; actions that cost nothing still
		// earn experience.
		if (SaveData.instance.TrainingStamina <= 0 && staminaDown)
			return;

		// At or past the last table entry's exp the player is at the cap, so experience is clamped
		// there and nothing else runs (no effect, no stamina cost).
		if (SaveData.instance.data.trainingExp >= SaveData.instance.trainingList[SaveData.instance.trainingList.Count - 1].exp)
		{
			SaveData.instance.data.trainingExp = SaveData.instance.trainingList[SaveData.instance.trainingList.Count - 1].exp;			
			return;
		}
		
		// The level before the gain; a later increase in level triggers the reward. It is also the
		// 1-based level whose table row holds that reward, read at index level - 1.
		var oldLevelNum = ChangeLevelNum();
		
		// 経験値加算
		SaveData.instance.data.trainingExp += num;
		// Clamping again keeps a large gain from pushing experience past the cap.
		if (SaveData.instance.data.trainingExp >= SaveData.instance.trainingList[SaveData.instance.trainingList.Count - 1].exp)
		{
			SaveData.instance.data.trainingExp = SaveData.instance.trainingList[SaveData.instance.trainingList.Count - 1].exp;
		}
		
		var newLevelNum = ChangeLevelNum();		// レベル更新
		
		// レベルメーター更新
		trainingLevelMeter.UpdateLevel();
		
		// 獲得経験値エフェクト生成
		CreateEffect(TrainingEffect.EffectType.Exp, num, pos, scl);
		// The stamina timer is in seconds, so one stamina unit equals one StaminaTime; spending
		// one unit subtracts that much time.
		if (staminaDown)
			AddTrainingLife(-SaveData.StaminaTime);
		
		// レベルアップしていたら
		if (oldLevelNum < newLevelNum)
		{
			// レベルアップウィンドウ表示
			this.OpenTrainingLevelUpWindow();
			
			// スタミナゲージ更新
			this.SetTrainingLife();
			
			// アイテム配布
			switch((ORMAccessMst.ItemType)SaveData.instance.trainingList[oldLevelNum - 1].item_type)
			{
			case ORMAccessMst.ItemType.Diamond:
				this.itemSprite.spriteName = "diamond";
				SaveData.instance.data.diamondPoint += SaveData.instance.trainingList[oldLevelNum - 1].item_num;
				break;
			case ORMAccessMst.ItemType.Coin:
				this.itemSprite.spriteName = "coin";
				SaveData.instance.data.coinNum += SaveData.instance.trainingList[oldLevelNum - 1].item_num;
				break;
			}
			
			// スタミナ回復
			this.AddTrainingLife(9999f);
			
			// これ以上の新記録が出たらまずいので、ポイントをここで送信する
			RankingManager.SetScoreCageLevel();
		}
	}
	#endregion Public member functions.

	#region Private methods

	/// <summary>
	/// エフェクト生成
	/// </summary>
	void CreateEffect(TrainingEffect.EffectType type, int num, Vector3 pos, Vector3 scl)
	{
		// get hit効果生成
		if(trainingEffectBase)
		{
			var effect = Instantiate(trainingEffectBase) as TrainingEffect;
			effect.transform.parent = this.trainingEffectBase.transform.parent;
			effect.transform.localScale = scl;
			effect.transform.localPosition = pos;
			effect.gameObject.SetActive(true);
			effect.Init(type, num);
		}
	}

	/// <summary>
	/// レベルを固定の数値に変換
	/// </summary>
	/// <returns>The level number.</returns>
	public static int ChangeLevelNum()
	{
		// Returns the 1-based level: the first table row whose exp is above the current exp.
		// Example: row exps 10, 30, 60 with 25 exp gives level 2. Null rows are skipped; exp at or
		// past every row gives Count; an empty or missing table gives 1.
		var nowExp = SaveData.instance.data.trainingExp;
		
		if(SaveData.instance.trainingList == null || SaveData.instance.trainingList.Count <= 0)
			return 1;
		
		for(int i = 0, cnt =  SaveData.instance.trainingList.Count; i < cnt; i++)
		{
			if(SaveData.instance.trainingList[i] == null)
				continue;
			
			if(nowExp < SaveData.instance.trainingList[i].exp)
				return (i + 1);
		}
	
		return SaveData.instance.trainingList.Count;
	}

	/// <summary>
	/// Gives the coin.
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="scl">Scale.</param>
	public void GiveCoin(Vector3 pos, Vector3 scl)
	{
		// Coins come from strokes only while the shop flag allows it and stamina remains; each
		// call adds exactly one coin and restarts the coin display.
		if(!DiamondShop.StrokeCoinFlag || SaveData.instance.TrainingStamina <= 0)
			return;
		
		SaveData.instance.data.coinNum++;
		CreateEffect(TrainingEffect.EffectType.Coin, -1, pos, scl);
		PlayCoinNum();
	}

	/// <summary>
	/// Updates the stamina display, the recovery window and the coin num label.
	/// </summary>
	void Update () 
	{	
		// The current level's stamina cap. The full timer is cap * StaminaTime seconds, and time
		// is how many seconds are left until it is full.
		int maxStamina = SaveData.instance.trainingList[ChangeLevelNum() - 1].stamina;
		float time = maxStamina * SaveData.StaminaTime - SaveData.instance.data.trainingStaminaTimer;
		
		// 活力ゲージの増える時間の表示
		if (SaveData.instance.TrainingStamina < maxStamina)
		{
			staminaTimeLabel.gameObject.SetActive(true);
			// Shows only the wait for the next unit as mm:ss. Example: StaminaTime 300, 420
			// seconds left gives 120 seconds, shown as 02:00.
			staminaTimeLabel.text = ((int)(time % SaveData.StaminaTime) / 60).ToString("00") + ":" + ((int)(time % 60)).ToString("00");
		}
		else
		{
			staminaTimeLabel.gameObject.SetActive(false);
		}
		
		// 活力ゲージメーター
		trainingLife.fillAmount = (SaveData.instance.data.trainingStaminaTimer / (maxStamina * SaveData.StaminaTime));
		staminaNumLabel.text = SaveData.instance.TrainingStamina.ToString();
		
		// 復活ウィンドウを開く
		if (DiamondShop.RecoveryStaminaFlag && 
			!staminaRecoveryClosed && 
			SaveData.instance.TrainingStamina <= 0 && 
			this.recoveryWindow != null && 
			saveStartStamina > 0 && 
			!this.recoveryWindow.gameObject.activeSelf)
		{
			int itemNum = (int)BuyDiamondButton.ItemType.TrainingStamina;
			if (BuyDiamondButton.itemList[itemNum] != null)
			{
				// The shop price is set here, just before opening, so the window shows the current
				// refill price.
				BuyDiamondButton.itemList[itemNum].itemPrice = DiamondShop.RecoveryStaminaNum;
				this.recoveryButton.OpenBuyWindow();
			}
		}
		
		// COINの所持数表示を更新する
		UpdateCoinNumLabel();
	}

	/// <summary>
	/// 活力ゲージを相殺する
	/// </summary>
	/// <param name="num">Number.</param>
	void AddTrainingLife(float num)
	{
		int maxStamina = SaveData.instance.trainingList[ChangeLevelNum() - 1].stamina;
		SaveData.instance.data.trainingStaminaTimer += num;
		
		// Keeps the timer between 0 and this level's full timer, so large values such as 9999 or
		// 99999 mean a full refill.
		if (SaveData.instance.data.trainingStaminaTimer >= maxStamina * SaveData.StaminaTime)
		{
			SaveData.instance.data.trainingStaminaTimer = maxStamina * SaveData.StaminaTime;
		}
		else if (SaveData.instance.data.trainingStaminaTimer <= 0)
		{
			SaveData.instance.data.trainingStaminaTimer = 0f;
		}
	}

	/// <summary>
	/// Sets the training life.
	/// </summary>
	void SetTrainingLife()
	{
	}

	/// <summary>
	/// Opens the success window.
	/// </summary>
	void OpenSuccessWindow()
	{
		AddTrainingLife(99999f);
		if (recoverySuccess != null)
		{
			recoverySuccess.openFlag = true;
			recoveryLabel.text = (MainManager.Japanese(false) ? "ジュエルで回復しました！" : "Success!");
		}
	}

	/// <summary>
	/// Closes the recovery window.
	/// </summary>
	void CloseRecoveryWindow()
	{
		staminaRecoveryClosed = true;
	}

	/// <summary>
	/// Plaies the coin number.
	/// </summary>
	public void PlayCoinNum ()
	{
		coinNumDispTimer = CoinNumDispTime;
	}

	/// <summary>
	/// Updates the coin num label.
	/// </summary>
	void UpdateCoinNumLabel ()
	{
		if (coinNumLabel == null || coinNumSprite == null)
		{
			return;
		}

		// While the roulette button is shown the coin count stays hidden, and the fade restarts
		// later from zero.
		if(rouletteButton != null && rouletteButton.activeInHierarchy)
		{
			coinNumSprite.alpha = 0f;
			coinNumStartClearDsipTimer = 0;
		}
		else if (coinNumDispTimer > 0f)
		{
			coinNumDispTimer -= Time.deltaTime;
			if (coinNumDispTimer <= 0f)
			{
				coinNumDispTimer = 0f;
			}

			float value = 0f;

			// くっきりと見えるようになるまでの時間が残っているならば、そのまま徐々に表示
			if (coinNumStartClearDsipTimer < CoinNumStartClearlyDispTime && coinNumDispTimer >= CoinNumClearlyDispTime)
			{
				coinNumStartClearDsipTimer += Time.deltaTime;
				value = coinNumStartClearDsipTimer / CoinNumStartClearlyDispTime;
			}
			else
			{
				float time = CoinNumStartClearlyDispTime;
				// Guards the division in case the fade-in time is set to zero.
				if (time <= 0f)
				{
					time = 0.001f;
				}

				value = coinNumDispTimer / time;
				// Keeps the fade-in timer in step with the fade-out, so a PlayCoinNum call during
				// the fade-out resumes the fade-in from the current alpha instead of jumping.
				coinNumStartClearDsipTimer = value * CoinNumStartClearlyDispTime;
			}

			coinNumSprite.alpha = value;
			coinNumLabel.text = "" + SaveData.instance.data.coinNum;
		}
		else
		{
			coinNumSprite.alpha = 0f;
			coinNumStartClearDsipTimer = 0;
		}
	}
	#endregion Private methods
}
