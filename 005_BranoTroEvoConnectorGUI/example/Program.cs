/*
 * Picks one of five dialog builders by the first argument. Each builder fills its form through the
 * view interface and hooks event handlers that keep selection state in captured locals. The
 * handlers, not this top-level code, print the outcome and close the form. Exit code 2 signals a
 * missing or unknown argument, 0 otherwise.
 */
using System.Windows.Forms;
using BranoTro.Evo.ConnectorGUI;
using BranoTro.Evo.ConnectorRestLib.UiModel;

// Opens the dialog named on the command line, stand-alone (no host window), with made-up data,
// wires its view events the way the connector's adapters do, and prints what the user chose.
string dialog = args.Length > 0 ? args[0] : "";
// With no argument the name is empty, which matches no case and yields null, so the usage path
// runs.
IFormWithExternalParent? form = dialog switch
{
    "instance" => InstanceAndWorkspace(),
    "import" => Import(),
    "publish" => Publish(),
    "sections" => Sections(false),
    "sections-equal" => Sections(true),
    _ => null,
};
if (form == null)
{
    Console.Error.WriteLine("usage: ConnectorGUI.Example.exe instance|import|publish|sections|sections-equal");
    return 2;
}
form.ShowForm();
return 0;

static IFormWithExternalParent InstanceAndWorkspace()
{
    var instances = new List<string> { "Instance North", "Instance South" };
    var workspaces = new Dictionary<int, List<string>>
    {
        [0] = ["Pit design", "Haul roads"],
        [1] = ["Tailings dam"],
    };
    IInstanceAndWorkspaceView view = new InstanceAndWorkspaceForm(IntPtr.Zero);
    // -1 means nothing chosen; the handlers below keep both indices in step with the combo boxes.
    int instance = -1, workspace = -1;
    view.EnableInstanceComboBox(true);
    view.EnableInstanceLabel(false);
    view.SetInstances(instances);
    view.ToggleQueryInProgress(false);
    view.EnableOKButton(false);
    // A new instance resets the workspace to -1 and disables OK before the new list arrives, so OK
    // never pairs it with a stale workspace index. Index -1 gives an empty list and a disabled
    // workspace box.
    view.InstanceSelected += (_, i) =>
    {
        instance = i;
        workspace = -1;
        view.EnableOKButton(false);
        view.SetWorkspaces(i >= 0 ? workspaces[i] : []);
        view.ClearWorkspaceSelection();
        view.EnableWorkspaceComboBox(i >= 0);
    };
    view.WorkspaceSelected += (_, w) => { workspace = w; view.EnableOKButton(w >= 0); };
    view.OKClicked += (_, _) =>
    {
        // OK is enabled only after WorkspaceSelected gave an index of 0 or more, so both lookups
        // are in range; instance 0 with workspace 1 prints "Haul roads".
        Console.WriteLine($"instance: {instances[instance]}, workspace: {workspaces[instance][workspace]}");
        view.CloseForm();
    };
    view.CancelClicked += (_, _) => { Console.WriteLine("cancelled"); view.CloseForm(); };
    return view;
}

