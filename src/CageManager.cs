using UnityEngine;
using Cross;
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
#if UNITY_IPHONE
using Iphone.IAb;
using Iphone.Native;
using Iphone.Map;
using Iphone.SocialConnect;
#elif UNITY_ANDROID
using Android.IAB;
#endif

/// <summary>
/// ケージ管理スクリプト。
/// </summary>
public class CageManager : MonoBehaviour
{
	/// <summary>
	/// 横キャラ配置最大数。
	/// </summary>
	public const int XMax = 1;
	/// <summary>
	/// 拡大比率。
	/// </summary>
	public const int ScaleX = 480;

	/// <summary>
	/// ネコ作成最大数。
	/// </summary>
	public const int CreateCatMax = 12;

	/// <summary>
	/// チュートリアルフラグを保存するキー値。
	/// </summary>
	const string CatTutorialFlagKey = "CatTutorialFlagKey";

	/// <summary>
	/// 撫でた回数表示開始クリアー時間。
	/// </summary>
	private const float StrokeNumStartClearlyDispTime = 0.5f;
	
	/// <summary>
	/// 撫でた回数表示時間。
	/// </summary>
	private const float StrokeNumDispTime = 2.5f;
	
	/// <summary>
	/// 撫でた回数クリアー時間。
	/// </summary>
	private const float StrokeNumClearlyDispTime = 2.0f;

	/// <summary>
	/// ネコベース。
	/// </summary>
	public CatManager catBase;
	/// <summary>
	/// 猫選択ウインドウ。
	/// </summary>
	public CatSelectWindow catSelectWindow;
	/// <summary>
	/// 実績管理。
	/// </summary>
	public AchieveManager achieveManager;
	/// <summary>
	/// 餌入れ管理。
	/// </summary>
	public BowlManager bowl;
	/// <summary>
	/// ベッド管理。
	/// </summary>
	public BedManager bed;
	/// <summary>
	/// プール管理。
	/// </summary>
	public FurnitureManager pool;
	/// <summary>
	/// 障害物管理。
	/// </summary>
	public FurnitureManager hurdle;
	/// <summary>
	/// おもちゃ管理。
	/// </summary>
	public FurnitureManager toy;
	/// <summary>
	/// 滑り台管理。
	/// </summary>
	public FurnitureManager slide;
	/// <summary>
	/// 地面管理。
	/// </summary>
	public List<FurnitureManager> ground = new List<FurnitureManager>();
	/// <summary>
	/// 背景管理。
	/// </summary>
	public List<FurnitureManager> backGround = new List<FurnitureManager>();
	/// <summary>
	/// 柵管理。
	/// </summary>
	public List<FurnitureManager> fence = new List<FurnitureManager>();
	/// <summary>
	/// 車輪管理。
	/// </summary>
	public WheelManager wheel;
	/// <summary>
	/// 装飾管理。
	/// </summary>
	public DecorationManager decorationManager;
	/// <summary>
	/// 余白タッチ判定管理。
	/// </summary>
	public EmptyCollision emptyCollision;
	/// <summary>
	/// 背景管理。
	/// </summary>
	public GameObject background;
	/// <summary>
	/// 移動してるアイテムリスト。
	/// </summary>
	public List<StationaryMove> moveItemList;
	/// <summary>
	/// カメラ。
	/// </summary>
	public Camera catCamera;
	/// <summary>
	/// ゲストケージ管理。
	/// </summary>
	public VisitManager visitManager;
	/// <summary>
	/// 障害物アニメーションコンポーネント。
	/// </summary>
	public Animator hurdleAnimator;
	/// <summary>
	/// 猫存在ウインドウ。
	/// </summary>
	public MessageWindow catOverWindow;
	/// <summary>
	/// 猫リスト。
	/// </summary>
	public List<CatManager> catList = new List<CatManager>();
	/// <summary>
	/// 解除管理。
	/// </summary>
	public UnlockManager unlockManager;
	/// <summary>
	/// 猫スクロールパネル。
	/// </summary>
	public UIScrollView catDraggablePanel;
	/// <summary>
	/// 実績ボタン。
	/// </summary>
	public GameObject achieveButton;
	/// <summary>
	/// メニューウインドウ。
	/// </summary>
	public MessageWindow menuWindow;
	/// <summary>
	/// ショップのスクロールビュー。
	/// </summary>
	public UIScrollView shopDraggablePanel;
	/// <summary>
	/// ショップのタブのスクロールビュー。
	/// </summary>
	public UIScrollView shopTabDraggablePanel;

	/// <summary>
	/// 家具ショップウインドウ。
	/// </summary>
	public ShopWindow furniturShopWindow;

	/// <summary>
	/// メッセージウインドウのリスト。
	/// </summary>
	private MessageWindow[] messageWindowList;
	/// <summary>
	/// ケージ番号。
	/// </summary>
	int cageNo;
	/// <summary>
	/// 座標。
	/// </summary>
	Vector3 pos;
	
	/// <summary>
	/// ネコ数。
	/// </summary>
	public static int catNum = 0;

	/// <summary>
	/// スプライトの長さの中心。
	/// </summary>
	private float catScaleHalf;
	
	
	/// <summary>
	/// 指のスプライト。
	/// </summary>
	public UISprite finger;
	/// <summary>
	/// 指位置インデックス。
	/// </summary>
	private int fingerIndex = -1;
	/// <summary>
	/// 指位置データ。
	/// </summary>
	private List<Vector3> fingerPos = new List<Vector3>(){new Vector3(61,318,0), new Vector3(-116,46,0), new Vector3(201,190,0),new Vector3(114,-212,0), new Vector3(35,-212,0),
															new Vector3(-15,100,0), new Vector3(73, -20,	0), new Vector3(200,180,0),new Vector3(0,0,0),new Vector3(0,0,0),new Vector3(0,0,0)};

	/// <summary>
	/// 指回転データ。
	/// </summary>
	private List<Vector3> fingerRot = new List<Vector3>(){new Vector3(0,0,0), new Vector3(0,0,0), new Vector3(0,0,0),new Vector3(0,0,180), new Vector3(0,0,180),
															new Vector3(0,0,0), new Vector3(0,0,0),	new Vector3(0,0,0), new Vector3(0,0,180), new Vector3(0,0,180), new Vector3(0,0,180)};
	/// <summary>
	/// 指位置インデックス。
	/// </summary>
	private enum FingerIndex
	{
		/// <summary>
		/// デフォルト。
		/// </summary>
		Default = -1,
		/// <summary>
		/// ネコ選択を開く。
		/// </summary>
		OpenCatSelect,
		/// <summary>
		/// ネコ選択。
		/// </summary>
		SelectCat,
		/// <summary>
		/// ネコ選択を閉じる。
		/// </summary>
		CloseCatSelect,
		/// <summary>
		/// ステージ選択ボタンをクリック。
		/// </summary>
		ClickStageButton,
		/// <summary>
		/// ショップウインドウを開く。
		/// </summary>
		OpenShopWindow,
		/// <summary>
		/// エサ入れボタンのタブを選択。
		/// </summary>
		SelectBowlTab,
		/// <summary>
		/// 使うボタンをクリック。
		/// </summary>
		ClickUseButton,
		/// <summary>
		/// ショップウインドウを閉じる。
		/// </summary>
		CloseShopWindow,
		/// <summary>
		/// 餌入れをクリック。
		/// </summary>
		ClickBowl,
		/// <summary>
		/// ネコをなでる。
		/// </summary>
		StrokeCat,
		/// <summary>
		/// クリックした汚れ。(チュートリアル終了 汚れがいなければ)
		/// </summary>
		ClickDust,
		/// <summary>
		/// 最大値。
		/// </summary>
		Max,
	}








