// Stand-in for the game engine's player loop, for the host (the tests and the example): one call
// runs a frame as the engine does, one delivers trigger and collision messages, and one clears the
// scene for a level load (statics stay, as in the engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		static HashSet<Behaviour> s_Awoken = new HashSet<Behaviour>();
		static HashSet<Behaviour> s_Started = new HashSet<Behaviour>();
		static List<Routine> s_Routines = new List<Routine>();

		// The length of one frame in seconds of game time, before timeScale.
		const float FrameTime = 0.02f;

		// Awake and Start once per behaviour before its first Update, then FixedUpdate, Update and
		// OnGUI on enabled behaviours of active objects, then the coroutines. An exception in a script
		// is printed and the frame goes on.
		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Behaviour b in Live())
				if (s_Awoken.Add(b)) Call(b, "Awake");
			foreach (Behaviour b in Live())
				if (b.enabled && s_Started.Add(b)) Call(b, "Start");
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (Behaviour b in Live())
					if (b.enabled && s_Started.Contains(b)) Call(b, message);
			GUI.drawn.Clear();
			foreach (Behaviour b in Live())
				if (b.enabled && s_Started.Contains(b)) Call(b, "OnGUI");
			foreach (Routine r in s_Routines.ToArray())
			{
				if (!r.owner.gameObject.active || r.owner.gameObject.m_bGone) continue;
				r.wait -= Time.deltaTime;
				if (r.wait <= 0) Step(r);
			}
			Input.Clear();
			GUI.pressed = null;
		}

		// Delivers OnTriggerEnter, OnTriggerStay or OnTriggerExit (phase "Enter", "Stay" or "Exit") to
		// the scripts of both objects, disabled ones too, each getting the other's collider.
		public static void Trigger(GameObject a, GameObject b, string phase)
		{
			Send(a, "OnTrigger" + phase, b.collider);
			Send(b, "OnTrigger" + phase, a.collider);
		}

		// The same for OnCollisionEnter, OnCollisionStay and OnCollisionExit.
		public static void Collide(GameObject a, GameObject b, string phase)
		{
			Send(a, "OnCollision" + phase, new Collision(b.collider));
			Send(b, "OnCollision" + phase, new Collision(a.collider));
		}

		// Every live object of the scene, in the order they were made.
		public static GameObject[] Objects() { return GameObject.s_Scene.ToArray(); }

		// Empties the scene for a level load.
		public static void Clear()
		{
			foreach (GameObject go in GameObject.s_Scene)
				go.m_bGone = true;
			GameObject.s_Scene.Clear();
			s_Awoken.Clear();
			s_Started.Clear();
			s_Routines.Clear();
			Input.Clear();
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			s_Routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.steps.MoveNext();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				more = false;
			}
			if (!more)
				s_Routines.Remove(r);
			else
				r.wait = r.steps.Current is WaitForSeconds ? ((WaitForSeconds)r.steps.Current).m_fSeconds : 0f;
		}

		static List<Behaviour> Live()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in GameObject.s_Scene.ToArray())
				if (go.active && !go.m_bGone)
					list.AddRange(go.GetComponents<Behaviour>());
			return list;
		}

		static void Send(GameObject go, string message, object argument)
		{
			foreach (Component c in go.GetComponents<Component>())
			{
				MethodInfo m = GameObject.FindMethod(c.GetType(), message);
				if (m != null) Invoke(c, m, argument);
			}
		}

		static void Call(Behaviour b, string message)
		{
			if (!b.gameObject.active || b.gameObject.m_bGone) return;
			MethodInfo m = GameObject.FindMethod(b.GetType(), message);
			if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
		}

		static void Invoke(Component c, MethodInfo m, object argument)
		{
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
