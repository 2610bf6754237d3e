// Stand-in for the MahApps.Metro window library, which no registry here serves. It gives the
// window class that 012's RootView derives from, under the XAML namespace it is declared with.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>A plain WPF window; the styled chrome of the real library is not rebuilt.</summary>
    public class MetroWindow : Window
    {
    }
}
