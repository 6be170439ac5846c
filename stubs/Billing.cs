// Stand-in for the store's billing service, which is not here: every purchase answers unpaid, unless a
// test's own code sets paid.
public static class Billing {
	public static bool paid;

	public static bool Purchase (string key, string item) {
		return paid;
	}
}
