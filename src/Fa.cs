/// <summary>
/// Shapes Persian text for a left-to-right Text: each letter takes its joined form and the string is reversed.
/// </summary>
public static class Fa {
	static string letters = "اآبپتثجچحخدذرزژسشصضطظعغفقکگلمنوهی";
	static int[] isolated = {0xFE8D, 0xFE81, 0xFE8F, 0xFB56, 0xFE95, 0xFE99, 0xFE9D, 0xFB7A, 0xFEA1, 0xFEA5, 0xFEA9, 0xFEAB, 0xFEAD, 0xFEAF, 0xFB8A, 0xFEB1, 0xFEB5, 0xFEB9, 0xFEBD, 0xFEC1, 0xFEC5, 0xFEC9, 0xFECD, 0xFED1, 0xFED5, 0xFB8E, 0xFB92, 0xFEDD, 0xFEE1, 0xFEE5, 0xFEED, 0xFEE9, 0xFBFC};
	// These letters join only to the letter before them, so they have no initial or medial form.
	static string rightJoining = "اآدذرزژو";

	public static string faConvert (string s) {
		string c = "";
		for (int i = 0; i < s.Length; i++) {
			int l = letters.IndexOf(s[i]);
			if (l < 0) {
				c = s[i] + c;
				continue;
			}
			bool before = i > 0 && letters.IndexOf(s[i - 1]) >= 0 && rightJoining.IndexOf(s[i - 1]) < 0;
			bool after = i < s.Length - 1 && letters.IndexOf(s[i + 1]) >= 0 && rightJoining.IndexOf(s[i]) < 0;
			c = (char)(isolated[l] + (after ? (before ? 3 : 2) : (before ? 1 : 0))) + c;
		}
		return c;
	}
}
