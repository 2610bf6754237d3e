// net48 only (.NET Framework, and Mono here): what the dialogs use from .NET's WinForms that these lack.
using System.Runtime.CompilerServices;

namespace BranoTro.Evo.ConnectorGUI
{
    internal static class NetFrameworkCompat
    {
        private static readonly ConditionalWeakTable<TextBox, string> PlaceholderTexts = new();

        /// <summary>
        /// The designers are laid out (AutoScaleDimensions 7x15) for .NET's 9pt default font; the
        /// 8.25pt default of .NET Framework and Mono scales every control down, and Mono then
        /// draws no button captions. Called before InitializeComponent.
        /// </summary>
        public static void UseDesignFont(Control control)
        {
            control.Font = new Font(FontFamily.GenericSansSerif, 9F);
        }

        /// <summary>
        /// TextBox.PlaceholderText, set by two Designer files: the text is kept but not drawn.
        /// </summary>
        extension(TextBox textBox)
        {
            public string PlaceholderText
            {
                get => PlaceholderTexts.TryGetValue(textBox, out var text) ? text : "";
                set
                {
                    PlaceholderTexts.Remove(textBox);
                    PlaceholderTexts.Add(textBox, value);
                }
            }
        }
    }
}
