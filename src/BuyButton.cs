/*
 * Stores one shop item's id, localized texts and sprite name, and on click copies them into a
 * shared BuyWindow before opening it or starting a purchase at once. The copy includes a single
 * success callback that names one of this component's BuySuccess methods, which the window invokes
 * after a completed purchase. Each such method adds its reward to SaveData, saves, and sends a
 * purchase record through the same window with the category, amount, before and after values and a
 * fixed cash value.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyButton : MonoBehaviour
{
    /// <summary>
    /// Shared window; every button writes its own item into it, so the last button used decides
    /// what is bought.
    /// </summary>
    public BuyWindow buyWindow;
    // 購入完了時のメソッド
    public string buySuccessMethodName;

    /// <summary>
    /// Numeric codes sent as item_category in purchase records; the values are explicit and not
    /// contiguous, so casts rely on these exact numbers.
    /// </summary>
    public enum Category : int
    {
        AdFree = 0,
        Coin = 1,
        Cash = 2,
        ContinueTicket = 3,
        GachaTicket = 4,
        LifeUp = 5,
        Hammer = 11,
        Rainbow = 12,
        LifeLimitPlus = 13,
        Diamond_1 = 21,
        Diamond_2 = 22,
        Diamond_3 = 23,
        Diamond_4 = 24,
        Diamond_5 = 25,
        Diamond_6 = 26,
        StageUnlock = 31,
        DifficultStageUnlock = 32
    }

    public string itemId;
    public string titleJp;
    public string titleEn;
    public string itemSpriteName;
    public string textJp;
    public string textEn;
    /// <summary>
    /// When true, a click starts billing at once through DirectOpen instead of waiting for the
    /// window's own buy button.
    /// </summary>
    public bool buyDirectFlag = false;
    public List<CallMethod> buySpecialMethodList;
    public bool onClickFlag = true;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    /// <summary>
    /// The two flags are checked independently, so with both set a click opens the window and then
    /// starts a direct purchase.
    /// </summary>
    void OnClick()
    {
        if(onClickFlag)
        {
            OpenBuyWindow();
        }
        
        if(buyDirectFlag)
        {
            DirectBuyItem();
        }
    }

    public void OpenBuyWindow()
    {
        // Clearing first leaves exactly one success callback, this button's, rather than adding to
        // callbacks left by earlier buttons.
        buyWindow.buySccessMethodList.Clear();
        buyWindow.buySccessMethodList.Add(new CallMethod(gameObject, buySuccessMethodName, string.Empty));
        buyWindow.itemId = itemId;
        buyWindow.titleJp = titleJp;
        buyWindow.titleEn = titleEn;
        buyWindow.itemSprite.spriteName = itemSpriteName;
        buyWindow.textJp = textJp;
        buyWindow.textEn = textEn;
        buyWindow.buySpecialMethodList = buySpecialMethodList;
        buyWindow.Open();
    }

    /// <summary>
    /// Same field copy as OpenBuyWindow, but it ends in DirectOpen, which also activates the window
    /// and calls BuyStart.
    /// </summary>
    public void DirectBuyItem()
    {
        buyWindow.buySccessMethodList.Clear();
        buyWindow.buySccessMethodList.Add(new CallMethod(gameObject, buySuccessMethodName, string.Empty));
        buyWindow.itemId = itemId;
        buyWindow.titleJp = titleJp;
        buyWindow.titleEn = titleEn;
        buyWindow.itemSprite.spriteName = itemSpriteName;
        buyWindow.textJp = textJp;
        buyWindow.textEn = textEn;
        buyWindow.buySpecialMethodList = buySpecialMethodList;
        buyWindow.DirectOpen();
    }

    /// <summary>
    /// Refills chancePoint to the full limit chanceMax + addChance; e.g. max 5, bonus 3 and current
    /// 2 report rank 8, before 2, after 8.
    /// </summary>
    void BuySuccessLifePoint()
    {
        int before = SaveData.instance.data.chancePoint;
        SaveData.instance.data.chancePoint = SaveData.instance.chanceMax + SaveData.instance.data.addChance;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.LifeUp, SaveData.instance.chanceMax + SaveData.instance.data.addChance, before, SaveData.instance.data.chancePoint, 99);
    }

    void BuySccessContinueTicket()
    {
        SaveData.instance.data.continuePoint++;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.ContinueTicket, 1, SaveData.instance.data.continuePoint - 1, SaveData.instance.data.continuePoint, 99);
    }

    void BuySuccessHammer()
    {
        // The before value is recomputed by subtracting the grant; e.g. 4 hammers become 7 and
        // report before 4, after 7.
        SaveData.instance.data.hammerPoint += 3;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.Hammer, 3, SaveData.instance.data.hammerPoint - 3, SaveData.instance.data.hammerPoint, 150);
    }

    void BuySuccessRainbow()
    {
        SaveData.instance.data.rainbowPoint += 3;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.Rainbow, 3, SaveData.instance.data.rainbowPoint - 3, SaveData.instance.data.rainbowPoint, 150);
    }

    void BuySuccessAddLifeLimit()
    {
        // Raises the limit by 3 and refills to it; with chanceMax 5 and addChance 0 it reports
        // before 5, after 8.
        SaveData.instance.data.addChance += 3;
        SaveData.instance.data.chancePoint = SaveData.instance.chanceMax + SaveData.instance.data.addChance;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.LifeLimitPlus, 3, SaveData.instance.chanceMax + SaveData.instance.data.addChance - 3, SaveData.instance.chanceMax + SaveData.instance.data.addChance, 1000);
    }

    void BuySuccessDiamond1()
    {
        // The diamond methods below differ only in the amount granted and the cash value passed
        // along.
        SaveData.instance.data.diamondPoint++;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.Diamond_1, 1, SaveData.instance.data.diamondPoint - 1, SaveData.instance.data.diamondPoint, 99);
    }

    void BuySuccessDiamond2()
    {
        SaveData.instance.data.diamondPoint += 6;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.Diamond_2, 6, SaveData.instance.data.diamondPoint - 6, SaveData.instance.data.diamondPoint, 460);
    }
    
    void BuySuccessDiamond3()
    {
        SaveData.instance.data.diamondPoint += 12;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.Diamond_3, 12, SaveData.instance.data.diamondPoint - 12, SaveData.instance.data.diamondPoint, 850);
    }
    
    void BuySuccessDiamond4()
    {
        SaveData.instance.data.diamondPoint += 30;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.Diamond_4, 30, SaveData.instance.data.diamondPoint - 30, SaveData.instance.data.diamondPoint, 2000);
    }

    void BuySuccessDiamond5()
    {
        SaveData.instance.data.diamondPoint += 60;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.Diamond_5, 60, SaveData.instance.data.diamondPoint - 60, SaveData.instance.data.diamondPoint, 3800);
    }

    void BuySuccessDiamond6()
    {
        SaveData.instance.data.diamondPoint += 90;
        SaveData.instance.Save();
        buyWindow.SendPurchaseData((int)Category.Diamond_6, 90, SaveData.instance.data.diamondPoint - 90, SaveData.instance.data.diamondPoint, 5200);
    }
}
