using UnityEngine;

public static partial class Host
{
	/// <summary>What the other scenes held around an object made by `create`: each window's parts inside it, the
	/// part that takes the click, the hint mark.</summary>
	static void WireCreated(Component made)
	{
		switch (made)
		{
			case BuyButton buy:
				// The buy window beside its button; its title, texts, picture and buy button (the BuyWindow) inside it.
				Into(buy, buy.buyWindow.window);
				Into(buy.buyWindow.window, buy.buyWindow);
				break;
			case UnityAdsButton ads:
				// The video button, which the code shows and hides, takes the click.
				var button = (GameObject)Private(ads, "buttonObject");
				ads.name = "UnityAds";
				button.name = "UnityAdsButton";
				Button(button, null, ads.gameObject, "OnClick", null);
				Into((MessageWindow)Private(ads, "getItemWindow"), (UISprite)Private(ads, "getItemSprite"));
				break;
			case FacebookWindow facebook:
				Into(facebook.friendWindow, facebook.friendWindowTitle, facebook.friendIndexOriginal);
				break;
			case BlockManager blocks:
				blocks.hintMark.spriteName = "hint";
				blocks.hintMark.gameObject.SetActive(false);
				break;
		}
	}
}