	/// <summary>
	/// チュートリアルメッセージリスト。
	/// </summary>
	private List<string> tutorialMessageList = new List<string>()
	{
		string.Empty,
		"ハムスターを出してみよう。",
		string.Empty,
		"チュートリアル終わりだよ。",
		"お店に行ってみよう。",
		"お店でエサ入れを\n買ってみよう。",
		"エサ入れを出してみよう。",
		string.Empty,
		"ちゃんと餌をあげてね。",
		"ハムスターをなでると\n育成ゲージがたまるよ。",
		"部屋を奇麗にして\n育成ゲージをためよう。",
	};

	/// <summary>
	/// チュートリアルメッセージリスト。(英語用)
	/// </summary>
	private List<string> tutorialMessageListEn = new List<string>()
	{
		string.Empty,
		"Let's put hamster.",
		string.Empty,
		"Tutorial ended.",
		"Let's go to the shop.",
		"Try to buy a bowl.",
		"Please put the bowl.",
		string.Empty,
		"Please give the food\nto the hamster.",
		"Please stroking\nthe hamster.",
		"Please clean the room.",
	};


	/// <summary>
	/// チュートリアルフラグ。
	/// </summary>
	private bool tutorialFlag;
	/// <summary>
	/// チェートリアル時のフラグ変数。
	/// </summary>
	private bool trainingTutorialFlag;

	/// <summary>
	/// 操作ガイドマネージャ。
	/// </summary>
	public HelpManager catHelpManager;

	/// <summary>
	/// 名前を入力ウインドウ。
	/// </summary>
	public NameInputWindow nameInputWindow;
	/// <summary>
	/// 名前を入力するための場所に出す札のウインドウ。
	/// </summary>
	public MessageWindow nameInputMessageWindowPanel;

	/// <summary>
	/// 猫状態ウインドウ。
	/// </summary>
	public CatStatusWindow catStatusWindow;

	/// <summary>
	/// ユーザーが疲れているウインドウ。
	/// </summary>
	public MessageWindow userTiredWindow;
	/// <summary>
	/// ユーザーの疲れ状態が最大に達した場合のウインドウ。
	/// </summary>
	public MessageWindow userTiredMaxWindow;
	
	/// <summary>
	/// ライフ拡張ボタンラベル。
	/// </summary>
	public UILabel buyLifeLabel;

	#region 撫でた回数。


	/// <summary>
	/// 撫でた回数スプライト。
	/// </summary>
	[SerializeField]
	UISprite strokeNumSprite;
	/// <summary>
	/// 撫でた回数フレームスプライト。
	/// </summary>
	[SerializeField]
	UISprite strokeNumFrame;
	/// <summary>
	/// 撫でた回数ラベル。
	/// </summary>
	[SerializeField]
	UILabel strokeNumLabel;
	/// <summary>
	/// 撫でた回数開始クリアーしていく際の時間。
	/// </summary>
	float strokeNumStartClearDsipTimer = 0f;
	/// <summary>
	/// 撫でた回数表示時間。
	/// </summary>
	float strokeNumDispTimer;

	#endregion




	#region ルーレットボタン。


	/// <summary>
	/// ルーレットボタン。
	/// </summary>
	[SerializeField]
	GameObject rouletteButton;

	#endregion

	#region 汚れ。

	/// <summary>
	/// 汚れマネージャーベース。
	/// </summary>
	public DustManager dustManagerBase;
	/// <summary>
	/// 汚れリスト。
	/// </summary>
	private List<DustManager> dustList = new List<DustManager>();
	/// <summary>
	/// 汚れ１の位置X。
	/// </summary>
	int dustPosX1;
	/// <summary>
	/// 汚れ１の位置Y。
	/// </summary>
	int dustPosY1;
	/// <summary>
	/// 汚れ２の位置X。
	/// </summary>
	int dustPosX2;
	/// <summary>
	/// 汚れ２の位置Y。
	/// </summary>
	int dustPosY2;
	/// <summary>
	/// 汚れの位置X。
	/// </summary>
	const int DustMaxX = 240;
	/// <summary>
	/// 汚れの位置Y。
	/// </summary>
	const int DustMaxY = 200;

	/// <summary>
	/// 汚れの長さ。
	/// </summary>
	const int DustLen = 32;
	/// <summary>
	/// 汚れの数のランダム最小値。
	/// </summary>
	const int DustNumMin = 5;
	/// <summary>
	/// 汚れの数のランダム最大値。
	/// </summary>
	const int DustNumMax = 8;
	#endregion


	static bool TiredFirst = true;

	void Awake()
	{
		MainManager.instance.AllSpriteTranslationInit();

		MainManager.instance.SetBGM(MainManager.BgmType.BgmCage);
	}
	void Start()
	{
		CreateBackground();
		CreateCat();
		InitAchieve();
		InitTutorial();
		InitItem();
		InitDust();

		messageWindowList = Resources.FindObjectsOfTypeAll(typeof(MessageWindow)) as MessageWindow[];
	}

	void Update ()
	{
		UpdateCatDepth();
		UpdateTutorial();
		UpdateStrokeNumLabel();
	}


	/// <summary>
	/// ダブルタッチした場所に来られるネコを一匹呼ぶ。
	/// </summary>
	/// <param name="touchPos"></param>
	public void DoubleTouch(Vector3 touchPos)
	{
		//存在する猫リストアップ。
		List<CatManager> existing = new List<CatManager>();
		for (int i = 0; i < CreateCatMax; i++) {
			if (catList [i].gameObject.activeSelf && catList [i].CheckDoubleTouchCome()) {
				existing.Add (catList [i]);
			}
		}

		if (existing.Count > 0) {
			existing [UnityEngine.Random.Range (0, existing.Count)].SetTouchVelocity (touchPos, true);
		}
	}

	/// <summary>
	/// 背景生成。
	/// </summary>
	void CreateBackground()
	{
	}

