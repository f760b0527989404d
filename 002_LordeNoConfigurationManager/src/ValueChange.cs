namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Records a new default value for one node. Unlike Addition it has no counter, so it holds no
    /// state about having been applied.
    /// </summary>
    public class ValueChange
    {
        /// <summary>
        /// The version this change was applied in.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// The node parent.
        /// </summary>
        public string RootNode { get; private set; }

        /// <summary>
        /// The fully qualified node.
        /// </summary>
        public string NodeWithValueToBeChanged { get; private set; }

        /// <summary>
        /// The new value to assign the target node.
        /// </summary>
        public string NewValue { get; private set; }

        /// <summary>
        /// Specifies the change of the default node value.
        /// </summary>
        /// <param name="version">The version this change was applied in.</param>
        /// <param name="rootNode">The parent of the node whose value changes.</param>
        /// <param name="nodeWithValueToBeChanged">The fully qualified node.</param>
        /// <param name="newValue">The new default value.</param>
        public ValueChange(string version, string rootNode, string nodeWithValueToBeChanged, string newValue)
        {
            // Arguments are stored as given with no checks. A null NewValue and an empty one are
            // both kept unchanged.
            Version = version;
            RootNode = rootNode;
            NodeWithValueToBeChanged = nodeWithValueToBeChanged;
            NewValue = newValue;
        }
    }
}
