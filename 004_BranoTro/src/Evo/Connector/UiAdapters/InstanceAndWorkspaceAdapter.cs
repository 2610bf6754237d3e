/*
 * Runs a dialog that asks the user to pick one Evo instance and one of its workspaces, and returns
 * the choice, a cancellation or a load error. SelectInstancesAndWorkspace starts an asynchronous
 * load of instances and then workspaces without awaiting it, and shows the form. The load
 * callbacks fill the lists, choose between a label and a combo box, and preselect the current ids.
 * Selection handlers keep the chosen indices and the OK button in step with each other. Once
 * ShowForm returns, the stored errors, the cancel flag and the two indices decide which reply is
 * built.
 */
using BranoTro.Evo.ConnectorGUI;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;
using BranoTro.Evo.ConnectorRestLib.UiModel;
using BranoTro.Evo.ConnectorRestLib.Workspaces.V1;
using BranoTro.Evo.WinApiUtils;
using BranoTro.EvoService.V1;

namespace BranoTro.Evo.Connector.UiAdapters
{
    public class InstanceAndWorkspaceAdapter
    {
        /// <summary>
        /// Created in the constructor on the parent window handle, so each adapter owns its own
        /// form.
        /// </summary>
        private readonly IInstanceAndWorkspaceView _view;
        private readonly IInstanceAndWorkspaceModel _model;

        /// <summary>
        /// At most one of these two errors is set, because workspaces are only fetched after
        /// instances load successfully.
        /// </summary>
        private string? _getInstancesError;
        private string? _getWorkspacesError;

        private readonly nint _parentWinHandle;

        /// <summary>
        /// Null until the load succeeds.
        /// </summary>
        private List<Instance>? _instances;
        /// <summary>
        /// One workspace list per instance, looked up by the same index as _instances.
        /// </summary>
        private List<List<Workspace>>? _workspaces;

        /// <summary>
        /// Set to true only by Cancel and to false by OKPressed.
        /// </summary>
        private bool _selectionCancelled;
        /// <summary>
        /// True when more than one instance exists, so re-enabling controls must also re-enable the
        /// instance combo box.
        /// </summary>
        private bool _usingInstanceComboBox;

        /// <summary>
        /// Equal to the -1 that List.FindIndex returns when nothing matches, so a failed lookup and
        /// "no choice" are the same value.
        /// </summary>
        private const int NO_CHOICE_MADE = -1;
        private int _selectedInstanceIndex = NO_CHOICE_MADE;
        private int _selectedWorkspaceIndex = NO_CHOICE_MADE;

        public InstanceAndWorkspaceAdapter(nint parentWinHandle, OAuthTokenManager tokenManager, IClient client, EntitlementsHttpClient entitlementsHttpClient, EvoEnvironment env)
        {
            _view = new InstanceAndWorkspaceForm(parentWinHandle);
            _model = new InstanceAndWorkspaceModel(tokenManager, client, entitlementsHttpClient, env);

            // OK stays disabled until a real workspace index is selected.
            _view.EnableOKButton(false);

            // Cancel is wired before loading starts, so the user can close the form while the
            // query is still running.
            _view.CancelClicked += (_, _) => Cancel();

            _parentWinHandle = parentWinHandle;
        }

        /// <summary>
        /// Errors take precedence over cancellation. Otherwise the stored indices are trusted,
        /// because OK can only be pressed once both indices are valid.
        /// </summary>
        public SelectInstanceAndWorkspaceReply SelectInstancesAndWorkspace(string currentInstanceId, string currentWorkspaceId)
        {
            // The task is discarded. Its continuations update the form while it is shown.
            _ = GetInstancesAndWorkspaces(currentInstanceId, currentWorkspaceId);

            _view.ShowForm();

            if (_getInstancesError != null || _getWorkspacesError != null)
            {
                var error = _getInstancesError ?? _getWorkspacesError;
                return new() { Error = error };
            }

            if (_selectionCancelled)
            {
                return new() { Cancelled = new() };
            }

            var selectedInstance = _instances![_selectedInstanceIndex];
            var selectedWorkspace = _workspaces![_selectedInstanceIndex][_selectedWorkspaceIndex];

            var instanceAndWorkspace = new SelectedInstanceAndWorkspace()
            {
                Instance = new()
                {
                    Name = selectedInstance.DisplayName,
                    Id = selectedInstance.Uuid.ToString()
                },
                Workspace = new()
                {
                    Name = selectedWorkspace.Name,
                    Id = selectedWorkspace.Id.ToString()
                }
            };

            return new() { SelectedInstanceAndWorkspace = instanceAndWorkspace };
        }

