using System.Windows.Controls;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// Interaction logic for UpgradeView.xaml
    /// </summary>
    public partial class UpgradeView : UserControl
    {
        /// <summary>
        /// Shown when RootViewModel.State is DetectedOlder.
        /// </summary>
        public UpgradeView()
        {
            this.InitializeComponent();
        }
    }
}
