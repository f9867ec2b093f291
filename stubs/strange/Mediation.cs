// StrangeIoC replacement (outside library, written from the game's calls): views and mediators.
// A View registers in Awake with the context of the nearest ContextView above it, or in Start with
// the first context as a last try; it is injected, and each mediator bound to its type is added to
// its GameObject, injected (with the view) and registered. OnRemove runs when the view goes.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace strange.extensions.mediation.api {
	public interface IMediationBinding {
		IMediationBinding To<T>();
	}

	public interface IMediationBinder {
		IMediationBinding Bind<T>();
	}

	public interface IView {
		bool registeredWithContext { get; set; }
	}
}

namespace strange.extensions.mediation.impl {
	using strange.extensions.mediation.api;
	using strange.extensions.injector.api;

	public class View : MonoBehaviour, IView {
		public bool registeredWithContext { get; set; }
		public virtual bool autoRegisterWithContext { get { return true; } }
		internal IContext context;

		protected virtual void Awake() {
			if (autoRegisterWithContext && !registeredWithContext) bubbleToContext(false);
		}

		protected virtual void Start() {
			if (autoRegisterWithContext && !registeredWithContext) bubbleToContext(true);
		}

		protected virtual void OnDestroy() {
			if (registeredWithContext && context != null) context.RemoveView(this);
		}

		protected void bubbleToContext(bool finalTry) {
			IContext found = null;
			for (Transform t = transform; t != null && found == null; t = t.parent) {
				ContextView cv = t.gameObject.GetComponent<ContextView>();
				if (cv != null && cv.context != null) found = cv.context;
			}
			if (found == null && finalTry) found = Context.firstContext;
			if (found == null) return;
			context = found;
			registeredWithContext = true;
			found.AddView(this);
		}
	}

	public class Mediator : MonoBehaviour {
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		public virtual void PreRegister() {}
		public virtual void OnRegister() {}
		public virtual void OnRemove() {}
	}

	public class MediationBinding : IMediationBinding {
		internal readonly List<Type> mediators = new List<Type>();
		public IMediationBinding To<T>() { mediators.Add(typeof(T)); return this; }
	}

	public class MediationBinder : IMediationBinder {
		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

		public IMediationBinding Bind<T>() {
			MediationBinding binding;
			if (!bindings.TryGetValue(typeof(T), out binding)) bindings[typeof(T)] = binding = new MediationBinding();
			return binding;
		}

		public void Mediate(View view) {
			injectionBinder.Inject(view);
			MediationBinding binding;
			if (!bindings.TryGetValue(view.GetType(), out binding)) return;
			foreach (Type mediatorType in binding.mediators) {
				Mediator mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
				// StrangeIoC binds the view with ToInject(false), so the view is not injected
				// again. Here the fresh value binding is not yet marked injected, so the first
				// lookup of the view's type while injecting the mediator runs Inject on the view a
				// second time, [PostConstruct] methods included.
				injectionBinder.Bind(view.GetType()).ToValue(view);
				try {
					injectionBinder.Inject(mediator);
				} finally {
					injectionBinder.Unbind(view.GetType());
				}
				mediator.PreRegister();
				mediator.OnRegister();
			}
		}

		public void Unmediate(View view) {
			MediationBinding binding;
			if (!bindings.TryGetValue(view.GetType(), out binding)) return;
			foreach (Type mediatorType in binding.mediators) {
				Mediator mediator = view.gameObject.GetComponent(mediatorType) as Mediator;
				if (mediator != null) { mediator.OnRemove(); UnityEngine.Object.Destroy(mediator); }
			}
		}
	}
}
