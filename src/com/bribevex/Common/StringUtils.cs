/*
 * Static helpers for Unity UI strings. They cover rich-text wrappers (bold, italic, color, size,
 * quad image, link), conversion of the UI's own "<c=...&...>" markup and "#NNN" emoji codes into
 * those tags, and hand-written digit parsers that return sentinel values on bad input. There are
 * also concatenation helpers and MD5, hex and color conversions. Most concatenation helpers share
 * one static StringBuilder: each clears it and appends while holding s_StringBuilderLock, then
 * returns a fresh string. The parsers are reused by the markup converters, ToIntArray and
 * ToVector3, so their sentinels flow into those results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Common
{
	public static class StringUtils
	{
		public const string SystemQualityGreen = "#29E129";
		
		public const string SystemQualityRed = "#E12929";

		public const string SystemPaleYellow = "#C7B563";

		public const string SystemQualityYellow = "#FFCC00";

		public const string SystemQualityWhite = "#D1D1D1";

		public const string SystemQualityGray = "#909090";

		public const string SystemQualityBlue = "#2ECBFF";

		public const string SystemGray = "#909090";

		public const string SystemGrayNew = "#939191";
		
		public const string SystemPurple = "#D133FF";
		
		public const string SystemOrange = "#E69447";
		
		public const string SystemOrangeNew = "#D6A225";
		
		public const string SystemBlue = "#69A7FF";
		
		public const string SystemRed = "#FA5B71";
		
		public const string SystemRedNew = "#FC2020";

		public const string SystemWhite = "#FFFFFF";

		public const string JiBanWhite = "#DADADA";

		public const string JiBanGreen = "#51E845";
		
		public const string ToggleOff = "#83BC82";
		
		public const string TabString = "\t";

		public const string Colon = ":";

		public const string Divide = "/";

		public static readonly Color ColorGreen = new Color(0.16f, 0.88f, 0.16f);
		
		public static readonly Color ColorBlue = new Color(0.26f, 0.76f, 1.0f);
		
		public static readonly Color ColorPurple = new Color(0.82f, 0.2f, 1.0f);
		
		public static readonly Color ColorYellow = new Color(1.0f, 0.83f, 0.14f);
		
		public static readonly Color ColorRed = new Color(0.96f, 0.13f, 0.13f);
		
		public static readonly Color ColorGray = new Color(0.56f, 0.56f, 0.56f);
		
		public static readonly Color ColorOrange = new Color(1.0f, 0.47f, 0);
		
		public static readonly Color ColorWhite = new Color(1.0f, 1.0f, 1.0f);

		public static readonly string[] Diagonals = {"/", "\\"};

		public const string LeftDiagonal = Divide;

		public const string RightDiagonal = "\\";
		
		public const string Multiplicative = "x";

		public const string Percent = "%";

		public const string BracketSmallLeft = "(";

		public const string BracketSmallRight = ")";

		public const string BracketMiddleLeft = "[";

		public const string BracketMiddleRight = "]";

		public const string BracketBigLeft = "{";

		public const string BracketBigRight = "}";

		public const string Minus = "-";

		public const string Plus = "+";

		public const string Comma = ",";

		public const string CommaCh = "，";

		public const string Point = ".";
		
		public const string VerticalLine = "|";
		
		public const string UnderLine = "_";

		public const string Blank = " ";

		public const string Green = "#00FF00";

		public const string Red = "#FF0000";

		public const string Yellow = "#0000FF";

		public const string White = "#FFFFFF";

		public const string Black = "#000000";

		public const string LineBreakInUI = "#n";
		
		public const string LineEnding = "\n";

		public static readonly string[] LineEndings = {"\n", "\r\n"};

		public const string NewLine = "&n";

		public const string Star = "*";

		public const string WhiteSpace = " ";

		public const string CommnetLineKeywordString = "#";

		public const string MAX = "MAX";

		public const char StarChar = '*';

		public const char CommnetLineKeywordChar = '#';

		public const char TabChar = '\t';

		public const char VerticalLineChar = '|';

		public const char PercentChar = '%';

		public const char CommaChar = ',';

		public const char UnderLineChar = '_';

		public const char PointChar = '.';

		public const char WhiteSpaceChar = ' ';

		public const char DivideChar = '/';

		public const char RightDiagonalChar = '\\';

		public const char SemicolonChar = ';';

		private const int Wlenght = 5;

		private const int TWlenght = 6;

		private const int YLimit = 9;
		
		/// <summary>
		/// Shared scratch buffer for the concatenation helpers. Every user must hold
		/// s_StringBuilderLock and clear it before appending. Results leave through ToString, so
		/// the buffer's contents never escape.
		/// </summary>
		private static readonly StringBuilder s_StringBuilder = new StringBuilder();
		private static readonly object s_StringBuilderLock = new object();
		/// <summary>
		/// UTF-16 encoder (Encoding.Unicode) used only by GetEncoderLength.
		/// </summary>
		private static readonly System.Text.Encoder s_Encoder = Encoding.Unicode.GetEncoder();

		private const string TextBlankFormat = "<b>{0}</b>";
		private const string TextItalicFormat = "<i>{0}</i>";
		private const string TextColorFormat = "<color={1}>{0}</color>";
		private const string TextSizeFormat = "<size={1}>{0}</size>";
		private const string ImageFormat = "<quad name={0} size={1} width={2} />";
		private const string LinkFormat = "<a href={1}>[{0}]</a>";


		/// <summary>
		/// Matches a whole UI tag "&lt;c=attributes&amp;text&gt;", with group 1 holding the
		/// attributes and group 2 the text. The lazy quantifiers let several tags in one string
		/// match separately.
		/// </summary>
		private static readonly Regex _textRegex = new Regex("<c=(.+?)&(.+?)>", RegexOptions.Singleline);
		/// <summary>
		/// The array index selects the action in UITextToUnity: 0 color, 1 size, 2 bold, 3 italic.
		/// Every pattern needs its comma delimiters, so "b" and "i" are recognised only between two
		/// commas, i.e. after another attribute.
		/// </summary>
		private static readonly Regex[] _textRegexes = new[]
		{
			new Regex("c=#([0-9a-fA-F]+|red|green|blue|black|yellow|white),", RegexOptions.Singleline),
			new Regex("s=([0-9]+),", RegexOptions.Singleline),
			new Regex(",([b]+),", RegexOptions.Singleline),
			new Regex(",([i]+),", RegexOptions.Singleline),
		};

		/// <summary>
		/// A '#' followed by exactly three digits is an emoji code whose digits are a table id.
		/// </summary>
		private static readonly Regex _faceRegex = new Regex("#[0-9]{3}", RegexOptions.Singleline);

		public static string FormatBlank(this string text)
		{
			return string.Format(TextBlankFormat, text);
		}

		/// <summary>
		/// Truncates without rounding. For example, 123456 (6 digits) becomes "12W" by dropping the
		/// last four digits, and 1234567890 (10 digits) becomes Substring(0, 2) + "Y", i.e. "12Y".
		/// Values shorter than 5 digits (or 6 with isTenWan) come back unchanged, and a minus sign
		/// counts toward the length.
		/// </summary>
		public static string ShowMillionUnits(long number, bool isTenWan = false)
		{
  		    var us = number.ToString();
            // 判断是否大于
            if (!isTenWan && us.Length < 5 || isTenWan && us.Length < 6)
                return us;

            if (us.Length < 9)
                return us.Substring(0, us.Length + (isTenWan ? -4 : -4)) + "W";

            return us.Substring(0, us.Length - 9 + 1 ) + "Y";
		}

		/// <summary>
		/// Turns the W/Y suffix produced by ShowMillionUnits(long) into localized text. TextDict is
		/// called with the number minus its last character; W is checked before Y.
		/// </summary>
		public static string ShowMillionUnits(this string number)
		{
            // 处理空数据
			if (number == "")
			{
				LogManager.LogWarning("string is null");
				return "";
			}
			// 判断万单位
			if (number.Contains("W"))
				return ManagerMediator.TextDict.GetString(TextDictType.Wan, number.Substring(0, number.Length - 1));
			
			// 判断亿单位
            if (number.Contains("Y"))
				return ManagerMediator.TextDict.GetString(TextDictType.Yi, number.Substring(0, number.Length - 1));
	
			// 否则返回字符数字
			return number;
		}
        
		public static string FormatItalic(this string text)
		{
			return string.Format(TextItalicFormat, text);
		}

		public static string FormatColor(this string text, Color color)
		{
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}

			// ColorUtility gives "RRGGBB" without alpha, so transparency is dropped.
			return FormatColor(text, "#" + ColorUtility.ToHtmlStringRGB(color));
		}

		public static string FormatColor(this string text, string color)
		{
			// An empty text or color yields an empty string rather than the unwrapped text.
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(color))
			{
				return string.Empty;
			}

			return string.Format(TextColorFormat, text, color);
		}

		public static string FormatSize(this string text, int size)
		{
			// A non-positive size also yields an empty string, which removes the text entirely.
			if (string.IsNullOrEmpty(text) || size <= 0)
			{
				return string.Empty;
			}

			return string.Format(TextSizeFormat, text, size);
		}

		public static string FormatImage(this string text, int size, float width)
		{
			return string.Format(ImageFormat, text, size, width);
		}

		public static string FormatLink(this string text, string link)
		{
			return string.Format(LinkFormat, text, link);
		}

		/// <summary>
		/// Output is uppercase RRGGBBAA with no '#'. For example, ColorGreen (0.16, 0.88, 0.16, 1)
		/// rounds to 41, 224, 41, 255 and gives "29E029FF".
		/// </summary>
		public static string ColorToHex(Color color)
		{
			int r = Mathf.RoundToInt(color.r * 255.0f);
			int g = Mathf.RoundToInt(color.g * 255.0f);
			int b = Mathf.RoundToInt(color.b * 255.0f);
			int a = Mathf.RoundToInt(color.a * 255.0f);
			return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", r, g, b, a);
		}
		/// <summary>
		/// Reads exactly the ColorToHex format: four two-digit hex pairs RRGGBBAA with no '#'.
		/// Strings shorter than eight characters throw from Substring.
		/// </summary>
		public static Color HexToColor(this string hex)

		{

			var r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
			var g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
			var b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
			var a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
			
			float red = r / 255f;
			float green = g / 255f;
			float blue = b / 255f;
			float alpha = a / 255f;
			
			return new Color(red, green, blue, alpha);

		}

		// 将 UI string 中的 emoji 文本转为 LinkImage 文本
		public static string UIEmojiTextToLinkImageText(this string faceText)
		{
			// Each "#NNN" code is parsed to an id. Ids missing from the chat emoji table stay as
			// plain text, and known ones become a quad tag with the row's icon, size 28 and width
			// 1.
			MatchCollection matches = _faceRegex.Matches(faceText);
			foreach (Match match in matches)
			{
				string index = match.Groups[0].ToString();
				int id = index.Substring(1, 3).ToInt();
				if (!ManagerMediator.DataManager.IsTableContainsRow<TableTemplateChatEmoji>(id))
				{
					continue;
				}

				string icon = ManagerMediator.DataManager.GetTableData<TableTemplateChatEmoji>(id).Icon;
				// Replace swaps every occurrence of this code, so a repeated code is fully handled
				// on its first match and later matches find nothing left.
				faceText = faceText.Replace(index, FormatImage(icon, 28, 1.0f));
			}

			return faceText;
		}

		/// <summary> 获取表情数量 </summary>
		public static int GetUIEmojiTextToLinkImageCount(this string faceText)
		{
			// Counts every "#NNN" code, including ids absent from the emoji table, so it can
			// exceed the number of images UIEmojiTextToLinkImageText produces.
			return _faceRegex.Matches(faceText).Count;
		}

		//屏蔽emoji
		public static string EmojiShield(this string sourceText)
		{
			// \p{Cs} matches UTF-16 surrogate code units, so every character outside the Basic
			// Multilingual Plane (most emoji) is removed as a pair.
			return Regex.Replace(sourceText, @"\p{Cs}", "");
		}
		//获取字符串宽度
		public static void GetStrWight(this string sourceText,string fontPath,int fontSize,Action<int> action = null)
		{

			// The width arrives asynchronously through the callback once the font loads. If
			// loading fails the callback still runs, with 0.
			RFontLoader.Load(fontPath,delegate(bool isOk, Font obj)
			{
				int wight = 0;
				if (isOk && null != obj)
				{
					// Asks the font to rasterise the glyphs at this size first, so
					// GetCharacterInfo has data for each character. Widths are the sum of
					// per-character advances.
					obj.RequestCharactersInTexture(sourceText, fontSize, FontStyle.Normal);
					for (int i = 0; i < sourceText.Length; i++)
					{
						obj.GetCharacterInfo(sourceText[i], out CharacterInfo characterInfo, fontSize);
						wight += characterInfo.advance;
					}
				}
				if (action != null)
				{
					action(wight);
				}
			},true);
		}

		/// <summary>
		/// 对字符串进行截取输出，如果最近3位中含有'\n',则停止返回，确保'\n'和颜色标记符号不冲突导致颜色不可用
		/// </summary>
		/// <param name="startIndex">检索字符串的起始ascii值的索引</param>
		/// <param name="lenght">预期截取字符串长度，-1表示不做截取</param>
		public static string InterceptionCompleteText(this string faceText, int startIndex, int lenght)
		{
			if (startIndex >= faceText.Length)
			{
				LogManager.LogError("startIndex >= faceText.Length");
				return string.Empty;
			}

			// A negative length means "to the end"; otherwise the length is clamped to the
			// characters remaining after startIndex.
			int trueLen = lenght < 0 ? faceText.Length - startIndex : Math.Min(lenght, faceText.Length - startIndex);
			string tempText = faceText.Substring(startIndex, trueLen);
				
			var backIndex = trueLen;
			var charArray = tempText.ToCharArray();
			// Only the last three characters are scanned for '#'. The cut happens at the first '#'
			// found there. Example: "abc#n" with start 0 and length 5 scans indices 2 to 4, finds
			// '#' at 3, and returns "abc".
			var backStart = Math.Max(trueLen - 3, 0);
			for (var i = backStart; i < charArray.Length; i++)
			{
				if (charArray[i] != CommnetLineKeywordChar) continue;
				backIndex = i;
				break;
			}
			
			return new string(charArray, 0, backIndex);
		}

		/// <summary>
		/// 去掉所有的空格
		/// </summary>
		/// <param name="sourcestr"></param>
		/// <returns></returns>
		public static string FilterSpaceStr(string sourcestr)
		{
			// \s also covers tabs and line breaks, so every kind of whitespace is removed, not
			// just spaces.
			Regex reg = new Regex(@"\s{1,}", RegexOptions.IgnoreCase);
			return reg.Replace(sourcestr, string.Empty).Trim();
		}

		/// <summary> 将 UI string 转为 Text string </summary>
		public static string UITextToUnity(this string outputText)
		{
			MatchCollection tags = _textRegex.Matches(outputText);
			foreach (Match tag in tags)
			{
				// Starts from the tag's inner text; each attribute found then wraps it, color
				// innermost and italic outermost.
				string result = tag.Groups[2].ToString();
				for (int j = 0; j < _textRegexes.Length; j++)
				{
					// The attribute patterns run against the whole tag text. Example:
					// "<c=c=#FF0000,s=20,b,&Hi>" becomes
					// "<b><size=20><color=#FF0000>Hi</color></size></b>".
					MatchCollection matches = _textRegexes[j].Matches(tag.ToString());
					foreach (Match match in matches)
					{
						Group group = match.Groups[1];
						switch (j)
						{
							case 0:
								result = result.FormatColor("#" + group);
								break;
							case 1:
								result = result.FormatSize(group.ToString().ToInt());
								break;
							case 2:
								result = result.FormatBlank();
								break;
							case 3:
								result = result.FormatItalic();
								break;
							default:
								break;
						}
					}
				}

				// Replaces every identical tag in the output, so duplicate tags are converted once
				// and later matches change nothing.
				outputText = outputText.Replace(tag.ToString(), result);
			}

			return outputText;
		}

		public static string KeywordShield(this string sourceText)
		{
			return sourceText;
		}

		//去掉颜色标志
		public static string ShieldColorChars(this string sourceText)
		{
			// Converts UI markup to Unity tags first, so colors from "<c=...>" are stripped too.
			// Only color tags with hex values or the six listed names are removed; size, bold and
			// italic tags remain.
			Regex coloeTag = new Regex("<color=#([0-9a-fA-F]+|red|green|blue|black|yellow|white)>|</color>", RegexOptions.Singleline);
			sourceText = coloeTag.Replace(sourceText.UITextToUnity(), "");

			return sourceText;
		}
		
		public static string GetBraceText(this string str)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				s_StringBuilder.Append(BracketSmallLeft);
				s_StringBuilder.Append(str);
				s_StringBuilder.Append(BracketSmallRight);

				return s_StringBuilder.ToString();
			}
		}

		public static string GetBlankText(string str1,string str2)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				s_StringBuilder.Append(str1);
				s_StringBuilder.Append(" ");
				s_StringBuilder.Append(str2);

				return s_StringBuilder.ToString();
			}
		}

		/// <summary>
		/// Wraps as a bracketed percentage: "50" gives "(50%)".
		/// </summary>
		public static string GetPerText(this string str)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				s_StringBuilder.Append(BracketSmallLeft);
				s_StringBuilder.Append(str);
				s_StringBuilder.Append(Percent);
				s_StringBuilder.Append(BracketSmallRight);

				return s_StringBuilder.ToString();
			}
		}
		

		/// <summary>
		/// Produces "(cur/max)", e.g. 3 and 10 give "(3/10)". GetDivideText gives "3/10" without
		/// brackets.
		/// </summary>
		public static string GetBracketsText(string sCur, string sMax)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				s_StringBuilder.Append(BracketSmallLeft);
				s_StringBuilder.Append(sCur);
				s_StringBuilder.Append(Divide);
				s_StringBuilder.Append(sMax);
				s_StringBuilder.Append(BracketSmallRight);

				return s_StringBuilder.ToString();
			}
		}
		
		public static string GetBracketsText(int iCur, int iMax)
		{
			return GetBracketsText(iCur.ToString(), iMax.ToString());
		}

		/// <summary>
		/// Uses square brackets: "x" gives "[x]".
		/// </summary>
		public static string GetBracketsText(this string sStr)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				s_StringBuilder.Append(BracketMiddleLeft);
				s_StringBuilder.Append(sStr);
				s_StringBuilder.Append(BracketMiddleRight);

				return s_StringBuilder.ToString();
			}
		}

		public static string GetDivideText(string sCur, string sMax)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				s_StringBuilder.Append(sCur);
				s_StringBuilder.Append(Divide);
				s_StringBuilder.Append(sMax);

				return s_StringBuilder.ToString();
			}
		}
		
		public static string GetDivideText(int iCur, int iMax)
		{
			return GetDivideText(iCur.ToString(), iMax.ToString());
		}

		public static string GetColonText(string sPre, string sStd)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				s_StringBuilder.Append(sPre);
				s_StringBuilder.Append(Colon);
				s_StringBuilder.Append(sStd);

				return s_StringBuilder.ToString();
			}
		}

		public static string AddText(string str1, string str2)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				s_StringBuilder.Append(str1);
				s_StringBuilder.Append(str2);

				return s_StringBuilder.ToString();
			}
		}
		
		/// <summary>
		/// For string arguments the compiler picks this overload over the object one. A null
		/// element appends nothing.
		/// </summary>
		public static string LinkText(params string[] strings)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}

				for (int i = 0, size = strings.Length; i < size; i++)
				{
					s_StringBuilder.Append(strings[i]);
				}

				return s_StringBuilder.ToString();
			}
		}

		/// <summary>
		/// The separator goes only between items: "," with "a", "b", "c" gives "a,b,c". No items
		/// give "", and one item gives that item alone.
		/// </summary>
		public static string LinkTextWithSplitString(string splitString, params string[] strs)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}

				for (int i = 0, size = strs.Length; i < size; i++)
				{
					if (0 != i)
					{
						s_StringBuilder.Append(splitString);
					}

					s_StringBuilder.Append(strs[i]);
				}

				return s_StringBuilder.ToString();
			}
		}

		public static string LinkTextWithSplitString(string splitString, List<string> strs)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}

				for (int i = 0, size = strs.Count; i < size; i++)
				{
					if (0 != i)
					{
						s_StringBuilder.Append(splitString);
					}

					s_StringBuilder.Append(strs[i]);
				}

				return s_StringBuilder.ToString();
			}
		}
		
		/// <summary>
		/// The end string follows every item, including the last: "; " with "a", "b" gives "a; b;
		/// ".
		/// </summary>
		public static string LinkTextWithEndString(string endString, params string[] strs)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}

				for (int i = 0, size = strs.Length; i < size; i++)
				{
					s_StringBuilder.Append(strs[i]);
					s_StringBuilder.Append(endString);	
				}

				return s_StringBuilder.ToString();
			}
		}

		/// <summary>
		/// Skips null entries; other objects are appended through their ToString.
		/// </summary>
		public static string LinkText(params object[] objects)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}

				for (int i = 0, size = objects.Length; i < size; i++)
				{
					if (null == objects[i])
					{
						continue;
					}
					
					s_StringBuilder.Append(objects[i]);	
				}

				return s_StringBuilder.ToString();
			}
		}

		public static bool ToBool(this string str)
		{
			try
			{
				// Convert.ToBoolean accepts "true"/"false" in any letter case. Anything else
				// throws and is logged, and false is returned.
				return Convert.ToBoolean(str);
			}
			catch (Exception e)
			{
				LogManager.LogError(e, " StringToBool error from ", str);
				return false;
			}
		}

		/// <summary>
		/// Parses an optional leading '-' followed by ASCII digits only. A '-' after the first
		/// position logs and returns -1, and any other character returns -1 without logging, so a
		/// genuine "-1" cannot be told apart from a failure. An empty string gives 0, and there is
		/// no overflow check. Example: "-42" sets isPos false, then accumulates 4 and 42, and
		/// returns -42.
		/// </summary>
		public static int ToInt(this string str)
		{
			int value = 0;
			bool isPos = true;

			for (int i = 0; i < str.Length; i++)
			{
				if (str[i] == Char.Parse(Minus))
				{
					if (0 == i)
					{
						isPos = false;
					}
					else
					{
						LogManager.LogError(" StringToInt error from ", str);
						return -1;
					}
				}
				else
				{
					// Subtracting 48 ('0') maps '0'..'9' to 0..9; everything else falls outside
					// that range.
					int ascii = str[i] - 48;
					if (ascii < 0 || ascii > 9)
					{
						return -1;
					}

					value = value * 10 + ascii;
				}
			}

			if (!isPos)
			{
				value = -value;
			}

			return value;
		}
		
		/// <summary>
		/// Same rules as ToInt, but failure returns false, so -1 can be parsed. On failure, value
		/// keeps the digits accumulated so far, and an empty string returns true with 0.
		/// </summary>
		public static bool TryToInt(this string str, out int value)
		{
			value = 0;
			bool isPos = true;

			for (int i = 0; i < str.Length; i++)
			{
				if (str[i] == Char.Parse(Minus))
				{
					if (0 == i)
					{
						isPos = false;
					}
					else
					{
						LogManager.LogError(" StringTryToInt error from ", str);
						return false;
					}
				}
				else
				{
					int ascii = str[i] - 48;
					if (ascii < 0 || ascii > 9)
					{
						return false;
					}

					value = value * 10 + ascii;
				}
			}

			if (!isPos)
			{
				value = -value;
			}

			return true;
		}

		public static int[] ToIntArray(this string str, string splitString)
		{
			try
			{
				if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(splitString))
				{
					return new int[0];
				}
				
				// Splits on the whole separator string. Example: "1,,2" with "," gives [1, 0, 2];
				// the empty piece is logged and ToInt("") gives 0. A non-numeric piece becomes -1.
				string[] arr = str.Split(new[] {splitString}, StringSplitOptions.None);
				int[] retArr = new int[arr.Length];
				for (int i = 0; i < arr.Length; i++)
				{
					if (string.IsNullOrEmpty(arr[i]))
					{
						LogManager.LogError("Can't convert [",str,"] to int array");
					}
					retArr[i] = arr[i].ToInt();
				}

				return retArr;
			}
			catch (Exception e)
			{
				LogManager.LogError("Can't convert [",str,"] to int array ",e);
			}

			return new int[0];
		}

		/// <summary>
		/// Any '-' logs and returns uint.MaxValue, and other non-digits return it silently. ToULong
		/// follows the same scheme with ulong.MaxValue.
		/// </summary>
		public static uint ToUInt(this string str)
		{
			uint value = 0;

			for (int i = 0; i < str.Length; i++)
			{
				if (str[i] == Char.Parse(Minus))
				{
					LogManager.LogError(" ToUInt error from ", str);
					return uint.MaxValue;
				}

				int ascii = str[i] - 48;
				if (ascii < 0 || ascii > 9)
				{
					return uint.MaxValue;
				}

				value = value * 10 + (uint) ascii;
			}

			return value;
		}

		/// <summary>
		/// Same algorithm as ToInt on a long accumulator, again with -1 as the failure value.
		/// </summary>
		public static long ToLong(this string str)
		{
			long value = 0;
			bool isPos = true;

			for (int i = 0; i < str.Length; i++)
			{
				if (str[i] == Char.Parse(Minus))
				{
					if (0 == i)
					{
						isPos = false;
					}
					else
					{
						LogManager.LogError(" ToLong error from ", str);
						return -1;
					}

				}
				else
				{
					int ascii = str[i] - 48;
					if (ascii < 0 || ascii > 9)
					{
						return -1;
					}

					value = value * 10 + ascii;
				}
			}

			if (!isPos)
			{
				value = -value;
			}

			return value;
		}

		public static ulong ToULong(this string str)
		{
			ulong value = 0;

			for (int i = 0; i < str.Length; i++)
			{
				if (str[i] == Char.Parse(Minus))
				{
					LogManager.LogError(" ToULong error from ", str);
					return ulong.MaxValue;
				}

				int ascii = str[i] - 48;
				if (ascii < 0 || ascii > 9)
				{
					return ulong.MaxValue;
				}

				value = value * 10 + (ulong) ascii;
			}

			return value;
		}

		/// <summary>
		/// Digits before '.' build the integer part. After '.', factor starts at 0.1 and each digit
		/// adds digit × factor, then shrinks factor tenfold. Example: "-1.25" gives 1, then 1.2,
		/// then 1.25, and is negated. Exponents or other characters return -1.
		/// </summary>
		public static float ToFloat(this string str)
		{
			float value = 0.0f;
			bool isPos = true;
			float factor = 0.0f;

			for (int i = 0; i < str.Length; i++)
			{
				if (str[i] == Char.Parse(Minus))
				{
					if (0 == i)
					{
						isPos = false;
					}
					else
					{
						LogManager.LogError(" ToFloat error from ", str);
						return -1.0f;
					}
				}
				else if (str[i] == Char.Parse(Point))
				{
					factor = 0.1f;
				}
				else
				{
					int ascii = str[i] - 48;
					if (ascii < 0 || ascii > 9)
					{
						return -1;
					}

					if (MathUtils.IsEqual(factor, 0))
					{
						value = value * 10 + ascii;
					}
					else
					{
						value += ascii * (factor);
						factor *= 0.1f;
						// Parsing stops once MathUtils.IsEqual reports factor equal to 0.000001.
						// With exact tenfold steps that is after the fifth fractional digit.
						if (MathUtils.IsEqual(factor, 0.000001f))
						{
							break;
						}
					}
				}
			}

			if (!isPos)
			{
				value = -value;
			}

			return value;
		}

		/// <summary>
		/// Accepts a leading '-', any '.' characters and digits. An empty string or a lone "-"
		/// counts as numeric.
		/// </summary>
		public static bool IsNumeric(this string str)
		{
			for (int i = 0; i < str.Length; i++)
			{
				if (str[i] == Char.Parse(Minus))
				{
					if (0 != i)
					{
						LogManager.LogWarning("IsNumeric StringToInt error from ", str);
						return false;
					}
				}
				else if(str[i] == Char.Parse(Point))
				{
				}
				else
				{
					int ascii = str[i] - 48;
					if (ascii < 0 || ascii > 9)
					{
						return false;
					}
				}
			}

			return true;
		}
		public static string ToLimitedPrecisionDecimalString(this string str, bool isFloatHighPrecision)
		{
			try
			{
				float value = str.ToFloat();
				// Goes through decimal to format with either up to seven or up to two fractional
				// digits, dropping trailing zeros. Example: "3.14159" without high precision gives
				// "3.14". Unparseable input arrives from ToFloat as -1 and prints "-1".
				return isFloatHighPrecision ? Convert.ToDecimal(value).ToString("#0.#######") : Convert.ToDecimal(value).ToString("#0.##");
			}
			catch (Exception e)
			{
				LogManager.LogError(e, " StringToLimitedPrecisionDecimalString error from ", str);
				return string.Empty;
			}
		}

		public static Vector3 ToVector3(this string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				LogManager.LogError("StringToVector3 error from ", str);
					return Vector3.zero;
			}

			// Expects exactly three comma-separated parts, e.g. "1,2.5,3". Any other count gives
			// Vector3.zero silently, and each part goes through ToFloat.
			string[] posStrList = str.Split(new[] {','});
			if (posStrList.Length != 3)
			{
				return Vector3.zero;
			}

			return new Vector3(posStrList[0].ToFloat(), posStrList[1].ToFloat(), posStrList[2].ToFloat());
		}

		/// <summary>
		/// Cache from enum type name (without namespace) to that enum's name→value map, filled
		/// lazily by ToEnum.
		/// </summary>
		private static readonly SortedDictionary<string, SortedDictionary<string, object>> _enumMaps = new SortedDictionary<string, SortedDictionary<string, object>>();

		public static T ToEnum<T>(this string str, T defaultEnum)
		{
			if (string.IsNullOrEmpty(str))
			{
				LogManager.LogError(" StringToEnum error from ", str);
				return defaultEnum;
			}

			try
			{
				// The map for a type is built once by TypeUtils and reused. A name missing from
				// the map returns defaultEnum without logging.
				string key = TypeUtils.GetTypeNameWithoutNamespace<T>();
				SortedDictionary<string, object> map;
				if (false == _enumMaps.TryGetValue(key, out map))
				{
					map = TypeUtils.GetEnumSortedDictionary<T>();
					_enumMaps.Add(key, map);
				}
				
				object retEnum;
				if (false == map.TryGetValue(str, out retEnum))
				{
					return defaultEnum;
				}
				
				return (T)retEnum;
			}
			catch (Exception e)
			{
				LogManager.LogError(e, " StringToEnum error from ", str);
				
				return defaultEnum;
			}
		}
		
		public static string TransformString(this string str)
		{
			// "&n" becomes a newline and "&r" becomes a space.
			return str.Replace(NewLine, LineEnding).Replace("&r"," ");
		}

		public static bool IsValidTabString(this string str)
		{
			// Treats both empty and the literal "-1" as no value.
			return false == string.IsNullOrEmpty(str) && false == "-1".Equals(str);
		}

		public static int CalcIndexCount(this string str, char value, int startIndex = 0)
		{
			int curIndex = str.IndexOf(value, startIndex);
			int count = 0;
			while (-1 != curIndex)
			{
				count++;
				// Steps past the character just found so IndexOf does not return the same position
				// again. Example: "a,b,c" with ',' counts 2.
				curIndex++;
				curIndex = str.IndexOf(value, curIndex);
			}

			return count;
		}
		
		public static string GetLastSplitString(this string str, char splitChar)
		{
			if (string.IsNullOrEmpty(str))
			{
				return string.Empty;
			}
			
			// Example: "a/b/c" with '/' gives "c". With no separator the whole string is returned,
			// and a trailing separator gives "".
			int index = str.LastIndexOf(splitChar);
			if (index < 0 || index > str.Length)
			{
				return str;
			}

			if (index != str.Length)
			{
				return str.Substring(index + 1, str.Length - index - 1);
			}

			return string.Empty;
		}

		public static string GetSplitStringExceptFirst(this string str, char splitChar)
		{
			if (string.IsNullOrEmpty(str))
			{
				return string.Empty;
			}
			
			// Example: "a/b/c" with '/' gives "b/c". Without the separator the string is returned
			// unchanged.
			int index = str.IndexOf(splitChar);
			if (index >= 0)
			{
				return str.Substring(index + 1);
			}
			
			return str;
		}

		public static string FormatUIString(this string format, params object[] args)
		{
			if (string.IsNullOrEmpty(format))
			{
				return string.Empty;
			}
			
			lock (s_StringBuilderLock)
			{
				s_StringBuilder.Remove(0, s_StringBuilder.Length);
				
				// Formats first and then turns every "#n" into "\n". Example: "Lv {0}#nHP" with 5
				// gives "Lv 5\nHP". A format exception propagates, and the lock is released on the
				// way out.
				s_StringBuilder.AppendFormat(format, args);
				s_StringBuilder.Replace(LineBreakInUI, LineEnding);
				
				return s_StringBuilder.ToString();
			}
		}

		public static string UndleLineToPascalName(string underLineName, int frontUpperCharCount = 1)
		{
			lock (s_StringBuilderLock)
			{
				if (string.IsNullOrEmpty(underLineName))
				{
					return string.Empty;
				}
				
				// Lowercases before capitalising, so "PLAYER_LEVEL_UP" gives "PlayerLevelUp".
				// Empty segments from doubled underscores contribute nothing.
				string[] names = underLineName.Trim().ToLowerInvariant().Split('_');
				for (int i = 0; i < names.Length; i++)
				{
					if (false == string.IsNullOrEmpty(names[i]))
					{
						if (0 == i)
						{
							// The first frontUpperCharCount characters of the first segment are
							// uppercased: 2 turns "ab_cd" into "ABCd". A count longer than that
							// segment throws from Substring.
							string formerFirstChar = names[i].Substring(0, frontUpperCharCount);
							// This calls the class's own Replace extension, which re-enters
							// s_StringBuilderLock on the same thread and clears the shared
							// builder. That is why the builder is cleared again only after this
							// loop.
							names[i] = names[i].Replace(formerFirstChar, formerFirstChar.ToUpperInvariant(), 0, formerFirstChar.Length);
						}
						else
						{
							names[i] = names[i].Replace(names[i][0].ToString(), names[i][0].ToString().ToUpperInvariant(), 0, 1);
						}
					}
				}
				
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				foreach (string name in names)
				{
					s_StringBuilder.Append(name);
				}
				
				return s_StringBuilder.ToString();
			}
		}

		/// <summary>
		/// Replaces oldStr only inside the range [index, index + count), letting callers change
		/// just the leading characters.
		/// </summary>
		public static string Replace(this string str, string oldStr, string newStr, int index, int count)
		{
			lock (s_StringBuilderLock)
			{
                s_StringBuilder.Remove(0, s_StringBuilder.Length);
				s_StringBuilder.Append(str);
				s_StringBuilder.Replace(oldStr, newStr, index, count);
				
				return s_StringBuilder.ToString();
			}
		}
		
		public static string GetMD5(string str)
		{
			// Hashes the UTF-8 bytes, giving 32 lowercase hex characters.
			return GetMD5(Encoding.UTF8.GetBytes(str));
		}

		public static string GetMD5(byte[] bytes)
		{
			using (var md5 = new MD5CryptoServiceProvider())
			{
				return GetMD5FromHash(md5.ComputeHash(bytes));
			}
		}

		public static string GetMD5FromHash(byte[] hashData)
		{
			lock (s_StringBuilderLock)
			{
				if (s_StringBuilder.Length > 0)
				{
					s_StringBuilder.Remove(0, s_StringBuilder.Length);
				}
				
				for (int i = 0; i < hashData.Length; i++)
				{
					// "x2" writes each byte as two lowercase hex digits, e.g. 0x0A as "0a".
					s_StringBuilder.Append(hashData[i].ToString("x2"));
				}

				return s_StringBuilder.ToString();
			}
		}
		
		public static string ArabNumberToChn(decimal arab)
		{
			// The first pass keeps only the captured b and z groups, dropping leading
			// non-significant characters and collapsing zero runs. The second pass maps each
			// remaining character to the lookup string by its code distance from '-': '-' is index
			// 0 and '0' is index 3.
			return Regex.Replace(Regex.Replace(arab.ToString(CultureInfo.InvariantCulture), @"((?<=-|^)[^1-9]*)|((?'z'0)[0A-E]*((?=[1-9])|(?'-z'(?=[F-L\.]|$))))|((?'b'[F-L])(?'z'0)[0A-L]*((?=[1-9])|(?'-z'(?=[\.]|$))))", "${b}${z}"), ".", m => "负 空零一二三四五六七八九空空空空空空空分角十百千万亿兆京垓秭穰"[m.Value[0] - '-'].ToString());
		}

		public static int GetEncoderLength(this string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return 0;
			}
			
			// UTF-16 uses two bytes per char, so the result is twice the char count: "abc" gives
			// 6. Flush true resets the shared encoder's state after each call.
			return s_Encoder.GetByteCount(str.ToCharArray(), 0, str.Length, true);
		}
	}
}
