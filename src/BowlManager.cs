/*
 * Drives a cage food bowl. On start it takes the food id from visit data or saved home data, then
 * shows the bowl and food sprites. It tracks a food level from 0 to 3, which taps raise and eating
 * lowers; each change redraws the food sprite.
 */
using UnityEngine;

/// <summary>
/// Bowl manager.
/// </summary>
public class BowlManager : FurnitureManager {
    public CageManager cageManager;
    public UISprite foodSprite;
    public GameObject bowlObject;

    private int foodCount = 0;
    private int foodNo = 1;

    private void Start() {
        Init();

        //Get saved data
        if (VisitManager.VisitMode) {
            //For Visit
            VisitManager.Item item = VisitManager.GetItemInfo(ORMAccess.CategoryType.Food);
            // A missing item gives -1; any food sprite drawn later then uses food id -1.
            this.foodNo = (item == null) ? -1 : item.id;
        } else {
            //For Home
            Tbl_User_Item dataUser = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Food, ORMAccess.UseFlagType.Cage1);
            this.foodNo = (dataUser == null) ? -1 : dataUser.item_id;
        }

        ChangeSprite(itemNo);
    }

    public void ChangeSprite(int itemNo) {
        this.itemNo = itemNo;
        // An item number of -1 hides the bowl.
        bowlObject.SetActive(itemNo != -1);

        //Sprite for bowl
        itemSprite.spriteName = "bowl_" + itemNo;

        //set food
        ChangeFoodSprite(this.foodNo);

        UpdatePositionDatabase();
    }

    public void ChangeFoodSprite(int foodNo) {
        this.foodNo = foodNo;

        if (foodCount <= 0) {
            foodCount = 0;
            foodSprite.alpha = 0.0f;
        }
        else if (foodCount >= 1 && foodCount <= 3) {
            foodSprite.alpha = 1.0f;

            //Sprite for food
            foodSprite.spriteName = "food_" + foodNo + "_" + (4 - foodCount);
        }
        else if (foodCount >= 4) {
            // Clamp and redraw: a tap at level 2 gives 4, which becomes 3.
            foodCount = 3;
            ChangeFoodSprite(this.foodNo);
        }
    }

    private void TouchEventDown() {
        
        if (cageManager.CheckWindowOpen()) return;

        //Play sound
        if (foodCount < 3) {
            MainManager.instance.PlaySound(MainManager.SoundType.SetFood);
        }

        //Add food
        foodCount += 2;
        ChangeFoodSprite(this.foodNo);

        //Callback for Cage
        cageManager.ClickBowl();
    }

    /// <summary>
    /// Eats the food.
    /// </summary>
    public void EatFood() {
        // At level 0 this gives -1, which ChangeFoodSprite resets to 0.
        foodCount -= 1;
        ChangeFoodSprite(this.foodNo);
    }
    
    /// <summary>
    /// Can eat.
    /// </summary>
    public bool CanEat() {
        if (foodCount > 0) {
            return true;
        }

        return false;
    }
}
