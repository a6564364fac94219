using UnityEngine;

/// <summary>
/// The diamond shop's settings read by the ads and the training screen.
/// </summary>
public class DiamondShop : MonoBehaviour
{
	public static bool StrokeCoinFlag = true;		// なでなででコインがもらえる
	public static bool RecoveryStaminaFlag = true;	// 活力切れで回復ウインドウを出す
	public static int RecoveryStaminaNum = 5;		// 活力回復のダイヤ数

	public static bool UnityAdsActive = true;		// 動画ボタンを出す
	public static int UnityAdsHeartMaxNum = 5;		// ライフ1つに必要な動画数
	public static int UnityAdsDailyDispNum = 10;	// 1日に見られる動画数
	public static int AppLovinParcent = 30;			// AppLovin を選ぶ割合(%)
	public static int ChartboostParcent = 40;		// Chartboost を選ぶ割合(%)
}
