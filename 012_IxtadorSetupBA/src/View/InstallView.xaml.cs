using System.Windows.Controls;
using System.Windows.Shell;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// Interaction logic for InstallView.xaml
    /// </summary>
    public partial class InstallView : UserControl
    {
        /// <summary>
        /// Shown when RootViewModel.State is DetectedAbsent.
        /// </summary>
        public InstallView()
        {
            this.InitializeComponent();
        }
    }
}
