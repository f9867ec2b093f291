/*
 * Example Xumbu screen: Start fills an inventory list and ten empty quick-start slots, then starts
 * a XuiManager on a layout XML. InitXui finds layout components by id and attaches drag, fade and
 * drop listeners. The nested handlers edit the shared inventory list through GetInventory and then
 * repaint, so later item button clicks log the edited entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using Xumbu;

public class ExampleXui : Xui_implementation
{

		private string xmlPath = "Assets/Xumbu User Interface/Xumbu User Interface _main/example/exampleLayout.xml";
		private ArrayList itemList = new ArrayList ();
		private ArrayList itemList2 = new ArrayList ();

		void Start ()
		{
				// Ten null entries, so this list starts at length ten with every slot empty.
				for (int i = 0; i < 10; i++) {
						itemList2.Add (null);
				}
				// Each createItems call builds fresh items, so the same set of names is appended
				// three times, every copy with its own random amount.
				for (int i = 0; i < 3; i++) {
						itemList.AddRange (Item.createItems ());
				}
				StartXuiManager (new XuiManager (this, xmlPath));
		}

		public override void InitXui (XuiManager manager)
		{
				// Referencing constant components
				XComponent theHungryComponent = manager.findById ("hungryBox");
				XDynamicContainer inventory = manager.findById ("inventoryDynContainer") as XDynamicContainer;
				XDynamicContainer qsContainer = manager.findById ("inventoryQuickstart") as XDynamicContainer;
				XComponent newNode = manager.findById ("draggableContainer");

				// setting listeners
				newNode.AddMouseListener (new XComponentDrag (newNode));

				// setting drag and drop
				InventoryDragAndDrop dragable = new InventoryDragAndDrop (inventory, this);
				// The drag handler listens on the inventory container, and each AddDropListener
				// call pairs a drop target component with the listener that handles drops on it.
				inventory.AddMouseListener (dragable);
				dragable.AddDropListener (theHungryComponent, new HungryContainer (this, theHungryComponent));
				dragable.AddDropListener (qsContainer, new QuickStartDrop (qsContainer, inventory));

				// other MouseListeners
				theHungryComponent.AddMouseListener (new FadeOnMouseOver (theHungryComponent, 1, 1.5f));
				// This second listener sits on the hungry box but fades the component with id
				// label, so hovering the box affects both.
				theHungryComponent.AddMouseListener (new FadeOnMouseOver (manager.findById ("label"), 0.6f, 2f));
		}

		// manager magic will call this method every time a button with action="myButton" is clicked
		public void OnAction_myButton (XActionEvent evt)
		{
				Debug.Log ("button clicked");
		}

		// manager magic will call this method every time a button with action="itemButton" is clicked
		public void OnAction_itemButton (XActionEvent evt)
		{
				// evt.Index indexes the inventory list; an entry nulled by HungryContainer joins
				// the string as empty, so only " selected" is logged.
				Debug.Log (itemList [evt.Index] + " selected");
		}

		/// <summary>
		/// Returns the field itself, not a copy, so the handlers below change itemList directly
		/// through it.
		/// </summary>
		public ArrayList GetInventory {
				get {
						return itemList;
				}
		}

		public ArrayList GetQuickstartItems ()
		{
				return itemList2;
		}


		public class QuickStartDrop : XDropListener
		{
				XDynamicContainer quickStartContainer;
				XDynamicContainer itemContainer;

				public QuickStartDrop (XDynamicContainer quickStartContainer, XDynamicContainer itemContainer)
				{
						this.quickStartContainer = quickStartContainer;
						this.itemContainer = itemContainer;
				}

				public void OnDrop (XDropEvent evt)
				{
						// A negative index means the drop point hit no slot, and nothing changes
						// or repaints.
						int index = quickStartContainer.GetIndexAtPoint (evt.DropPoint);
						if (index >= 0) {
								// The dragged object overwrites that slot, and the inventory entry
								// is not removed; both containers repaint even when nothing was
								// dragged.
								if (evt.DraggedObject != null) {
										quickStartContainer.GetTargetList () [index] = evt.DraggedObject;
								}
								itemContainer.Repaint ();
								quickStartContainer.Repaint ();
						}
				}

				public void OnDragOver (Vector2 dragginPosition)
				{
				}
		}

		public class HungryContainer : XDropListener
		{
				ExampleXui gui;
				XComponent hungryComponent;

				public HungryContainer (ExampleXui gui, XComponent theHungryComponent)
				{
						this.gui = gui;
						hungryComponent = theHungryComponent;
				}

				public void OnDrop (XDropEvent evt)
				{
						// Sets the dragged slot to null instead of removing it, so the positions
						// of the other inventory items do not shift.
						gui.GetInventory [evt.Index] = null;
						XComponentEffects.Rotate (hungryComponent, 5f);
						evt.DynamicContainer.Repaint ();
				}

				public void OnDragOver (Vector2 dragginPosition)
				{
				}

		}

		public class InventoryDragAndDrop : XDragAndDrop
		{

				ExampleXui xui;

				public InventoryDragAndDrop (XDynamicContainer container, ExampleXui xui)
						: base (container)
				{
						this.xui = xui;
				}

				public override void OnOutVoidDrop (XDropEvent evt)
				{
				}

				public override void OnSelfDrop (XDropEvent evt, int targetIndex)
				{
						// A negative target falls back to the last entry; an empty inventory makes
						// target -1, and the swap is skipped.
						int target = targetIndex >= 0 ? targetIndex : xui.GetInventory.Count - 1;

						// For example, dragging index 2 onto target 5 swaps those two entries, and
						// a targetIndex of -1 in a nine-item list swaps with index 8; the list
						// length never changes.
						if (evt.Index >= 0 && target >= 0) {
								object swapped = xui.GetInventory [target];
								xui.GetInventory [target] = xui.GetInventory [evt.Index];
								xui.GetInventory [evt.Index] = swapped;
								DynamicContainer.Repaint ();
						}
				}

				public override void OnOutDrop (XDropEvent evt)
				{
				}

				public override void OnDrag (object obj)
				{

				}
		}
}
