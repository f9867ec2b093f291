/*
 * An MVCSContext whose command binder is a SignalCommandBinder, so commands are bound to signals.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace CodenamePanda
{
	/// <summary>
	/// Context that maps signals, not events, to commands; launching it dispatches StartSignal.
	/// </summary>
	public class SignalContext : MVCSContext
	{
		public SignalContext(MonoBehaviour view) : base(view){}

		public SignalContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags){}

		protected override void addCoreComponents()
		{
			base.addCoreComponents();
			// The base call has already bound ICommandBinder to its own binder, so that binding is
			// removed before the signal binder is bound as a singleton.
			injectionBinder.Unbind<ICommandBinder>();
			injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
		}

		public override void Launch()
		{
			base.Launch();
			// StartSignal is only dispatched after the base launch.
			injectionBinder.GetInstance<StartSignal>().Dispatch();
		}
	}
}
