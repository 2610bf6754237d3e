/*
 * Shows the connector's settings dialog on its own STA thread and starts the server from the
 * calling thread with values read from AppParam. The dialog is filled from AppParam before it
 * opens. When it closes, its sections index is copied into the geological section service's
 * connector if the two differ, and its port field is read back into the shared httpPort variable.
 */
using Server = BranoTro.EvoWrapper.Application.Server;
using WinFormApi = BranoTro.WinApiUtils.GUIUtils;

namespace BranoTro.Evo.Connector;

/// <summary>
/// Launch the Evo Connector in Grapical User Interface mode
/// </summary>
public partial class GUIMode
{
    /// <summary>
    /// Launch the Evo Connector in Grapical User Interface mode
    /// </summary>
    /// <param name="localhost4">Url for localhost</param>
    /// <param name="localhost4port">Port for localhost</param>
    public GUIMode(string localhost4, string localhost4port)
    {
        WinFormApi.HideConsoleWindow();
        // Shared with the dialog thread through the lambda; the server call below reads it right
        // after the thread has been started, without waiting for the dialog to close.
        var httpPort = 0;
        var appParam = new AppParam();
        var wnd = new EvoConnectorGUI.frmEvoWin();
        var thrdGUI = new Thread(() =>
        {
            wnd.Text = $"Bentley Evo - Municate Connector {appParam.Version} Service is running...";
            wnd.checkBoxDevice.Checked = appParam.DeviceMode;
            wnd.checkBoxBlock.Checked = appParam.BlockOperation;
            wnd.checkBoxBlockService.Checked = appParam.BlockServiceOperation;
            wnd.checkBoxEncode.Checked = appParam.IsEncode;
            wnd.checkBoxExport.Checked = appParam.IsExport;
            wnd.textBoxUserId.Text = appParam.AccountSource;
            wnd.textBoxAuthorizationCode.Text = appParam.AuthorizationCode;
            wnd.textBoxOIDCToken.Text = appParam.OIDCToken;
            wnd.textBoxClearnIPCInDir.Text = appParam.ClearnIPCInputDirectory;
            wnd.textBoxClearnIPCOutDir.Text = appParam.ClearnIPCOutputDirectory;
            wnd.numericUpDownHttpPort.Minimum = 0;
            // The port control is bounded to the full TCP port range, 0 to 65535.
            wnd.numericUpDownHttpPort.Maximum = 65535;
            wnd.numericUpDownHttpPort.Value = httpPort;
            wnd.NextGeologySectionsIndex = 1;
            _ = wnd.ShowDialog();
            // The service may be null here, in which case the dialog's index is not passed on.
            if (_geologicalSectionService != null && 
                wnd.NextGeologySectionsIndex != _geologicalSectionService.Connector.NextGeologicalSectionsIndex)
            {
                _geologicalSectionService.Connector.NextGeologicalSectionsIndex = wnd.NextGeologySectionsIndex;
            }
            // The decimal control value is parsed through its text; anything that is not a plain
            // integer falls back to 0.
            if (!int.TryParse(wnd.numericUpDownHttpPort.Value.ToString(), out httpPort))
            {
                httpPort = 0;
            }
        });
        // Windows Forms dialogs need a single-threaded apartment, and it must be set before Start.
        thrdGUI.SetApartmentState(ApartmentState.STA);
        thrdGUI.Start();
        Server.Start(new string[]{ "--urls" , $"http://{localhost4}:{httpPort}" },
            localhost4,
            localhost4port,
            appParam.ServerMode,
            appParam.EnableSwaggerUI,
            appParam.MinApiKeySize,
            appParam.ApiKeys,
            appParam.Port,
            httpPort,
            appParam.DeviceMode,
            appParam.BlockOperation,
            appParam.BlockServiceOperation,
            appParam.AccountSource,
            appParam.AuthorizationCode,
            appParam.OIDCToken,
            wnd.NextGeologySectionsIndex);
    }
}
