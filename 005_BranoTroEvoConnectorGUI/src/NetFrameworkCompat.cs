// net48 only (.NET Framework, and Mono here): what the dialogs use from .NET's WinForms that these lack.
namespace BranoTro.Evo.ConnectorGUI
{
    internal static class NetFrameworkCompat
    {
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
        /// TextBox.PlaceholderText, set by two Designer files: .NET Framework and Mono have no
        /// placeholder to draw, so the text is dropped.
        /// </summary>
        extension(TextBox textBox)
        {
            public string PlaceholderText { set { } }
        }
    }
}
