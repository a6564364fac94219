/*
 * Runs a billing purchase for whichever item a BuyButton last loaded into it, localizing its
 * labels from Global.country. The purchase is a chain of callbacks: BuyStart initializes billing,
 * BuySuccess1 requests the product, and BuySuccess2 stores the order ids and then runs the
 * success, close and special callback lists in that order, while BuyFailure runs only the close
 * list. The BuyButton success methods call back into SendPurchaseData, which posts a purchase
 * record built from the stored ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using ObveZa;
using ObveZa.MonoBehaviour.WWW.Json;
using ObveZa.Android.Billing;

public class BuyWindow : MonoBehaviour
{
    const string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    const string text2Jp = "購入しますか？";
    const string text2En = "Do you want to buy this?";
    public string itemId;
    public UILabel title;
    public string titleJp;
    public string titleEn;
    public UISprite itemSprite;
    public UILabel text;
    public string textJp;
    public string textEn;
    public UILabel text2;
    /// <summary>
    /// Filled by BuyButton before each open with only that button's success method.
    /// </summary>
    public List<CallMethod> buySccessMethodList;
    // 購入ウィンドウを閉じる時に呼び出すメソッド
    public List<CallMethod> buyCloseMethodList;
    // 購入完了時に呼び出す特別なメソッド
    public List<CallMethod> buySpecialMethodList;
    public MessageWindow window;

    /// <summary>
    /// Last record upload; replaced on every SendPurchaseData call.
    /// </summary>
    public JsonOperation purchaseOperation;

    /// <summary>
    /// Set in BuySuccess2 from the completed purchase and read by SendPurchaseData, so they are
    /// unset until a purchase succeeds.
    /// </summary>
    string orderId;
    string productId;
    
    void Start()
    {
        InitBuy();
    }

    void Update()
    {
        
    }
    
    void OnClick()
    {
        BuyStart();
    }

    void InitBuy()
    {
        if (Global.country == "JP")
        {
            title.text = titleJp;
            text.text = textJp;
            text2.text = text2Jp;
        }
        else
        {
            title.text = titleEn;
            text.text = textEn;
            text2.text = text2En;
        }
    }

    /// <summary>
    /// Only raises the open flag and relocalizes labels; unlike DirectOpen it neither activates the
    /// window object nor starts billing.
    /// </summary>
    public void Open()
    {
        window.openFlag = true;
        if (Global.country == "JP")
        {
            title.text = titleJp;
            text.text = textJp;
            text2.text = text2Jp;
        }
        else
        {
            title.text = titleEn;
            text.text = textEn;
            text2.text = text2En;
        }
    }
    
    public void DirectOpen()
    {
        window.openFlag = true;
        // Activates the window object if it is inactive so that it shows during a direct buy.
        if(!window.gameObject.activeSelf)
        {
            window.gameObject.SetActive(true);
        }
        if (Global.country == "JP")
        {
            title.text = titleJp;
            text.text = textJp;
            text2.text = text2Jp;
        }
        else
        {
            title.text = titleEn;
            text.text = textEn;
            text2.text = text2En;
        }
        BuyStart();
    }

    public void Close()
    {
        window.openFlag = false;
    }

    public void BuyStart()
    {
        Debug.Log("OnClickBuy");
        // In the editor no billing runs and no callback fires, so no reward is granted there.
        if (Application.isEditor)
        {
            return;
        }
        // The indicator is stopped again in BuySuccess2 or BuyFailure.
        Handheld.StartActivityIndicator();
        ObveZa.Android.Billing.BillingManager.Initialize(publicKey, BuySuccess1, BuyFailure);

    }

    void BuySuccess1()
    {
        Debug.Log("BuySuccess1");
        Debug.Log("BuySuccess1 itemId = " + itemId);
        BillingManager.PurchaseProduct(itemId, BuySuccess2, BuyFailure);
    }

    void BuySuccess2(GooglePurchase purchase)
    {
        Debug.Log("BuySuccess2");
        // The ids are stored before the success list runs because those callbacks send purchase
        // records that include them.
        productId = purchase.productId;
        orderId = purchase.orderId;
        Handheld.StopActivityIndicator();
        for (int i = 0; i < buySccessMethodList.Count; i++)
        {
            buySccessMethodList[i].Send();
        }
        for (int i = 0; i < buyCloseMethodList.Count; i++)
        {
            buyCloseMethodList[i].Send();
        }
        for (int i = 0; i < buySpecialMethodList.Count; i++)
        {
            buySpecialMethodList[i].Send();
        }
        window.openFlag = false;
    }
    
    /// <summary>
    /// Only the close callbacks run here, so no reward or special method fires on failure.
    /// </summary>
    void BuyFailure()
    {
        Debug.Log("BuyFailure");
        Handheld.StopActivityIndicator();
        window.openFlag = false;
        for (int i = 0; i < buyCloseMethodList.Count; i++)
        {
            buyCloseMethodList[i].Send();
        }
    }
    
    public void SendPurchaseData(int itemCategory, int itemRank, int itemBefore, int itemAfter, int cashValue)
    {
        // Parameters form a flat array of alternating keys and values; complete_status and app_ver
        // are sent as fixed strings.
        purchaseOperation = JsonManager.Create("http://203.0.113.10:8080/jewels7web/rest/history/insertUserPurchase",
            SendPurchaseDataSuccess, SendPurchaseDataFailure,
                                                new string[]
                                                {
                                                	"device_id", Global.deviceId,
                                                    "item_category", itemCategory.ToString(),
                                                    "item_rank", itemRank.ToString(),
                                                    "item_before", itemBefore.ToString(),
                                                    "item_after", itemAfter.ToString(),
                                                    "complete_status", "1",
                                                	"app_ver", "6",
                                                    "pruduct_id", productId,
                                                    "cash_value", cashValue.ToString(),
                                                    "order_number", orderId
                                                });
        purchaseOperation.Start();
    }
    
    void SendPurchaseDataSuccess()
    {
    }
    void SendPurchaseDataFailure()
    {
    }
}
