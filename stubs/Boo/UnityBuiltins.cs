// Stand-in for UnityScript.Lang.UnityBuiltins (UnityScript's global parseInt/parseFloat), written
// for this project to run headless. A string that is not a number gives 0.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			int i;
			return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}

		/// <summary>Drops the fraction: 2.9 gives 2, -2.9 gives -2.</summary>
		public static int parseInt(float value) { return (int)value; }

		public static float parseFloat(string value)
		{
			float f;
			return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
		}

		public static float parseFloat(int value) { return value; }
	}
}