	/// <summary>
	/// ネコ生成。
	/// </summary>
	public void CreateCat() {
		catNum = 0;
		CatManager cat = null;
		catList.Clear();
		catBase.gameObject.SetActive(true);
		catScaleHalf = catBase.catSprite.width / 2f;

		//存在する猫のデータを取得。
		List<Tbl_User_Item> catBaseList = GetCageCats (cageNo);
		int catIndex = 0;
		bool existing = false;
		for (int i = 0; i < CreateCatMax; i++) {
			cat = Instantiate(this.catBase);
			//来客モード。
			if (VisitManager.VisitMode) {
				if (VisitManager.userOuchiInfo != null && 
					VisitManager.userOuchiInfo.cats != null && 
					catIndex < VisitManager.userOuchiInfo.cats.Length && 
					VisitManager.userOuchiInfo.cats [catIndex].id > 0 && 
					VisitManager.userOuchiInfo.cats [catIndex].id <= CatManager.CatMax) {
					//猫番号。(リストから取得。)
					cat.catNo = VisitManager.userOuchiInfo.cats [catIndex].id;
					//識別番号。
					cat.identityNo = -1;
					//情報。(リストから取得。)
					cat.ChangeInfo(-1, -1, 0, 0);
					//サイズ。
					if(VisitManager.userOuchiInfo.cats[catIndex].s > 0){
						cat.scale = VisitManager.userOuchiInfo.cats [catIndex].s / 100f;
					}
					existing = true;
					catIndex++;
				}
				//存在しない猫番号。
				else {
					//猫番号。(リストから取得。)
					cat.catNo = 1;
					//識別番号。
					cat.identityNo = 0;
					cat.scale = 1f;
					existing = false;
				}
			}
			//マイケージ。
			else {
				//存在する。
				if (catIndex < catBaseList.Count &&
					catBaseList[catIndex].item_id > 0 && 
					catBaseList[catIndex].item_id <= CatManager.CatMax) {
					//猫番号。(リストから取得。)
					cat.catNo = catBaseList[catIndex].item_id;
					//識別番号。
					cat.identityNo = catBaseList[catIndex].state03;
					//情報。(リストから取得。)
					Mst_Cat masterCat = SaveData.instance.SearchCat (catBaseList[catIndex].item_id);
					cat.ChangeInfo(catBaseList[catIndex].state01, catBaseList[catIndex].state02, masterCat.need_stroke, masterCat.need_eat);
					//サイズ。
					if(catBaseList[catIndex].state04 > 0){
						cat.scale = catBaseList[catIndex].state04 / 100f;
					}
					existing = true;
					catIndex++;
				}
				//存在しない。
				else {
					//猫番号。(リストから取得。)
					cat.catNo = 1;
					//識別番号。
					cat.identityNo = 0;
					cat.scale = 1f;
					existing = false;
				}
			}

			cat.transform.name = "Cat" + cat.catNo;
			cat.transform.parent = this.catBase.transform.parent;
			cat.transform.localScale = this.catBase.transform.localScale;
			cat.transform.localEulerAngles = this.catBase.transform.localEulerAngles;
			cat.transform.localPosition = GetRandomPosition();

			if (existing && CheckCatCapacity(i)) {
				catNum++;
				cat.gameObject.SetActive(true);
			}
			else {
				cat.gameObject.SetActive(false);
			}
			catList.Add (cat);
		}
		this.catBase.gameObject.SetActive(false);
	}
	
	bool CheckCatCapacity(int num)
	{
		if (VisitManager.VisitMode && VisitManager.userOuchiInfo != null && VisitManager.userOuchiInfo.cats != null &&
			VisitManager.userOuchiInfo.cats.Length > 0) {
			return VisitManager.userOuchiInfo.cats.Length > num;
		} else {
			return (SaveData.instance.data.catCapacityCurrent > num);
		}
	}

	/// <summary>
	/// ネコ詳細。
	/// </summary>
	/// <param name="cageNo">ケージ番号。</param>
	/// <returns>ネコ詳細リスト。</returns>
	public static List<Tbl_User_Item> GetCageCats(int cageNo) {
		List<Tbl_User_Item> cats = new List<Tbl_User_Item> ();
		for (int i = 0, max = SaveData.instance.tbl_user_catList.Count; i < max; i++) {
			if (SaveData.instance.tbl_user_catList [i].use_flag == cageNo) {
				cats.Add(SaveData.instance.tbl_user_catList[i]);
				if(cats.Count >= CreateCatMax)
				{
					break;
				}
			}
		}
		return cats;
	}

	/// <summary>
	/// ネコのリストをシャッフルした状態で取得。
	/// </summary>
	public static List<Tbl_User_Item> GetCageCatsShuffle(int cageNo) {
		List<Tbl_User_Item> catBaseList = new List<Tbl_User_Item>();
		
		//存在する猫のデータを取得。
		for (int i = 0, len = SaveData.instance.tbl_user_catList.Count; i < len; i++)
		{
			if (SaveData.instance.tbl_user_catList [i].use_flag == cageNo) {
				catBaseList.Add(SaveData.instance.tbl_user_catList[i]);
				if(catBaseList.Count >= CreateCatMax)
				{
					break;
				}
			}
		}

		//シャッフルする。
		List<Tbl_User_Item> returnCatBaseList = new List<Tbl_User_Item>();
		int randam = 0;
		for (int i = catBaseList.Count - 1; i >= 0; i--)
		{
			//ランダム。
			randam = UnityEngine.Random.Range(0, catBaseList.Count);
			
			//null は飛ばす。
			if (catBaseList[randam] == null)
			{
				continue;
			}
			returnCatBaseList.Add(catBaseList[randam]);
			catBaseList.RemoveAt(randam);
		}
		return returnCatBaseList;
	}

	//ランダムで位置取得。
	Vector3 GetRandomPosition() {
		pos = catBase.transform.localPosition;
		pos.x += UnityEngine.Random.Range(-240f + catScaleHalf, 240f - catScaleHalf);
		pos.y += UnityEngine.Random.Range(-400f + catScaleHalf + 100, 400f - catScaleHalf - 100);
		return pos;
	}

	/// <summary>
	/// 猫ウィンドウを開く。
	/// </summary>
	public void OpenCatSelectWindow()
	{
		catSelectWindow.Open ();
	}

	/// <summary>
	/// 猫が既に存在してる旨のウインドウを開く。
	/// </summary>
	public void OpenCatOverWindow(string text)
	{
		SetCatOverWindow (false);
		catOverWindow.text = text;
		catOverWindow.Open ();
	}

	/// <summary>
	/// 猫が既に存在してる旨のウインドウの設定。
	/// </summary>
	void SetCatOverWindow(bool buttonActive)
	{
		pos = catOverWindow.textMesh.transform.localPosition;
		pos.y = buttonActive ? 30 : 0;
		catOverWindow.textMesh.transform.localPosition = pos;
		
		if (!buttonActive) {
			catSelectWindow.catBuyButtonObject.SetActive(buttonActive);
			catSelectWindow.selectButtonObject.SetActive(buttonActive);
		}
	}

	/// <summary>
	/// メニューウィンドウを開く。
	/// </summary>
	public void OpenMenuWindow()
	{
		menuWindow.Open ();
	}

