/*
 * Keeps an NGUI UIRoot at a fixed design size every frame, in edit mode as well, by turning off
 * automatic sizing and computing manualHeight so that the design width fits the screen. Test only
 * holds two string constants.
 */
using UnityEngine;
using System;

public class Test
{
    public const string DEVICE_ID = "123456789";
    public const string COUNTRY = "JP";
}

[ExecuteInEditMode]
public class NGUIUtilScalableUIRoot : MonoBehaviour
{
    private UIRoot uiRoot_;
    public int manualWidth = 480;
    public int manualHeight = 800;

    void Awake()
    {
        uiRoot_ = GetComponent<UIRoot>();
    }

    void Update()
    {
        if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0)
        {
            return;
        }

        float targetHeight = manualHeight;
        // Ratio of screen aspect to design aspect; e.g. 1080x1920 against 480x800 gives 1.0667, so
        // the height of 800 becomes 853, while ratios at or below 1 keep 800.
        float scale = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
        if (scale > 1f)
        {
            targetHeight *= scale;
        }

        if (uiRoot_.automatic)
        {
            uiRoot_.automatic = false;
        }
        if (uiRoot_.manualHeight != targetHeight)
        {
            uiRoot_.manualHeight = (int)System.Math.Round(targetHeight, 0, MidpointRounding.AwayFromZero);
        }
        if (uiRoot_.minimumHeight > 1)
        {
            uiRoot_.minimumHeight = 1;
        }
        if (uiRoot_.maximumHeight < int.MaxValue)
        {
            uiRoot_.maximumHeight = int.MaxValue;
        }
    }
}
