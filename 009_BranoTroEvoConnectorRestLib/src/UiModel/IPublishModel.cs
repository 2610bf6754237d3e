/*
 * Exposes publish state for a UI, including candidates, selected items, the current error and
 * target names, plus publishing and refreshing last-published times.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BranoTro.Evo.ConnectorRestLib.UiModel
{
    public interface IPublishModel
    {
        List<PublishCandidate> PublishCandidates { get; }

        List<PublishCandidate> Selected { get; }

        PublishError Error { get; }

        string PublishingProject { get; }
        string InstanceName { get; }
        string WorkspaceName { get; }

        void Publish(List<PublishCandidate> selectedItems);

        Task UpdateLastPublishedTimesAsync();
        /// <summary>
        /// Refreshes the time for a single candidate, where UpdateLastPublishedTimesAsync takes
        /// none.
        /// </summary>
        Task UpdateLastPublishedTimeOfAsync(PublishCandidate publishCandidate);
    }
}
