/*
 * Base for crew UI components. It looks up named descendants with FindDownward and caches them by
 * name. Setup attaches or reuses a component on a named child and runs its Init, which calls the
 * overridable _OnInit.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
	public class ICrewUI : MonoBehaviour
	{
		Dictionary<string, GameObject> childs = new Dictionary<string, GameObject>();

		public static T Setup<T>(Transform root, string childName) where T : ICrewUI
		{
			// A null root returns null without searching.
			if (null == root)
			{
				return null;
			}

			GameObject _go = root.FindDownward(childName).gameObject;
			Evaluation.ASSERT(_go, childName);

			T _UI = _go.GetComponent<T>();
			if (null == _UI)
			{
				_UI = _go.AddComponent<T>();
			}
			_UI.Init();

			return _UI;
		}

		public GameObject FindChild(string name)
		{
			GameObject go = null;
			if (false == childs.TryGetValue(name, out go))
			{
				var transform = this.transform.FindDownward(name);
				if (null == transform)
				{
					Evaluation.ASSERT(transform, name);
				}
				else
				{
					go = transform.gameObject;
					// Only children that are found get cached, so a missing name is searched again
					// on each call.
					childs.Add(name, go);
				}
			}

			if (null == go)
			{
				Evaluation.ASSERT(go, "Can not find child : " + name);
				return null;
			}

			return go;
		}

		public T FindChild<T>(string name)
			where T : MonoBehaviour
		{
			GameObject go = FindChild(name);
			return null == go ? null : go.GetComponent<T>();
		}

		public void Init()
		{
			_OnInit();
		}

		protected virtual void _OnInit()
		{
		}
	}
}
