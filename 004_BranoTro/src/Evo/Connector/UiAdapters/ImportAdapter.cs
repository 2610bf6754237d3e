/*
 * Drives an import dialog from loading to the user's final choice. When the view is shown,
 * importable items are fetched from the model, sorted newest first and pushed to the view; only
 * then are the search, version, back and import handlers attached. Picking an item loads its
 * versions (cached per item id) into a numbered table, and importing records the item with the
 * chosen version and closes the form. Afterwards the caller reads ImportCancelled, ImportErrored
 * and GetSelectedItem; any model error is stored and closes the form. Every view update goes
 * through InvokeAction.
 */
using BranoTro.Evo.ConnectorGUI;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;
using BranoTro.Evo.ConnectorRestLib.UiModel;
using BranoTro.Evo.WinApiUtils;

using System;
using System.Collections.Generic;

using ImportData = BranoTro.Evo.ConnectorRestLib.UiModel.ImportData;

namespace BranoTro.Evo.Connector.UiAdapters;

public class ImportAdapter
{
    private readonly IImportView _view;
    private readonly IImportModel _model;
    private readonly IntPtr _parentWinHandle;
    /// <summary>
    /// Stays null until a model call fails; ImportErrored reports it.
    /// </summary>
    private string? _error;
    /// <summary>
    /// Keyed by item Id, so reopening version selection for the same item reuses the first fetch
    /// instead of calling the model again.
    /// </summary>
    private readonly Dictionary<string, GeoscienceObjectVersion[]> _previousVersionCache
        = new Dictionary<string, GeoscienceObjectVersion[]>();

    private ImportData? _selectedItem;
    /// <summary>
    /// Full sorted list; search always filters this, never the previous results.
    /// </summary>
    private List<ImportData> _importables = [];

    /// <summary>
    /// Starts true, so closing the form any way except through Import counts as cancelled.
    /// </summary>
    private bool _importCancelled = true;

    public ImportAdapter(IntPtr parentWinHandle, IImportView view, IImportModel model, List<string> supportedSchemas)
    {
        _view = view;
        _model = model;
        _parentWinHandle = parentWinHandle;

        // Loading starts only once the form is on screen.
        _view.Shown += (sender, e) => GetImportablesAsync(supportedSchemas);
        _view.CancelImportClicked += (sender, e) => Cancel();
    }

    public void Start()
    {
        _view.ShowForm();
    }

    /// <summary>
    /// On failure it stores the message and closes the form without attaching the other handlers,
    /// leaving ImportCancelled true and ImportErrored true.
    /// </summary>
    private async void GetImportablesAsync(List<string> supportedSchemas)
    {
        var importablesResult = await _model.GetImportableItemsFromEvo(supportedSchemas);
        if (importablesResult.IsErr())
        {
            _error = importablesResult.AsErr().Value.errorMessage;
            _view.InvokeAction(() => _view.CloseForm());
            return;
        }

        _importables = importablesResult.AsOk().Value;
        // Comparing second to first gives descending order; an item published at 12:00 sorts ahead
        // of one published at 10:00.
        _importables.Sort((fst, snd) =>
        {
            DateTime fstPublishedDate = TimeFormattingTool.ToLocalTime(fst.LastPublished);
            DateTime sndPublishedDate = TimeFormattingTool.ToLocalTime(snd.LastPublished);
            return sndPublishedDate.CompareTo(fstPublishedDate);
        });

        _view.InvokeAction(() =>
        {
            _view.ToggleQueryInProgress(false);
            _view.SetImportableItems(_importables.ConvertAll(Convert));
            _view.SetVersionColumn(typeof(int), "V#");
            _view.SetLastPublishedColumn(typeof(DateTime), TimeFormattingTool.GetViewFormat());
            _view.SearchBarTextChanged += (sender, e) => SearchForItem(e);
            _view.VersionSelectionClicked += (sender, e) => GoToVersionSelectionAsync();
            _view.BackToObjectSelectionClicked += (sender, e) => BackToObjectSelection();
            _view.ImportSelectedVersionClicked += (sender, e) => Import();
        });
    }

    public bool ImportCancelled()
    {
        return _importCancelled;
    }

    public bool ImportErrored(out string error)
    {
        error = "";
        if (string.IsNullOrEmpty(_error))
        {
            return false;
        }

        error = _error;
        return true;
    }

    public ImportData? GetSelectedItem()
    {
        return _selectedItem;
    }