	/// <summary>
	/// ウインドウがひらいてるのかチェック。
	/// </summary>
	public bool CheckWindowOpen()
	{
		if (messageWindowList != null) {
			for (int i = 0, len = messageWindowList.Length; i < len; i++) {
				if(messageWindowList[i] == null)
				{
					continue;
				}
				if (messageWindowList [i].GetWindowActiveInHierarchy ()) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 移動オブジェクトのつかみをチェック。(何にもない背景。)
	/// </summary>
	public bool CheckEmptyCollisionCatch()
	{
		return emptyCollision.catchFlag;
	}

	/// <summary>
	/// 移動オブジェクトのつかみをチェック。(移動することもあるネコ。)
	/// </summary>
	public bool CheckCatsCatch()
	{
		return catBase.CheckCatchAll();
	}

	/// <summary>
	/// 移動オブジェクトのつかみをチェック。(その他移動オブジェクト。)
	/// </summary>
	public bool CheckItemCatch()
	{
		for (int i = 0, len = moveItemList.Count; i < len; i++) {
			if(moveItemList[i] != null && moveItemList[i].gameObject.activeSelf)
			{
				if(moveItemList[i].catchFlag)
				{
					return true;
				}
			}
		}
		return false;
	}


	/// <summary>
	/// ネコが乗ってない家具の初期化。
	/// </summary>
	public void InitStationaryNotCat()
	{
		emptyCollision.InitStationary();
	}

	/// <summary>
	/// 猫のスプライト切り替え。
	/// </summary>
	public bool ChangeCatAtlas(int catNo, int identityNo, float scale)
	{
		CatIcon catIcon = catSelectWindow.GetCatIcon(catNo, identityNo);

		if (catIcon == null)
		{
			return false;
		}

		//既に出ていればしまう。
		for(int i = 0; i < CreateCatMax; i++){
			if(catList[i].gameObject.activeSelf
			   && catList[i].catNo == catNo
			   && catList[i].identityNo == identityNo)
			{
				catList[i].gameObject.SetActive(false);
				catList[i].gameObject.transform.localEulerAngles = Vector3.zero;
				catIcon.checkSprite.gameObject.SetActive(false);
				catNum--;

				//ネコの使用場所変更。
				SaveData.instance.UpdateItemUseFlag(ORMAccess.CategoryType.Cat, catNo, identityNo, ORMAccess.UseFlagType.Get);

				return true;
			}
		}

		if(catNum < SaveData.instance.data.catCapacityCurrent)
		{
			//出すなら出す場所探して代入。
			for(int i = 0; i < CreateCatMax; i++){
				if(!catList[i].gameObject.activeSelf)
				{
					catList[i].gameObject.SetActive(true);
					if(catList[i].catNo != catNo || catList[i].identityNo != identityNo){
						catList[i].gameObject.transform.localPosition = GetRandomPosition();
					}
					catList[i].catNo = catNo;
					catList[i].identityNo = identityNo;
					catList[i].scale = scale;
					catList[i].ChangeAtlas(catNo, identityNo);
					catList[i].ChangeMotion (CatManager.MotionType.None);
					
					Tbl_User_Item datum = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, catNo, identityNo);
					Mst_Cat masterCat = SaveData.instance.SearchCat (datum.item_id);
					catList[i].ChangeInfo(datum.state01, datum.state02, masterCat.need_stroke, masterCat.need_eat);

					catIcon.checkSprite.gameObject.SetActive(true);

					catNum++;
					
					//ネコの使用場所変更。
					SaveData.instance.UpdateItemUseFlag(ORMAccess.CategoryType.Cat, catNo, identityNo, (ORMAccess.UseFlagType)this.cageNo);
					SetFinger((int)FingerIndex.CloseCatSelect);
					break;
				}
			}
		}
		else
		{
			OpenCatMaxUp();
			return false;
		}
		return true;
	}


	/// <summary>
	/// 猫がり増やせるのであれば増やすウインドウを開く。
	/// </summary>
	void OpenCatMaxUp()
	{
		if (CreateCatMax > SaveData.instance.data.catCapacityCurrent) {
			catSelectWindow.button.itemType = (BuyDiamondButton.ItemType)((int)BuyDiamondButton.ItemType.CatCapacity2 + SaveData.instance.data.catCapacityCurrent - 1); 
			catSelectWindow.button.OpenBuyWindow (); //ネコが足りなくなったら拡張可能なデータまで移行。
		} else {
			OpenCatOverWindow(!MainManager.instance.GetLanguageIsJapanese(false) ? "Hamster is full!" : "ハムスターがいっぱいです。\nこれ以上拡張出来ません。"); //増やせない場合はそのまま。
		}
	}

	/// <summary>
	/// 猫を探す通信。
	/// </summary>
	public void CatOpenCommunication(int catNo, int identityNo, int scale)
	{
		//通信してるかチェック。猫を開ける。
		if (!SaveData.instance.SendGetCatData (catNo, identityNo, scale, ORMAccess.CategoryType.Cat, catSelectWindow.SetUseFlag)) {
			OpenCatOverWindow(!MainManager.instance.GetLanguageIsJapanese(false) ? "Others hamster communicating" : "他のハムスターが通信してるよ。");
		} else {
			OpenCatOverWindow(!MainManager.instance.GetLanguageIsJapanese(false) ? "Communicating." : "通信しています。");
			catSelectWindow.catOverBackButton.SetActive(false);
		}
	}

	/// <summary>
	/// 猫が開けない理由の説明。
	/// </summary>
	/// <param name="openDescription">説明</param>
	/// <param name="catBuyButtonActive">猫の購入ボタンを使うか。</param>
	public void DispCatOpenDescription(string openDescription, bool catBuyButtonActive)
	{
		OpenCatOverWindow(openDescription);
		
		if (catBuyButtonActive) {
			SetCatOverWindow (true);
			catSelectWindow.catBuyButtonObject.SetActive(true);
		}
	}

	/// <summary>
	/// 赤ちゃんが多すぎるメッセージ。ついでに猫の情報。
	/// </summary>
	/// <param name="openDescription">説明</param>
	public void BabyCatMaxOpenDescription(string openDescription)
	{
		OpenCatOverWindow (openDescription);
		
		if (!catSelectWindow.catSelectWindow.GetWindowActiveInHierarchy ()) {
			SetCatOverWindow (true);
			catSelectWindow.selectButtonObject.SetActive(true);
			catSelectWindow.selectButtonLabel.text = (!MainManager.instance.GetLanguageIsJapanese(true) ? "Good bye" : "お別れする");
		}
	}

	/// <summary>
	/// 実績初期化。
	/// </summary>
	void InitAchieve()
	{
		if (!GooglePlayGamesManager.IsLoggedIn) {
			achieveButton.SetActive(false);
		}
	}

	/// <summary>
	/// 実績表示。
	/// </summary>
	public void ShowAchievementsUI()
	{
		GooglePlayGamesManager.ShowAchievementsUI();
	}

	/// <summary>
	/// デバッグ。
	/// </summary>
	void DebugCatButton()
	{
	}

	#region チュートリアル。

	/// <summary>
	/// チュートリアルフラグのプロパティ。
	/// </summary>
	public static bool CatTutorialFlag
	{
		get 
		{
			return PlayerPrefs.GetInt(CatTutorialFlagKey, 0) == 1;
		}
		set 
		{
			if (value)
			{
				PlayerPrefs.SetInt(CatTutorialFlagKey, 1);
			}
		}
	}


	/// <summary>
	/// チュートリアル開始。
	/// </summary>
	void InitTutorial()
	{
		if (!catHelpManager.HelpFlag) {
			if(SaveData.instance.oldUser == null)
			{
				Tbl_User_Item cat = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 1, 0);
				if(catNum > 0 || CatManager.StrokeNum > 0 || cat == null)
				{
					CageManager.CatTutorialFlag = true;
					this.catHelpManager.HelpFlag = true;
					this.trainingTutorialFlag = false;
					this.nameInputWindow.Start();
					this.tutorialMessage.SetActive(false);
					return;
				}
			}
			catHelpManager.OpenHelp();
		}
		else {
			if(!CatTutorialFlag){
				InitFinger();
			}
		}
	}


	/// <summary>
	/// チュートリアルの吹き出し。
	/// </summary>
	public GameObject tutorialMessage;
	/// <summary>
	/// チュートリアルメッセージ。
	/// </summary>
	public UILabel tutorialLabel;
	/// <summary>
	/// 育成レベルウインドウ。
	/// </summary>
	public GameObject trainingLevelWindow;
	/// <summary>
	/// 家具ショップボタンのコライダー。
	/// </summary>
	public BoxCollider furnitureShopButtonCollider;

	/// <summary>
	/// チュートリアル。
	/// </summary>
	void UpdateTutorial()
	{
		if(tutorialFlag){
			finger.gameObject.SetActive(!nameInputMessageWindowPanel.gameObject.activeSelf);
			if (fingerIndex == (int)FingerIndex.StrokeCat)
			{
				if (catList[0].gameObject.activeSelf)
				{
					finger.transform.localPosition = new Vector3(catList[0].transform.localPosition.x,
					                                             catList[0].transform.localPosition.y + 70,
					                                             catList[0].transform.localPosition.z);
				}
				else
				{
					SetFinger((int)FingerIndex.SelectCat);
				}
			}
		


			//吹き出し。
			if(finger.transform.localPosition.y >= 0)
			{
				tutorialMessage.transform.localPosition = new Vector3(0, -200, tutorialMessage.transform.localPosition.z);
			}
			else
			{
				tutorialMessage.transform.localPosition = new Vector3(0, 200, tutorialMessage.transform.localPosition.z);
			}
			
			
			
			//吹き出し位置とチュートリアル内容。
			if(tutorialMessageList.Count > 0 && fingerIndex != (int)FingerIndex.Default)
			{
				if(tutorialMessageList[fingerIndex].Length > 0){
					tutorialMessage.SetActive(true);
				}
				else {
					tutorialMessage.SetActive(false);
				}
			}
			

			if (fingerIndex == (int)FingerIndex.ClickDust)
			{
				DustManager dust = CheckActiveDust();
				if (dust)
				{
					finger.transform.localPosition = new Vector3(dust.transform.localPosition.x,
					                                             dust.transform.localPosition.y + 70,
					                                             finger.transform.localPosition.z);
				}
				else
				{
					SetFinger((int)FingerIndex.ClickStageButton);

					CageManager.CatTutorialFlag = true;
					this.trainingTutorialFlag = false;
				}
			}
			

			
			if (fingerIndex > (int)FingerIndex.Default)
			{
				if (tutorialMessageList[fingerIndex].Length > 0)
				{
					if(this.trainingLevelWindow.activeSelf){
						finger.gameObject.SetActive(false);
						tutorialMessage.SetActive(false);
					}
					else {
						finger.gameObject.SetActive(true);
						tutorialMessage.SetActive(true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 指動作開始。
	/// </summary>
	void InitFinger()
	{
		Tbl_User_Item cat = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 1, 0);
		if (cat != null) {
			this.tutorialFlag = true;
			tutorialMessage.SetActive(true);
			
			//ネコベース。
			if (cat.use_flag == 0) {
				if (bowl.gameObject.activeSelf) {
					SetFinger((int)FingerIndex.ClickBowl);
					if(this.furnitureShopButtonCollider != null){
						this.furnitureShopButtonCollider.enabled = false;
					}
				}
				else {
					SetFinger((int)FingerIndex.OpenShopWindow);
				}
				this.trainingTutorialFlag = true;
			}
			//ネコはケージに出しとく。
			else {
				SetFinger((int)FingerIndex.OpenCatSelect);
				catDraggablePanel.enabled = false;
			}
			if(this.shopDraggablePanel && this.shopTabDraggablePanel){
				this.shopDraggablePanel.enabled = false;
				this.shopTabDraggablePanel.enabled = false;
			}
		}
	}

	
	/// <summary>
	/// 猫をチェックするチュートリアルフロー。
	/// </summary>
	void CheckCatDisp()
	{
		if(catNum > 0)
		{
			if (catList[0].thisStrokeNum > 0)
			{
				if (bowl.gameObject.activeSelf) {
					SetFinger((int)FingerIndex.ClickBowl);
					if(this.furnitureShopButtonCollider != null){
						this.furnitureShopButtonCollider.enabled = false;
					}
				}
				else {
					SetFinger((int)FingerIndex.OpenShopWindow);
				}
				this.trainingTutorialFlag = true;
			}
			else
			{
				SetFinger((int)FingerIndex.StrokeCat);
			}
			catDraggablePanel.enabled = true;
		}
		else
		{
			SetFinger((int)FingerIndex.OpenCatSelect);
		}
	}

	/// <summary>
	/// 家具をチェックするチュートリアルフロー。
	/// </summary>
	void CheckBowlDisp()
	{
		if (!trainingTutorialFlag)
		{
			return;
		}
		
		if(bowl.gameObject.activeSelf)
		{
			SetFinger((int)FingerIndex.ClickBowl);
			shopDraggablePanel.enabled = true;
			shopTabDraggablePanel.enabled = true;
			if(this.furnitureShopButtonCollider != null){
				this.furnitureShopButtonCollider.enabled = false;
			}
		}
		else
		{
			SetFinger((int)FingerIndex.OpenShopWindow);
		}
	}
	
	void ClickShopButton()
	{
		if (!trainingTutorialFlag)
		{
			return;
		}
		
		//既に追加されてたら。
		if (bowl.gameObject.activeSelf)
		{
			SetFinger((int)FingerIndex.CloseShopWindow);
		}
		else
		{
			if (furniturShopWindow.baseCategory != BuyDiamondWindow.Category.Bowl)
			{
				SetFinger((int)FingerIndex.SelectBowlTab);
			}
			else
			{
				SetFinger((int)FingerIndex.ClickUseButton);
			}
		}
	}
	
	void ClickShopUseButton()
	{
		if (!trainingTutorialFlag)
		{
			return;
		}
		
		//既に追加されてたら。
		if (bowl.gameObject.activeSelf)
		{
			SetFinger((int)FingerIndex.CloseShopWindow);
		}
		else
		{
			if (furniturShopWindow.baseCategory == BuyDiamondWindow.Category.Bowl)
			{
				SetFinger((int)FingerIndex.ClickUseButton);
			}
			else
			{
				SetFinger((int)FingerIndex.SelectBowlTab);
			}
		}
	}

	/// <summary>
	/// 餌入れをクリック。
	/// </summary>
	public void ClickBowl()
	{
		if (!trainingTutorialFlag)
		{
			return;
		}

		DustManager dust = CheckActiveDust();
		if (dust)
		{
			SetFinger((int)FingerIndex.ClickDust);
			finger.transform.localPosition = new Vector3(dust.transform.localPosition.x,
			                                             dust.transform.localPosition.y + 70,
			                                             finger.transform.localPosition.z);
		}
		else
		{
			SetFinger((int)FingerIndex.ClickStageButton);
			
			CageManager.CatTutorialFlag = true;
			this.trainingTutorialFlag = false;
		}
	}

	/// <summary>
	/// 家具用ショップタブ選択。
	/// </summary>
	/// <param name="category"></param>
	public void ClickShopBowlTab(BuyDiamondWindow.Category category)
	{
		if (!trainingTutorialFlag)
		{
			return;
		}

		//既に追加されてたら。
		if (bowl.gameObject.activeSelf)
		{
			SetFinger((int)FingerIndex.CloseShopWindow);
		}
		else {
			if (category == BuyDiamondWindow.Category.Bowl)
			{
				SetFinger((int)FingerIndex.ClickUseButton);
			}
			else
			{
				SetFinger((int)FingerIndex.SelectBowlTab);
			}
		}
	}

	/// <summary>
	/// 肉球タップチュートリアル次へ。
	/// </summary>
	public void HamsterStrokeTutorial()
	{
		//指動作開始。
		if (fingerIndex == (int)FingerIndex.StrokeCat)
		{
			if (bowl.gameObject.activeSelf)
			{
				SetFinger((int)FingerIndex.ClickBowl);
			}
			else
			{
				SetFinger((int)FingerIndex.OpenShopWindow);
			}
			this.trainingTutorialFlag = true;
		}
	}
	
	/// <summary>
	/// 指の位置変更。
	/// </summary>
	/// <param name="index"></param>
	void SetFinger(string index)
	{
		SetFinger(int.Parse(index));
	}
	
	/// <summary>
	/// 指の位置変更。
	/// </summary>
	/// <param name="index"></param>
	void SetFinger(int index)
	{
		if (!tutorialFlag)
		{
			return;
		}
		
		//チュートリアルが既に終わっていれば。
		if (CageManager.CatTutorialFlag)
		{
			return;
		}
		
		//エサ入れの指示を出してたら、〜ネコベース以外の指を出さないように。
		if (index == (int)FingerIndex.OpenCatSelect ||
			index == (int)FingerIndex.SelectCat ||
		    index == (int)FingerIndex.CloseCatSelect)
		{
			if (trainingTutorialFlag)
			{
				return;
			}
			if (fingerIndex == (int)FingerIndex.StrokeCat)
			{
				return;
			}
		}
		
		
		this.fingerIndex = index;
		tutorialLabel.text = (!MainManager.Japanese(false) ? tutorialMessageListEn[index] : tutorialMessageList[index]);
		
		
		
		
		if (fingerPos.Count <= index ||
		    fingerRot.Count <= index ||
		    index < 0)
		{
			return;
		}
		
		finger.gameObject.SetActive(true);
		if (index == (int)FingerIndex.ClickBowl)
		{
			finger.transform.localPosition = bowl.gameObject.transform.localPosition + new Vector3(0, 50, 0);
		}
		else if (index == (int)FingerIndex.StrokeCat)
		{
			finger.transform.localPosition = bowl.gameObject.transform.localPosition + new Vector3(0, 50, 0);
		}
		else
		{
			finger.transform.localPosition = fingerPos[fingerIndex];
		}
		finger.transform.localEulerAngles = fingerRot[fingerIndex];
	}






	/// <summary>
	/// 名前入力ウインドウ閉じた際に出る処理。
	/// </summary>
	void EndPaper()
	{
		if (!NameInputWindow.AlreadyNameInputFlag) {
			nameInputWindow.Start();
		}
		
		if (!CatTutorialFlag)
		{
			InitFinger();
		}
	}
	#endregion



	/// <summary>
	/// 実績解除デバッグボタン。
	/// </summary>
	void DebugAchieveButton()
	{
		unlockManager.UnlockAchieve(BuyDiamondWindow.Category.Diamond, 1, 1);
	}





	/// <summary>
	/// 猫の状態ウインドウを開く。
	/// </summary>
	/// <param name="catNo">猫番号。</param>
	/// <param name="identityNo">識別番号。</param>
	/// <param name="scale">サイズ比率。</param>
	public void OpenCatStatusWindow(int catNo, int identityNo, float scale)
	{
		CatIcon catIcon = catSelectWindow.GetCatIcon (catNo, identityNo);
		if (catIcon == null) {
			return;
		}
		
		if (!catIcon.lockSprite.gameObject.activeSelf) {
			catSelectWindow.SetDesLabel ();
			catStatusWindow.Open (catNo, identityNo, scale, catIcon);
		}
	}







	/// <summary>
	/// アイテムの初期化。
	/// </summary>
	void InitItem()
	{
		if (this.bed != null && this.bed.stationaryMove != null) {
			this.bed.stationaryMove.catchAction = this.CatchBed;
		}
		if (this.toy != null && this.toy.stationaryMove != null) {
			this.toy.stationaryMove.catchAction = this.CatchToy;
			this.toy.stationaryMove.throwAction = this.ThrowToy;
			this.toy.stationaryMove.stopAction = this.StopToy;
		}
		if (this.wheel != null && this.wheel.stationaryMove != null) {
			this.wheel.stationaryMove.catchAction = this.CatchWheel;
		}
	}

	/// <summary>
	/// ベッドを持ってる際の処理。
	/// </summary>
	/// <param name="movePos">移動位置</param>
	void CatchBed(Vector3 movePos)
	{
		//存在する猫リストアップ。
		for (int i = 0; i < CreateCatMax; i++) {
			if (catList [i].gameObject.activeSelf && catList [i].bedSleepFlag) {
				catList[i].SetItemPos(movePos);
			}
		}
	}

	/// <summary>
	/// 車輪を持ってる際の処理。
	/// </summary>
	/// <param name="movePos">移動位置</param>
	void CatchWheel(Vector3 movePos)
	{
		//存在する猫リストアップ。
		for (int i = 0; i < CreateCatMax; i++) {
			if (catList [i].gameObject.activeSelf && catList [i].wheelFlag) {
				catList[i].SetItemPos(movePos);
			}
		}
	}

	/// <summary>
	/// おもちゃをつかんだ際の処理。
	/// </summary>
	/// <param name="toyPos">The move (catchAction's); the toy's own position is used instead.</param>
	void CatchToy(Vector3 toyPos)
	{
		toyPos = toy.transform.localPosition;
		CatManager selectCat = this.catBase.CheckSeeToyCat();
		if(selectCat == null){
			float minDistance = 99999;
			float distance = 99999;
			for (int i = 0; i < CreateCatMax; i++) {
				if (catList [i].gameObject.activeSelf && catList [i].CheckDoubleTouchCome()) {
					distance = Vector2.Distance(catList [i].gameObject.transform.localPosition, toyPos);
					if(minDistance > distance)
					{
						minDistance = distance;
						selectCat = catList[i];
					}
				}
			}
		}

		//一番おもちゃに近くにいるネコに設定。
		if (selectCat != null) {
			selectCat.SetToy (toyPos);
		} 

	}

	/// <summary>
	/// おもちゃを動かしてる際の処理。
	/// </summary>
	/// <param name="toyPos"></param>
	void ThrowToy(Vector3 toyPos)
	{
		for (int i = 0; i < CreateCatMax; i++) {
			if (catList [i].gameObject.activeSelf && catList [i].toySeeFlag) {
				catList[i].SetTouchVelocityToy (toyPos);
			}
		}

		toy.SetRotate (true, -toyPos.z/2f);
	}

	/// <summary>
	/// おもちゃを離した際の処理。
	/// </summary>
	/// <param name="toyPos"></param>
	void StopToy(Vector3 toyPos)
	{
		toy.SetRotate (false, 0);
	}

	/// <summary>
	/// 家具の切り替え。
	/// </summary>
	/// <param name="category"></param>
	/// <param name="itemId"></param>
	public void ChangeFurnitureSprite(BuyDiamondWindow.Category category, int itemId, int oldItemId)
	{
		switch (category) {
		case BuyDiamondWindow.Category.Cat:
			break;
		case BuyDiamondWindow.Category.Bed:
			bed.ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Bowl:
			bowl.ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Pool:
			pool.ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Ground:
			ground [0].ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Food:
			bowl.ChangeFoodSprite (itemId);
			break;
		case BuyDiamondWindow.Category.BackGround:
			backGround [0].ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Fence:
			fence [0].ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Hurdle:
			hurdle.ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Toy:
			toy.ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Decoration:
			decorationManager.decorationList [oldItemId - 1].ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Wheel:
			wheel.ChangeSprite (itemId);
			break;
		case BuyDiamondWindow.Category.Slide:
			slide.ChangeSprite (itemId);
			break;
		}
	}




	public class CatObject
	{
		public Vector3 pos;
		public UISprite sprite;

		public CatObject(Vector3 pos, UISprite sprite)
		{
			this.pos = pos;
			this.sprite = sprite;
		}
	}

	/// <summary>
	/// ネコの深度計算。
	/// </summary>
	void UpdateCatDepth()
	{
		List<CatManager> tmpCatList = new List<CatManager>();
		//連番でネコに割当。
		List<CatObject> catObjectList = new List<CatObject>();
		for (int i = 0, max = catList.Count; i < max; i++)
		{
			if (catList[i] == null || !catList[i].gameObject.activeSelf)
			{
				continue;
			}
			tmpCatList.Add (catList [i]);
			catObjectList.Add(new CatObject(catList[i].transform.localPosition, catList[i].catSprite));
		}
		catObjectList.Add(new CatObject(toy.transform.localPosition, toy.itemSprite));
		catObjectList.Add(new CatObject(hurdle.transform.localPosition, hurdle.itemSprite));
		catObjectList.Add(new CatObject(wheel.transform.localPosition, wheel.itemSprite));
		for (int i = 0, max = decorationManager.decorationList.Count; i < max; i++)
		{
			if (decorationManager.decorationList[i] == null || !decorationManager.decorationList[i].gameObject.activeSelf)
			{
				continue;
			}

			catObjectList.Add(new CatObject(decorationManager.decorationList[i].transform.localPosition,
			                                decorationManager.decorationList[i].itemSprite));
		}
		catObjectList.Add(new CatObject(pool.transform.localPosition, pool.itemSprite));
		catObjectList.Add(new CatObject(bed.transform.localPosition, bed.itemSprite));
		catObjectList.Add(new CatObject(slide.transform.localPosition, slide.itemSprite));


		catObjectList.Sort((a,b) => (int)b.pos.y - (int)a.pos.y);

		for (int i = 0, max = catObjectList.Count; i < max; i++)
		{
			if (catObjectList[i] == null)
			{
				continue;
			}
			catObjectList[i].sprite.depth = i;
		}
		for (int i = 0, max = tmpCatList.Count; i < max; i++)
		{
			if (tmpCatList[i] == null)
			{
				continue;
			}

			if(tmpCatList[i].slideFlag)
			{
				tmpCatList[i].catSprite.depth = slide.itemSprite.depth + 1;
			}
		}
		for (int i = 0, max = tmpCatList.Count; i < max; i++)
		{
			if (tmpCatList[i] == null)
			{
				continue;
			}
			
			if(tmpCatList[i].drinkWaterFlag)
			{
				tmpCatList[i].catSprite.depth = pool.itemSprite.depth - 1;
			}
		}
		int topDepth = catObjectList.Count * 2;
		for (int i = 0, max = tmpCatList.Count; i < max; i++)
		{
			if (tmpCatList[i] == null)
			{
				continue;
			}
			if (tmpCatList[i].catchFlag)
			{
				tmpCatList[i].catSprite.depth = topDepth + 1;
			}
			
			tmpCatList[i].heartSprite.depth = topDepth;
			tmpCatList[i].exclamationSprite.depth = topDepth;
		}
		
		catObjectList.Clear();
		catObjectList = null;
		tmpCatList.Clear ();
		tmpCatList = null;

		ChangeItemDepth(toy);
		ChangeItemDepth(hurdle);
		ChangeItemDepth(wheel);
		for (int i = 0, max = decorationManager.decorationList.Count; i < max; i++)
		{
			if (decorationManager.decorationList[i] == null || !decorationManager.decorationList[i].gameObject.activeSelf)
			{
				continue;
			}
			
			ChangeItemDepth(decorationManager.decorationList[i]);
		}
		ChangeItemDepth(pool);
		ChangeItemDepth(bed);
		ChangeItemDepth(slide);
	}

	/// <summary>
	/// アイテムの深度計算。
	/// </summary>
	/// <param name="item"></param>
	void ChangeItemDepth(FurnitureManager item)
	{
		pos = item.gameObject.transform.localPosition;
		pos.z = catBase.catPosZ;
		pos.z += (pos.y - 400) / 800 * 100;
		item.gameObject.transform.localPosition = pos;
	}

	/// <summary>
	/// ユーザーが疲れた際にウインドウを開く。
	/// </summary>
	public void OpenUserTiredWindow()
	{
		if (SaveData.instance.data.chancePoint <= 0 && TiredFirst)
		{
			this.OpenUserTiredMaxWindow();
		}
		else
		{
			if (userTiredMaxWindow.openFlag)
			{
				return;
			}

			userTiredWindow.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Hamster was tired." : "ハムスターが疲れました。";
			userTiredWindow.openFlag = true;
		}
	}

	/// <summary>
	/// 疲れが最大の際に開くウインドウ。
	/// </summary>
	public void OpenUserTiredMaxWindow()
	{
		if (!TiredFirst || userTiredWindow.openFlag)
		{
			return;
		}
		TiredFirst = false;
		userTiredMaxWindow.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Hamster was tired.\nPlease wait until life recovery.\nWill not increase the number of times you have stroked until recovery." : "ハムスターの元気がないよ。\nライフ回復までもう少し待ってね。\n回復しないと撫で数は増えないよ。";
		this.buyLifeLabel.text = !MainManager.instance.GetLanguageIsJapanese(false) ? "Let's stroked" : "今すぐ撫でる";
		userTiredMaxWindow.openFlag = true;
	}





	/// <summary>
	/// 撫でた回数表示開始。
	/// </summary>
	public void PlayStrokeNum()
	{
		strokeNumDispTimer = StrokeNumDispTime;
	}

	/// <summary>
	/// 撫でた回数ラベルの更新。
	/// </summary>
	void UpdateStrokeNumLabel()
	{
		//どちらかが存在してなければ処理をしない。
		if (strokeNumLabel == null || strokeNumSprite == null)
		{
			return;
		}

		//ルーレットボタンが表示されてる際は非表示。
		if (rouletteButton != null && rouletteButton.activeInHierarchy)
		{
			strokeNumSprite.alpha = 0f;
			strokeNumStartClearDsipTimer = 0f;
			return;
		}


		if(strokeNumDispTimer > 0)
		{
			strokeNumDispTimer -= Time.deltaTime;
			if (strokeNumDispTimer <= 0)
			{
				strokeNumDispTimer = 0;
			}

			
			//表示時間にかかわらずすぐに表示。
			float alphaSetting = 0f;
			if (strokeNumStartClearDsipTimer < StrokeNumStartClearlyDispTime &&
			    strokeNumDispTimer >= StrokeNumClearlyDispTime)
			{
				strokeNumStartClearDsipTimer += Time.deltaTime;
				
				alphaSetting = strokeNumStartClearDsipTimer / StrokeNumStartClearlyDispTime;
			}
			else
			{
				float time = StrokeNumStartClearlyDispTime;
				if (time <= 0)
				{
					time = 0.001f;
				}
				alphaSetting = strokeNumDispTimer / time;
				strokeNumStartClearDsipTimer = alphaSetting * StrokeNumStartClearlyDispTime;
			}
			strokeNumSprite.alpha = alphaSetting;
			strokeNumLabel.text = CatManager.StrokeNum + string.Empty;
		}
		else
		{
			strokeNumSprite.alpha = 0f;
			strokeNumStartClearDsipTimer = 0f;
		}
	}


	#region 汚れ処理。


	/// <summary>
	/// 汚れ初期化。
	/// </summary>
	void InitDust()
	{
		//来客モードでは出さない。
		if(!VisitManager.VisitMode)
		{
			//汚れの時間が切れていれば汚れの数を作り直し。
			if (SaveData.instance.data.dustTimer <= 0f)
			{
				SaveData.instance.data.dustNum = UnityEngine.Random.Range(DustNumMin, DustNumMax);
			}
			
			if(SaveData.instance.data.dustNum > 0)
			{
				dustPosX1 = UnityEngine.Random.Range(-DustMaxX, DustMaxX);
				dustPosY1 = UnityEngine.Random.Range(-DustMaxY, DustMaxY);
				dustPosX2 = UnityEngine.Random.Range(-DustMaxX, DustMaxX);
				dustPosY2 = UnityEngine.Random.Range(-DustMaxY, DustMaxY);
				DustManager fromDust1 = null;
				DustManager fromDust2 = null;
				for (int i = 0, max = SaveData.instance.data.dustNum; i < max; i++)
				{
			
					if (this.dustManagerBase == null)
					{
						return;
					}
					DustManager dust = Instantiate(this.dustManagerBase);
					dust.transform.parent = this.dustManagerBase.transform.parent;
					dust.transform.localScale = Vector3.one;
					
					//ランダムでどちらの汚れの固まりに出すか判定。
					Vector3 pos;
					if (UnityEngine.Random.Range(0, 1000) > 500)
					{
						if (fromDust1 )
						{
							//前の汚れがあればその位置を利用する。
							pos = fromDust1.transform.localPosition;
							pos.x += UnityEngine.Random.Range(-DustLen, DustLen);
							pos.y += UnityEngine.Random.Range(-DustLen, DustLen);
							pos.z = this.dustManagerBase.transform.localPosition.z;
						}
						else
						{
							pos = new Vector3(dustPosX1,
							                  dustPosY1,
							                  this.dustManagerBase.transform.localPosition.z);
						}
						fromDust1 = dust;
					}
					else
					{
						if (fromDust2 )
						{
							//前の汚れがあればその位置を利用する。
							pos = fromDust2.transform.localPosition;
							pos.x += UnityEngine.Random.Range(-DustLen, DustLen);
							pos.y += UnityEngine.Random.Range(-DustLen, DustLen);
							pos.z = this.dustManagerBase.transform.localPosition.z;
						}
						else
						{
							pos = new Vector3(dustPosX2,
							                  dustPosY2,
							                  this.dustManagerBase.transform.localPosition.z);
						}
						fromDust2 = dust;
					}
					
					
					//汚れがはみ出る場合は調整する。
					float halfWidth = dust.boxCollider.size.x / 2f;
					float halfHeight = dust.boxCollider.size.y / 2f;
					if (pos.x <= -DustMaxX + halfWidth)
					{
						pos.x = -DustMaxX + halfWidth;
					}
					if (pos.x >= DustMaxX - halfWidth)
					{
						pos.x = DustMaxX - halfWidth;
					}
					if (pos.y <= -DustMaxY + halfHeight)
					{
						pos.y = -DustMaxY + halfHeight;
					}
					if (pos.y >= DustMaxY - halfHeight)
					{
						pos.y = DustMaxY - halfHeight;
					}
					dust.transform.localPosition = pos;
					
					dustList.Add(dust);
				}
			
				//次に汚れを作るまでの時間を設定。
				SaveData.instance.data.dustTimer = 60f * 150f;
			}
		}


		dustManagerBase.gameObject.SetActive(false);
	}

	/// <summary>
	/// 存在する汚れを取得。
	/// </summary>
	DustManager CheckActiveDust()
	{
		for (int i = 0, max = dustList.Count; i < max; i++)
		{
			if (dustList[i] == null)
			{
				continue;
			}

			return dustList[i];
		}
		return null;
	}

	#endregion


	public bool CheckBedSleepCat()
	{
		if (this.catList == null) {
			return false;
		}
		for (int i = 0, max = this.catList.Count; i < max; i++) {
			if (this.catList[i] == null) {
				continue;
			}
			
			if (this.catList[i].gameObject.activeSelf && this.catList[i].bedSleepFlag)
			{
				return true;
			}
		}
		return false;
	}
}
