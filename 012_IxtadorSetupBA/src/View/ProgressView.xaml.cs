using System.Windows.Controls;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// Interaction logic for ProgressView.xaml
    /// </summary>
    public partial class ProgressView : UserControl
    {
        /// <summary>
        /// Shown while RootViewModel.State is Applying.
        /// </summary>
        public ProgressView()
        {
            this.InitializeComponent();
        }
    }
}