    /// <summary>
    /// Used by Import to turn the selected view row back into a model record.
    /// </summary>
    private static ImportData Convert(BranoTro.Evo.ConnectorGUI.ImportData item)
    {
        // Revert from local time back to ISO format for the Model
        string evoTime = TimeFormattingTool.ToEvoTime(item.LastPublished);
        return new ImportData(item.DataLocation, item.Name, item.Schema, item.Version, evoTime, item.Id);
    }

    private static BranoTro.Evo.ConnectorGUI.ImportData Convert(ImportData item)
    {
        // ISO is not a natural format for the View, transform it to standard local time
        DateTime localTime = TimeFormattingTool.ToLocalTime(item.LastPublished);
        return new BranoTro.Evo.ConnectorGUI.ImportData(item.DataLocation, item.Name, item.Schema, item.Version, localTime, item.Id);
    }

    /// <summary>
    /// Query and names are both lowercased and the query is trimmed, so "  Pit " matches "pit
    /// shell".
    /// </summary>
    private void SearchForItem(string searchQuery)
    {
        List<ImportData> searchResults = SearchFunctionTool.FuzzySearch(_importables, searchQuery.ToLower().Trim(),
                importableItem => importableItem.Name.ToLower());
        _view.InvokeAction(() => _view.SetImportableItems(searchResults.ConvertAll(Convert)));
    }

    private void Cancel()
    {
        _importCancelled = true;
        _view.InvokeAction(() => _view.CloseForm());
    }

    /// <summary>
    /// Returns silently with no selection. The back button stays disabled while versions load, so
    /// the user cannot leave mid-fetch.
    /// </summary>
    private async void GoToVersionSelectionAsync()
    {
        if (!_view.IsItemSelected())
        {
            return;
        }

        _view.InvokeAction(() =>
        {
            _view.ShowVersionSelect();
            _view.ClearVersionTable();
            _view.EnableBackButton(false);
        });

        string itemId = _view.GetSelectedItem().Id;
        if (!_previousVersionCache.TryGetValue(itemId, out var versions))
        {
            var versionInfoResult = await _model.GetPreviousVersionIds(itemId);
            if (versionInfoResult.IsErr())
            {
                _error = versionInfoResult.AsErr().Value.errorMessage;
                _view.InvokeAction(() =>
                {
                    _view.CloseVersionSelect();
                    _view.CloseForm();
                });
                return;
            }

            versions = versionInfoResult.AsOk().Value;
            _previousVersionCache.Add(itemId, versions);
        }

        // Versions are numbered 1..n in the order the model returns them, then reversed for
        // display: ids [a, b, c] become rows 3(c), 2(b), 1(a). The counter restarts at 0 on every
        // call.
        int versionNumber = 0;

        List<VersionData> versionData = [.. versions.Select(version =>
        {
            versionNumber++;
            DateTime creationTime = TimeFormattingTool.ToLocalTime(version.CreatedAt);
            return new VersionData(versionNumber, version.VersionId, creationTime, version.CreatedBy?.Name ?? "Unknown Author");
        }).Reverse()];

        _view.InvokeAction(() =>
        {
            _view.FillVersionTable(versionData);
            _view.EnableBackButton(true);
        });
    }

    private void BackToObjectSelection()
    {
        _view.InvokeAction(() => _view.CloseVersionSelect());
    }

    /// <summary>
    /// Does nothing until a version row is selected.
    /// </summary>
    private void Import()
    {
        if (!_view.IsVersionSelected())
        {
            return;
        }

        _importCancelled = false;
        _view.InvokeAction(() =>
        {
            string version = _view.GetSelectedVersion();
            ImportData original = Convert(_view.GetSelectedItem());
            // The record copies the selected item but replaces its version with the chosen version
            // id string.
            _selectedItem = new ImportData(original.DataLocation, original.Name, original.Schema, version, original.LastPublished, original.Id);
            _view.CloseForm();
        });
    }

    /// <summary>
    /// Only reacts to the parent window handle given at construction.
    /// </summary>
    public void OnParentFormClosing(IntPtr parentWinHandle)
    {
        if (parentWinHandle == _parentWinHandle)
        {
            _view.InvokeAction(() => _view.CloseForm());
        }
    }

    public void OnParentFormResize(IntPtr parentWinHandle)
    {
        if (parentWinHandle == _parentWinHandle)
        {
            _view.InvokeAction(() =>
            {
                (int width, int height) = WinHandleUtils.GetClientArea(parentWinHandle);
                _view.Resize(width, height);
            });
        }
    }
}
