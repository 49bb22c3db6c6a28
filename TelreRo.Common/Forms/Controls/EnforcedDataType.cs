/*
 * Lists three data type choices; Any is 0, so it is the enum's default value.
 */
namespace TelreRo.Common.Forms.Controls
{
	public enum EnforcedDataType
	{
		Any,
		Number,
		Decimal
	}
}