static IFormWithExternalParent Import()
{
    var now = DateTime.Now;
    var items = new List<ImportData>
    {
        new("designs/pit", "Pit shell", "/objects/design-geometry/1.0.0/design-geometry.schema.json", "v3", now.AddDays(-1), "0001"),
        new("meshes/ore", "Ore body", "/objects/triangle-mesh/2.0.0/triangle-mesh.schema.json", "v7", now.AddDays(-9), "0002"),
    };
    IImportView view = new ImportForm(IntPtr.Zero);
    view.SetImportableItems(items);
    view.SetVersionColumn(typeof(int), "V#");
    view.SetLastPublishedColumn(typeof(DateTime), "yyyy-MM-dd HH:mm");
    view.ToggleQueryInProgress(false);
    // Filters case-insensitively by substring of Name after trimming. Text "ore" keeps only "Ore
    // body", and empty text keeps every item because IndexOf of an empty string is 0.
    view.SearchBarTextChanged += (_, text) =>
        view.SetImportableItems(items.FindAll(i => i.Name.IndexOf(text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0));
    view.VersionSelectionClicked += (_, _) =>
    {
        // With no row selected the form stays on the object page.
        if (!view.IsItemSelected()) { return; }
        view.ShowVersionSelect();
        ImportData item = view.GetSelectedItem();
        // The version rows are derived from the selected item's Id, so item "0001" gets rows
        // tagged "0001-b" and "0001-a".
        view.FillVersionTable([
            new(2, item.Id + "-b", now.AddDays(-1), "Ada"),
            new(1, item.Id + "-a", now.AddDays(-30), "Grace"),
        ]);
        view.EnableBackButton(true);
    };
    view.BackToObjectSelectionClicked += (_, _) => view.CloseVersionSelect();
    view.ImportSelectedVersionClicked += (_, _) =>
    {
        if (!view.IsVersionSelected()) { return; }
        Console.WriteLine($"import: {view.GetSelectedItem().Name}, version: {view.GetSelectedVersion()}");
        view.CloseForm();
    };
    view.CancelImportClicked += (_, _) => { Console.WriteLine("cancelled"); view.CloseForm(); };
    return view;
}

static IFormWithExternalParent Publish()
{
    var candidates = new List<PublishedItem>
    {
        new("Pit shell", "Ada", DateTime.Now.AddDays(-2), "Designs\\Pit"),
        new("Ramp", "Ada", null, "Designs\\Roads"),
    };
    IPublishView view = new PublishForm(IntPtr.Zero);
    // Remembers which row's path editor is open, with -1 when none is.
    int editRow = -1;
    view.SetLastPublishedColumn(typeof(DateTime?), "yyyy-MM-dd HH:mm");
    view.SetPublishCandidates(candidates);
    view.SetInstanceAndWorkspace("Instance North", "Pit design");
    view.SetPublishingProject("Example project");
    view.ToggleQueryInProgress(false);
    view.EditSelectedPathClicked += (_, row) => { editRow = row; view.OpenEditPath(); };
    view.UpdatePathClicked += (_, path) =>
    {
        // The record is replaced by a copy with the new Path; SetPath then updates the shown row
        // to match the list.
        candidates[editRow] = candidates[editRow] with { Path = path };
        view.SetPath(editRow, path);
        editRow = -1;
        view.CloseEditPath();
    };
    view.CancelPathUpdateClicked += (_, _) => { editRow = -1; view.CloseEditPath(); };
    // Takes the view's whole list, so later editRow indices refer to the view's current rows.
    view.PublishCandidatesChanged += (_, all) => candidates = all;
    view.PublishItemsClicked += (_, selected) =>
    {
        foreach (PublishedItem item in selected)
        {
            Console.WriteLine($"publish: {item.Name} -> {item.Path}");
        }
        view.CloseForm();
    };
    view.CancelSelectionClicked += (_, _) => { Console.WriteLine("cancelled"); view.CloseForm(); };
    return view;
}

static IFormWithExternalParent Sections(bool equalTransformationOnly)
{
    // All sections share one origin and a dip of 90; only the dip azimuth differs, 0 for
    // North-South and 90 for East-West.
    static SectionTransformation Transformation(double dipAzimuth) =>
        new(new SectionOrigin(0, 0, 0), new SectionRotation(dipAzimuth, 90, 0));
    // The "sections-equal" argument passes true here; "sections" passes false.
    ISelectGeologicalSectionsView view = new SelectGeologicalSectionsForm(IntPtr.Zero, equalTransformationOnly);
    view.SetFolderItems([
        new Folder("North-South", [new Section("NS 100", 0, Transformation(0)), new Section("NS 200", 1, Transformation(0))]),
        new Folder("East-West", [new Section("EW 100", 2, Transformation(90)), new Section("EW 200", 3, Transformation(90))]),
    ]);
    view.SelectionConfirmed += (_, indices) =>
    {
        Console.WriteLine("sections: " + string.Join(", ", indices));
        view.CloseForm();
    };
    view.CancelClicked += (_, _) => { Console.WriteLine("cancelled"); view.CloseForm(); };
    return view;
}
