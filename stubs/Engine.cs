// Stand-in for the Unity engine's player loop: what the engine does each frame for the live behaviours.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Start before the first Update, then Update, the coroutines and OnGUI, as the engine orders them.
		public static void Frame()
		{
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Live())
			{
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
				if (!IsLive(b)) continue;
				Call(b, "Update");
				foreach (IEnumerator routine in b.coroutines.ToArray())
					if (!Step(routine)) b.coroutines.Remove(routine);
			}
			foreach (MonoBehaviour b in Live())
			{
				if (!IsLive(b)) continue;
				GUI.enabled = true;
				GUI.color = Color.white;
				Call(b, "OnGUI");
			}
			Input.Clear();
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.deltaTime;
		}

		public static MonoBehaviour[] Live()
		{
			return GameObject.all.ToArray().Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		public static bool IsLive(MonoBehaviour b)
		{
			return GameObject.all.Contains(b.gameObject) && b.gameObject.active && b.gameObject.components.Contains(b);
		}

		// An exception is logged and the game goes on, as in the engine.
		public static void Call(object target, string method)
		{
			try { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(target, null); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}

		// A routine waiting for a WWW stays until the request ends; this frame waits for it at most its own length.
		public static bool Step(IEnumerator routine)
		{
			if (routine.Current is WWW www && !www.isDone && !((IAsyncResult)www.request).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Time.deltaTime))) return true;
			try { return routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e); return false; }
		}
	}
}
