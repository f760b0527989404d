/*
 * Static helpers around System.Xml that build, load and save documents and store typed values as
 * child elements or attributes. Child lookup uses SelectNodes with the given name. The Required
 * variants log and throw ArgumentException on a wrong count, and every ReadSubnode overload goes
 * through GetRequiredSubnode, so each value element must appear exactly once. AppendNode and
 * AppendAttribute turn values into text, and ReadSubnode and ReadAttribute parse it back. Doubles
 * and floats use the invariant culture; other numbers and bools use the default Convert and
 * ToString conversions. A color is stored as an element with A, R, G and B byte attributes.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Windows.Media;

using GardeVik.Tools.TraceLog;


namespace LordeNo.Configuration.Manager
{
    public static class XmlUtilities
    {
        private static readonly Source s_Log = new Source("Configuration.Manager.XMLUtilities");
    

        /// <summary>
        /// Create - Read 
        /// </summary>
        public static XmlDocument LoadXmlDocument(string file)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, external resources the file refers to, such as an external DTD,
            // are not fetched during Load.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(file);

            return xmlDocument;
        }

        /// <summary>
        /// Create - Write
        /// </summary>
        public static void SaveXmlDocument(XmlDocument doc, string file)
        {
            doc.Save(file);
        }

        /// <summary>
        /// Create
        /// </summary>
        public static XmlDocument CreateXmlDocument()
        {
            XmlDocument xmlDocument = new XmlDocument();
            // The declaration is appended as the first child, so a root element added later
            // follows it.
            XmlDeclaration dec = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            xmlDocument.AppendChild(dec);

            return xmlDocument;
        }

        /// <summary>
        /// Create
        /// </summary>
        public static XmlDocument CreateXmlDocument(string version, string encoding, string standalone)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlDeclaration dec = xmlDocument.CreateXmlDeclaration(version, encoding, standalone);
            xmlDocument.AppendChild(dec);

            return xmlDocument;
        }

        /// <summary>
        /// A document's own OwnerDocument is null, so a document node is returned by cast and any
        /// other node by its owner; callers need this document to create nodes that can be attached
        /// to the given node.
        /// </summary>
        public static XmlDocument GetXMLDocument(XmlNode node)
        {
            XmlDocument doc;
            if (node.NodeType == XmlNodeType.Document)
                doc = node as XmlDocument;
            else
                doc = node.OwnerDocument;

            if (null == doc)
            {
                s_Log.LogError("GetDocumentFromNode - Cannot get document from node '" + node.Name + "'");
                throw new ArgumentException("Cannot get document from node '" + node.Name + "'");
            }

            return doc;
        }

        //
        // XML Subnodes, contained within parentNode
        //

        public static XmlNode GetRequiredSubnode(this XmlNode parentNode, string requiredSubNodeName)
        {
            // SelectNodes evaluates the name as an XPath expression relative to parentNode, so a
            // plain name matches direct child elements with that name.
            XmlNodeList xmlNodeList = parentNode.SelectNodes(requiredSubNodeName);

            // Zero and several matches both fail: two IsVisible children give the message
            // "Expected 1 'IsVisible' node, found 2".
            if (1 != xmlNodeList.Count)
            {
                s_Log.LogError("GetRequiredSubnode - Expected 1 '" + requiredSubNodeName + "' node, found " + xmlNodeList.Count);
                throw new ArgumentException("Expected 1 '" + requiredSubNodeName + "' node, found " + xmlNodeList.Count);
            }

            return xmlNodeList[0];
        }

        public static XmlNodeList GetRequiredSubnodes(XmlNode parentNode, string requiredName)
        {
            XmlNodeList xmlNodeList = parentNode.SelectNodes(requiredName);
            // At least one match is required, and any higher count passes.
            if (0 == xmlNodeList.Count)
            {
                s_Log.LogError("GetRequiredSubnodes - No required sub node '" + requiredName + "' found");
                throw new ArgumentException("No required sub node '" + requiredName + "' found");
            }

            return xmlNodeList;
        }

        /// <summary>
        /// Accepts any count; zero matches return an empty list, which callers iterate without a
        /// null check.
        /// </summary>
        public static XmlNodeList GetSubnodes(this XmlNode parentNode, string requiredName)
        {
            XmlNodeList xmlNodeList = parentNode.SelectNodes(requiredName);
            return xmlNodeList;
        }

		public static XmlNode GetOptionalSubnode(XmlNode parentNode, string requiredSubNodeName)
        {
            XmlNodeList xmlNodeList = parentNode.SelectNodes(requiredSubNodeName);

            // Duplicates count as absence: two or more matches return null, just as zero does.
            if (1 != xmlNodeList.Count)
            {
                return null;
            }

            return xmlNodeList[0];
        }

        //
        // Read from XML node (Value of Node)
        //

        // String -> string
        public static bool ReadSubnode(this XmlNode parentNode, string subNode, out string nodeValue)
        {
            // Every ReadSubnode overload returns true, so failures surface only as exceptions,
            // either from this lookup or from the conversion.
            XmlNode xmlNode = XmlUtilities.GetRequiredSubnode(parentNode, subNode);
            // An empty element has InnerText "", so a value saved as null or "" reads back as "".
            nodeValue = xmlNode.InnerText;
            return true;
        }

        // String -> int
        public static bool ReadSubnode(this XmlNode parentNode, string subNode, out int nodeValue)
        {
            XmlNode xmlNode = XmlUtilities.GetRequiredSubnode(parentNode, subNode);
            // Convert.ToInt32 parses with the current culture, throwing FormatException for
            // non-numeric text and OverflowException for values out of range.
            nodeValue = Convert.ToInt32(xmlNode.InnerText);
            return true;
        }
        // String -> uint
        public static bool ReadSubnode(this XmlNode parentNode, string subNode, out uint nodeValue)
        {
            XmlNode xmlNode = XmlUtilities.GetRequiredSubnode(parentNode, subNode);
			nodeValue = Convert.ToUInt32(xmlNode.InnerText);
            return true;
        }
        // String -> long
        public static bool ReadSubnode(this XmlNode parentNode, string subNode, out long nodeValue)
        {
            XmlNode xmlNode = XmlUtilities.GetRequiredSubnode(parentNode, subNode);
            nodeValue = Convert.ToInt64(xmlNode.InnerText);
            return true;
        }

        // String -> float
        public static bool ReadSubnode(this XmlNode parentNode, string subNode, out float nodeValue)
        {
            XmlNode xmlNode = XmlUtilities.GetRequiredSubnode(parentNode, subNode);
            // Invariant culture matches the double and float writers, so "1.5" parses as 1.5
            // whatever decimal separator the machine uses.
            nodeValue = Convert.ToSingle(xmlNode.InnerText, CultureInfo.InvariantCulture);
            return true;
        }

        // String -> double
        public static bool ReadSubnode(this XmlNode parentNode, string subNode, out double nodeValue)
        {
            XmlNode xmlNode = XmlUtilities.GetRequiredSubnode(parentNode, subNode);
            nodeValue = Convert.ToDouble(xmlNode.InnerText, CultureInfo.InvariantCulture);
            return true;
        }

        // String -> bool
        public static bool ReadSubnode(this XmlNode parentNode, string subNode, out bool nodeValue)
        {
            XmlNode xmlNode = XmlUtilities.GetRequiredSubnode(parentNode, subNode);
            // Convert.ToBoolean accepts "True" and "False" in any case, as written by
            // bool.ToString in AppendNode; other text throws FormatException.
            nodeValue = Convert.ToBoolean(xmlNode.InnerText);
            return true;
        }

        public static bool ReadSubnode(this XmlNode parentNode, string subNode, out Color color)
        {
            // Color channels are attributes of this element, not its text, matching the Color
            // AppendNode overload.
            XmlNode xmlNode = XmlUtilities.GetRequiredSubnode(parentNode, subNode);

            byte A;
            // A missing attribute yields "" with a warning, after which Convert.ToByte throws
            // FormatException; a value such as 256 throws OverflowException.
            XmlUtilities.ReadAttribute(xmlNode, "A", out A);

            byte R;
            XmlUtilities.ReadAttribute(xmlNode, "R", out R);

            byte G;
            XmlUtilities.ReadAttribute(xmlNode, "G", out G);

            byte B;
            XmlUtilities.ReadAttribute(xmlNode, "B", out B);

            // FromArgb takes alpha first: A=255, R=0, G=128, B=0 gives an opaque green.
            color = Color.FromArgb(A, R, G, B);
            return true;
        }


        //
        // Write Nodes to XML node (Value of Node)
        //

        public static XmlElement AppendNode(this XmlNode parentNode, string nodeName)
        {
            // GetXMLDocument lets parentNode be the document itself, which is how a root element
            // gets created.
            XmlDocument xmlDocument = GetXMLDocument(parentNode);

            // The element is created by the document that owns parentNode, because AppendChild
            // rejects nodes from another document.
            XmlElement xmlElement = xmlDocument.CreateElement(nodeName);

            parentNode.AppendChild(xmlElement);

            return xmlElement;
        }

        // String -> string
        public static XmlElement AppendNode(this XmlElement parentNode, string nodeName, string nodeValue)
        {
            XmlDocument xmlDocument = parentNode.OwnerDocument;

            XmlElement xmlElement = xmlDocument.CreateElement(nodeName);

            parentNode.AppendChild(xmlElement);

            // Null or empty values leave an element with no text node, which ReadSubnode reads
            // back as "".
            if ((nodeValue == null) || (nodeValue == ""))
            {
                return xmlElement;
            }

            xmlElement.InnerText = nodeValue;

            return xmlElement;
        }

        // double -> string
        public static XmlElement AppendNode(this XmlElement parentNode, string nodeName, double nodeValue)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            // Invariant culture keeps '.' as the decimal separator, so 0.5 is written as "0.5" on
            // every locale, matching ReadSubnode.
            string value = nodeValue.ToString(ci);
            return AppendNode(parentNode, nodeName, value);
        }

        // int -> string
        public static XmlElement AppendNode(this XmlElement parentNode, string nodeName, int nodeValue)
        {
            string value = nodeValue.ToString();
            return AppendNode(parentNode, nodeName, value);
        }
        // uint -> string
        public static XmlElement AppendNode(this XmlElement parentNode, string nodeName, uint nodeValue)
        {
            string value = nodeValue.ToString();
            return AppendNode(parentNode, nodeName, value);
        }
        // long -> string
        public static XmlElement AppendNode(this XmlElement parentNode, string nodeName, long nodeValue)
        {
            string value = nodeValue.ToString();
            return AppendNode(parentNode, nodeName, value);
        }

        // bool -> string
        public static XmlElement AppendNode(this XmlElement parentNode, string nodeName, bool nodeValue)
        {
            // bool.ToString writes "True" or "False", which Convert.ToBoolean reads back.
            string value = nodeValue.ToString();
            return AppendNode(parentNode, nodeName, value);
        }

        public static XmlElement AppendNode(this XmlElement parentNode, string nodeName, Color color)
        {
            // Channels go into attributes of an otherwise empty element, for example A="255" R="0"
            // G="128" B="0", which the Color ReadSubnode overload parses.
            XmlElement node = XmlUtilities.AppendNode(parentNode, nodeName);
            XmlUtilities.AppendAttribute(node, "A", color.A);
            XmlUtilities.AppendAttribute(node, "R", color.R);
            XmlUtilities.AppendAttribute(node, "G", color.G);
            XmlUtilities.AppendAttribute(node, "B", color.B);
            return node;
        }


        //
        // XML Attribute of Node as Node Value
        //
        // String -> string : Attribute of Node to Node Value
        public static void ReadAttribute(XmlNode parentNode, string attributeName, out string attributeValue)
        {
            XmlAttribute xmlAttribut = parentNode.Attributes[attributeName];

            if (xmlAttribut == null)
            {
                // A missing attribute is not fatal here: the value becomes "" and only a warning
                // is logged, and the typed overloads then fail when converting "".
                attributeValue = "";
                s_Log.LogWarning("ReadAttribute - Attribute " + attributeName + " of Node " + parentNode.Name + " not found!");
                return;
            }

            attributeValue = xmlAttribut.Value;
        }

        // String -> ...
        public static void ReadAttribute(XmlNode parentNode, string attributeName, out double attributeValue)
        {
            string sValue;
            ReadAttribute(parentNode, attributeName, out sValue);

            CultureInfo ci = CultureInfo.InvariantCulture;
            // Invariant culture matches the double AppendAttribute overload.
            attributeValue = Convert.ToDouble(sValue, ci);
        }
        public static void ReadAttribute(XmlNode parentNode, string attributeName, out byte attributeValue)
        {
            string sValue;
            ReadAttribute(parentNode, attributeName, out sValue);


            // Convert.ToByte accepts only 0 to 255 and throws OverflowException outside that
            // range.
            attributeValue = Convert.ToByte(sValue);
        }
        public static void ReadAttribute(XmlNode parentNode, string attributeName, out int attributeValue)
        {
            string sValue;
            ReadAttribute(parentNode, attributeName, out sValue);

            attributeValue = Convert.ToInt32(sValue);
        }

        public static void ReadAttribute(XmlNode parentNode, string attributeName, out bool attributeValue)
        {
            string sValue;
            ReadAttribute(parentNode, attributeName, out sValue);

            attributeValue = Convert.ToBoolean(sValue);
        }

        //
        // Node Value as Attribute to Node
        //

        // String -> string : Node Value as Attribute to Node
        public static void AppendAttribute(XmlNode parentNode, string attributeName, string attributeValue)
        {
            XmlDocument xmlDocument = XmlUtilities.GetXMLDocument(parentNode);

            // The attribute is created by the owning document before it is attached, as
            // XmlDocument requires.
            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(attributeName);
            xmlAttribute.Value = attributeValue;
            // Appending an attribute whose name already exists on the node replaces the earlier
            // one rather than adding a second.
            parentNode.Attributes.Append(xmlAttribute);
        }

        public static void AppendAttribute(XmlNode parentNode, string attributeName, double attributeValue)
        {
            XmlDocument xmlDocument = XmlUtilities.GetXMLDocument(parentNode);

            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(attributeName);
            CultureInfo ci = CultureInfo.InvariantCulture;
            string sValue = attributeValue.ToString(ci);

            xmlAttribute.Value = sValue;
            parentNode.Attributes.Append(xmlAttribute);
        }

        public static void AppendAttribute(XmlNode parentNode, string attributeName, byte attributeValue)
        {
            XmlDocument xmlDocument = XmlUtilities.GetXMLDocument(parentNode);

            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(attributeName);

            string sValue = attributeValue.ToString();
            xmlAttribute.Value = sValue;
            parentNode.Attributes.Append(xmlAttribute);
        }

        public static void AppendAttribute(XmlNode parentNode, string attributeName, int attributeValue)
        {
            XmlDocument xmlDocument = XmlUtilities.GetXMLDocument(parentNode);

            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(attributeName);

            string sValue = attributeValue.ToString();
            xmlAttribute.Value = sValue;
            parentNode.Attributes.Append(xmlAttribute);
        }

        public static void AppendAttribute(XmlNode parentNode, string attributeName, bool attributeValue)
        {
            XmlDocument xmlDocument = XmlUtilities.GetXMLDocument(parentNode);

            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(attributeName);

            string sValue = attributeValue.ToString();
            xmlAttribute.Value = sValue;
            parentNode.Attributes.Append(xmlAttribute);
        }

        public static void AppendComment(XmlNode parentNode, string comment)
        {
            XmlDocument doc = XmlUtilities.GetXMLDocument(parentNode);

            // The comment node is created by the owning document and added as the last child of
            // parentNode.
            XmlComment xmlComment = doc.CreateComment(comment);
            parentNode.AppendChild(xmlComment);
        }
    }
}
