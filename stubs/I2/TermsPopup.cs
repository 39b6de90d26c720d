// Stand-in for I2 Localization: TermsPopup, the attribute that marks a string field as holding a term.
using System;

namespace I2.Loc
{
	[AttributeUsage(AttributeTargets.Field)]
	public class TermsPopup : Attribute
	{
	}
}
