using System.Windows.Controls;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// Interaction logic for ModifyView.xaml
    /// </summary>
    public partial class ModifyView : UserControl
    {
        /// <summary>
        /// Shown when RootViewModel.State is DetectedPresent.
        /// </summary>
        public ModifyView()
        {
            this.InitializeComponent();
        }
    }
}
