// Stand-in for UnityScript.Lang.UnityBuiltins (UnityScript's runtime helpers): parseInt only.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// Reads the leading integer of the text, as UnityScript's parseInt does; no digits give 0.
		public static int parseInt(string value)
		{
			int i = 0, n = 0;
			value = value.Trim();
			bool minus = value.StartsWith("-");
			if (minus || value.StartsWith("+")) i++;
			for (; i < value.Length && char.IsDigit(value[i]); i++) n = n * 10 + (value[i] - '0');
			return minus ? -n : n;
		}
	}
}
