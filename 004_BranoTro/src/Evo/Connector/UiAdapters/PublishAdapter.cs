/*
 * Runs the publish dialog, which lists publish candidates from the model, and mediates between
 * view events and the model. The rows on screen can be the full model list or a fuzzy-search
 * subset, and _shownCandidates maps row positions back to model items. Last-published times are
 * refreshed for all items when the form is shown and after row edits, or for one item after its
 * path changes. Publishing hands the converted rows to the model and closes the form, and
 * GetSelected then returns what the model recorded.
 */
using BranoTro.Evo.ConnectorGUI;
using BranoTro.Evo.ConnectorRestLib.UiModel;
using BranoTro.Evo.WinApiUtils;

namespace BranoTro.Evo.Connector.UiAdapters
{
    public class PublishAdapter
    {
        private readonly IPublishView _view;
        private readonly IPublishModel _model;

        /// <summary>
        /// The row whose path editor is open, or -1 when none is open.
        /// </summary>
        private int _editFolderRowIndex;

        /// <summary>
        /// The model items of the rows on screen, in row order: a search result while one is shown.
        /// </summary>
        private List<PublishCandidate> _shownCandidates;

        private readonly nint _parentWinHandle;

        public PublishAdapter(nint parentWinHandle, IPublishView view, IPublishModel model)
        {
            _parentWinHandle = parentWinHandle;

            _view = view;
            _model = model;
            _editFolderRowIndex = -1;

            _view.SearchBarTextChanged += (_, e) => SearchForItem(e);
            _view.UpdatePathClicked += (_, e) => UpdatePath(e);
            _view.PublishItemsClicked += (_, e) => PublishItems(e);
            _view.PublishCandidatesChanged += (_, e) => PublishCandidatesChanged(e);
            _view.EditSelectedPathClicked += (_, e) => EditSelectedPath(e);
            _view.CancelPathUpdateClicked += (_, _) => CleanUpPathUpdate();
            _view.CancelSelectionClicked += (_, _) => _view.CloseForm();

            // Times are fetched only once the form is visible, so the list appears first and then
            // fills in.
            _view.Shown += (_, _) => UpdateLastPublishedTimesAsync();

            _view.SetLastPublishedColumn(typeof(DateTime?), TimeFormattingTool.GetViewFormat());
            _shownCandidates = _model.PublishCandidates;
            _view.SetPublishCandidates(_model.PublishCandidates.ConvertAll(Convert));
            _view.SetInstanceAndWorkspace(_model.InstanceName, _model.WorkspaceName);
            _view.SetPublishingProject(_model.PublishingProject);
        }

        /// <summary>
        /// Blocks in ShowForm, then returns whatever the model stored when PublishItems ran.
        /// </summary>
        public List<PublishCandidate> GetSelected()
        {
            _view.ShowForm();

            return _model.Selected;
        }

        public string? GetError()
        {
            return _model.Error != null
                ? _model.Error.errorMessage
                : null;
        }

        /// <summary>
        /// With no candidate, every time is refreshed behind a query indicator, and the view is
        /// updated on its own thread after the await. With a candidate, only that item is queried.
        /// Both branches reset _shownCandidates to the full model list, which drops any search
        /// filter.
        /// </summary>
        private async Task UpdateLastPublishedTimesAsync(PublishCandidate? candidate = null)
        {
            if (candidate == null)
            {
                _view.InvokeAction(() => _view.ToggleQueryInProgress(true));
                await _model.UpdateLastPublishedTimesAsync();
                _view.InvokeAction(() =>
                {
                    _shownCandidates = _model.PublishCandidates;
                    _view.SetPublishCandidates(_model.PublishCandidates.ConvertAll(Convert));
                    _view.ToggleQueryInProgress(false);
                });
            }
            else
            {
                await _model.UpdateLastPublishedTimeOfAsync(candidate);
                _shownCandidates = _model.PublishCandidates;
                _view.SetPublishCandidates(_model.PublishCandidates.ConvertAll(Convert));
            }
        }

        /// <summary>
        /// A missing last-published time becomes an empty string, and a present one becomes a UTC
        /// Evo time string.
        /// </summary>
        private static PublishCandidate Convert(PublishedItem item)
        {
            var lastPublished = item.LastPublished.HasValue ? TimeFormattingTool.ToEvoTime(item.LastPublished.Value) : "";
            return new PublishCandidate(item.Name, item.Author, lastPublished, item.Path);
        }

        /// <summary>
        /// The reverse of the conversion above: a blank time string becomes null, and any other
        /// string is parsed back to local time.
        /// </summary>
        private static PublishedItem Convert(PublishCandidate item)
        {
            DateTime? lastPublished = string.IsNullOrWhiteSpace(item.LastPublished) ? null : TimeFormattingTool.ToLocalTime(item.LastPublished);
            return new PublishedItem(item.Name, item.Author, lastPublished, item.Path);
        }

        private void SearchForItem(string searchItem)
        {
            // Both the query and the names are lowercased, and the query is trimmed, so matching
            // ignores case and surrounding spaces.
            var searchResults = SearchFunctionTool.FuzzySearch(_model.PublishCandidates, searchItem.ToLower().Trim(), publishedItem => publishedItem.Name.ToLower());
            _shownCandidates = searchResults;
            _view.SetPublishCandidates(searchResults.ConvertAll(Convert));
        }

        private void PublishItems(List<PublishedItem> selectedItems)
        {
            _model.Publish(selectedItems.ConvertAll(Convert));
            _view.CloseForm();
        }

        private void PublishCandidatesChanged(List<PublishedItem> updates)
        {
            // The rows may be a search result: each shown item is replaced in the model list,
            // which keeps the same list instance, and then all times are queried again.
            for (int i = 0; i < updates.Count; i++)
            {
                // Finds each shown row's model item by reference, so the model entry is updated
                // even while a filtered subset is displayed.
                int modelIndex = _model.PublishCandidates.IndexOf(_shownCandidates[i]);
                _model.PublishCandidates[modelIndex] = _shownCandidates[i] = Convert(updates[i]);
            }
            UpdateLastPublishedTimesAsync();
        }

        private void UpdatePath(string path)
        {
            // Writes to the item behind the row being edited, which EditSelectedPath set, and then
            // closes the editor.
            _shownCandidates[_editFolderRowIndex].Path = path;
            _view.SetPath(_editFolderRowIndex, path);
            UpdateLastPublishedTimesAsync(_shownCandidates[_editFolderRowIndex]);
            CleanUpPathUpdate();
        }

        private void EditSelectedPath(int rowIndex)
        {
            _editFolderRowIndex = rowIndex;
            _view.OpenEditPath();
        }

        private void CleanUpPathUpdate()
        {
            _editFolderRowIndex = -1;
            _view.CloseEditPath();
        }

        /// <summary>
        /// Closes the dialog only when the closing window is this dialog's parent. Model.Selected
        /// then holds whatever Publish recorded, if it was called.
        /// </summary>
        public void OnParentFormClosing(nint parentWinHandle)
        {
            if (parentWinHandle == _parentWinHandle)
            {
                _view.InvokeAction(() => _view.CloseForm());
            }
        }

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
    }
}
