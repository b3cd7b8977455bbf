/*
 * Runs the title screen. Entering takes an optional bool first-run flag, starts the music if
 * needed, dims the touch prompt after half a second and starts its pulse. The first touch is the
 * only one that counts. A first run goes straight to level 0 of package 0. A saved game in
 * progress asks whether to continue. Otherwise the player goes to package selection. Every scene
 * change waits 0.5 seconds first.
 */
using System.Collections;
using Data;
using Holoville.HOTween;
using UnityEngine;

public class MainSceneHandler : UnityEngine.MonoBehaviour, IGameScene, IHandlerBase
{
	[SerializeField]
	private Camera				cam;
	[SerializeField]
	private GameObject			curtain;
	[SerializeField]
	private tk2dTextMesh		touchScreen;
	[SerializeField]
	private tk2dTextMesh		dataSet;

	private bool				isFirstRun;
	private bool				isTouched;
	private string				dataType = string.Empty;

	public void DoDataExchange()
	{
	}

	public void OnEnterScene(object param)
	{
		// A parameter that is not a bool leaves isFirstRun at its current value, which starts as
		// false.
		if (param != null && param is bool)
		{
			isFirstRun = (bool)param;
		}

		if (!BMSoundHelper.IsPlaying("BGM_Levelscene"))
		{
			BMSoundHelper.PlayBGM("BGM_Levelscene", 0, true, true);
		}

		SequenceParms parms = new SequenceParms();
		// The pulse loop starts when this sequence starts. The color tween is inserted at 0.5 s
		// and runs for 0.5 s.
		parms.OnStart(delegate () {
							TouchAnimation();
						});
		parms.OnComplete(delegate () { 
							
						});
		Sequence tweenSequence = new Sequence(parms);
		tweenSequence.Insert(0.5f, HOTween.To(touchScreen, 0.5f,
											new TweenParms().Prop("color", new Color(0.42f, 0.42f, 0.42f, 1.0f)).Ease(EaseType.EaseInOutCubic)));
		tweenSequence.Play();
	}

	public void OnLeaveScene()
	{
	}

	/// <summary>
	/// Touch Screen 버튼 클릭
	/// </summary>
	void TouchScreen()
	{
		// isTouched is never cleared here, so later touches are ignored and TouchAnimation stops
		// repeating.
		if (isTouched)
		{
			return;
		}

		BMSoundHelper.Play("UIclick", false, 1.0f);

		isTouched = true;

		if (isFirstRun)
		{
			SingletonMonoBehaviour<Director>.Instance.SetGameBG(0);
			DataContainer<Data.Root>.Data.gameData.record.lastUpdateVersion = UnityEngine.Application.version;
			DataContainer<Data.Root>.Data.gameData.SaveContext();
			// The two values are the package and level numbers, so a first run opens package 0,
			// level 0.
			StartCoroutine(LoadScene("PlayScene", new object[] { 0, 0 }));
		}
		else if (DataContainer<Data.Root>.Data.gameData.record.isPlaying)
		{
			// A true answer resumes the saved package and level. A false answer clears isPlaying,
			// saves, and goes to package selection.
			Scene.ShowPopup("CommonPopup", "ContinuePopup", delegate (object _param) { 
															if((bool)_param)
															{
																int packageNum = DataContainer<Data.Root>.Data.gameData.record.lastPlayedPackageNum;
																int level = DataContainer<Data.Root>.Data.gameData.record.lastPlayedLevelIndex;
																SingletonMonoBehaviour<Director>.Instance.SetGameBG(packageNum);
																StartCoroutine(LoadScene("PlayScene", new object[] {packageNum, level}));
															}
															else
															{
																DataContainer<Data.Root>.Data.gameData.record.isPlaying = false;
																DataContainer<Data.Root>.Data.gameData.SaveContext();
																StartCoroutine(LoadScene("PackageScene"));
															}
														});
		}
		else
		{
			StartCoroutine(LoadScene("PackageScene"));
		}
	}

	private IEnumerator LoadScene(string _sceneName, object[] _objs = null)
	{
		yield return new WaitForSeconds(0.5f);
		Scene.ChangeTo(_sceneName, _objs);
	}

	private void TouchAnimation()
	{
		// Each cycle lasts 1 second: the scale grows to 1.1 over 0.5 s, then returns to 1 over the
		// next 0.5 s. On completion the method restarts itself until the screen is touched.
		SequenceParms parms = new SequenceParms();
		parms.OnStart(delegate () { 
						
					});
		parms.OnComplete(delegate () { 
							if (!isTouched)
							{
								TouchAnimation();
							}
						});
		Sequence tweenSequence = new Sequence(parms);
		tweenSequence.Insert(0f, HOTween.To(touchScreen.transform, 0.5f,
											new TweenParms().Prop("localScale", Vector3.one * 1.1f).Ease(EaseType.Linear)));
		tweenSequence.Insert(0.5f, HOTween.To(touchScreen.transform, 0.5f,
											new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.Linear)));
		tweenSequence.Play();
	}
}
