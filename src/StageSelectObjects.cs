/*
 * Sets the two cloud sprites' names once at start from the current world mode, and sets a one-time
 * flag on the first Update frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageSelectObjects : MonoBehaviour
{
    public UISprite cloud1;
    public UISprite cloud2;

    public List<UISprite> birds = new List<UISprite>();
    public List<Vector3> birdMoves = new List<Vector3>();

    bool lateInitFinish;

    void Start()
    {
        switch (WorldManager.worldMode)
        {
            case WorldManager.WorldMode.Normal:
                cloud1.spriteName = "object_1";
                cloud2.spriteName = "object_2";
                break;
            case WorldManager.WorldMode.Difficult:
                cloud1.spriteName = "object_1_2";
                cloud2.spriteName = "object_2_2";
                break;
            // Any mode other than Normal or Difficult lands here, so every further mode gets this
            // third sprite pair.
            default:
                cloud1.spriteName = "object_1_3";
                cloud2.spriteName = "object_2_3";
                break;
        }
    }

    void Update()
    {
        if (!lateInitFinish)
        {
            // Set on the first frame, so this branch runs only once per component.
            lateInitFinish = true;
        }
    }

    void InitFriendIcons()
    {
    }
}
