// Stand-in for the Unity engine: the frame loop that plays the Unity player's part. It runs the MonoBehaviour
// life cycle in Unity's order (Awake/OnEnable as objects become active, Start before the first Update,
// Update, coroutines, Invoke timers, LateUpdate, requested destroys, WaitForEndOfFrame), advances Time, and
// sends the application messages. Public so that the example player and the tests can step it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly object s_lock = new object();

		static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeTimer> s_invokes = new List<InvokeTimer>();
		static readonly List<PendingDestroy> s_destroys = new List<PendingDestroy>();

		// loop time kept in double, shown as float in Time
		static double s_time;
		static double s_unscaled_time;
		// counts the coroutine phases, so a coroutine is not resumed in the phase where it yielded
		static int s_phase;

		const double time_epsilon = 1e-6;

		sealed class InvokeTimer
		{
			public MonoBehaviour owner;
			public string method_name;
			public double due;
			public bool cancelled;
		}

		sealed class PendingDestroy
		{
			public Object target;
			public double due;
		}

		// ---- the public loop

		// One frame.
		public static void Step(float delta_time)
		{
			// what the host did between frames (a touch, a click) belongs to the frame before: its destroys are done
			processDestroys();
			Time.frameCount = Time.frameCount + 1;
			Time.unscaledDeltaTime = delta_time;
			Time.deltaTime = delta_time * Time.timeScale;
			s_time += Time.deltaTime;
			s_unscaled_time += delta_time;
			Time.time = (float)s_time;

			foreach (MonoBehaviour behaviour in behavioursSnapshot())
				if (behaviour.m_on && !behaviour.m_started && !behaviour.m_destroyed)
				{
					behaviour.m_started = true;
					object result = callMessage(behaviour, "Start");
					IEnumerator routine = result as IEnumerator;
					if (routine != null)
						startCoroutine(behaviour, routine, "Start");
				}

			foreach (MonoBehaviour behaviour in behavioursSnapshot())
				if (behaviour.m_on && behaviour.m_started && !behaviour.m_destroyed)
					callMessage(behaviour, "Update");

			resumeCoroutines(false);
			runInvokes();
			Animator.advanceAll(Time.deltaTime);

			foreach (MonoBehaviour behaviour in behavioursSnapshot())
				if (behaviour.m_on && behaviour.m_started && !behaviour.m_destroyed)
					callMessage(behaviour, "LateUpdate");

			processDestroys();
			resumeCoroutines(true);
			processDestroys();

			lock (s_lock)
			{
				s_behaviours.RemoveAll(b => b.m_destroyed);
				s_coroutines.RemoveAll(c => c.m_done);
				s_invokes.RemoveAll(i => i.cancelled);
			}
		}

		// Frames of delta_time until that much (unscaled) loop time has passed.
		public static void Run(float seconds, float delta_time)
		{
			double end = s_unscaled_time + seconds;
			while (s_unscaled_time + time_epsilon < end)
				Step(delta_time);
		}

		// Destroys every object, drops pending coroutines, timers and destroys, and resets Time.
		public static void Reset()
		{
			foreach (GameObject root in rootsSnapshot())
				destroyNow(root);
			lock (s_lock)
			{
				foreach (Coroutine coroutine in s_coroutines)
					coroutine.m_done = true;
				s_roots.Clear();
				s_behaviours.Clear();
				s_coroutines.Clear();
				s_invokes.Clear();
				s_destroys.Clear();
			}
			Resources.reset();
			s_time = 0;
			s_unscaled_time = 0;
			Time.reset();
		}

		// the device's messages when the player leaves the game or comes back
		public static void SendApplicationPause(bool pause) { sendToAll("OnApplicationPause", pause); }
		public static void SendApplicationFocus(bool focus) { sendToAll("OnApplicationFocus", focus); }

		static void sendToAll(string method_name, bool argument)
		{
			foreach (MonoBehaviour behaviour in behavioursSnapshot())
				if (behaviour.m_on && !behaviour.m_destroyed)
					sendMessage(behaviour, method_name, argument, true);
		}

		public static void SendApplicationQuit()
		{
			foreach (MonoBehaviour behaviour in behavioursSnapshot())
				if (behaviour.m_on && !behaviour.m_destroyed)
					callMessage(behaviour, "OnApplicationQuit");
		}

		// ---- the scene: roots and behaviours

		internal static void addRoot(GameObject go)
		{
			lock (s_lock)
				if (!s_roots.Contains(go))
					s_roots.Add(go);
		}

		internal static void removeRoot(GameObject go)
		{
			lock (s_lock)
				s_roots.Remove(go);
		}

		internal static GameObject[] rootsSnapshot()
		{
			lock (s_lock)
				return s_roots.ToArray();
		}

		internal static void addBehaviour(MonoBehaviour behaviour)
		{
			lock (s_lock)
				s_behaviours.Add(behaviour);
		}

		static MonoBehaviour[] behavioursSnapshot()
		{
			lock (s_lock)
				return s_behaviours.ToArray();
		}

		// Components (or GameObjects) of that type on the active objects of the scene, in hierarchy order.
		internal static List<Object> findObjects(Type type, bool first_only)
		{
			List<Object> results = new List<Object>();
			foreach (GameObject root in rootsSnapshot())
			{
				collectObjects(root, type, first_only, results);
				if (first_only && results.Count > 0)
					break;
			}
			return results;
		}

		static void collectObjects(GameObject go, Type type, bool first_only, List<Object> results)
		{
			if (go.m_destroyed || !go.m_active || go.m_asset || go.m_building)
				return;
			if (type.IsInstanceOfType(go))
				results.Add(go);
			foreach (Component component in go.componentsSnapshot())
				if (!component.m_destroyed && type.IsInstanceOfType(component))
					results.Add(component);
			if (first_only && results.Count > 0)
				return;
			foreach (Transform child in go.m_transform.childrenSnapshot())
			{
				collectObjects(child.m_game_object, type, first_only, results);
				if (first_only && results.Count > 0)
					return;
			}
		}

		// ---- life cycle

		// After an object's active state (or parent) changed: every behaviour of its tree catches up.
		internal static void refreshTree(GameObject go)
		{
			foreach (Component component in go.componentsSnapshot())
				refreshComponent(component);
			foreach (Transform child in go.m_transform.childrenSnapshot())
				refreshTree(child.m_game_object);
		}

		// The object whose prefab part is waking (a copy that Instantiate makes, or a placeholder's component), and
		// the components that placeholders make under it meanwhile: they wake after it, as the prefab's own would.
		static GameObject s_waking;
		static List<Component> s_made_while_waking;

		// Adds the component to an object of the same prefab part as the one waking, without waking it yet
		// (another copy under it is a prefab of its own); null elsewhere.
		internal static Component addWhileWaking(GameObject go, Type type)
		{
			for (Transform t = go.m_transform; s_waking != null && t != null; t = t.m_parent)
			{
				if (t.m_game_object == s_waking)
				{
					Component component = go.addComponent(type, false);
					s_made_while_waking.Add(component);
					return component;
				}
				if (t.m_game_object.m_copy)
					break;
			}
			return null;
		}

		internal static void wake(GameObject go, Action waking)
		{
			GameObject outer = s_waking;
			List<Component> outer_made = s_made_while_waking;
			List<Component> made = new List<Component>();
			s_waking = go;
			s_made_while_waking = made;
			try
			{
				waking();
			}
			finally
			{
				s_waking = outer;
				s_made_while_waking = outer_made;
			}
			foreach (Component component in made)
				wake(component.gameObject, () =>
				{
					refreshComponent(component);
					Placeholders.awakenInCopy(component);
				});
		}

		// Awake now, once, whether the object is active or not.
		internal static void awaken(MonoBehaviour behaviour)
		{
			if (behaviour.m_awakened || behaviour.m_destroyed)
				return;
			behaviour.m_awakened = true;
			callMessage(behaviour, "Awake");
		}

		// Awake the first time the object is active, then OnEnable/OnDisable as "active and enabled" changes.
		internal static void refreshComponent(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.m_destroyed || behaviour.m_game_object == null)
				return;
			GameObject go = behaviour.m_game_object;
			bool live = go.isLive;
			if (live && !behaviour.m_awakened)
			{
				behaviour.m_awakened = true;
				callMessage(behaviour, "Awake");
				if (behaviour.m_destroyed)
					return;
				live = go.isLive;
			}
			bool on = live && behaviour.enabled;
			if (on && !behaviour.m_on)
			{
				behaviour.m_on = true;
				callMessage(behaviour, "OnEnable");
			}
			else if (!on && behaviour.m_on)
			{
				behaviour.m_on = false;
				callMessage(behaviour, "OnDisable");
			}
			// Unity stops the coroutines of an object that is deactivated
			if (behaviour.m_awakened && !go.isLive && !go.m_building)
				stopAllCoroutines(behaviour);
		}

		// ---- destroying

		internal static void requestDestroy(Object target, float delay)
		{
			lock (s_lock)
				s_destroys.Add(new PendingDestroy { target = target, due = s_time + delay });
		}

		static void processDestroys()
		{
			List<Object> due = new List<Object>();
			lock (s_lock)
			{
				for (int i = 0; i < s_destroys.Count; i++)
					if (s_destroys[i].due <= s_time + time_epsilon)
					{
						due.Add(s_destroys[i].target);
						s_destroys.RemoveAt(i);
						i--;
					}
			}
			foreach (Object target in due)
				destroyNow(target);
		}

		internal static void destroyNow(Object target)
		{
			if (target.m_destroyed)
				return;
			GameObject go = target as GameObject;
			if (go != null)
			{
				destroyGameObject(go);
				return;
			}
			if (target is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			Component component = target as Component;
			if (component != null)
			{
				destroyComponent(component);
				return;
			}
			target.m_destroyed = true;
		}

		static void collectTree(GameObject go, List<GameObject> tree)
		{
			if (go.m_destroyed)
				return;
			tree.Add(go);
			foreach (Transform child in go.m_transform.childrenSnapshot())
				collectTree(child.m_game_object, tree);
		}

		static void destroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			collectTree(go, tree);
			foreach (GameObject node in tree)
				foreach (Component component in node.componentsSnapshot())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.m_on)
					{
						behaviour.m_on = false;
						callMessage(behaviour, "OnDisable");
					}
				}
			foreach (GameObject node in tree)
				foreach (Component component in node.componentsSnapshot())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.m_awakened && !behaviour.m_destroy_called)
					{
						behaviour.m_destroy_called = true;
						callMessage(behaviour, "OnDestroy");
					}
				}
			foreach (GameObject node in tree)
			{
				foreach (Component component in node.componentsSnapshot())
				{
					component.m_destroyed = true;
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null)
					{
						stopAllCoroutines(behaviour);
						cancelInvoke(behaviour);
					}
				}
				node.m_destroyed = true;
			}
			lock (s_lock)
			{
				Transform parent = go.m_transform.m_parent;
				if (parent != null)
					parent.m_children.Remove(go.m_transform);
				go.m_transform.m_parent = null;
				s_roots.Remove(go);
			}
		}

		static void destroyComponent(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				if (behaviour.m_on)
				{
					behaviour.m_on = false;
					callMessage(behaviour, "OnDisable");
				}
				if (behaviour.m_awakened && !behaviour.m_destroy_called)
				{
					behaviour.m_destroy_called = true;
					callMessage(behaviour, "OnDestroy");
				}
				stopAllCoroutines(behaviour);
				cancelInvoke(behaviour);
			}
			component.m_destroyed = true;
			GameObject go = component.m_game_object;
			if (go != null)
				lock (s_lock)
					go.m_components.Remove(component);
		}

		// ---- calling the game's methods by name, as Unity does (private or public, inherited too)

		static readonly ConcurrentDictionary<(Type, string, int, Type), MethodInfo> s_methods = new ConcurrentDictionary<(Type, string, int, Type), MethodInfo>();

		// The most derived method of that name below MonoBehaviour that accepts the arguments.
		static MethodInfo findMethod(Type type, string name, int argument_count, Type argument_type)
		{
			return s_methods.GetOrAdd((type, name, argument_count, argument_type), _ =>
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
					foreach (MethodInfo method in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (method.Name != name || method.IsGenericMethodDefinition)
							continue;
						ParameterInfo[] parameters = method.GetParameters();
						if (parameters.Length != argument_count)
							continue;
						if (argument_count == 1)
						{
							Type parameter_type = parameters[0].ParameterType;
							if (argument_type == null ? parameter_type.IsValueType && Nullable.GetUnderlyingType(parameter_type) == null : !parameter_type.IsAssignableFrom(argument_type))
								continue;
						}
						return method;
					}
				return null;
			});
		}

		static object call(MonoBehaviour target, MethodInfo method, object[] arguments)
		{
			try
			{
				return method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				logException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				logException(e);
			}
			return null;
		}

		internal static void logException(Exception e)
		{
			try
			{
				Debug.LogException(e);
			}
			catch (Exception)
			{
				Console.Error.WriteLine(e);
			}
		}

		// A life-cycle message without arguments; gives back what the method returned.
		static object callMessage(MonoBehaviour target, string method_name)
		{
			MethodInfo method = findMethod(target.GetType(), method_name, 0, null);
			return method == null ? null : call(target, method, null);
		}

		// SendMessage: a method with that name taking the value (or nothing). True when one was found.
		internal static bool sendMessage(MonoBehaviour target, string method_name, object value, bool has_value)
		{
			MethodInfo method = null;
			if (has_value)
				method = findMethod(target.GetType(), method_name, 1, value == null ? null : value.GetType());
			if (method != null)
			{
				call(target, method, new object[] { value });
				return true;
			}
			method = findMethod(target.GetType(), method_name, 0, null);
			if (method == null)
				return false;
			call(target, method, null);
			return true;
		}

		// ---- coroutines

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine, string method_name)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (owner.m_destroyed || owner.m_game_object == null || !owner.m_game_object.isLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(owner, routine, method_name);
			lock (s_lock)
				s_coroutines.Add(coroutine);
			advance(coroutine);
			return coroutine;
		}

		// Runs the coroutine up to its next wait: nested enumerators run in place, a finished one gives back
		// to the one that yielded it.
		static void advance(Coroutine coroutine)
		{
			if (coroutine.m_running)
				return;
			coroutine.m_running = true;
			try
			{
				while (!coroutine.m_done)
				{
					IEnumerator top = coroutine.m_stack.Peek();
					bool more;
					try
					{
						more = top.MoveNext();
					}
					catch (Exception e)
					{
						logException(e);
						finish(coroutine);
						return;
					}
					if (coroutine.m_done)
						return;
					if (!more)
					{
						coroutine.m_stack.Pop();
						if (coroutine.m_stack.Count == 0)
						{
							finish(coroutine);
							return;
						}
						continue;
					}
					object current = top.Current;
					IEnumerator nested = current as IEnumerator;
					if (nested != null)
					{
						coroutine.m_stack.Push(nested);
						continue;
					}
					coroutine.m_waiting_for = current;
					coroutine.m_yield_frame = Time.frameCount;
					coroutine.m_yield_phase = s_phase;
					WaitForSeconds seconds = current as WaitForSeconds;
					if (seconds != null)
						coroutine.m_resume_time = s_time + seconds.m_seconds;
					Coroutine other = current as Coroutine;
					if (other != null)
						lock (s_lock)
						{
							if (!other.m_done)
								other.m_waiters.Add(coroutine);
						}
					return;
				}
			}
			finally
			{
				coroutine.m_running = false;
			}
		}

		// A finished coroutine resumes at once the coroutines that waited for it.
		static void finish(Coroutine coroutine)
		{
			Coroutine[] waiters;
			lock (s_lock)
			{
				coroutine.m_done = true;
				waiters = coroutine.m_waiters.ToArray();
				coroutine.m_waiters.Clear();
			}
			coroutine.m_running = false;
			foreach (Coroutine waiter in waiters)
				if (!waiter.m_done && ReferenceEquals(waiter.m_waiting_for, coroutine))
				{
					waiter.m_waiting_for = null;
					advance(waiter);
				}
		}

		static void resumeCoroutines(bool end_of_frame)
		{
			s_phase++;
			int phase = s_phase;
			Coroutine[] coroutines;
			lock (s_lock)
				coroutines = s_coroutines.ToArray();
			foreach (Coroutine coroutine in coroutines)
			{
				if (coroutine.m_done)
					continue;
				if (coroutine.m_owner.m_destroyed || !coroutine.m_owner.m_game_object.isLive)
				{
					coroutine.m_done = true;
					continue;
				}
				if (isReady(coroutine, end_of_frame, phase))
				{
					coroutine.m_waiting_for = null;
					advance(coroutine);
				}
			}
		}

		static bool isReady(Coroutine coroutine, bool end_of_frame, int phase)
		{
			object waiting_for = coroutine.m_waiting_for;
			if (waiting_for is WaitForEndOfFrame)
				return end_of_frame && coroutine.m_yield_phase < phase;
			if (end_of_frame || coroutine.m_yield_frame >= Time.frameCount)
				return false;
			if (waiting_for == null)
				return true;
			if (waiting_for is WaitForSeconds)
				return s_time + time_epsilon >= coroutine.m_resume_time;
			Coroutine other = waiting_for as Coroutine;
			if (other != null)
				return other.m_done;
			PropertyInfo is_done = isDoneProperty(waiting_for.GetType());
			if (is_done != null)
			{
				try
				{
					return (bool)is_done.GetValue(waiting_for);
				}
				catch (Exception e)
				{
					logException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
					return true;
				}
			}
			return true;
		}

		static readonly ConcurrentDictionary<Type, PropertyInfo> s_is_done = new ConcurrentDictionary<Type, PropertyInfo>();

		// Objects that load in the background (WWW and the like) are waited for through their isDone.
		static PropertyInfo isDoneProperty(Type type)
		{
			return s_is_done.GetOrAdd(type, t =>
			{
				PropertyInfo property = t.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
				return property != null && property.PropertyType == typeof(bool) && property.GetIndexParameters().Length == 0 ? property : null;
			});
		}

		internal static void stopCoroutines(MonoBehaviour owner, IEnumerator routine, Coroutine handle, string method_name)
		{
			lock (s_lock)
				foreach (Coroutine coroutine in s_coroutines)
					if (ReferenceEquals(coroutine.m_owner, owner) && !coroutine.m_done
						&& ((routine != null && ReferenceEquals(coroutine.m_routine, routine))
							|| (handle != null && ReferenceEquals(coroutine, handle))
							|| (method_name != null && coroutine.m_method_name == method_name)))
						coroutine.m_done = true;
		}

		internal static void stopAllCoroutines(MonoBehaviour owner)
		{
			lock (s_lock)
				foreach (Coroutine coroutine in s_coroutines)
					if (ReferenceEquals(coroutine.m_owner, owner))
						coroutine.m_done = true;
		}

		// ---- Invoke timers (scaled loop time)

		internal static void addInvoke(MonoBehaviour owner, string method_name, float time)
		{
			lock (s_lock)
				s_invokes.Add(new InvokeTimer { owner = owner, method_name = method_name, due = s_time + time });
		}

		internal static void cancelInvoke(MonoBehaviour owner)
		{
			lock (s_lock)
				foreach (InvokeTimer timer in s_invokes)
					if (ReferenceEquals(timer.owner, owner))
						timer.cancelled = true;
		}

		static void runInvokes()
		{
			InvokeTimer[] timers;
			lock (s_lock)
				timers = s_invokes.ToArray();
			foreach (InvokeTimer timer in timers)
			{
				if (timer.cancelled)
					continue;
				if (timer.owner.m_destroyed)
				{
					timer.cancelled = true;
					continue;
				}
				if (timer.due > s_time + time_epsilon)
					continue;
				timer.cancelled = true;
				MethodInfo method = findMethod(timer.owner.GetType(), timer.method_name, 0, null);
				if (method == null)
					Debug.LogError("Trying to Invoke method: " + timer.owner.GetType().Name + "." + timer.method_name + " couldn't be called.");
				else
					call(timer.owner, method, null);
			}
		}
	}
}
