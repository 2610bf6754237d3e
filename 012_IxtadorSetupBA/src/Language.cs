/*
 * Holds a numeric language id and gets its display name from the localized string keyed by that
 * id.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Forms;

namespace Ixtador.Setup.BA
{
	public class Language
	{
		public Language(int langId)
		{
			LangId = langId;
		}

		public string DisplayName
		{
			get
			{
				// The name is looked up again on every read, so an id of 7 reads key
				// LanguageDescription_7.
				return IxtadorBA.GetLocalizedString($"LanguageDescription_{LangId}");
			}
		}

		public int LangId { get; private set; }
	}
}
