/*
 * Tests the publish dialog's adapter by raising the view's events and reading back what the model
 * holds. The view stores each handler the adapter subscribes in a public field, so the test can
 * invoke the handlers directly as user actions. The model keeps its candidate list as given, so
 * each assertion sees the edits that reached the model's items. A search is raised before each
 * edit because the edit's row index and the changed list both refer to the searched rows.
 */
using BranoTro.Evo.Connector.UiAdapters;
using BranoTro.Evo.ConnectorGUI;
using BranoTro.Evo.ConnectorRestLib.UiModel;
using Xunit;

namespace Connector.Tests;

/// <summary>
/// The publish dialog's adapter (built for Windows only, so its sources are compiled in here) on a
/// view and a model that keep what they are given.
/// </summary>
public class PublishAdapterTests
{
    [Fact]
    public void Edits_of_a_searched_row_reach_that_item_and_keep_the_others()
    {
        // The two items sit in different folders, so the path assertion shows which item the edit
        // reached.
        var model = new Model([new("Pit shell", "Ada", "", "Designs\\Pit"), new("Ramp", "Ada", "", "Designs\\Roads")]);
        var view = new View();
        _ = new PublishAdapter(0, view, model);

        // The expected paths assume that a lowercase "ramp" leaves only "Ramp" visible, so row 0
        // of the searched rows is the model's second item.
        view.SearchBarTextChanged!(view, "ramp");
        view.EditSelectedPathClicked!(view, 0);
        view.UpdatePathClicked!(view, "Designs\\Haul");
        Assert.Equal(["Designs\\Pit", "Designs\\Haul"], model.PublishCandidates.Select(c => c.Path));

        // The search is raised again so that the changed list below covers only the searched row;
        // "Pit shell" is expected to stay in front, unchanged.
        view.SearchBarTextChanged!(view, "ramp");
        view.PublishCandidatesChanged!(view, [new("Haul ramp", "Ada", null, "Designs\\Haul")]);
        Assert.Equal(["Pit shell", "Haul ramp"], model.PublishCandidates.Select(c => c.Name));
    }

    private sealed class Model(List<PublishCandidate> candidates) : IPublishModel
    {
        public List<PublishCandidate> PublishCandidates { get; } = candidates;
        public List<PublishCandidate> Selected { get; } = [];
        public PublishError Error => null!;
        public string PublishingProject => "Project";
        public string InstanceName => "Instance";
        public string WorkspaceName => "Workspace";
        /// <summary>
        /// Publish records the items it is handed in Selected and sends nothing.
        /// </summary>
        public void Publish(List<PublishCandidate> selectedItems) => Selected.AddRange(selectedItems);
        /// <summary>
        /// These return completed tasks, so any await on them continues at once.
        /// </summary>
        public Task UpdateLastPublishedTimesAsync() => Task.CompletedTask;
        public Task UpdateLastPublishedTimeOfAsync(PublishCandidate publishCandidate) => Task.CompletedTask;
    }

    private sealed class View : IPublishView
    {
        /// <summary>
        /// Each field stays null until the adapter subscribes, hence the null-forgiving invocations
        /// in the test.
        /// </summary>
        public EventHandler? CancelSelectionClicked, CancelPathUpdateClicked, Shown;
        public EventHandler<int>? EditSelectedPathClicked;
        public EventHandler<string>? SearchBarTextChanged, UpdatePathClicked;
        public EventHandler<List<PublishedItem>>? PublishItemsClicked, PublishCandidatesChanged;

        /// <summary>
        /// The remove accessors do nothing, so a handler, once added, stays in its field.
        /// </summary>
        event EventHandler? IPublishView.CancelSelectionClicked { add => CancelSelectionClicked += value; remove { } }
        event EventHandler? IPublishView.CancelPathUpdateClicked { add => CancelPathUpdateClicked += value; remove { } }
        event EventHandler? IPublishView.Shown { add => Shown += value; remove { } }
        event EventHandler<int>? IPublishView.EditSelectedPathClicked { add => EditSelectedPathClicked += value; remove { } }
        event EventHandler<string>? IPublishView.SearchBarTextChanged { add => SearchBarTextChanged += value; remove { } }
        event EventHandler<string>? IPublishView.UpdatePathClicked { add => UpdatePathClicked += value; remove { } }
        event EventHandler<List<PublishedItem>>? IPublishView.PublishItemsClicked { add => PublishItemsClicked += value; remove { } }
        event EventHandler<List<PublishedItem>>? IPublishView.PublishCandidatesChanged { add => PublishCandidatesChanged += value; remove { } }

        /// <summary>
        /// The display setters do nothing; the test checks only the model.
        /// </summary>
        public void SetLastPublishedColumn(Type type, string format) { }
        public void SetInstanceAndWorkspace(string instance, string workspace) { }
        public void SetPath(int rowIndex, string path) { }
        public void SetPublishCandidates(List<PublishedItem> candidates) { }
        public void ToggleQueryInProgress(bool queryOn) { }
        public void OpenEditPath() { }
        public void CloseEditPath() { }
        public void SetPublishingProject(string publishingProject) { }
        public void ShowForm() { }
        public void CloseForm() { }
        public void Resize(int width, int height) { }
        /// <summary>
        /// The action runs at once on the calling thread, so UI work handed over by the adapter
        /// finishes before the raised event returns.
        /// </summary>
        public void InvokeAction(Action action) => action();
    }
}
