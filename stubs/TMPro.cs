// Stand-in for TextMesh Pro (TMPro): labels keep their text and colour. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public void SetText(string value) { text = value; }

		/// <summary>{0}, {1}, {2} take the numbers; {0:2} shows two decimals, {0} none.</summary>
		public void SetText(string format, float arg0, float arg1 = 0f, float arg2 = 0f)
		{
			float[] args = { arg0, arg1, arg2 };
			text = System.Text.RegularExpressions.Regex.Replace(format, @"\{(\d)(?::(\d))?\}", m =>
				args[m.Groups[1].Value[0] - '0'].ToString("F" + (m.Groups[2].Success ? m.Groups[2].Value : "0"), System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TextMeshPro : TMP_Text { }
}
