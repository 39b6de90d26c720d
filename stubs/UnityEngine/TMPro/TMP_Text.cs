// Stand-in for TextMesh Pro: TMP_Text, TextMeshProUGUI and TextMeshPro keep their text and colour; SetText formats numbers as the library does.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		// The library rounds by adding half of the last kept digit, then truncating.
		static readonly float[] k_Power = { 5e-1f, 5e-2f, 5e-3f, 5e-4f, 5e-5f, 5e-6f, 5e-7f, 5e-8f, 5e-9f, 5e-10f };

		[SerializeField] protected string m_text = "";

		public virtual string text { get { return m_text; } set { m_text = value; } }

		public void SetText(string text) { this.text = text; }

		/// <summary>Unfilled placeholders get 255, as in the library.</summary>
		public void SetText(string text, float arg0) { SetText(text, arg0, 255f, 255f); }

		public void SetText(string text, float arg0, float arg1) { SetText(text, arg0, arg1, 255f); }

		/// <summary>Replaces {0}, {1}, {2} with the numbers, rounded to whole numbers, or to N decimals for {0:N}.</summary>
		public void SetText(string text, float arg0, float arg1, float arg2)
		{
			StringBuilder sb = new StringBuilder(text.Length + 8);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '{' && i + 2 < text.Length)
				{
					bool hasPrecision = text[i + 2] == ':' && i + 3 < text.Length;
					int precision = hasPrecision ? Math.Max(0, Math.Min(9, text[i + 3] - '0')) : 0;
					switch (text[i + 1] - '0')
					{
						case 0: AppendFloat(sb, arg0, precision); break;
						case 1: AppendFloat(sb, arg1, precision); break;
						case 2: AppendFloat(sb, arg2, precision); break;
					}
					i += hasPrecision ? 4 : 2;
					continue;
				}
				sb.Append(c);
			}
			this.text = sb.ToString();
		}

		static void AppendFloat(StringBuilder sb, double number, int precision)
		{
			if (number < 0)
			{
				sb.Append('-');
				number = -number;
			}
			number += k_Power[precision];
			double integer = Math.Truncate(number);
			sb.Append(((long)integer).ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (precision > 0)
			{
				sb.Append('.');
				number -= integer;
				for (int p = 0; p < precision; p++)
				{
					number *= 10;
					long d = (long)number;
					sb.Append((char)(d + '0'));
					number -= d;
				}
			}
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
		/// <summary>Nothing is drawn: no mesh to rebuild.</summary>
		public void ForceMeshUpdate() { }
	}

	public class TextMeshPro : TMP_Text { }
}
