namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Records one node deletion under RootNode. All values are fixed once constructed.
    /// </summary>
    public class Removal
    {
        /// <summary>
        /// The version this change was applied in.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// The root parent on which to delete a node.
        /// </summary>
        public string RootNode { get; private set; }

        /// <summary>
        /// The fully qualified node definition to delete.
        /// </summary>
        public string NodeToBeDeleted { get; private set; }

        /// <summary>
        /// Specifies the removal of a node.
        /// </summary>
        /// <param name="version">The version this change was applied in.</param>
        /// <param name="rootNode">The parent on which to delete the node.</param>
        /// <param name="nodeToBeDeleted">The fully qualified node definition to delete.</param>
        public Removal(string version, string rootNode, string nodeToBeDeleted)
        {
            // Arguments are stored without checks, so null or empty names are kept as given.
            Version = version;
            RootNode = rootNode;
            NodeToBeDeleted = nodeToBeDeleted;
        }
    }
}
