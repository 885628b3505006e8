// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the game's script base; coroutines by IEnumerator or by method name.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Runtime.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Runtime.CallCoroutineMethod(this, methodName, value);
			if (routine == null)
				return null;
			return Runtime.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, methodName, null, null); }
		public void StopCoroutine(IEnumerator routine) { Runtime.StopCoroutines(this, null, routine, null); }
		public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutines(this, null, null, routine); }
		public void StopAllCoroutines() { Runtime.StopCoroutines(this, null, null, null); }

		public static void print(object message) { Debug.Log(message); }
	}
}
