/*
 * Process-wide message filter that swallows left-button double-click messages whose target window
 * is the one wrapped control. All other messages, and double-clicks on other controls, pass
 * through.
 */
namespace BranoTro.Evo.ConnectorGUI
{
    internal class DoubleClickSuppressor : IMessageFilter
    {
        private readonly Control _control;
        private const int WM_LBUTTONDBLCLK = 0x0203;

        public DoubleClickSuppressor(Control control)
        {
            _control = control;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDBLCLK && Control.FromHandle(m.HWnd) == _control)
            {
                // Suppress the message from being processed by the control
                return true;
            }

            return false;
        }
    }
}
