using System.Windows.Controls;

namespace Ixtador.Setup.BA.View
{
    /// <summary>
    /// The part of RootView that shows the view of the current state.
    /// </summary>
    public class ViewPresenter : ContentControl
    {
        /// <summary>Null leaves the presenter empty.</summary>
        public void ShowView(UserControl view)
        {
            this.Content = view;
        }
    }
}
