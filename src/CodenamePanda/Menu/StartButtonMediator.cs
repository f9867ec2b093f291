/*
 * Strange mediator with no members of its own; it only inherits Mediator behaviour.
 */
using strange.extensions.command.impl;
using strange.extensions.command.api;
using UnityEngine;
using strange.extensions.mediation.impl;
using CodenamePanda.Menu;

namespace CodenamePanda.Menu
{
	public class StartButtonMediator : Mediator
	{
	}
}
