// Stand-in for the Unity engine's native core (Unity engine): the scene's objects, life-cycle messages by reflection, coroutines, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Object> PendingDestroy = new List<Object>();
		internal static string CurrentScene = "";

		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static readonly Assembly s_stubs = typeof(Runtime).Assembly;

		// ---------- registry ----------

		internal static void Register(GameObject go) { Objects.Add(go); }

		static readonly Dictionary<string, Type> s_componentTypes = new Dictionary<string, Type>();

		// The component class of that name in the loaded assemblies, or null.
		internal static Type FindType(string name)
		{
			Type found;
			if (s_componentTypes.TryGetValue(name, out found))
				return found;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic)
					continue;
				Type[] types;
				try { types = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t))
						found = t;
			}
			return s_componentTypes[name] = found;
		}

		internal static IEnumerable<Component> SceneComponents(Type type)
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_components.ToArray())
					if (!c.m_destroyed && type.IsInstanceOfType(c))
						yield return c;
			}
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name != null && name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
				foreach (GameObject go in Objects)
					if (go.m_transform.m_parent == null && go.name == parts[0] && go.activeInHierarchy)
					{
						Transform t = go.m_transform.Find(parts[1]);
						if (t != null && t.m_gameObject.activeInHierarchy)
							return t.m_gameObject;
					}
				return null;
			}
			foreach (GameObject go in Objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		internal static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in Objects)
				if (go.m_transform.m_parent == null)
					roots.Add(go);
			return roots;
		}

		// ---------- messages ----------

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + parameters;
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				if (found != null)
					break;
			}
			s_methods[key] = found;
			return found;
		}

		internal static object Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError((e.InnerException ?? e).ToString());
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
			return null;
		}

		// Calls a life-cycle message (no argument) if the component's class declares it.
		internal static object Call(Object c, string message)
		{
			MethodInfo m = FindMethod(c.GetType(), message, 0);
			return m == null ? null : Invoke(c, m, null);
		}

		internal static void Call(Object c, string message, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), message, 1);
			if (m != null)
				Invoke(c, m, new object[] { arg });
		}

		internal static bool SendMessage(GameObject go, string methodName, object value)
		{
			if (go.m_destroyed || !go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_destroyed)
					continue;
				MethodInfo m1 = FindMethod(c.GetType(), methodName, 1);
				MethodInfo m0 = FindMethod(c.GetType(), methodName, 0);
				if (m1 != null && (value != null || m0 == null))
				{
					Type p = m1.GetParameters()[0].ParameterType;
					object arg = value;
					if (arg == null && p.IsValueType)
						arg = Activator.CreateInstance(p);
					if (arg != null && !p.IsInstanceOfType(arg))
					{
						Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + ": the argument is a " + arg.GetType().Name);
						received = true;
						continue;
					}
					Invoke(c, m1, new object[] { arg });
					received = true;
				}
				else if (m0 != null)
				{
					Invoke(c, m0, null);
					received = true;
				}
			}
			return received;
		}

		// ---------- components and life cycle ----------

		internal static object CreateInstance(Type type)
		{
			try
			{
				return Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		internal static Component AddComponent(GameObject go, Type type, bool wire)
		{
			return AddComponent(go, type, wire ? new List<Type>() : null);
		}

		static Component AddComponent(GameObject go, Type type, List<Type> chain)
		{
			if (go == null || go.m_destroyed)
				return null;
			if (type == typeof(Transform))
				return go.m_transform;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters)
			{
				Debug.LogError("AddComponent: '" + type.Name + "' can not be added as a component");
				return null;
			}
			Component c;
			try
			{
				c = (Component)CreateInstance(type);
			}
			catch (Exception e)
			{
				Debug.LogError((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
				return null;
			}
			c.m_gameObject = go;
			go.m_components.Add(c);
			if (c is MonoBehaviour && !go.m_isAsset)
				Scripts.Add((MonoBehaviour)c);
			if (chain != null)
			{
				chain.Add(type);
				Wire(c, chain);
				chain.RemoveAt(chain.Count - 1);
			}
			if (go.activeInHierarchy)
				Awaken(c);
			return c;
		}

		static bool IsWirable(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		// The fields a scene or prefab would have filled in: blank objects for what is still null.
		static void Wire(Component c, List<Type> chain)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != s_stubs; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(c) != null)
						continue;
					Type ft = f.FieldType;
					try
					{
						if (IsWirable(ft))
						{
							if (ft.IsAbstract || ft.ContainsGenericParameters || chain.Contains(ft) || chain.Count >= 6)
								continue;
							GameObject child = new GameObject(f.Name, c.m_gameObject.m_isAsset);
							child.m_transform.SetParent(c.m_gameObject.m_transform, false);
							if (ft == typeof(GameObject))
								f.SetValue(c, child);
							else
								f.SetValue(c, AddComponent(child, ft, chain));
						}
						else if (ft.IsArray && ft.GetArrayRank() == 1)
							f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
							f.SetValue(c, Activator.CreateInstance(ft));
						else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft != typeof(string)
							&& (ft.Namespace == "UnityEngine" || ft.IsDefined(typeof(SerializableAttribute), false)) && ft.GetConstructor(Type.EmptyTypes) != null)
							f.SetValue(c, Activator.CreateInstance(ft));
					}
					catch (Exception e)
					{
						Debug.LogError(e.ToString());
					}
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static void Awaken(Component c)
		{
			if (c.m_awakened || c.m_destroyed)
				return;
			c.m_awakened = true;
			Call(c, "Awake");
			Behaviour b = c as Behaviour;
			if (b != null && b.m_enabled && !c.m_destroyed && c.m_gameObject.activeInHierarchy)
				Call(c, "OnEnable");
		}

		// After activeSelf or the parent changed: Awake/OnEnable or OnDisable below go.
		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive)
				return;
			if (now)
				ActivateTree(go);
			else
				DeactivateTree(go);
		}

		static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.m_components.ToArray())
			{
				if (c.m_destroyed || !go.activeInHierarchy)
					continue;
				if (!c.m_awakened)
					Awaken(c);
				else if (c is Behaviour && ((Behaviour)c).m_enabled)
					Call(c, "OnEnable");
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
				if (child.m_gameObject.m_activeSelf)
					ActivateTree(child.m_gameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (c.m_destroyed || !c.m_awakened)
					continue;
				if (c is Behaviour && ((Behaviour)c).m_enabled)
					Call(c, "OnDisable");
				if (c is MonoBehaviour)
					StopCoroutines((MonoBehaviour)c, null, null, null);
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
				if (child.m_gameObject.m_activeSelf)
					DeactivateTree(child.m_gameObject);
		}

		// ---------- destroy ----------

		internal static void DestroyLater(Object obj)
		{
			if (obj == null)
				return;
			if (!PendingDestroy.Contains(obj))
				PendingDestroy.Add(obj);
		}

		internal static void DestroyPending()
		{
			while (PendingDestroy.Count > 0)
			{
				Object o = PendingDestroy[0];
				PendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
					DeactivateTree(go);
				CallOnDestroy(go);
				if (go.m_transform.m_parent != null)
					go.m_transform.m_parent.m_children.Remove(go.m_transform);
				go.m_transform.m_parent = null;
				MarkDestroyed(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				if (c.m_awakened && c is Behaviour && ((Behaviour)c).m_enabled && c.m_gameObject.activeInHierarchy)
					Call(c, "OnDisable");
				if (c.m_awakened)
					Call(c, "OnDestroy");
				c.m_gameObject.m_components.Remove(c);
				Forget(c);
				return;
			}
			obj.m_destroyed = true;
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c.m_awakened && !c.m_destroyed)
					Call(c, "OnDestroy");
			foreach (Transform child in go.m_transform.m_children.ToArray())
				CallOnDestroy(child.m_gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.m_transform.m_children.ToArray())
				MarkDestroyed(child.m_gameObject);
			foreach (Component c in go.m_components.ToArray())
				Forget(c);
			go.m_destroyed = true;
			Objects.Remove(go);
		}

		static void Forget(Component c)
		{
			c.m_destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Scripts.Remove(mb);
				StopCoroutines(mb, null, null, null);
			}
		}

		// ---------- Instantiate ----------

		internal static Object Clone(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = (Object)CreateInstance(original.GetType());
				CopyFields(original, copy, original.GetType(), new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0, true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.m_gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			GameObject root = CopyObjects(source, null, map, pairs);
			root.name = source.name + "(Clone)";
			root.m_transform.m_localPosition = source.m_transform.position;
			root.m_transform.m_localRotation = source.m_transform.rotation;
			foreach (Component[] pair in pairs)
				CopyFields(pair[0], pair[1], pair[0].GetType(), map, 0, false);
			if (root.activeInHierarchy)
				ActivateTree(root);
			return go != null ? (Object)root : (Object)map[comp];
		}

		static GameObject CopyObjects(GameObject s, Transform parent, Dictionary<object, object> map, List<Component[]> pairs)
		{
			GameObject d = new GameObject(s.name, false);
			d.m_activeSelf = s.m_activeSelf;
			d.layer = s.layer;
			d.tag = s.tag;
			d.m_placeholder = s.m_placeholder;
			map[s] = d;
			map[s.m_transform] = d.m_transform;
			d.m_transform.m_localPosition = s.m_transform.m_localPosition;
			d.m_transform.m_localRotation = s.m_transform.m_localRotation;
			d.m_transform.m_localScale = s.m_transform.m_localScale;
			if (parent != null)
			{
				d.m_transform.m_parent = parent;
				parent.m_children.Add(d.m_transform);
			}
			foreach (Component c in s.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component n = (Component)CreateInstance(c.GetType());
				n.m_gameObject = d;
				if (n is Behaviour)
					((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				d.m_components.Add(n);
				if (n is MonoBehaviour)
					Scripts.Add((MonoBehaviour)n);
				map[c] = n;
				pairs.Add(new Component[] { c, n });
			}
			foreach (Transform child in s.m_transform.m_children)
				CopyObjects(child.m_gameObject, d.m_transform, map, pairs);
			return d;
		}

		// Unity copies the serialized fields: public or [SerializeField], of serializable types; the stand-ins' own classes copy all theirs.
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth, bool all)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject))
					break;
				bool stub = all || t.Assembly == s_stubs;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) && !stub || !IsSerializableType(f.FieldType))
						continue;
					if (!stub && !IsSerialized(f))
						continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t == typeof(object) || t.IsInterface || t.ContainsGenericParameters)
				return false;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			if (t.IsValueType)
				return !t.IsGenericType;
			return !t.IsGenericType && !t.IsAbstract && (t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
				return null;
			Type t = v.GetType();
			if (v is Object)
			{
				object mapped;
				return map.TryGetValue(v, out mapped) ? mapped : v;
			}
			if (t.IsValueType || v is string)
				return v;
			if (depth > 7)
				return null;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (v is IList && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					n.Add(CopyValue(e, map, depth + 1));
				return n;
			}
			object copy = CreateInstance(t);
			CopyFields(v, copy, t, map, depth + 1, t.Assembly == s_stubs);
			return copy;
		}

		// ---------- coroutines ----------

		internal static IEnumerator CallCoroutineMethod(MonoBehaviour owner, string methodName, object value)
		{
			MethodInfo m = FindMethod(owner.GetType(), methodName, value != null ? 1 : 0) ?? FindMethod(owner.GetType(), methodName, value != null ? 0 : 1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				args = new object[] { value != null ? value : (p.IsValueType ? Activator.CreateInstance(p) : null) };
			}
			return Invoke(owner, m, args) as IEnumerator;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if (owner == null || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner == null ? "null" : owner.name) + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_owner = owner;
			co.m_routine = routine;
			co.m_methodName = methodName;
			Coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.m_done)
			{
				bool more;
				try
				{
					more = co.m_routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
					more = false;
				}
				if (co.m_done)
					return;
				if (!more)
				{
					Finish(co);
					return;
				}
				object y = co.m_routine.Current;
				co.m_wait = y;
				co.m_yieldFrame = Time.frameCount;
				if (y is WaitForSeconds)
				{
					co.m_resumeTime = Time.time + ((WaitForSeconds)y).m_seconds;
					return;
				}
				if (y is CustomYieldInstruction)
				{
					if (((CustomYieldInstruction)y).keepWaiting)
						return;
					continue;
				}
				if (y is IEnumerator)
				{
					Coroutine nested = StartCoroutine(co.m_owner, (IEnumerator)y, null);
					if (nested == null)
						continue;
					co.m_wait = y = nested;
				}
				if (y is Coroutine)
				{
					if (((Coroutine)y).m_done)
						continue;
					return;
				}
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.m_done = true;
			Coroutines.Remove(co);
			foreach (Coroutine w in Coroutines.ToArray())
				if (!w.m_done && ReferenceEquals(w.m_wait, co))
					Step(w);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine, Coroutine coroutine)
		{
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (!ReferenceEquals(co.m_owner, owner))
					continue;
				if (methodName != null && co.m_methodName != methodName)
					continue;
				if (routine != null && !ReferenceEquals(co.m_routine, routine))
					continue;
				if (coroutine != null && !ReferenceEquals(co, coroutine))
					continue;
				co.m_done = true;
				Coroutines.Remove(co);
			}
		}

		internal static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (co.m_done)
					continue;
				object w = co.m_wait;
				bool ready;
				if (w is WaitForEndOfFrame)
					ready = endOfFrame;
				else if (endOfFrame)
					ready = false;
				else if (w is WaitForSeconds)
					ready = Time.time >= co.m_resumeTime && Time.frameCount > co.m_yieldFrame;
				else if (w is Coroutine)
					ready = ((Coroutine)w).m_done;
				else if (w is CustomYieldInstruction)
					ready = !((CustomYieldInstruction)w).keepWaiting;
				else if (w is AsyncOperation)
					ready = ((AsyncOperation)w).isDone;
				else
					ready = Time.frameCount > co.m_yieldFrame;
				if (ready)
					Step(co);
			}
		}
	}
}
