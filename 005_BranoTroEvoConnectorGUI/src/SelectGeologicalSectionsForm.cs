/*
 * Shows a checkbox tree built from folders and sections and reports the SectionIndex values of the
 * checked sections when Import is pressed. Every check change runs through one AfterCheck handler.
 * That handler either cascades the new state to the node's subtree or, in equal-transformation
 * mode, trims the checked set across the whole tree. A double-click filter is registered when the
 * form is built and removed when it closes.
 */
using BranoTro.Evo.ConnectorRestLib.UiModel;

namespace BranoTro.Evo.ConnectorGUI
{
    public class SelectGeologicalSectionsForm : FormWithExternalParent, ISelectGeologicalSectionsView
    {
        private readonly bool _canSelectOnlyEqualTransformation;  // Allow to check/select only the nodes with Equal Transformations

        // Gets rid of double click behavior
        private DoubleClickSuppressor? _doubleClickSuppressor;

        /// <summary>
        /// True while the AfterCheck handler is itself setting Checked on nodes. Each of those
        /// changes raises AfterCheck again, and this flag makes the nested calls return at once
        /// instead of recursing.
        /// </summary>
        private bool _suppressAfterCheckEvent;

        public SelectGeologicalSectionsForm(IntPtr parentWinHandle, bool canSelectOnlyEqualTransformation) : base(parentWinHandle)
        {
            InitializeComponent();

            _canSelectOnlyEqualTransformation = canSelectOnlyEqualTransformation;

            // Once added, the filter stays active for the whole application. OnFormClosed must
            // remove it, or it stays registered and keeps holding the tree view after the form is
            // gone.
            _doubleClickSuppressor = new DoubleClickSuppressor(sectionsTreeView);
            Application.AddMessageFilter(_doubleClickSuppressor);
        }

        /// <summary>
        /// Nodes are appended to whatever the tree already holds. The tree is then fully expanded
        /// so every section is visible.
        /// </summary>
        void ISelectGeologicalSectionsView.SetFolderItems(List<FolderItem> folderItems)
        {
            foreach (var item in folderItems)
            {
                var treeNode = SelectGeologicalSectionsFormUtils.ToTreeNode(item);
                sectionsTreeView.Nodes.Add(treeNode);
            }

            sectionsTreeView.ExpandAll();
        }

        /// <summary>
        /// Subscriptions go straight to the Cancel button's Click event, so handlers receive the
        /// button as the sender.
        /// </summary>
        event EventHandler? ISelectGeologicalSectionsView.CancelClicked
        {
            add { btnCancel.Click += value; }
            remove { btnCancel.Click -= value; }
        }

        public event EventHandler<int[]>? SelectionConfirmed;

        // ==============================================================================
        private void SectionsTreeView_AfterCheck(object? sender, TreeViewEventArgs e)
        {
            if (_suppressAfterCheckEvent)
            {
                return;
            }

            if (e.Node == null)
            {
                return;
            }

            // The flag is set before the try and cleared in the finally, so an exception in the
            // helpers does not leave later check events ignored.
            _suppressAfterCheckEvent = true;

            try
            {
                // If the flag is set to only select the node that have Equal Transformation, apply the selection state accordingly
                if (_canSelectOnlyEqualTransformation)
                {
                    // The whole root collection is passed because this helper can uncheck nodes
                    // anywhere in the tree, not only below e.Node.
                    SelectGeologicalSectionsFormUtils.ApplyCheckStateRecursive_EnsureEqualTransformation(e.Node, sectionsTreeView.Nodes);
                }
                else
                {
                    // When node changes check state, apply the changes to its subnodes
                    SelectGeologicalSectionsFormUtils.ApplyCheckStateRecursive(e.Node.Nodes, e.Node.Checked);
                }
            }
            finally
            {
                _suppressAfterCheckEvent = false;
            }
        }

        /// import the checked nodes
        private void BtnImport_Click(object? sender, EventArgs e)
        {
            // Each root is walked depth first, so indices come out in tree order. Checked folder
            // nodes add nothing. When nothing is checked, an empty array is still raised.
            var checkedSectionIndices = new List<int>();
            foreach (TreeNode node in sectionsTreeView.Nodes)
            {
                SelectGeologicalSectionsFormUtils.CollectSelectedIndices(node, checkedSectionIndices);
            }

            SelectionConfirmed?.Invoke(this, checkedSectionIndices.ToArray());
        }

        private void OnFormClosed(object? sender, FormClosedEventArgs e)
        {
            if (_doubleClickSuppressor != null)
            {
                // Setting the field to null afterwards means a second close event does not try to
                // remove the filter again.
                Application.RemoveMessageFilter(_doubleClickSuppressor);
                _doubleClickSuppressor = null;
            }
        }

        // old generated code from here
        private System.ComponentModel.IContainer? components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sectionsTreeView = new System.Windows.Forms.TreeView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // sectionsTreeView
            // 
            this.sectionsTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.sectionsTreeView.CheckBoxes = true;
            this.sectionsTreeView.Location = new System.Drawing.Point(12, 12);
            this.sectionsTreeView.Name = "sectionsTreeView";
            this.sectionsTreeView.Size = new System.Drawing.Size(507, 461);
            this.sectionsTreeView.TabIndex = 0;
            this.sectionsTreeView.AfterCheck += SectionsTreeView_AfterCheck;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(419, 478);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.Location = new System.Drawing.Point(313, 478);
            this.btnImport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(100, 23);
            this.btnImport.TabIndex = 8;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += BtnImport_Click;
            // 
            // SelectGeologicalSectionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 512);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.sectionsTreeView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SelectGeologicalSectionsForm";
            this.Text = "SelectGeologicalSectionsForm";
            this.FormClosed += OnFormClosed;
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// These controls are created and wired only in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.TreeView sectionsTreeView;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnImport;
    }
}
