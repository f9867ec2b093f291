/*
 * Inventory item with a name, an amount and an image resource path, plus two factories that return
 * ArrayLists of new items. An item built from a name alone keeps amount 0 and an empty ImagePath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xumbu;

public class Item
{

		private String itemname;
		private int amount;
		private string imagePath = string.Empty;

		public Item (String name, int amount)
		{
				this.itemname = name;
				this.amount = amount;
		}

		public Item (String name)
		{
				this.itemname = name;
		}

		public int Amount {
				get {
						return amount;
				}
				set {
						amount = value;
				}
		}

		public string Itemname {
				get {
						return itemname;
				}
				set {
						itemname = value;
				}
		}

		public static ArrayList createRandomItems ()
		{
				ArrayList retVal = new ArrayList ();
				// Nineteen items named "0" to "18", each with an amount from 0 to 99.
				for (int i = 0; i < 19; i++) {
						retVal.Add (new Item ("" + i, UnityEngine.Random.Range (0, 100)));
				}
				return retVal;
		}

		public static ArrayList createItems ()
		{
				ArrayList retVal = new ArrayList ();
				HashSet<string> names = new HashSet<string> ();
				UnityEngine.Object[] objects = Resources.LoadAll ("xui/Images/rpg");
				// Each loaded object is cast to Texture2D, so any other asset type in that folder
				// throws. The name is the text before the first underscore, so axe_2 gives axe;
				// only the first texture enumerated for each name becomes an Item, with an amount
				// from 1 to 99 and the full texture name in ImagePath.
				foreach (Texture2D tex in objects) {
						string name = tex.name.Split ('_') [0];
						if (!names.Contains (name)) {
								names.Add (name);
								Item item = new Item (name, UnityEngine.Random.Range (1, 100));
								item.ImagePath = "xui/Images/rpg/" + tex.name;
								retVal.Add (item);
						}
				}
				return retVal;
		}

		public override string ToString ()
		{
				return string.Format ("[Item: Itemname={0}]", Itemname);
		}

		public string ImagePath {
				get {
						return imagePath;
				}
				set {
						imagePath = value;
				}
		}
}
