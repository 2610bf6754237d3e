using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// Interaction logic for LanguageSelectionView.xaml
    /// </summary>
    public partial class LanguageSelectionView : UserControl
    {
        public LanguageSelectionView()
        {
            this.InitializeComponent();

            // Set keyboard focus to the last interactive element when the view is shown
            // so keyboard users can start interacting immediately.
            this.Loaded += (sender, e) =>
            {
                // Runs on every Loaded, so focus resets to the last element each time the view is
                // shown again.
                this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Last));
            };
        }
    }
}
