using System.Windows.Controls;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// Interaction logic for AppliedView.xaml
    /// </summary>
    public partial class AppliedView : UserControl
    {
        /// <summary>
        /// Shown when RootViewModel.State is Applied.
        /// </summary>
        public AppliedView()
        {
            this.InitializeComponent();
        }
    }
}
