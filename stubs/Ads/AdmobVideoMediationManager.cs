// Stand-in for the game's AdMob video mediation component (AdmobVideoMediationManager): the type only, it shows nothing.
using UnityEngine;

public class AdmobVideoMediationManager : MonoBehaviour
{
}
