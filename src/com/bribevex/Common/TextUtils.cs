/*
 * Extension methods for UI Text: greying applies only to LinkImageText and refreshes it through
 * FontTextureChanged, while MakeAlpha rewrites just the color's alpha.
 */
using UnityEngine;
using UnityEngine.UI;

using com.bribevex.SDK.UI;

namespace com.bribevex.Common
{
	public static class TextUtils
	{
		public static void MakeGrey(this Text text, bool isGrey)
		{
			if (null == text)
			{
				return;
			}

			LinkImageText linkImageText = text as LinkImageText;
			if (linkImageText == null)
			{
				return;
			}
			linkImageText.IsGrey = isGrey;
			linkImageText.FontTextureChanged();
		}
		
		public static void MakeAlpha(this Text text, bool isAlpha = true, float alpha = 0.7f)
		{
			if (null == text)
			{
				return;
			}
			// alpha is the amount removed: the default 0.7 leaves 0.3 opacity, and isAlpha false
			// restores 1.0.
			text.color = new Color(text.color.r, text.color.g, text.color.b, isAlpha ? 1.0f - alpha : 1.0f);
		}
	}
}
