/*
 * Tracks which collection entries the player has unlocked by comparing the stroke and eat counters
 * on CatManager with the thresholds in the saved collection data, and hands out hamster rewards
 * once enough entries are unlocked. Start builds the static CollectionGetList from SaveData and
 * scores each entry quietly, so it must run before any other method indexes that list. SetNumType
 * and its two loops re-score entries that are still locked; when one newly passes,
 * SetMessageWindow sets a flag that Update turns into an unlock message once no MessageWindow is
 * active. GetItemCheckAll compares the unlocked count with each reward tier, swaps the hamster and
 * help buttons, and remembers one eligible tier in giveItemId. OpenHamsterGetWindow grants that
 * tier and opens its window, and GetHamsterCloseButton reloads the scene.
 */
using UnityEngine;
using System.Collections.Generic;

//----------------------------------------------------------------------------------------------------s

public class CollectionManager : MonoBehaviour {

    /// <summary>
    /// Values double as indexes into SaveData.instance.collectionList and CollectionGetList, and
    /// SetMessageWindow splits each value into a group of four, so the order and group size must
    /// stay as they are.
    /// </summary>
    public enum CollectionType {
        Cookie1,
        Cookie2,
        Cookie3,
        Cookie4,
        
        Donut1,
        Donut2,
        Donut3,
        Donut4,
        
        Cupcake1,
        Cupcake2,
        Cupcake3,
        Cupcake4,
        
        Tiramisu1,
        Tiramisu2,
        Tiramisu3,
        Tiramisu4,
        
        Cake1,
        Cake2,
        Cake3,
        Cake4,
        
        Max
    }

    /// <summary>
    /// Saved condition ints are cast to this enum, so Strok is 0 and Eat is 1; any other value is
    /// scored -1 by GetCollectionNum.
    /// </summary>
    public enum Condition {
        None = -1,
        Strok,
        Eat,

        Max
    }

    /// <summary>
    /// One reward tier, granted when the unlocked count reaches collectionNum.
    /// </summary>
    struct ItemGetInfo {
        public GiveItemType getItem;    // 入手アイテム種類
        public int id;                  // 使用id
        public int collectionNum;       // 枚数
        public string spriteName;       // 画像名
    }

    /// <summary>
    /// GetItemCheck acts only on Hamster; Cheese and Coint fall through to a false result.
    /// </summary>
    private enum GiveItemType {
        None = -1,
        Cheese,
        Coint,
        Hamster,

        Max,
    }

    /// <summary>
    /// 0 means not obtained, 1 means obtained, and -1 means the item's condition is neither Strok
    /// nor Eat, or the item has no entry. Start refills it on each scene load.
    /// </summary>
    static public List<int> CollectionGetList = new List<int>();    // 獲得しているかどうか0 = 未獲得 1 = 獲得

    public MessageWindow messageWindow;     // メッセージウィンドウ
    public UILabel collectionGetLabel;      // メッセージラベル
    public UISprite messageSprite;          // メッセージ画像


    public MessageWindow itemGetWindow;     // メッセージウィンドウ
    public UISprite itemGetSprite;          // メッセージ画像
    public GameObject hamsterButton;        // ハムスターゲットボタン
    public GameObject helpButton;           // ヘルプボタン
    /// <summary>
    /// Index into itemGetInfoList, not the hamster id, with -1 meaning no reward is pending.
    /// </summary>
    public int giveItemId = -1;             // 報酬id
    // コレクションと紐づけする
    private List<ItemGetInfo> itemGetInfoList = new List<ItemGetInfo>() {
        new ItemGetInfo() { getItem = GiveItemType.Hamster,
                            id = 25, 
                            collectionNum = 5,
                            spriteName = "hamster_25_1", },

        new ItemGetInfo() { getItem = GiveItemType.Hamster,
                            id = 26, 
                            collectionNum = 10,
                            spriteName = "hamster_26_1", },

        new ItemGetInfo() { getItem = GiveItemType.Hamster,
                            id = 27, 
                            collectionNum = 20,
                            spriteName = "hamster_27_1", },
    };
    /// <summary>
    /// Resources.FindObjectsOfTypeAll also returns inactive objects, so windows that open later are
    /// still watched by Update.
    /// </summary>
    private MessageWindow[]messageWindowList;

    /// <summary>
    /// Set by SetMessageWindow and cleared by Update once the unlock message is shown.
    /// </summary>
    private bool waitMessWindow = false;
    private bool waitItemGetWindow = false;