        /// <summary>
        /// Parent notifications for other windows are ignored. A matching close is treated as a
        /// user cancel, run on the view's thread through InvokeAction.
        /// </summary>
        public void OnParentFormClosing(nint parentWinHandle)
        {
            if (parentWinHandle == _parentWinHandle)
            {
                _view.InvokeAction(() => Cancel());
            }
        }

        /// <summary>
        /// Fits the dialog to the parent window's current client area.
        /// </summary>
        public void OnParentFormResize(nint parentWinHandle)
        {
            if (parentWinHandle == _parentWinHandle)
            {
                _view.InvokeAction(() =>
                {
                    (int Width, int Height) = WinHandleUtils.GetClientArea(parentWinHandle);
                    _view.Resize(Width, Height);
                });
            }
        }

        /// <summary>
        /// Chooses an instance on the caller's behalf, then chooses a workspace within it.
        /// </summary>
        private void PreselectInstanceAndWorkspace(string currentInstanceIdStr, string currentWorkspaceIdStr)
        {
            if (_instances == null) return;

            // A single instance is always chosen, whatever the id. Otherwise an unparsable id, or
            // an id that is not in the list, gives -1. For example, with 3 instances and an id
            // that matches the second one, the index is 1.
            var instanceIndex = _instances.Count == 1
                ? 0
                : Guid.TryParse(currentInstanceIdStr, out Guid currentInstanceId)
                   ? _instances.FindIndex(instance => instance.Uuid == currentInstanceId)
                   : NO_CHOICE_MADE;

            if (instanceIndex != NO_CHOICE_MADE)
            {
                _view.SelectInstance(_instances[instanceIndex].DisplayName);
                // Runs the same logic as a user selection: it clears the old workspace choice and
                // loads this instance's workspace list.
                InstanceSelected(instanceIndex);
                PreselectWorkspace(currentWorkspaceIdStr, instanceIndex);
            }
        }

        private void PreselectWorkspace(string currentWorkspaceIdStr, int instanceIndex)
        {
            // Guards against fewer workspace lists than instances.
            if (_workspaces == null || instanceIndex >= _workspaces.Count) return;

            var workspaces = _workspaces[instanceIndex];

            _view.SetWorkspaces(workspaces.ConvertAll(item => item.Name));

            // Same rule as for instances: one workspace is chosen automatically, and several need
            // a matching id.
            var workspaceIndex = workspaces.Count == 1
                ? 0
                : Guid.TryParse(currentWorkspaceIdStr, out Guid currentWorkspaceId)
                    ? workspaces.FindIndex(item => item.Id == currentWorkspaceId)
                    : NO_CHOICE_MADE;

            if (workspaceIndex != NO_CHOICE_MADE)
            {
                _view.SelectWorkspace(workspaces[workspaceIndex].Name);
                // Enables OK, so a fully preselected dialog can be confirmed right away.
                WorkspaceSelected(workspaceIndex);
            }
        }

        /// <summary>
        /// Fetches instances first and workspaces only after that succeeds. On any failure it stops
        /// once the query indicator is off, and the error is reported after the form closes.
        /// </summary>
        private async Task GetInstancesAndWorkspaces(string currentInstanceId, string currentWorkspaceId)
        {
            var getInstancesTask = _model.GetInstancesFromEvo();

            // show "Loading..." and disable controls while querying
            _view.ToggleQueryInProgress(true);

            var getInstancesResult = await getInstancesTask;

            // if the instances are successfully retrieved then get the workspaces
            if (getInstancesResult.IsOk())
            {
                _instances = getInstancesResult.AsOk().Value;
                var getWorkspacesResult = await _model.GetWorkspacesFromEvo();

                if (getWorkspacesResult.IsOk())
                {
                    _workspaces = getWorkspacesResult.AsOk().Value;
                }
                else
                {
                    _getWorkspacesError = getWorkspacesResult.AsErr().Value.errorMessage;
                }
            }
            else
            {
                _getInstancesError = getInstancesResult.AsErr().Value.errorMessage;
            }

            // stop query indicator
            _view.ToggleQueryInProgress(false);

            // if query failed then there's no more work to do here
            if (_getInstancesError != null || _getWorkspacesError != null)
            {
                return;
            }

            // An empty instance list is not a query error, so the dialog stays open and shows an
            // access message with every control disabled.
            if (_instances!.Count == 0)
            {
                ShowNoInstancesErrorAndDisableControls();
                return;
            }

            if (_instances.Count == 1)
            {
                DisplayInstancesUsingLabel();
                _usingInstanceComboBox = false;
            }

            if (_instances.Count > 1)
            {
                DisplayInstancesUsingComboBox();
                _usingInstanceComboBox = true;
            }

            // Workspace and OK handlers are attached only after a successful load, so neither can
            // act on null lists.
            _view.WorkspaceSelected += (_, e) => WorkspaceSelected(e);

            _view.OKClicked += (_, _) => OKPressed();

            _view.SetInstances(_instances.ConvertAll(instance => instance.DisplayName));

            // Runs after SetInstances, so the preselected display name already exists in the view.
            PreselectInstanceAndWorkspace(currentInstanceId, currentWorkspaceId);
        }

