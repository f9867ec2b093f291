/*
 * Command that ShopContext binds to StartSignal; its Execute body is empty.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace CodenamePanda.Shop {
	public class ShopStartCommand : Command {
		
		public override void Execute() {		
		}
	}
}
