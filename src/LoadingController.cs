using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the Loading scene: loads the gameplay scene of the region whose isFromStage0N pref is 1.
/// </summary>
public class LoadingController : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		StartCoroutine(loadTheScene());
	}

	private IEnumerator loadTheScene()
	{
		// Regions 4 and 5 clear every flag while regions 1 to 3 clear only their own three, so
		// the first flag set is the region played last.
		string levelToLoad = null;
		for (int region = 1; region <= 5 && levelToLoad == null; region++)
		{
			if (PlayerPrefs.GetInt("isFromStage0" + region) == 1)
			{
				levelToLoad = "GamePlayRegion0" + region;
			}
		}
		// Yielding the AsyncOperation holds the coroutine until the scene load completes.
		AsyncOperation async = Application.LoadLevelAsync(levelToLoad);
		yield return async;
	}
}
