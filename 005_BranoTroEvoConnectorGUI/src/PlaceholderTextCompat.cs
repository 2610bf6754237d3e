// net48 only: .NET Framework and Mono have no TextBox.PlaceholderText, which two Designer files set.
// This extension property lets those lines compile unchanged; the text is kept but not drawn.
using System.Runtime.CompilerServices;

namespace BranoTro.Evo.ConnectorGUI
{
    internal static class PlaceholderTextCompat
    {
        private static readonly ConditionalWeakTable<TextBox, string> Texts = new();

        extension(TextBox textBox)
        {
            public string PlaceholderText
            {
                get => Texts.TryGetValue(textBox, out var text) ? text : "";
                set
                {
                    Texts.Remove(textBox);
                    Texts.Add(textBox, value);
                }
            }
        }
    }
}
