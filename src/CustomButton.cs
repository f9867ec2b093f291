/*
 * Xumbu button that starts rotated by -10, uppercases its label once the leftover XML attributes
 * are handled, stretches under the mouse, and rotates again on each action event.
 */
using System;
using Xumbu;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class CustomButton : XButton
{
		public CustomButton (XuiManager gui, XContainer parent)
				: base (gui, parent)
		{
				// attribute example
				RotationAngle = -10f;
		}

		protected override void InitAttributesLeftover (List<XmlAttribute> attributes)
		{
				base.InitAttributesLeftover (attributes);
				Label = Label.ToUpper ();
				// mouselistener example
				AddMouseListener (new StretchOnMouse (this, 1f, 0.5f, 1.5f));
		}

		public override void Repaint ()
		{
				base.Repaint ();
		}

		public override void ActionEvent (XActionEvent evt)
		{
				base.ActionEvent (evt);
				XComponentEffects.Rotate(this, 2);
		}
}
