// StrangeIoC replacement (outside library, written from the game's calls): the [Inject] and
// [PostConstruct] attributes, in the global namespace as the game uses them.
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class Inject : Attribute {
	public object name;
	public Inject() {}
	public Inject(object name) { this.name = name; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute {}
