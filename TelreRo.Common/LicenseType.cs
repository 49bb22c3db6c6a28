/*
 * License states a caller can hold: demo, full, uninitialized or invalid.
 */
namespace TelreRo.Common {
	public enum LicenseType {
		Demo,
		Full,
		Uninitialized,
		Invalid
	}
}
