using System.Windows.Controls;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// Interaction logic for TrustedStorageView.xaml
    /// </summary>
    public partial class TrustedStorageView : UserControl
    {
        /// <summary>
        /// Shown when RootViewModel.State is TrustedStorageCheck.
        /// </summary>
        public TrustedStorageView()
        {
            this.InitializeComponent();
        }
    }
}