    //----------------------------------------------------------------------------------------------------
    private void Start()
    {
        // とりあえず入る数を分けておく
        CollectionGetList.Clear();
        // Null save entries get -1 and the rest get 0, so the list keeps the save list's length
        // and its indexes still line up with CollectionType.
        for (int i = 0, max = SaveData.instance.collectionList.Count; i < max; ++i)
        {
            if (SaveData.instance.collectionList[i] == null)
            {
                CollectionGetList.Add(-1);
                continue;
            }
            CollectionGetList.Add(0);
        }
        // いったん初期化
        InitGetList();

        // 非アクティブも足す
        messageWindowList = Resources.FindObjectsOfTypeAll(typeof(MessageWindow)) as MessageWindow[];

        // The reward button stays hidden until GetItemCheck finds an eligible tier.
        hamsterButton.SetActive(false);
        helpButton.SetActive(true);

    }

    //----------------------------------------------------------------------------------------------------
    private void InitGetList()
    {
        for (int i = 0, max = SaveData.instance.collectionList.Count; i < max; ++i)
        {
            if (SaveData.instance.collectionList[i] == null)
            {
                continue;
            }
            // Entries already met at load become 1 here without a message, so only unlocks made
            // during the scene are announced.
            CollectionGetList[i] = GetCollectionNum((CollectionType)i, (Condition)SaveData.instance.collectionList[i].condition);
        }
    }

    //----------------------------------------------------------------------------------------------------
    void Update()
    {

        // While any tracked window is open, the pending flag is kept and the message waits for a
        // later frame.
        if(messageWindowList != null)
        {
            for(int i = 0, max = messageWindowList.Length; i < max; ++i)
            {
                if (messageWindowList[i] == null)
                {
                    continue;
                }
                if(messageWindowList[i].GetWindowActiveInHierarchy() == true)
                {
                    // ほかのウィンドウが開いていたら・・・
                    return;
                }
            }
        }

        if (waitMessWindow == true)
        {
            // コレクション解除ウィンドウ表示
            messageWindow.openFlag = true;
            waitMessWindow = false;
            collectionGetLabel.text = MainManager.Japanese() == false ? "Get item!" : "ゲットしたよ！";
        }
    }

    //----------------------------------------------------------------------------------------------------
    private int GetCollectionNum(CollectionType type, Condition condition)
    {
        switch (condition)
        {
            case Condition.Strok:
                // The threshold is inclusive: with condition_value 10, a StrokeNum of 9 gives 0
                // and 10 gives 1.
                return CatManager.StrokeNum < SaveData.instance.collectionList[(int)type].condition_value ? 0 : 1;
            case Condition.Eat:
                return CatManager.EatNum < SaveData.instance.collectionList[(int)type].condition_value ? 0 : 1;
            default:
                return -1;
        }
    }

    //----------------------------------------------------------------------------------------------------
    public void CheckCollectionNum(CollectionType type, Condition condition)
    {
        int num = GetCollectionNum(type, condition);
        // Only a rise, such as 0 to 1, queues a message; if the window is missing or already open,
        // SetNumType still marks the entry as unlocked, so no message follows for it.
        if(CollectionGetList[(int)type] < num)
        {
            if(messageWindow == null || messageWindow.openFlag == true)
            {
                return;
            }

            // It came into effect
            SetMessageWindow(type);

        }
    }

    //----------------------------------------------------------------------------------------------------
    public void SetNumType(CollectionType type)
    {
        // Only entries still at 0 with a valid condition and value are re-scored, so an unlocked
        // entry is never checked again.
        if (CollectionGetList[(int)type] == -1 || CollectionGetList[(int)type] != 0 ||
            SaveData.instance.collectionList[(int)type] == null ||
            SaveData.instance.collectionList[(int)type].condition == -1 ||
            SaveData.instance.collectionList[(int)type].condition_value == -1)
        {
            return;
        }

        // This must run before the list is updated below, because it compares against the old
        // value; updating first would make the values equal and suppress the message.
        CheckCollectionNum(type, (Condition)SaveData.instance.collectionList[(int)type].condition);

        switch ((Condition)SaveData.instance.collectionList[(int)type].condition)
        {
            case Condition.Strok:
                CollectionGetList[(int)type] = CatManager.StrokeNum < SaveData.instance.collectionList[(int)type].condition_value ? 0 : 1;
                break;
            case Condition.Eat:
                CollectionGetList[(int)type] = CatManager.EatNum < SaveData.instance.collectionList[(int)type].condition_value ? 0 : 1;
                break;
            default:
                break;
        }
    }

    //----------------------------------------------------------------------------------------------------
    public void SetNumTypeAll()
    {
        for (int i = 0, max = SaveData.instance.collectionList.Count; i < max; ++i)
        {
            if (SaveData.instance.collectionList[i] == null)
            {
                continue;
            }
            SetNumType((CollectionType)i);
        }
    }

