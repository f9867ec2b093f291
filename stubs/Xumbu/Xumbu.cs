// Stand-in for the Xumbu XUI asset (an XML-laid-out GUI): no layout file is read and nothing is
// drawn. Components are kept by id, made on first lookup; listeners and effects are kept on them.
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Xumbu {
	public interface XMouseListener {}

	public interface XDropListener {
		void OnDrop(XDropEvent evt);
		void OnDragOver(Vector2 draggingPosition);
	}

	public class XActionEvent {
		public int Index { get; set; }
	}

	public class XDropEvent {
		public Vector2 DropPoint { get; set; }
		public object DraggedObject { get; set; }
		public int Index { get; set; }
		public XDynamicContainer DynamicContainer { get; set; }
	}

	public class XComponent {
		public readonly List<XMouseListener> mouseListeners = new List<XMouseListener>();
		public string Id { get; set; }
		public float RotationAngle { get; set; }
		public void AddMouseListener(XMouseListener listener) { mouseListeners.Add(listener); }
		public virtual void Repaint() {}
		public virtual void ActionEvent(XActionEvent evt) {}
	}

	public class XContainer : XComponent {}

	public class XDynamicContainer : XContainer {
		private readonly ArrayList targetList = new ArrayList();
		public IList GetTargetList() { return targetList; }
		/// <summary>No layout is drawn, so no point is over an item.</summary>
		public int GetIndexAtPoint(Vector2 point) { return -1; }
	}

	public class XButton : XComponent {
		public string Label { get; set; }
		public XButton(XuiManager gui, XContainer parent) { Label = ""; }
		protected virtual void InitAttributesLeftover(List<XmlAttribute> attributes) {}
	}

	public class XuiManager {
		private readonly Dictionary<string, XComponent> components = new Dictionary<string, XComponent>();
		public XuiManager(MonoBehaviour owner, string xmlPath) {}
		public XComponent findById(string id) {
			XComponent found;
			if (!components.TryGetValue(id, out found)) components[id] = found = new XDynamicContainer { Id = id };
			return found;
		}
	}

	public abstract class Xui_implementation : MonoBehaviour {
		public void StartXuiManager(XuiManager manager) { InitXui(manager); }
		public abstract void InitXui(XuiManager manager);
	}

	public abstract class XDragAndDrop : XMouseListener {
		private readonly Dictionary<XComponent, XDropListener> dropListeners = new Dictionary<XComponent, XDropListener>();
		public XDynamicContainer DynamicContainer { get; private set; }
		protected XDragAndDrop(XDynamicContainer container) { DynamicContainer = container; }
		public void AddDropListener(XComponent target, XDropListener listener) { dropListeners[target] = listener; }
		public abstract void OnOutVoidDrop(XDropEvent evt);
		public abstract void OnSelfDrop(XDropEvent evt, int targetIndex);
		public abstract void OnOutDrop(XDropEvent evt);
		public abstract void OnDrag(object obj);
	}

	public class XComponentDrag : XMouseListener {
		public XComponentDrag(XComponent component) {}
	}

	public class FadeOnMouseOver : XMouseListener {
		public FadeOnMouseOver(XComponent component, float from, float to) {}
	}

	public class StretchOnMouse : XMouseListener {
		public StretchOnMouse(XComponent component, float from, float min, float max) {}
	}

	public static class XComponentEffects {
		public static void Rotate(XComponent component, float turns) { component.RotationAngle += 360f * turns; }
	}
}
