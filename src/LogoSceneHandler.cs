/*
 * Clears fullscreen on wake. On start it asks for GDPR consent when the player is in the EU and
 * has not yet agreed, and loads the Main scene afterwards whatever the answer. When no consent is
 * needed it loads Main straight away.
 */
using System.Collections;
using UnityEngine;

public class LogoSceneHandler : MonoBehaviour
{
	private void Awake()
	{
		Screen.fullScreen = false;
	}

	private void Start()
	{
		if (BMGDPR.IsEU() && !PriveLio.Platform.IsGDPRAgreed)
		{
			BMGDPR.ShowGDPR(null, delegate(bool result)
            {
                StartCoroutine(LoadMainScene());
            });
		}
		else
		{
			StartCoroutine(LoadMainScene());
		}
	}

	private IEnumerator LoadMainScene()
	{
        CommonFunc.SetIndicatorStyle();

        AsyncOperation async = Application.LoadLevelAsync("Main");
        // While activation is held off, Unity's load progress stops at 0.9. This loop waits for
        // that point and then lets the scene switch.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            yield return null;
        }

        async.allowSceneActivation = true;
	}
}
