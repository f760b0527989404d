using System.Collections.Generic;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// One node addition under RootNode. Every property is fixed at construction except
    /// AdditionCount, which callers may update.
    /// </summary>
    public class Addition
    {
        /// <summary>
        /// Specifies the version in which the change was inserted in the specification.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// The subtree on which to graft the definition.
        /// </summary>
        public string RootNode { get; private set; }

        /// <summary>
        /// The node definition to graft.
        /// </summary>
        public string NewNode { get; private set; }

        /// <summary>
        /// An optional value that will be assigned once the node is instantiated in an object model.
        /// </summary>
        public string InitialValue { get; private set; }

        /// <summary>
        /// How many instances of this node to create.
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// A collection of default values to assigned to multiple node instances.
        /// </summary>
        public IList<string> InitialValues { get; private set; }

        /// <summary>
        /// Nb of added nodes
        /// </summary>
        public int AdditionCount { get; set; }

        /// <summary>
        /// Specifies an addition of a node, with an optional default value.
        /// </summary>
        /// <param name="version">The version this change was applied in.</param>
        /// <param name="rootNode">The parent on which to graft the new node.</param>
        /// <param name="newNode">The fully qualified node set to add.</param>
        /// <param name="initialValue">An optional default node value.</param>
        public Addition(string version, string rootNode, string newNode, string initialValue)
        {
            Version = version;
            RootNode = rootNode;
            NewNode = newNode;
            // When no default is given, InitialValue is empty; the list form leaves it null
            // instead.
            InitialValue = initialValue;
            // Count stays 1 unless the count overload sets it. The list form keeps 1 whatever the
            // list length.
            Count = 1;
            InitialValues = null;
            // Starts at 0 for every form, and nothing in this class increments it.
            AdditionCount = 0;
        }

        /// <summary>
        /// Specifies an addition of a node.
        /// </summary>
        /// <param name="version">The version this change was applied in.</param>
        /// <param name="rootNode">The parent on which to graft the new node.</param>
        /// <param name="newNode">The fully qualified node set to add.</param>
        public Addition(string version, string rootNode, string newNode)
            : this(version, rootNode, newNode, string.Empty)
        {
        }

        /// <summary>
        /// Specifies an addition of multiple instances of a node with a default value.
        /// </summary>
        /// <param name="version">The version this change was applied in.</param>
        /// <param name="rootNode">The parent on which to graft the instances of the new node.</param>
        /// <param name="newNode">The fully qualified node set to add.</param>
        /// <param name="initialValue">The default node value for def instance of the node.</param>
        /// <param name="count">How many instances of that node to create.</param>
        public Addition(string version, string rootNode, string newNode, string initialValue, int count)
            : this(version, rootNode, newNode, initialValue)
        {
            // Stored unchecked, so a zero or negative count is kept as given.
            Count = count;
        }

        /// <summary>
        /// Specifies an addition of multiple instances of a node with a collection of default values.
        /// </summary>
        /// <param name="version">The version this change was applied in.</param>
        /// <param name="rootNode">The parent on which to graft the instances of the new node.</param>
        /// <param name="newNode">The fully qualified node set to add.</param>
        /// <param name="initialValues">A collection of default node values to be assigned to multiple nodes instances.</param>
        public Addition(string version, string rootNode, string newNode, IList<string> initialValues)
            : this(version, rootNode, newNode, (string)null)
        {
            // The (string)null cast in the chained call selects the single-value constructor,
            // because a bare null would be ambiguous between the string and IList overloads. The
            // list is kept by reference, so later edits by the caller show through here.
            InitialValues = initialValues;
            AdditionCount = 0;
        }
    }
}
