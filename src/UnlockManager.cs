/*
 * Shows the unlock popup for stage-clear rewards, new hamsters and achievement items.
 * CheckUnlockItem and CheckUnlockCat act only in normal world mode and look up the current stage
 * number. A matching item stage adds one to a SaveData counter, sets the default item, opens the
 * window and saves. UnlockCat and UnlockAchieve fill the item sprite their own way. All four paths
 * finish in OpenUnlockWindow, which fills the labels and opens unlockWindow. GoCage sets a static
 * flag and loads the Cage scene.
 */
using UnityEngine;

public class UnlockManager : MonoBehaviour {
	/// <summary>
	/// Scratch copy for editing localPosition. Vector3 is a struct, so the changed value has to be
	/// written back to the transform.
	/// </summary>
	Vector3 vecTemp;

	public MessageWindow unlockWindow;				// ウインドウ(暗箱)
	public UISprite unlockTitleSprite;				// タイトルスプライト
	public UISprite unlockItemSprite;				// アイテムスプライト(もし猫ならアトラス変更)
	public UILabel unlockItemName;					// アイテム名
	public UILabel unlockPowerText;					// アイテムの説明
	public GameObject okButton;						// OKボタン
	public GameObject strokeButton;					// なでなでボタン
	void Awake() {

	}
	void Start () {
	}
	void Update () {
	}

	/// <summary>
	/// ロック解除ウインドウを開く
	/// </summary>
	/// <param name="unlockItemSpriteName">"ロック解除スプライト名(空ならスルー)"</param> 
	/// <param name="unlockItemItemName">アイテム名</param>
	/// <param name="unlockPowerText">"その能力の説明"</param> 
	public void OpenUnlockWindow(string unlockItemSpriteName, string unlockItemItemName, string unlockPowerText ,int maxLine) {
		// An empty name keeps the sprite already shown. UnlockCat and UnlockAchieve rely on this
		// after setting the sprite themselves.
		if (unlockItemSpriteName != string.Empty) {
			unlockItemSprite.spriteName = unlockItemSpriteName;
		}
		unlockItemName.text = unlockItemItemName;
		this.unlockPowerText.text = unlockPowerText;
		// Callers pass 1 line for Japanese item text and 2 for English or cat text. The label
		// width is fixed at 395 each time.
		this.unlockPowerText.maxLineCount = maxLine;
		this.unlockPowerText.width = 395;

		// A window that is already open is deactivated first, so Open is called on an inactive
		// window rather than one still showing.
		if (unlockWindow.openFlag) {
			unlockWindow.gameObject.SetActive(false);
		}
		unlockWindow.Open();
	}

	/// <summary>
	/// ロック解除するキャラクタのアトラスを変更
	/// </summary>
	/// <param name="catNo">猫番号</param> 
	void ChangeUnlockItemSpriteAtlas(int catNo){
		// The Cat category picks the sprite for catNo, then the sprite's z is set to -500 and x
		// and y are kept.
		BuyDiamondWindow.SetSpriteName(unlockItemSprite, BuyDiamondWindow.Category.Cat, catNo );
		vecTemp = unlockItemSprite.transform.localPosition;
		vecTemp.z = -500f;
		unlockItemSprite.transform.localPosition = vecTemp;
	}

