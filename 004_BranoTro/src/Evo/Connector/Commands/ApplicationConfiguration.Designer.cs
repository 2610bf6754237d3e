namespace BranoTro.Evo.Connector.Commands;

// .NET 6 Entry point targets .NetCore out of the box, we still need windows forms so we use the same entry point logic as 
static class ApplicationConfiguration
{
    /// <summary>
    ///  Initializes the application configuration.
    /// </summary>
    public static void Initialize()
    {
        // To customize application configuration such as set high DPI settings or default font,
        // see https://aka.ms/applicationconfiguration.
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        
        System.Windows.Forms.Application.SetHighDpiMode(System.Windows.Forms.HighDpiMode.SystemAware);
    }
}
