/*
 * Failure view whose hyperlinks open through the operating system shell, with each navigation
 * marked as handled.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// Interaction logic for FailedView.xaml
    /// </summary>
    public partial class FailedView : UserControl
    {
        public FailedView()
        {
            this.InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // With UseShellExecute set to true, the URI opens in its default handler instead of
            // being started as a program.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