	/// <summary>
	/// クリアアイテムを入手できるかを判定
	/// </summary>
	public void CheckUnlockItem(){

		//ワールドマップ専用仕様
		if( WorldManager.worldMode != WorldManager.WorldMode.Normal ){
			return;
		}

		//ステージ情報を取得
		int stageNo = WorldManager.GetStageNumber();
		
		//クリアするとアイテムが解除されるかを判断
		string getInfo = string.Empty;
		string itemName = string.Empty;
		int maxLine = 0;
		// Each item case follows the same order: add one to a counter, set the default item, open
		// the window, then save. Stage numbers with no case do nothing and save nothing. The last
		// case only opens the window and saves.
		switch(stageNo){
			case 17:
				if( MainManager.instance.GetLanguageIsJapanese() ){
					itemName = "レインボーブロック";
					getInfo = "一種類のブロックを全て消します";
					maxLine = 1;
				}else{
					itemName = "RainbowBlock";
					getInfo = "I turn off all the blocks of one type";
					maxLine = 2;
				}
				SaveData.instance.data.rainbowPoint +=1;
				// The default item becomes the block type that was just unlocked.
				StageSelectManager.ItemDefaultUseNo = BlockManager.Type.SameColorRelease;
				OpenUnlockWindow("block_19_1", 
					itemName, 
					getInfo ,maxLine);
				SaveData.instance.Save();
				break;
			
			case 7:
				if( MainManager.instance.GetLanguageIsJapanese() ){
					itemName = "爆弾ブロック";
					getInfo = "消えると周りのブロックを巻き込みます";
					maxLine = 1;
				}else{
					itemName = "BombBlock";
					getInfo = "The inclusion of the block around it disappears";
					maxLine = 2;
				}
				SaveData.instance.data.bombPoint += 1;
				StageSelectManager.ItemDefaultUseNo = BlockManager.Type.Bomb;
				OpenUnlockWindow("block_5_2", 
					itemName, 
					getInfo, 
					maxLine);
				SaveData.instance.Save();
				break;
			case 12:
				if( MainManager.instance.GetLanguageIsJapanese() ){
					itemName = "クロスブロック";
					getInfo = "十字にブロックを破壊します";
					maxLine = 1;
				}else{
					itemName = "CrossBlock";
					getInfo = "I will destroy the block to cross";
					maxLine = 2;
				}
				SaveData.instance.data.crossPoint += 1;
				StageSelectManager.ItemDefaultUseNo = BlockManager.Type.CrossRelease;
				OpenUnlockWindow("block_3_5", 
					itemName, 
					getInfo, 
					maxLine);
				SaveData.instance.Save();
				break;
			case 99999999:
				if( MainManager.instance.GetLanguageIsJapanese() ){
					itemName = "移動回数 +3";
					getInfo = "+3回動かせるようになります";
					maxLine = 1;
				}else{
					itemName = "Moves +3";
					getInfo = "It is the item to move three more times";
					maxLine = 2;
				}
				SaveData.instance.data.movePlus += 1;
				StageSelectManager.ItemDefaultUseNo = BlockManager.Type.AddTime;
				OpenUnlockWindow("move_plus", 
					itemName, 
					getInfo ,maxLine);
				SaveData.instance.Save();
				break;
			case 999998:
				if( MainManager.instance.GetLanguageIsJapanese() ){
					itemName = "スペシャルステージ解放！";
					getInfo = "クリア報酬のある\nスペシャルステージが解放されました！";
				}else{
					itemName = "Special Stage open!";
					getInfo = "Special stage with a \n clear reward has been unlocked!";
				}
				this.OpenUnlockWindow("stage_icon_2", 
					itemName, 
					getInfo ,2);
				SaveData.instance.Save();
				break;
		}
	}

	/// <summary>
	/// クリアすると猫がアンロックされているかをチェック
	/// </summary>
	public void CheckUnlockCat(){

		//ワールドマップ専用仕様
		if( WorldManager.worldMode != WorldManager.WorldMode.Normal ){
			return;
		}

		int stageNo = WorldManager.GetStageNumber();

		Mst_Cat unlockCat = null;
		// InitMstCat fills unlockCat through ref for this stage. A null result means no cat is
		// tied to the stage.
		StageModeManager.InitMstCat(ref unlockCat, stageNo);
		
		if( unlockCat == null ){
			return;
		}
		
		//猫のアンロック情報があるかをチェック
		Tbl_User_Item data = SaveData.instance.oRMAccess.GetDataItemOne( ORMAccess.CategoryType.Cat, unlockCat.image_id ,0);
		
		if( data != null ){
			//猫をアンロック
			UnlockCat( unlockCat.image_id);
		}
	}

	/// <summary>
	/// 猫アンロック
	/// </summary>
	/// <param name="catNo">猫番号</param>
	public void UnlockCat(int catNo){
		strokeButton.SetActive(true);
		// The move is relative, so each call shifts the OK button another 100 units left.
		this.okButton.transform.localPosition += Vector3.left * 100f;
		
		string stroke = string.Empty;
		string title = string.Empty;
		
		if( MainManager.instance.GetLanguageIsJapanese() ){
			title = "新種類解放！";
			stroke = "新しいハムスターを\nなでなでしよう！";
		}else{
			title = "Get new Hamster!";
			stroke = "Let's pat a new hamster!";
		}
		
		//アトラスをマイデザインの猫に変更
		ChangeUnlockItemSpriteAtlas( catNo );
		// The empty sprite name keeps the hamster sprite that ChangeUnlockItemSpriteAtlas just
		// set.
		OpenUnlockWindow(string.Empty, title, stroke , 2);
	}
	
	/// <summary>
	///　アチーブメント達成アイテム入手処理
	/// </summary>
	public void UnlockAchieve( BuyDiamondWindow.Category category , int itemId , int itemNum){

		string title = string.Empty;
		string stroke = string.Empty;
		
		//アイテムスプライトの担当
		string spriteName = BuyDiamondWindow.SetSpriteName(unlockItemSprite ,category , itemId );
		
		//タイトルスプライトの担当
		if( unlockTitleSprite != null ){
			if( MainManager.instance.GetLanguageIsJapanese() ){
				unlockTitleSprite.spriteName = "tx_achieve_jp";
			}else{
				unlockTitleSprite.spriteName = "tx_achieve";
			}			
		}
		
		//文章の担当
		if( MainManager.instance.GetLanguageIsJapanese() ){
			title = "達成！";
			stroke = "報酬を受け取ろう！";
		}else{
			title = "Clear!";
			stroke = "Get the item!";
		}
		
		OpenUnlockWindow(spriteName, title, stroke ,1);
	}

	void GoCage(){
		// CatSelectOpenFlag is static, so it stays set across the scene load.
		CatSelectWindow.CatSelectOpenFlag = true;
		SceneManager2.instance.Load( "Cage");
	}
}
