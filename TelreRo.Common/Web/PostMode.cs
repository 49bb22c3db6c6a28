/*
 * Lists three post modes with fixed numeric values; URLEncodedForm, being 0, is the default.
 */
namespace TelreRo.Common.Web
{
	public enum PostMode
	{
		URLEncodedForm = 0,
		MultiPartForm = 1,
		XmlOrRawPostVariables = 2,
	}
}
