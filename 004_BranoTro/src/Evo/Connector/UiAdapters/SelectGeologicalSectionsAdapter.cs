/*
 * Shows a form of folder items, taken once from the model when the adapter is built, and reports
 * which indices the user confirmed. The only state is _selectedIndices, which the confirm event
 * sets. Cancel, closing the parent or closing the form otherwise leaves it null. After ShowForm
 * returns, null is reported as a Cancel status and anything else as Success with those indices.
 * Both replies mark the action as successful.
 */
using BranoTro.Evo.ConnectorGUI;
using BranoTro.Evo.ConnectorRestLib.UiModel;
using BranoTro.Evo.WinApiUtils;
using BranoTro.EvoService.V1;

namespace BranoTro.Evo.Connector.UiAdapters
{
    public class SelectGeologicalSectionsAdapter
    {
        private readonly ISelectGeologicalSectionsView _view;
        private readonly ISelectGeologicalSectionsModel _model;
        private readonly nint _parentWinHandle;
        /// <summary>
        /// Stays null unless the user confirms a selection.
        /// </summary>
        private int[]? _selectedIndices;

        public SelectGeologicalSectionsAdapter(nint parentWinHandle, ISelectGeologicalSectionsView view, ISelectGeologicalSectionsModel model)
        {
            _view = view;
            _model = model;
            _parentWinHandle = parentWinHandle;

            // Folder items are loaded once, before the form is shown.
            var items = _model.GetFolderItems();

            _view.SetFolderItems(items);
            _view.CancelClicked += (_, args) => CancelClicked();
            _view.SelectionConfirmed += (_, args) => SelectionConfirmed(args);
        }

        /// <summary>
        /// Reads _selectedIndices only after ShowForm returns, so the reply reflects how the form
        /// was closed.
        /// </summary>
        public SelectGeologicalSectionsReply SelectGeologicalSectionIndices()
        {
            _view.ShowForm();

            if (_selectedIndices == null)
            {
                return new SelectGeologicalSectionsReply
                {
                    ReplyInfo = new()
                    {
                        IsSuccessful = true,
                        Status = ActionStatus.Cancel,
                    }
                };
            }
            else
            {
                return new SelectGeologicalSectionsReply
                {
                    ReplyInfo = new()
                    {
                        IsSuccessful = true,
                        Status = ActionStatus.Success,
                    },
                    SelectedGeologicalSections = { _selectedIndices }
                };
            }
        }

        /// <summary>
        /// Closes without a selection, so the caller receives a Cancel reply.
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

        private void SelectionConfirmed(int[] selectedIndices)
        {
            _selectedIndices = selectedIndices;
            _view.CloseForm();
        }

        /// <summary>
        /// Does not touch _selectedIndices, so a cancel leaves it null.
        /// </summary>
        private void CancelClicked()
        {
            _view.CloseForm();
        }
    }
}
