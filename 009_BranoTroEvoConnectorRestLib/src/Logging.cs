/*
 * Supplies one shared logger factory, created on first access, that writes to a log file under the
 * local application data folder with a timestamped one-line template.
 */
using Microsoft.Extensions.Logging;

namespace BranoTro.Evo.ConnectorRestLib;

public static class Logging
{
    private static ILoggerFactory? _factory;

    /// <summary>
    /// Gets the logger factory.
    /// </summary>
    public static ILoggerFactory Factory
    {
        get
        {
            // Later reads get the same factory back.
            if (_factory == null)
            {
                _factory = LoggerFactory.Create(builder =>
                {
                    builder.AddFile(@"%LOCALAPPDATA%\EvoConnector\evo-connector-rest-lib.log",
                        outputTemplate: "{Timestamp:HH:mm:ss} [{Level:u3}] ({SourceContext})\t{Message}{NewLine}{Exception}");
                });
            }
            return _factory;
        }
    }
}
