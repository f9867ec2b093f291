/*
 * Static helpers that change only the alpha of a Material's or GUITexture's colour and keep its
 * RGB. The visibility variants map true to alpha 1 and false to alpha 0.
 */
using UnityEngine;

namespace CodenamePanda.Menu {

	public class RendererUtility {

		public static void SetMaterialVisibility(Material aMaterial, bool aIsVisible_boolean) {

			float aNewAlpha_float;

			if (aIsVisible_boolean) {

				aNewAlpha_float = 1.0f;

			} else {

				aNewAlpha_float = 0.0f;

			}

			SetMaterialAlpha(aMaterial, aNewAlpha_float);

		}

		public static void SetMaterialAlpha(Material aMaterial, float aNewAlpha_float) {

			Color aColor = aMaterial.color;
			// Color is a struct, so the new value has to be assigned back to the material for the
			// change to take effect.
			aColor = new Color(aColor.r, aColor.g, aColor.b, aNewAlpha_float);
			aMaterial.color = aColor;

		}

		public static void SetGUITextureVisibility(GUITexture aGUITexture, bool aIsVisible_boolean) {

			float aNewAlpha_float = 0.0f;
			
			if (aIsVisible_boolean) {
				
				aNewAlpha_float = 1.0f;

			} else {
				
				aNewAlpha_float = 0.0f;
				
			}
			
			Color aColor = aGUITexture.color;
			aColor = new Color(aColor.r, aColor.g, aColor.b, aNewAlpha_float);
			aGUITexture.color = aColor;

		}

	}

}
