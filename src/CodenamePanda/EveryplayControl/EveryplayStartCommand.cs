/*
 * Command run by StartSignal in the Everyplay context; its Execute does nothing.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.EveryplayControl
{
	public class EveryplayStartCommand : Command
	{
		public override void Execute ()
		{
		}
	}
}
