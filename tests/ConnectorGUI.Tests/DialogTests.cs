/*
 * Drives the connector's dialogs the way their adapters do. Data goes in through each view
 * interface, then the test checks boxes, selects grid rows or clicks buttons found by control
 * name, and reads back what the view's events and getters report. Sections builds one pre-filled
 * section picker and returns an import function that clicks Import and returns the indices carried
 * by the last SelectionConfirmed. The assembly attribute makes xUnit run these tests one at a
 * time.
 */
using BranoTro.Evo.ConnectorGUI;
using BranoTro.Evo.ConnectorRestLib.UiModel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorGUI.Tests;

/// <summary>
/// The dialogs as the connector's adapters drive them: through their view interfaces, shown
/// stand-alone (no host window), with the user's clicks and selections made on their controls.
/// </summary>
public class DialogTests
{
    /// <summary>
    /// Searches nested containers too. Single throws if the name matches no control or several, and
    /// the cast throws if the control is of another type.
    /// </summary>
    private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

    /// <summary>
    /// Only the first rotation value varies, so sections built with the same azimuth get equal
    /// transformations and those with 0 and 90 do not.
    /// </summary>
    private static SectionTransformation Transformation(double dipAzimuth) =>
        new(new SectionOrigin(0, 0, 0), new SectionRotation(dipAzimuth, 90, 0));

    /// <summary>
    /// Folder A: sections 0, 1 at azimuth 0; folder B: sections 2, 3 at azimuth 90;
    /// folder Mixed: section 4 at azimuth 0 and section 5 at azimuth 90.
    /// </summary>
    private static (SelectGeologicalSectionsForm Form, TreeView Tree, Func<int[]> Import) Sections(bool equalTransformationOnly)
    {
        var form = new SelectGeologicalSectionsForm(IntPtr.Zero, equalTransformationOnly);
        ISelectGeologicalSectionsView view = form;
        // Tree nodes follow this order: node 0 is A, 1 is B and 2 is Mixed, and each folder's
        // children follow its sections, so m5 is Nodes[2].Nodes[1].
        view.SetFolderItems([
            new Folder("A", [new Section("a0", 0, Transformation(0)), new Section("a1", 1, Transformation(0))]),
            new Folder("B", [new Section("b2", 2, Transformation(90)), new Section("b3", 3, Transformation(90))]),
            new Folder("Mixed", [new Section("m4", 4, Transformation(0)), new Section("m5", 5, Transformation(90))]),
        ]);
        int[]? confirmed = null;
        view.SelectionConfirmed += (_, indices) => confirmed = indices;
        form.Show();
        var tree = Find<TreeView>(form, "sectionsTreeView");
        // Each call clicks Import again, so it reports the selection as it stands at that moment,
        // overwriting the captured indices.
        return (form, tree, () =>
        {
            Find<Button>(form, "btnImport").PerformClick();
            return confirmed!;
        });
    }

    [Fact]
    public void Sections_CheckingAFolderChecksItsSectionsAndUncheckingClearsThem()
    {
        var (form, tree, import) = Sections(false);
        using (form)
        {
            // b2 is checked before folder A, yet the indices come back ascending as 0, 1, 2.
            tree.Nodes[1].Nodes[0].Checked = true;
            tree.Nodes[0].Checked = true;
            Assert.Equal(new[] { 0, 1, 2 }, import());

            // Unchecking the folder also unchecks a0 and a1, leaving only b2.
            tree.Nodes[0].Checked = false;
            Assert.Equal(new[] { 2 }, import());
        }
    }

    [Fact]
    public void Sections_EqualTransformationModeKeepsOnlySectionsLikeTheFirstOneChecked()
    {
        var (form, tree, import) = Sections(true);
        using (form)
        {
            // b2 first, then folder A: A's sections differ from b2, so b2 is unchecked.
            tree.Nodes[1].Nodes[0].Checked = true;
            tree.Nodes[0].Checked = true;
            Assert.Equal(new[] { 0, 1 }, import());
            // The view unchecks b2's node itself, not only leaving it out of the import.
            Assert.False(tree.Nodes[1].Nodes[0].Checked);

            // Mixed: its first section (azimuth 0) is the reference, so m5 drops out, A stays and the folder stays checked.
            tree.Nodes[2].Checked = true;
            // m4 shares azimuth 0 with a0 and a1, so its index 4 joins them, while m5 at azimuth
            // 90 stays out.
            Assert.Equal(new[] { 0, 1, 4 }, import());
            // The folder node stays checked though one of its two sections was unchecked.
            Assert.True(tree.Nodes[2].Checked);
        }
    }

