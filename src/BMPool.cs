using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses abandoned instances of a prefab name. Abandoned items wait, inactive, under the pool's
/// own object, so they outlive the screen they were on.
/// </summary>
public static class BMPool
{
	private static readonly List<GameObject> abandoned = new List<GameObject>();
	private static Transform poolRoot;

	public static GameObject GetItem(string _name, Transform _parent)
	{
		GameObject t_item = abandoned.Find(o => o.name == _name);
		if (t_item != null)
		{
			abandoned.Remove(t_item);
		}
		else
		{
			t_item = Object.Instantiate(Resources.Load(_name) as GameObject);
		}

		t_item.transform.parent = _parent;
		return t_item;
	}

	public static void Abandon(GameObject _obj)
	{
		if (poolRoot == null)
		{
			poolRoot = new GameObject("BMPool").transform;
			poolRoot.gameObject.SetActive(false);
		}

		_obj.transform.parent = poolRoot;
		abandoned.Add(_obj);
	}
}
