using System.Windows.Controls;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// Interaction logic for DowngradeView.xaml
    /// </summary>
    public partial class DowngradeView : UserControl
    {
        /// <summary>
        /// Shown when RootViewModel.State is DetectedNewer.
        /// </summary>
        public DowngradeView()
        {
            this.InitializeComponent();
        }
    }
}