    //----------------------------------------------------------------------------------------------------
    public void SetNumConditionTypeAll(Condition cond)
    {
        // Scores only the entries tied to one counter, for example Eat after a feeding.
        for (int i = 0, max = SaveData.instance.collectionList.Count; i < max; ++i)
        {
            if (SaveData.instance.collectionList[i] == null || SaveData.instance.collectionList[i].condition != (int)cond || SaveData.instance.collectionList[i].condition_value == -1)
            {
                continue;
            }
            SetNumType((CollectionType)i);
        }
    }

    //----------------------------------------------------------------------------------------------------
    public void SetMessageWindow(CollectionType type)
    {
        // With four items per group, Donut2 (value 5) gives group 5/4+1 = 2 and item 5%4+1 = 2, so
        // "_2_2" is added to the image name.
        messageSprite.spriteName = CollectionItem.ImageName + ((int)type / 4 + 1) + "_" + ((int)type % 4 + 1);

        waitMessWindow = true;
    }

    //----------------------------------------------------------------------------------------------------
    public void SetItemGetWindow(int id)
    {
        // id indexes itemGetInfoList (0 to 2 here), not the hamster's item id.
        itemGetSprite.spriteName = itemGetInfoList[id].spriteName;
        itemGetWindow.openFlag = true;
        waitItemGetWindow = true;
        // For index 1 the English title reads "10 types collected reward!".
        itemGetWindow.titleLabel.text = MainManager.Japanese() == false ? "" + itemGetInfoList[id].collectionNum + " types collected reward!" : "" + itemGetInfoList[id].collectionNum + "種類集めた報酬だよ！";
    }

    //----------------------------------------------------------------------------------------------------
    public bool GetItemCheck(int id)
    {
        // With tiers of 5, 10 and 20, twelve unlocked entries qualify for the first two tiers
        // only.
        if (HaveCollectionNum() >= itemGetInfoList[id].collectionNum)
        {
            ItemGetInfo data = itemGetInfoList[id];
            switch (data.getItem)
            {
                case GiveItemType.Cheese:
                    break;
                case GiveItemType.Coint:
                    break;
                case GiveItemType.Hamster:
                    for (int i = 0, max = SaveData.instance.tbl_user_catList.Count; i < max; ++i)
                    {
                        if (SaveData.instance.tbl_user_catList[i] == null)
                        {
                            continue;
                        }
                        // 持っていたら反応しない
                        if (SaveData.instance.tbl_user_catList[i].item_id == itemGetInfoList[id].id)
                        {
                            return false;
                        }
                    }
                    hamsterButton.SetActive(true);
                    helpButton.SetActive(false);
                    // A reward already pending is kept, so the first eligible tier found wins
                    // until it is granted.
                    if (giveItemId == -1)
                    {
                        giveItemId = id;
                    }
                    return true;
              
                default:
                    break;
            }
        }

        return false;
    }

    //----------------------------------------------------------------------------------------------------
    public void GetItemCheckAll()
    {
        // Lower tiers are checked first; if hamster 25 is owned but 26 is not and twelve entries
        // are unlocked, index 1 becomes pending and the loop stops.
        for (int i = 0, max = itemGetInfoList.Count; i < max; ++i)
        {
            if (GetItemCheck(i) == true)
            {
                // trueで返ったら反応があったので一旦抜ける
                return;
            }
        }
        // No tier is eligible, so the buttons go back to their Start state.
        hamsterButton.SetActive(false);
        helpButton.SetActive(true);
    }

    //----------------------------------------------------------------------------------------------------
    private int HaveCollectionNum()
    {
        int count = 0;

        for (int i = 0, max = CollectionGetList.Count; i < max; ++i)
        {
            if (CollectionGetList[i] == -1)
            {
                continue;
            }

            // Only entries marked 1 count toward reward tiers.
            if (CollectionGetList[i] > 0)
            {
                count++;
            }
        }
        return count;
    }

    //----------------------------------------------------------------------------------------------------
    public void GetHamsterCloseButton()
    {
        // Reloading the current scene runs Start again, which rebuilds the list and resets both
        // buttons.
        SceneManager2.instance.Load(Application.loadedLevelName);
    }

    //----------------------------------------------------------------------------------------------------
    public void OpenHamsterGetWindow()
    {
        // The reward is registered through BuyDiamondWindow in the Cat category with a quantity of
        // 1, then giveItemId is cleared so a second call grants nothing.
        if (giveItemId != -1)
        {
            // アイテムの入手登録
            BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, itemGetInfoList[giveItemId].id, 1);
            // 獲得ウィンドウオープン
            SetItemGetWindow(giveItemId);
            giveItemId = -1;
        }
    }
}