    [Fact]
    public void EditPath_TrimsSlashesAndUsesBackslashes()
    {
        using var form = new PublishEditPathForm();
        string? path = null;
        form.BtnOK_Click += (_, p) => path = p;
        form.Show();
        // Surrounding spaces and slashes are dropped, inner forward slashes become backslashes,
        // and the inner space in the last part stays.
        Find<TextBox>(form, "txtNewFolderName").Text = "  /Designs/Pit/Phase 2/ ";
        Find<Button>(form, "btnOK").PerformClick();
        Assert.Equal("Designs\\Pit\\Phase 2", path);
    }

    [Fact]
    public void Publish_CaptionIsUpdateOnceASelectedItemWasPublishedAndClickPublishesTheSelection()
    {
        using var form = new PublishForm(IntPtr.Zero);
        IPublishView view = form;
        var published = new PublishedItem("Pit", "Ada", new DateTime(2026, 1, 2), "Designs\\Pit");
        // This item has no last-published date, which keeps the caption at Publish while it is the
        // only selected row.
        var fresh = new PublishedItem("Ramp", "Ada", null, "Designs\\Roads");
        view.SetLastPublishedColumn(typeof(DateTime?), "yyyy-MM-dd");
        view.SetPublishCandidates([published, fresh]);
        List<PublishedItem>? clicked = null;
        view.PublishItemsClicked += (_, items) => clicked = items;
        form.Show();
        var grid = Find<DataGridView>(form, "dgvPublishCandidates");
        var button = Find<Button>(form, "btnPublish");

        grid.ClearSelection();
        Assert.False(button.Enabled);

        grid.Rows[1].Selected = true;
        Assert.True(button.Enabled);
        Assert.Equal("Publish", button.Text);

        // Selecting row 0 adds to the selection rather than replacing it. One already-published
        // row among the selected ones turns the caption to Update.
        grid.Rows[0].Selected = true;
        Assert.Equal("Update", button.Text);

        grid.Rows[1].Selected = false;
        button.PerformClick();
        Assert.Equal(new[] { published }, clicked);
    }

    [Fact]
    public void Import_GivesTheSelectedItemAndTheIdOfTheSelectedVersion()
    {
        using var form = new ImportForm(IntPtr.Zero);
        IImportView view = form;
        var pit = new ImportData("designs/pit", "Pit", "design-geometry", "v3", new DateTime(2026, 1, 2), "id-pit");
        var ore = new ImportData("meshes/ore", "Ore", "triangle-mesh", "v7", new DateTime(2026, 1, 3), "id-ore");
        view.SetImportableItems([pit, ore]);
        form.Show();
        var objects = Find<DataGridView>(form, "dgvImportables");
        objects.ClearSelection();
        Assert.False(view.IsItemSelected());

        objects.Rows[1].Selected = true;
        Assert.True(view.IsItemSelected());
        Assert.Equal(ore, view.GetSelectedItem());

        // Swaps which grid is visible. The object row chosen before is still what GetSelectedItem
        // returns while versions are shown.
        view.ShowVersionSelect();
        view.FillVersionTable([new VersionData(2, "ver-2", new DateTime(2026, 1, 3), "Ada"), new VersionData(1, "ver-1", new DateTime(2026, 1, 1), "Ada")]);
        var versions = Find<DataGridView>(form, "dgvVersions");
        Assert.True(versions.Visible);
        Assert.False(objects.Visible);
        versions.ClearSelection();
        Assert.False(view.IsVersionSelected());

        versions.Rows[1].Selected = true;
        // Rows follow the order the versions were given in, so row 1 is the second entry, and the
        // getter returns its id string.
        Assert.Equal("ver-1", view.GetSelectedVersion());
        Assert.Equal(ore, view.GetSelectedItem());

        view.CloseVersionSelect();
        Assert.True(objects.Visible);
    }

    [Fact]
    public void InstanceAndWorkspace_ReportsChosenIndicesOnlyWhileTheInstanceListIsEnabled()
    {
        using var form = new InstanceAndWorkspaceForm(IntPtr.Zero);
        IInstanceAndWorkspaceView view = form;
        var chosen = new List<string>();
        view.InstanceSelected += (_, i) => chosen.Add("instance " + i);
        view.WorkspaceSelected += (_, i) => chosen.Add("workspace " + i);
        view.EnableInstanceComboBox(true);
        view.SetInstances(["North", "South"]);
        view.SetWorkspaces(["Pit", "Roads"]);
        view.EnableWorkspaceComboBox(true);
        form.Show();

        // Selecting by name raises each event with the item's index: 1 for South and 1 for Roads.
        view.SelectInstance("South");
        view.SelectWorkspace("Roads");
        view.ToggleQueryInProgress(true);
        // Once ToggleQueryInProgress(true) has run, this change of the instance box raises no
        // InstanceSelected, so the list keeps two entries.
        Find<ComboBox>(form, "cbInstance").SelectedIndex = 0;

        Assert.Equal(new[] { "instance 1", "workspace 1" }, chosen);
    }
}
