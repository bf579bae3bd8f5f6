// Stand-in for MaldivesBinding, the platform binding that reports the device language as "ll_CC"
// (e.g. en_US); here it is the machine's UI culture (empty for the invariant culture).
using System.Globalization;

public static class MaldivesBinding
{
	public static string systemLanguage
	{
		get { return CultureInfo.CurrentUICulture.Name.Replace('-', '_'); }
	}
}
