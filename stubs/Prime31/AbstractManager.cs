// Stands in for Prime31's AbstractManager, the object a Prime31 plugin creates to hand its answers to the
// scripts. Here it also keeps the plugin's state for the current world, and delivers each answer on the
// next frame, as the plugins' messages from Java arrive.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public abstract class AbstractManager : MonoBehaviour
	{
		static readonly Dictionary<Type, AbstractManager> managers = new Dictionary<Type, AbstractManager>();

		readonly List<Action> pending = new List<Action>();

		internal static T Get<T>() where T : AbstractManager
		{
			AbstractManager manager;
			// A fresh world drops the old object, and with it the old state.
			if (!managers.TryGetValue(typeof(T), out manager) || !manager || !manager.gameObject)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				manager = go.AddComponent<T>();
				managers[typeof(T)] = manager;
			}
			return (T)manager;
		}

		internal void Post(Action answer)
		{
			pending.Add(answer);
		}

		protected void Update()
		{
			Action[] due = pending.ToArray();
			pending.Clear();
			foreach (Action answer in due)
			{
				try
				{
					answer();
				}
				catch (Exception e)
				{
					World.Report(e);
				}
			}
		}
	}
}
