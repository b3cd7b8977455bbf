using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens screens and popups by their prefab name. One screen is open at a time, popups stack on
/// top of it and each closes itself with a result that goes to its opener's callback.
/// </summary>
public static class Scene
{
	private static GameObject current;
	private static readonly List<KeyValuePair<GameObject, Action<object>>> popups = new List<KeyValuePair<GameObject, Action<object>>>();

	public static string LockMessage { get; private set; }

	/// <summary>
	/// The new screen's OnEnterScene gets null for no parameter, the value for one and the array
	/// for several.
	/// </summary>
	public static void ChangeTo(string _name, params object[] _params)
	{
		if (current != null)
		{
			current.GetComponent<IGameScene>().OnLeaveScene();
			UnityEngine.Object.Destroy(current);
		}

		current = UnityEngine.Object.Instantiate(Resources.Load(_name) as GameObject);
		current.GetComponent<IGameScene>().OnEnterScene(_params == null || _params.Length == 0 ? null : _params.Length == 1 ? _params[0] : _params);
	}

	public static void ShowPopup(string _name, object _param, Action<object> _callback)
	{
		GameObject t_popup = UnityEngine.Object.Instantiate(Resources.Load(_name) as GameObject);
		popups.Add(new KeyValuePair<GameObject, Action<object>>(t_popup, _callback));
		t_popup.GetComponent<IGameScene>().OnEnterScene(_param);
	}

	/// <summary>
	/// Closes the top popup; its result goes to the callback it was opened with.
	/// </summary>
	public static void ClosePopup(object _result)
	{
		KeyValuePair<GameObject, Action<object>> t_popup = popups[popups.Count - 1];
		popups.RemoveAt(popups.Count - 1);
		t_popup.Key.GetComponent<IGameScene>().OnLeaveScene();
		UnityEngine.Object.Destroy(t_popup.Key);

		if (t_popup.Value != null)
		{
			t_popup.Value(_result);
		}
	}

	public static void Lock(string _message)
	{
		LockMessage = _message;
	}

	public static void Unlock()
	{
		LockMessage = null;
	}
}
