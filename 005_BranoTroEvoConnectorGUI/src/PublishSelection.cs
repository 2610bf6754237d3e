using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BranoTro.Evo.ConnectorGUI;

public partial class PublishSelection : UserControl
{
  private bool _isUpdateFromModelInProgress = false;

  public PublishSelection()
  {
#if NETFRAMEWORK
    NetFrameworkCompat.UseDesignFont(this);
#endif
    InitializeComponent();
    Click += (_, _) => PublishSelection_Click();
  }

  public event EventHandler<string> TxtSearchBox_TextChanged
  {
    add
    {
      // Each subscription adds its own wrapping lambda, and the empty remover cannot detach it.
      txtSearchBox.TextChanged += (sender, _) =>
          { value?.Invoke(sender, txtSearchBox.Text); };
    }

    remove { }  // does not make sense
  }

  public event EventHandler<int> GvPublishCandidates_ButtonClick
  {
    add
    {
      dgvPublishCandidates.CellContentClick += (sender, e) =>

        {
          if (sender == null) { return; }

          var dgv = (DataGridView)sender;

          // check if the clicked cell is a button cell
          if (dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
          {
            value?.Invoke(sender, e.RowIndex);
          }
        };
    }

    remove { }  // does not make sense
  }

  public event EventHandler BtnCancel_Click
  {
    add { btnCancel.Click += value; }

    remove { }  // does not make sense
  }

  private PublishedItem RowDataToPublishedItem(DataGridViewRow row)
  {
    DataGridViewCellCollection cells = row.Cells;
    return new PublishedItem(
        (string)cells[dgvColObject.Name].Value,
        (string)cells[dgvColAuthor.Name].Value,
        (DateTime?)cells[dgvColLastPublished.Name].Value,
        (string)cells[dgvColPath.Name].Value
    );
  }
  public event EventHandler<List<PublishedItem>> BtnPublish_Click
  {
    add
    {
      btnPublish.Click += (sender, _) =>
      {
        if (dgvPublishCandidates.SelectedRows.Count < 1) { return; }
        var candidates = new List<PublishedItem>();
        foreach (DataGridViewRow row in dgvPublishCandidates.SelectedRows)
        {
          // SelectedRows comes in the grid's selection order, not display order, so the list may
          // not follow the rows on screen.
          candidates.Add(RowDataToPublishedItem(row));
        }

        value?.Invoke(sender, candidates);
      };
    }

    remove { }  // does not make sense
  }


  public event EventHandler<List<PublishedItem>> PublishCandidatesChanged
  {
    add
    {
      // Unlike the publish event, this reports every row, not just the selected ones.
      dgvPublishCandidates.CellValueChanged += (sender, e) =>
      {
        // Rows written by SetPublishCandidates or SetPath raise CellValueChanged too; the flag
        // keeps those model-driven writes from being echoed back as user edits.
        if (_isUpdateFromModelInProgress) { return; }

        var candidates = new List<PublishedItem>();
        foreach (DataGridViewRow row in dgvPublishCandidates.Rows)
        {
          candidates.Add(RowDataToPublishedItem(row));
        }

        value?.Invoke(sender, candidates);
      };
    }

    remove { }  // does not make sense
  }

  public void SetLastPublishedColumn(Type type, string format)
  {
    dgvColLastPublished.ValueType = type;
    // A missing publish time shows as an empty cell instead of a formatted default.
    dgvColLastPublished.DefaultCellStyle.NullValue = "";
    dgvColLastPublished.DefaultCellStyle.Format = format;
  }

  public void SetInstanceAndWorkspace(string instance, string workspace)
  {
    lblInstance.Text = instance;
    lblWorkspace.Text = workspace;
  }

  private void UpdatePublishButtonCaption()
  {
    btnPublish.Enabled = dgvPublishCandidates.SelectedRows.Count > 0;
    bool somePreviouslyPublished = false;
    foreach (DataGridViewRow row in dgvPublishCandidates.SelectedRows)
    {
      // The cell holds either a DateTime or null, so the cast to DateTime? never throws; null
      // means never published.
      if (((DateTime?)row.Cells[dgvColLastPublished.Name].Value).HasValue)
      {
        somePreviouslyPublished = true;
        break;
      }
    }
    // A single previously published row in the selection turns the whole action into "Update".
    btnPublish.Text = somePreviouslyPublished ? "Update" : "Publish";
  }

  public void SetPublishCandidates(List<PublishedItem> candidates)
  {
    _isUpdateFromModelInProgress = true;
    try
    {
      // Clearing changes the selection, and the caption is refreshed again once all rows are in.
      dgvPublishCandidates.Rows.Clear();
      foreach (PublishedItem pi in candidates)
      {
        // Argument order must match the column order Object, Author, Last Published, Path, edit
        // button; "..." is the button caption.
        dgvPublishCandidates.Rows.Add(pi.Name, pi.Author, pi.LastPublished, pi.Path, "...");
      }

      UpdatePublishButtonCaption();
    }
    finally
    {
      // Runs even when adding a row throws, so the columns are resized and the flag is always
      // cleared.
      dgvPublishCandidates.AutoResizeColumns();
      _isUpdateFromModelInProgress = false;
    }
  }

  public void ToggleQueryInProgress(bool queryOn)
  {
    this.lblQueryProgress.Visible = queryOn;
    this.pbQuery.Visible = queryOn;
  }

  public void SetPath(int rowIndex, string path)
  {
    _isUpdateFromModelInProgress = true;
    try
    {
      this.dgvPublishCandidates[this.dgvColPath.Name, rowIndex].Value = path;
    }
    finally
    {
      _isUpdateFromModelInProgress = false;
    }
  }

  public void SetPublishingProject(string publishingProject)
  {
    this.lblPublishingProject.Text = publishingProject;
  }

  private void PublishSelection_Click() { this.picSearch.Focus(); }

  private void gvPublishCandidates_SelectionChanged(object sender, EventArgs e)
  {
    UpdatePublishButtonCaption();
  }

  private void gvPublishCandidates_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
  {
    // Check if validation is for the Object column
    if (e.ColumnIndex == dgvColObject.Index)
    {
      // FormattedValue is the text being entered, not yet stored; cancelling keeps the editor open
      // until a name is typed.
      string formattedValue = e.FormattedValue?.ToString();

      if (string.IsNullOrWhiteSpace(formattedValue))
      {
        // Show error message and cancel the edit
        MessageBox.Show("The object name cannot be empty.", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.Cancel = true;
      }
    }
  }
}