        private void DisplayInstancesUsingLabel()
        {
            _view.InvokeAction(() =>
            {
                _view.EnableInstanceLabel(true);
                _view.EnableInstanceComboBox(false);
            });
        }

        /// <summary>
        /// The instance-change handler is attached only in combo-box mode. With one instance, the
        /// selection comes from preselection alone.
        /// </summary>
        private void DisplayInstancesUsingComboBox()
        {
            _view.InvokeAction(() =>
            {
                _view.EnableInstanceLabel(false);
                _view.EnableInstanceComboBox(true);
                _view.InstanceSelected += (_, e) =>
                {
                    InstanceSelected(e);
                };
            });
        }

        private void HideErrorAndEnableComboBoxes()
        {
            _view.InvokeAction(() =>
            {
                _view.HideError();

                // Leaves the combo box disabled when the single instance is shown as a label.
                if (_usingInstanceComboBox)
                {
                    _view.EnableInstanceComboBox(true);
                }
                _view.EnableWorkspaceComboBox(true);
            });
        }

        /// <summary>
        /// Also disables OK, because with no instances no reply can be built from the indices.
        /// </summary>
        private void ShowNoInstancesErrorAndDisableControls()
        {
            _view.InvokeAction(() =>
            {
                _view.ShowErrorWithLink("Your Bentley account does not have access to Garsavia Evo. Please contact your Garsavia Evo administrator or learn more about it by visiting ",
                    "Garsavia Evo", "https://garsavia.example/products-solutions/garsavia-evo/");
                _view.EnableInstanceLabel(false);
                _view.EnableInstanceComboBox(false);
                _view.EnableWorkspaceComboBox(false);
                _view.EnableOKButton(false);
            });
        }

        private void ShowNoWorkspacesErrorAndDisableControls()
        {
            _view.InvokeAction(() =>
            {
                _view.ShowError("You are not assigned to any workspaces.");
                _view.EnableWorkspaceComboBox(false);
                _view.EnableOKButton(false);
            });
        }

        /// <summary>
        /// Resets the workspace choice and disables OK before storing the new instance. This keeps
        /// a workspace index from one instance from being paired with another instance. A -1 leaves
        /// the workspace list empty.
        /// </summary>
        private void InstanceSelected(int selectedInstanceIndex)
        {
            HideErrorAndEnableComboBoxes();

            _selectedWorkspaceIndex = NO_CHOICE_MADE;

            _view.SetWorkspaces(new List<string>());
            _view.ClearWorkspaceSelection();

            _view.EnableOKButton(false);

            _selectedInstanceIndex = selectedInstanceIndex;

            if (_selectedInstanceIndex == NO_CHOICE_MADE)
            {
                return;
            }

            var workspaces = _workspaces![selectedInstanceIndex];

            // An instance with no workspaces keeps OK disabled and shows an error instead of an
            // empty list.
            if (workspaces.Count == 0)
            {
                ShowNoWorkspacesErrorAndDisableControls();
                return;
            }

            _view.SetWorkspaces(workspaces.ConvertAll(workspace => workspace.Name));
        }

        private void WorkspaceSelected(int selectedWorkspaceIndex)
        {
            // Stored even when it means no choice, but OK is only enabled for a real index; a
            // deselect disables OK.
            _selectedWorkspaceIndex = selectedWorkspaceIndex;

            if (_selectedWorkspaceIndex == NO_CHOICE_MADE)
            {
                _view.EnableOKButton(false);
                return;
            }

            _view.EnableOKButton(true);
        }

        /// <summary>
        /// Clears the cancel flag, so the caller builds a reply from the stored indices.
        /// </summary>
        private void OKPressed()
        {
            _selectionCancelled = false;
            _view.CloseForm();
        }

        /// <summary>
        /// Shared by the Cancel button and by closing the parent window.
        /// </summary>
        private void Cancel()
        {
            _selectionCancelled = true;
            _view.CloseForm();
        }
    }
}
