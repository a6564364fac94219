/*
 * Holds one friend row's scene parts: icon renderer, name label, request button, button label,
 * check mark and friend id.
 */
using UnityEngine;

public class FriendIndex : MonoBehaviour
{
    public MeshRenderer icon;
    public UILabel userName;
    public TouchMessage button;
    public UILabel buttonText;
    public UISprite checkMark;
    public string userId;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
