/*
 * Hosts a PublishSelection control that fills the borderless form, and a separate
 * PublishEditPathForm dialog, and exposes both to a presenter through IPublishView. Each interface
 * event subscribes the handler straight onto the matching event of one of the two parts. Each
 * setter passes its data through to the selection control. OpenEditPath centers the dialog over
 * this form and shows it modally until CloseEditPath or the dialog itself closes it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BranoTro.Evo.ConnectorGUI
{
    public partial class PublishForm : FormWithExternalParent, IPublishView
    {
        private readonly PublishEditPathForm _editPath;
        private readonly PublishSelection _selection;

        public PublishForm(nint parentWinHandle) : base(parentWinHandle)
        {
            InitializeComponent();
            _editPath = new PublishEditPathForm();
            _selection = new PublishSelection();

            // The edit-path form is never added to Controls, so it shows only as its own window.
            Controls.Add(_selection);
            _selection.Dock = DockStyle.Fill;
        }

        event EventHandler<string> IPublishView.SearchBarTextChanged
        {
            add => _selection.TxtSearchBox_TextChanged += value;
            // The remove accessor is empty, so unsubscribing through the interface leaves the
            // handler attached.
            remove { }
        }

        event EventHandler<string> IPublishView.UpdatePathClicked
        {
            add => _editPath.BtnOK_Click += value;
            remove { }
        }

        event EventHandler<List<PublishedItem>> IPublishView.PublishItemsClicked
        {
            // The handler is wrapped in a lambda that forwards sender and item list unchanged.
            add => _selection.BtnPublish_Click += new EventHandler<List<PublishedItem>>((sender, e) => { value.Invoke(sender, e); });
            remove { }
        }

        event EventHandler<List<PublishedItem>> IPublishView.PublishCandidatesChanged
        {
            add => _selection.PublishCandidatesChanged += value;
            remove { }
        }

        event EventHandler<int> IPublishView.EditSelectedPathClicked
        {
            add => _selection.GvPublishCandidates_ButtonClick += value;
            remove { }
        }

        event EventHandler IPublishView.CancelSelectionClicked
        {
            add => _selection.BtnCancel_Click += value;
            remove { }
        }

        event EventHandler IPublishView.CancelPathUpdateClicked
        {
            add => _editPath.BtnCancel_Click += value;
            remove { }
        }

        event EventHandler IPublishView.Shown
        {
            add => this.Shown += value;
            remove { }
        }

        void IPublishView.CloseEditPath() => _editPath.Close();

        void IPublishView.OpenEditPath()
        {
            // This allows for self position control, which the parent will react to.
            _editPath.StartPosition = FormStartPosition.Manual;

            // Position should be in the center of the parent form.
            _editPath.Left = Left + (Width - _editPath.Width) / 2;
            // For a form at Top 200 and Height 265 with a dialog 165 high, Top becomes 200 + 50 =
            // 250; integer division drops an odd remainder.
            _editPath.Top = Top + (Height - _editPath.Height) / 2;

            _editPath.BringToFront();
            // ShowDialog blocks this call until the dialog closes.
            _editPath.ShowDialog();
        }

        void IPublishView.SetPath(int rowIndex, string path) => _selection.SetPath(rowIndex, path);

        void IPublishView.SetPublishCandidates(List<PublishedItem> candidates) => _selection.SetPublishCandidates(candidates);

        void IPublishView.SetInstanceAndWorkspace(string instance, string workspace) => _selection.SetInstanceAndWorkspace(instance, workspace);

        public void SetPublishingProject(string publishingProject) => _selection.SetPublishingProject(publishingProject);

        public void ToggleQueryInProgress(bool queryOn) => _selection.ToggleQueryInProgress(queryOn);

        void IPublishView.SetLastPublishedColumn(Type type, string format) => _selection.SetLastPublishedColumn(type, format);
    }
}
