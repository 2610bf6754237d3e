/*
 * Hosts the installer's main window, bound to RootViewModel, and shows in viewPresenter whichever
 * inner view matches the view model's state. The constructor sets the DataContext before
 * InitializeComponent and hooks two events: Loaded closes the engine's splash screen and gives the
 * native window handle to the view model, and Closed shuts down the dispatcher. UpdateInnerView
 * asks the view model for the current view and displays it; RootViewModel queues this call on the
 * dispatcher when State changes. Each step is logged through IxtadorBA.DiagLog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using MahApps.Metro.Controls;

namespace Ixtador.Setup.BA
{
    /// <summary>
    /// The View attached to the RootViewModel, runs in the UI thread.
    /// </summary>
    public partial class RootView : MetroWindow
    {
        private RootViewModel viewModel;

        public RootView(RootViewModel viewModel)
        {
            IxtadorBA.DiagLog("RootView ctor: setting DataContext...");
            this.DataContext = viewModel;
            this.viewModel = viewModel;

            IxtadorBA.DiagLog("RootView ctor: hooking events...");
            this.Loaded += RootView_Loaded;
            this.Closed += (sender, e) =>
            {
                // Stopping the dispatcher once the window closes lets this UI thread's message
                // loop end.
                this.Dispatcher.InvokeShutdown();
            };

            IxtadorBA.DiagLog("RootView ctor: calling InitializeComponent()...");
            try
            {
                InitializeComponent();
                // This sits inside the try, so a failure to load the pack icon resource is also
                // logged and then rethrown.
                this.Icon = new BitmapImage(new Uri("pack://application:,,,/Resources/GeoStudio.ico"));
            }
            catch (Exception ex)
            {
                IxtadorBA.DiagLog($"RootView InitializeComponent FAILED: {ex}");
                // A bare throw keeps the original stack trace, so construction fails with the
                // logged exception.
                throw;
            }
            IxtadorBA.DiagLog("RootView ctor: InitializeComponent() done.");

            IxtadorBA.DiagLog("RootView ctor: complete (handle will be set on Loaded).");
        }

        private void RootView_Loaded(object sender, RoutedEventArgs e)
        {
            IxtadorBA.DiagLog("RootView_Loaded: CloseSplashScreen...");
            // Close splash screen now that the window is guaranteed to be visible and shown.
            IxtadorBA.Model.Engine.CloseSplashScreen();

            IxtadorBA.DiagLog("RootView_Loaded: getting window handle...");
            try
            {
                // The native handle exists only once the window has been created, so it is read
                // here and not in the constructor; until then ViewWindowHandle holds IntPtr.Zero.
                viewModel.ViewWindowHandle = new WindowInteropHelper(this).Handle;
                IxtadorBA.DiagLog($"RootView_Loaded: handle = 0x{viewModel.ViewWindowHandle.ToInt64():X}");
            }
            catch (Exception ex)
            {
                // The error is only logged, so the window stays open and ViewWindowHandle keeps
                // its previous value.
                IxtadorBA.DiagLog($"RootView_Loaded: handle failed: {ex}");
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove throws unless the left button is still down, so any exception is
                // ignored and a click that ends early does not break the window.
                try { this.DragMove(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Updates the view inside the presenter based on the new state of the view model.
        /// </summary>
        public void UpdateInnerView()
        {
            IxtadorBA.DiagLog("UpdateInnerView: getting current view...");
            try
            {
                var view = viewModel.GetCurrentView();
                // The view is null for any state that GetCurrentView does not map, and ShowView is
                // called with that null.
                IxtadorBA.DiagLog($"UpdateInnerView: view={view?.GetType().Name ?? "null"}");
                this.viewPresenter.ShowView(view);
                IxtadorBA.DiagLog("UpdateInnerView: ShowView done.");
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failing view swap does not escape
                // the dispatcher callback that called this method.
                IxtadorBA.DiagLog($"UpdateInnerView EXCEPTION: {ex}");
            }
        }
    }
}
