// Stand-in for UnityEngine.MonoBehaviour (Unity engine): coroutines and Invoke. The engine calls
// Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable and OnDestroy by name.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Engine.Invoke(this, methodName, null));
		}

		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(routine); }

		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(routine); }

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }

		private IEnumerator InvokeLater(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Engine.Invoke(this, methodName, null);
		}


	}
}
