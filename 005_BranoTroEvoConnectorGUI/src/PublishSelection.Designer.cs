namespace BranoTro.Evo.ConnectorGUI;

partial class PublishSelection
{
  private System.ComponentModel.IContainer components = null;

  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishSelection));
    dgvPublishCandidates = new System.Windows.Forms.DataGridView();
    lblPublishingProject = new System.Windows.Forms.Label();
    LBL_PUBLISHING_PROJECT = new System.Windows.Forms.Label();
    lblWorkspace = new System.Windows.Forms.Label();
    lblInstance = new System.Windows.Forms.Label();
    LBL_WORKSPACE = new System.Windows.Forms.Label();
    LBL_INSTANCE = new System.Windows.Forms.Label();
    pnlSearch = new System.Windows.Forms.Panel();
    picSearch = new System.Windows.Forms.PictureBox();
    txtSearchBox = new System.Windows.Forms.TextBox();
    btnPublish = new System.Windows.Forms.Button();
    btnCancel = new System.Windows.Forms.Button();
    lblQueryProgress = new System.Windows.Forms.Label();
    pbQuery = new System.Windows.Forms.ProgressBar();
    lblError = new System.Windows.Forms.Label();
    pnlBottom = new System.Windows.Forms.Panel();
    pnlHeader = new System.Windows.Forms.Panel();
    pnlMiddle = new System.Windows.Forms.Panel();
    dgvColObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
    dgvColAuthor = new System.Windows.Forms.DataGridViewTextBoxColumn();
    dgvColLastPublished = new System.Windows.Forms.DataGridViewTextBoxColumn();
    dgvColPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
    dgvColEditPathBtn = new System.Windows.Forms.DataGridViewButtonColumn();
    ((System.ComponentModel.ISupportInitialize)dgvPublishCandidates).BeginInit();
    ((System.ComponentModel.ISupportInitialize)picSearch).BeginInit();
    pnlBottom.SuspendLayout();
    pnlHeader.SuspendLayout();
    pnlMiddle.SuspendLayout();
    SuspendLayout();
    // 
    // dgvPublishCandidates
    // 
    dgvPublishCandidates.AllowUserToAddRows = false;
    dgvPublishCandidates.AllowUserToDeleteRows = false;
    dgvPublishCandidates.AllowUserToResizeRows = false;
    dgvPublishCandidates.BackgroundColor = System.Drawing.SystemColors.Window;
    dgvPublishCandidates.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
    dgvPublishCandidates.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
    headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
    headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
    headerCellStyle.Font = new System.Drawing.Font("Segoe UI", 9F);
    headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
    headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Control;
    headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.WindowText;
    headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
    dgvPublishCandidates.ColumnHeadersDefaultCellStyle = headerCellStyle;
    dgvPublishCandidates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
    dgvPublishCandidates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { dgvColObject, dgvColAuthor, dgvColLastPublished, dgvColPath, dgvColEditPathBtn });
    dgvPublishCandidates.Dock = System.Windows.Forms.DockStyle.Fill;
    dgvPublishCandidates.Location = new System.Drawing.Point(12, 0);
    dgvPublishCandidates.Name = "dgvPublishCandidates";
    dgvPublishCandidates.RowHeadersVisible = false;
    dgvPublishCandidates.RowHeadersWidth = 51;
    dgvPublishCandidates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
    dgvPublishCandidates.Size = new System.Drawing.Size(776, 213);
    dgvPublishCandidates.TabIndex = 29;
    dgvPublishCandidates.CellValidating += gvPublishCandidates_CellValidating;
    dgvPublishCandidates.SelectionChanged += gvPublishCandidates_SelectionChanged;
    // 
    // lblPublishingProject
    // 
    lblPublishingProject.AutoSize = true;
    lblPublishingProject.Location = new System.Drawing.Point(131, 39);
    lblPublishingProject.Name = "lblPublishingProject";
    lblPublishingProject.Size = new System.Drawing.Size(123, 15);
    lblPublishingProject.TabIndex = 28;
    lblPublishingProject.Text = "My Publishing project";
    // 
    // LBL_PUBLISHING_PROJECT
    // 
    LBL_PUBLISHING_PROJECT.AutoSize = true;
    LBL_PUBLISHING_PROJECT.Location = new System.Drawing.Point(12, 39);
    LBL_PUBLISHING_PROJECT.Name = "LBL_PUBLISHING_PROJECT";
    LBL_PUBLISHING_PROJECT.Size = new System.Drawing.Size(106, 15);
    LBL_PUBLISHING_PROJECT.TabIndex = 27;
    LBL_PUBLISHING_PROJECT.Text = "Publishing project:";
    // 
    // lblWorkspace
    // 
    lblWorkspace.AutoSize = true;
    lblWorkspace.Location = new System.Drawing.Point(131, 24);
    lblWorkspace.Name = "lblWorkspace";
    lblWorkspace.Size = new System.Drawing.Size(85, 15);
    lblWorkspace.TabIndex = 26;
    lblWorkspace.Text = "My Workspace";
    // 
    // lblInstance
    // 
    lblInstance.AutoSize = true;
    lblInstance.Location = new System.Drawing.Point(131, 9);
    lblInstance.Name = "lblInstance";
    lblInstance.Size = new System.Drawing.Size(95, 15);
    lblInstance.TabIndex = 25;
    lblInstance.Text = "My Instance";
    // 
    // LBL_WORKSPACE
    // 
    LBL_WORKSPACE.AutoSize = true;
    LBL_WORKSPACE.Location = new System.Drawing.Point(12, 24);
    LBL_WORKSPACE.Name = "LBL_WORKSPACE";
    LBL_WORKSPACE.Size = new System.Drawing.Size(68, 15);
    LBL_WORKSPACE.TabIndex = 24;
    LBL_WORKSPACE.Text = "Workspace:";
    // 
    // LBL_INSTANCE
    // 
    LBL_INSTANCE.AutoSize = true;
    LBL_INSTANCE.Location = new System.Drawing.Point(12, 9);
    LBL_INSTANCE.Name = "LBL_INSTANCE";
    LBL_INSTANCE.Size = new System.Drawing.Size(78, 15);
    LBL_INSTANCE.TabIndex = 23;
    LBL_INSTANCE.Text = "Instance:";
    // 
    // pnlSearch
    // 
    pnlSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
    pnlSearch.BackColor = System.Drawing.SystemColors.Window;
    pnlSearch.Location = new System.Drawing.Point(547, 32);
    pnlSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
    pnlSearch.Name = "pnlSearch";
    pnlSearch.Size = new System.Drawing.Size(250, 20);
    pnlSearch.TabIndex = 22;
    // 
    // picSearch
    // 
    picSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
    picSearch.Image = (System.Drawing.Image)resources.GetObject("picSearch.Image");
    picSearch.Location = new System.Drawing.Point(558, 42);
    picSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
    picSearch.Name = "picSearch";
    picSearch.Size = new System.Drawing.Size(18, 18);
    picSearch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
    picSearch.TabIndex = 9;
    picSearch.TabStop = false;
    picSearch.Visible = false;
    // 
    // txtSearchBox
    // 
    txtSearchBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
    txtSearchBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
    txtSearchBox.Font = new System.Drawing.Font("Segoe UI", 9F);
    txtSearchBox.ForeColor = System.Drawing.SystemColors.WindowText;
    txtSearchBox.Location = new System.Drawing.Point(582, 42);
    txtSearchBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
    txtSearchBox.Name = "txtSearchBox";
    txtSearchBox.PlaceholderText = "Search...";
    txtSearchBox.Size = new System.Drawing.Size(206, 16);
    txtSearchBox.TabIndex = 1;
    txtSearchBox.Visible = false;
    // 
    // btnPublish
    // 
    btnPublish.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
    btnPublish.Location = new System.Drawing.Point(582, 6);
    btnPublish.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
    btnPublish.Name = "btnPublish";
    btnPublish.Size = new System.Drawing.Size(100, 23);
    btnPublish.TabIndex = 0;
    btnPublish.Text = "Publish";
    btnPublish.UseVisualStyleBackColor = true;
    // 
    // btnCancel
    // 
    btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
    btnCancel.Location = new System.Drawing.Point(688, 6);
    btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
    btnCancel.Name = "btnCancel";
    btnCancel.Size = new System.Drawing.Size(100, 23);
    btnCancel.TabIndex = 20;
    btnCancel.Text = "Cancel";
    btnCancel.UseVisualStyleBackColor = true;
    // 
    // lblQueryProgress
    // 
    lblQueryProgress.AutoSize = true;
    lblQueryProgress.Location = new System.Drawing.Point(12, 10);
    lblQueryProgress.Name = "lblQueryProgress";
    lblQueryProgress.Size = new System.Drawing.Size(173, 15);
    lblQueryProgress.TabIndex = 30;
    lblQueryProgress.Text = "Querying last published times...";
    // 
    // pbQuery
    // 
    pbQuery.Location = new System.Drawing.Point(191, 9);
    pbQuery.Name = "pbQuery";
    pbQuery.Size = new System.Drawing.Size(145, 17);
    pbQuery.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
    pbQuery.TabIndex = 32;
    // 
    // lblError
    // 
    lblError.AutoSize = true;
    lblError.ForeColor = System.Drawing.Color.Red;
    lblError.Location = new System.Drawing.Point(12, 10);
    lblError.Name = "lblError";
    lblError.Size = new System.Drawing.Size(32, 15);
    lblError.TabIndex = 33;
    lblError.Text = "error";
    lblError.Visible = false;
    // 
    // pnlBottom
    // 
    pnlBottom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    pnlBottom.Controls.Add(pbQuery);
    pnlBottom.Controls.Add(lblQueryProgress);
    pnlBottom.Controls.Add(lblError);
    pnlBottom.Controls.Add(btnCancel);
    pnlBottom.Controls.Add(btnPublish);
    pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
    pnlBottom.Location = new System.Drawing.Point(0, 281);
    pnlBottom.Name = "pnlBottom";
    pnlBottom.Size = new System.Drawing.Size(800, 35);
    pnlBottom.TabIndex = 34;
    // 
    // pnlHeader
    // 
    pnlHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    pnlHeader.Controls.Add(picSearch);
    pnlHeader.Controls.Add(txtSearchBox);
    pnlHeader.Controls.Add(lblInstance);
    pnlHeader.Controls.Add(lblPublishingProject);
    pnlHeader.Controls.Add(LBL_INSTANCE);
    pnlHeader.Controls.Add(LBL_PUBLISHING_PROJECT);
    pnlHeader.Controls.Add(LBL_WORKSPACE);
    pnlHeader.Controls.Add(lblWorkspace);
    pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
    pnlHeader.Location = new System.Drawing.Point(0, 0);
    pnlHeader.Name = "pnlHeader";
    pnlHeader.Size = new System.Drawing.Size(800, 68);
    pnlHeader.TabIndex = 35;
    // 
    // pnlMiddle
    // 
    pnlMiddle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
    pnlMiddle.Controls.Add(dgvPublishCandidates);
    pnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
    pnlMiddle.Location = new System.Drawing.Point(0, 68);
    pnlMiddle.Name = "pnlMiddle";
    pnlMiddle.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
    pnlMiddle.Size = new System.Drawing.Size(800, 213);
    pnlMiddle.TabIndex = 36;
    // 
    // dgvColObject
    // 
    dgvColObject.FillWeight = 10.364372F;
    dgvColObject.HeaderText = "Object";
    dgvColObject.MinimumWidth = 50;
    dgvColObject.Name = "dgvColObject";
    dgvColObject.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    dgvColObject.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    dgvColObject.Width = 150;
    // 
    // dgvColAuthor
    // 
    dgvColAuthor.HeaderText = "Author";
    dgvColAuthor.MinimumWidth = 100;
    dgvColAuthor.Name = "dgvColAuthor";
    dgvColAuthor.ReadOnly = true;
    dgvColAuthor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    dgvColAuthor.Width = 150;
    // 
    // dgvColLastPublished
    // 
    dgvColLastPublished.FillWeight = 0.2977791F;
    dgvColLastPublished.HeaderText = "Last Published";
    dgvColLastPublished.MinimumWidth = 100;
    dgvColLastPublished.Name = "dgvColLastPublished";
    dgvColLastPublished.ReadOnly = true;
    dgvColLastPublished.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    dgvColLastPublished.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    dgvColLastPublished.Width = 150;
    // 
    // dgvColPath
    // 
    dgvColPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
    dgvColPath.FillWeight = 0.44666862F;
    dgvColPath.HeaderText = "Path";
    dgvColPath.MinimumWidth = 100;
    dgvColPath.Name = "dgvColPath";
    dgvColPath.ReadOnly = true;
    dgvColPath.Resizable = System.Windows.Forms.DataGridViewTriState.True;
    dgvColPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
    // 
    // dgvColEditPathBtn
    // 
    dgvColEditPathBtn.FillWeight = 0.5F;
    dgvColEditPathBtn.HeaderText = "";
    dgvColEditPathBtn.MinimumWidth = 50;
    dgvColEditPathBtn.Name = "dgvColEditPathBtn";
    dgvColEditPathBtn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
    dgvColEditPathBtn.Text = "button";
    dgvColEditPathBtn.Width = 50;
    // 
    // PublishSelection
    // 
    AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    Controls.Add(pnlMiddle);
    Controls.Add(pnlHeader);
    Controls.Add(pnlBottom);
    Controls.Add(pnlSearch);
    DoubleBuffered = true;
    Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
    Name = "PublishSelection";
    Size = new System.Drawing.Size(800, 316);
    ((System.ComponentModel.ISupportInitialize)dgvPublishCandidates).EndInit();
    ((System.ComponentModel.ISupportInitialize)picSearch).EndInit();
    pnlBottom.ResumeLayout(false);
    pnlBottom.PerformLayout();
    pnlHeader.ResumeLayout(false);
    pnlHeader.PerformLayout();
    pnlMiddle.ResumeLayout(false);
    ResumeLayout(false);
  }

  private System.Windows.Forms.DataGridView dgvPublishCandidates;
  private System.Windows.Forms.Label lblPublishingProject;
  private System.Windows.Forms.Label LBL_PUBLISHING_PROJECT;
  private System.Windows.Forms.Label lblWorkspace;
  private System.Windows.Forms.Label lblInstance;
  private System.Windows.Forms.Label LBL_WORKSPACE;
  private System.Windows.Forms.Label LBL_INSTANCE;
  private System.Windows.Forms.Panel pnlSearch;
  private System.Windows.Forms.PictureBox picSearch;
  private System.Windows.Forms.TextBox txtSearchBox;
  private System.Windows.Forms.Button btnPublish;
  private System.Windows.Forms.Button btnCancel;
  private System.Windows.Forms.Label lblQueryProgress;
  private System.Windows.Forms.ProgressBar pbQuery;
  private System.Windows.Forms.Label lblError;
  private System.Windows.Forms.Panel pnlBottom;
  private System.Windows.Forms.Panel pnlHeader;
  private System.Windows.Forms.Panel pnlMiddle;
  private System.Windows.Forms.DataGridViewTextBoxColumn dgvColObject;
  private System.Windows.Forms.DataGridViewTextBoxColumn dgvColAuthor;
  private System.Windows.Forms.DataGridViewTextBoxColumn dgvColLastPublished;
  private System.Windows.Forms.DataGridViewTextBoxColumn dgvColPath;
  private System.Windows.Forms.DataGridViewButtonColumn dgvColEditPathBtn;
}
