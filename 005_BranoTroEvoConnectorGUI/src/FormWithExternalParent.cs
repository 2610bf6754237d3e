using BranoTro.Evo.WinApiUtils;


namespace BranoTro.Evo.ConnectorGUI
{
    /// <summary>
    /// This class represents a standard System.Windows.Forms.Form class, but which can be embedded on a different parent 
    /// Win32 Window. The class implements the IFormWithExternalParent interface to
    /// be able to close the window and integrate in the IMT embedding system. 
    /// Users can inherity this class for their own custom GUI windows
    /// </summary>
    public class FormWithExternalParent : Form, IFormWithExternalParent
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Parent's window handle (may be 0 for standalone execution)
        /// </summary>
        private readonly nint _parentWinHandle = IntPtr.Zero;

        /// <summary>
        /// This construor is needed to make proper use of Visual Studio's 
        /// Windows Forms designer support
        /// </summary>
        private FormWithExternalParent()
        {
#if NETFRAMEWORK
            NetFrameworkCompat.UseDesignFont(this);
#endif
            InitializeComponent();
        }

        /// <summary>
        /// standard constructor. Users should probably inherit from this class....
        /// </summary>
        /// <param name="parentWinHandle">parent win handle</param>
        protected FormWithExternalParent(nint parentWinHandle) : this()
        {
            _parentWinHandle = parentWinHandle;
        }

       
        /// <summary>
        /// implementation of IFormWithExternalParent.ShowForm, which first shows the window, then sets its parent to the 
        /// window 'owning' it, 
        /// resize and enter a GUI loop.
        /// </summary>
        void IFormWithExternalParent.ShowForm()
        {
            // Showing first creates and displays the window, so there is a live handle to move
            // under the host window.
            Show();
            WinHandleUtils.SetParent(Handle, _parentWinHandle );
            // After reparenting, the location is relative to the host's client area, so this puts
            // the form at its top-left corner.
            Location = new Point(0, 0);
            // Asks the host to fit its client area to the form's current outer size.
            WinHandleUtils.PostMsgRequestToResizeClientArea(_parentWinHandle, Width, Height);
            // Blocks and runs the message loop on the calling thread until the form closes.
            Application.Run(this);
        }

        /// <summary>
        ///  IFormWithExternalParent.CloseForm implementation. Before closing the window, its parentship is reset.
        /// </summary>
        void IFormWithExternalParent.CloseForm()
        {
            // Detaching first means the form is closed as a top-level window rather than as a
            // child of the host.
            WinHandleUtils.SetParent(Handle, IntPtr.Zero);
            Close();
        }


        /// <summary>
        /// implementation of IFormWithExternalParent.InvokeAction, which run a method
        /// in the window's context.
        /// </summary>
        void IFormWithExternalParent.InvokeAction(Action method)
        {
            // Calls made before the handle exists or after it is destroyed are silently dropped,
            // because Invoke would throw.
            if (IsHandleCreated)
            {
                Invoke(method);
            }
        }

        void IFormWithExternalParent.Resize(int width, int height)
        {
            // These set the outer size, borders included, not the client area.
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Text = "FormWithExternalParent";
        }

        #endregion
    }
}
