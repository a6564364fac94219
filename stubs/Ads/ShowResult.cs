// Stand-in for Unity Ads (UnityEngine.Advertisements): the result of showing an ad.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished,
	}
}
