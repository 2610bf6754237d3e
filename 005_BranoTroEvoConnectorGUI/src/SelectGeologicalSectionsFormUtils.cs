/*
 * Tree helpers for the section picker. They build TreeNodes from folder items, cascade check
 * states and gather the checked section indices. Section nodes carry their Section in Tag, while
 * folder nodes have no Tag. In equal-transformation mode, a check first spreads to the subtree and
 * the first leaf found becomes the reference section. After that, only nodes that are matching
 * leaves anywhere in the tree, or ancestors of such leaves, can stay checked.
 */
using BranoTro.Evo.ConnectorRestLib.UiModel;

namespace BranoTro.Evo.ConnectorGUI;

internal static class SelectGeologicalSectionsFormUtils
{
    /// <summary>
    /// Sets Checked on every node in the collection and below, and returns them in pre-order.
    /// Example: nodes [B], where B has child C, returns [B, C].
    /// </summary>
    public static List<TreeNode> ApplyCheckStateRecursive(TreeNodeCollection nodes, bool isChecked)
    {
        var recursiveSubnodes = new List<TreeNode>();
        foreach (TreeNode node in nodes)
        {
            recursiveSubnodes.Add(node);
            node.Checked = isChecked;

            recursiveSubnodes.AddRange(ApplyCheckStateRecursive(node.Nodes, isChecked));
        }

        return recursiveSubnodes;
    }

    public static void ApplyCheckStateRecursive_EnsureEqualTransformation(TreeNode node, TreeNodeCollection allRootNodes)
    {

        // Unchecking a node only clears its descendants; the rest of the tree keeps its state.
        if (!node.Checked)
        {
            ApplyCheckStateRecursive(node.Nodes, false);
            return;
        }

        var recursiveSubnodes = ApplyCheckStateRecursive(node.Nodes, true);
        // The node is added last, so a leaf among its descendants is preferred as the reference.
        // When the node has no children, the list is just [node].
        recursiveSubnodes.Add(node);

        var leaf = FindFirstLeaf(recursiveSubnodes);
        var referenceSectionTag = leaf?.Tag as Section;

        // An empty folder can be the first leaf and has no Section Tag; the subtree then stays
        // checked and nothing else changes.
        if (referenceSectionTag == null)
            return;

        var leaves = CollectAllLeaves_WithEqualTransformation(allRootNodes, referenceSectionTag);

        var parentNodes = CollectAllParentNodes(leaves);
        // Example: checking folder F with sections S1 (transformation T) and S2 (transformation U)
        // picks S1 as the reference. The set then keeps S1, every leaf nearly equal to T, and
        // their ancestors, including F.
        var nodesToCheck = leaves.Union(parentNodes).ToHashSet();

        //Due to the node "Check" assignments from the above "ApplyCheckStateRecursive()" we need to recursively uncheck all the nodes
        UncheckNodesRecursive(allRootNodes, nodesToCheck);
    }

    /// <summary>
    /// Nodes in the set keep whatever state they already had; none is forced to checked. A matching
    /// leaf elsewhere that was unchecked stays unchecked.
    /// </summary>
    private static void UncheckNodesRecursive(TreeNodeCollection nodes, HashSet<TreeNode> nodesToIgnore)
    {
        foreach (TreeNode node in nodes)
        {
            if (!nodesToIgnore.Contains(node))
                node.Checked = false;

            UncheckNodesRecursive(node.Nodes, nodesToIgnore);
        }
    }

    private static HashSet<TreeNode> CollectAllLeaves_WithEqualTransformation(TreeNodeCollection allRootNodes, Section referenceSection)
    {
        var result = new HashSet<TreeNode>();

        CollectAllLeaves_WithEqualTransformation(allRootNodes, referenceSection, result);

        return result;
    }

    private static void CollectAllLeaves_WithEqualTransformation(TreeNodeCollection nodes, Section referenceSection, HashSet<TreeNode> result)
    {
        foreach (TreeNode node in nodes)
        {
            // Only leaves are tested, but the recursion enters every node. Leaves without a
            // Section Tag are never added.
            if (IsLeaf(node))
            {
                if (node.Tag is Section section && AreNearlyEqual(section.Transformation, referenceSection.Transformation))
                    result.Add(node);
            }

            CollectAllLeaves_WithEqualTransformation(node.Nodes, referenceSection, result);
        }
    }

    private static bool AreNearlyEqual(SectionTransformation a, SectionTransformation b)
    {
        // A leaf whose Transformation is null never matches.
        if (a == null)
            return false;

        return a.NearlyEquals(b);
    }

    private static HashSet<TreeNode> CollectAllParentNodes(HashSet<TreeNode> leaves)
    {
        var allParents = new HashSet<TreeNode>();

        foreach (var leaf in leaves)
        {
            var parent = leaf.Parent;

            // Each leaf is walked up to the root; the HashSet keeps a shared ancestor only once.
            while (parent != null)
            {
                allParents.Add(parent);
                parent = parent.Parent;
            }
        }

        return allParents;
    }

    private static TreeNode? FindFirstLeaf(List<TreeNode> nodes)
    {
        foreach (TreeNode node in nodes)
        {
            if (IsLeaf(node))
                return node;
        }

        return null;
    }

    private static bool IsLeaf(TreeNode node)
    {
        return node.Nodes.Count == 0;
    }

    public static TreeNode ToTreeNode(FolderItem folderItem)
    {
        // Folders become named nodes whose children follow the order of folder.Items. An empty
        // folder becomes a leaf with no Tag.
        if (folderItem is Folder folder)
        {
            TreeNode folderNode = new TreeNode(folder.Name);
            foreach (var item in folder.Items)
            {
                folderNode.Nodes.Add(ToTreeNode(item));
            }

            return folderNode;
        }

        if (folderItem is Section section)
        {
            return new TreeNode(section.Name) { Tag = section };
        }

        // Any FolderItem subtype other than Folder or Section is rejected.
        throw new ArgumentOutOfRangeException(nameof(folderItem), "Unknown type of FolderItem");
    }

    public static void CollectSelectedIndices(TreeNode node, List<int> selectedIndices)
    {
        if (node.Checked && node.Tag is Section section)
            selectedIndices.Add(section.SectionIndex);
            
        // Children are visited whatever the parent's state, because a checked section can sit
        // under an unchecked folder.
        foreach (TreeNode child in node.Nodes)
            CollectSelectedIndices(child, selectedIndices);
    }
}
