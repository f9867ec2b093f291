// StrangeIoC replacement (outside library, written from the game's calls): contexts and the
// ContextView. A context binds its view as CONTEXT_VIEW, runs mapBindings, postBindings, then
// Launch. The first context made while no other live one is first becomes Context.firstContext
// and owns the cross-context store; a context whose view is destroyed stops being first.
using UnityEngine;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.command.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

namespace strange.extensions.context.api {
	public enum ContextKeys { CONTEXT, CONTEXT_VIEW, CROSS_CONTEXT_DISPATCHER }

	public enum ContextStartupFlags { AUTOMATIC = 0, MANUAL_MAPPING = 1, MANUAL_LAUNCH = 2 }

	public interface IContext {
		object GetContextView();
		void AddView(object view);
		void RemoveView(object view);
		void Launch();
	}
}

namespace strange.extensions.context.impl {
	using strange.extensions.context.api;

	public class ContextView : MonoBehaviour {
		public IContext context { get; set; }

		protected virtual void OnDestroy() {
			if (context != null && Context.firstContext == context) Context.firstContext = null;
		}
	}

	public class Context : IContext {
		public static IContext firstContext;
		public object contextView;

		public Context(object view) : this(view, ContextStartupFlags.AUTOMATIC) {}

		public Context(object view, ContextStartupFlags flags) {
			Object owner = view as Object;
			contextView = view is Component ? ((Component)view).gameObject : view;
			if (firstContext == null || !IsLive(firstContext)) firstContext = this;
			addCoreComponents();
			instantiateCoreComponents();
			if ((flags & ContextStartupFlags.MANUAL_MAPPING) == 0) {
				mapBindings();
				postBindings();
				if ((flags & ContextStartupFlags.MANUAL_LAUNCH) == 0) Launch();
			}
		}

		private static bool IsLive(IContext context) {
			Object view = context.GetContextView() as Object;
			return view;
		}

		public object GetContextView() { return contextView; }

		protected virtual void addCoreComponents() {}
		protected virtual void instantiateCoreComponents() {}
		protected virtual void mapBindings() {}
		protected virtual void postBindings() {}
		public virtual void Launch() {}
		public virtual void AddView(object view) {}
		public virtual void RemoveView(object view) {}
	}

	public class CrossContext : Context {
		public IInjectionBinder injectionBinder { get; set; }

		public CrossContext(object view) : base(view) {}
		public CrossContext(object view, ContextStartupFlags flags) : base(view, flags) {}

		protected override void addCoreComponents() {
			InjectionBinder binder = new InjectionBinder();
			binder.crossContextBinder = firstContext == this ? new InjectionBinder() : ((InjectionBinder)((CrossContext)firstContext).injectionBinder).crossContextBinder;
			injectionBinder = binder;
			injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
		}
	}

	public class MVCSContext : CrossContext {
		public ICommandBinder commandBinder { get; set; }
		public IMediationBinder mediationBinder { get; set; }

		public MVCSContext(MonoBehaviour view) : base(view) {}
		public MVCSContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) {}

		protected override void addCoreComponents() {
			base.addCoreComponents();
			injectionBinder.Bind<IMediationBinder>().To<MediationBinder>().ToSingleton();
		}

		protected override void instantiateCoreComponents() {
			injectionBinder.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW);
			injectionBinder.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
			// StrangeIoC's MVCSContext binds ICommandBinder to its event command binder in
			// addCoreComponents. This stub binds none, so commandBinder stays null unless an
			// override of addCoreComponents has bound one before this runs.
			if (injectionBinder.GetBinding<ICommandBinder>() != null) commandBinder = injectionBinder.GetInstance<ICommandBinder>();
			mediationBinder = injectionBinder.GetInstance<IMediationBinder>();
		}

		public override void AddView(object view) { ((MediationBinder)mediationBinder).Mediate((View)view); }

		public override void RemoveView(object view) { ((MediationBinder)mediationBinder).Unmediate((View)view); }
	}
}
