// Stand-in for the more-apps panel: it only records what it was last asked to show.
using System.Collections;
using UnityEngine;

public class MoreAppsHandler : MonoBehaviour
{
	public static MoreAppsHandler instance = new MoreAppsHandler();
	public bool? shown;

	public IEnumerator updateUI(bool show)
	{
		shown = show;
		yield break;
	}
}
