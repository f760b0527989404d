using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;
using System;
using System.Collections.Generic;
using System.Xml;

namespace LordeNo.Configuration.Manager
{
	/// <summary>Configuration parameters for the image export settings.</summary>
	public class ImageExportConfig : ConfigurationBase, IImageExportConfig
	{
		#region [Constants]

		/// <summary>Source for tracing messages.</summary>
		private static readonly Source  s_Log = new Source("Configuration.Manager.ImageExportConfig");

		/// <summary>Name of this configuration in the xml configuration file.</summary>
		private const string NODE_ROOT					= "ImageExport";

		private const string    NODE_WIDTH      = "Width";
        private const string    NODE_HEIGHT     = "Height";
        private const string    NODE_SHOWDATASOURCENAME = "ShowDataSourceName";
        private const string    NODE_SHOWNOOFMEASSERIES = "ShowNoOfMeasSeries";
        private const string    NODE_SHOWDATEOFMEASUREMENT = "ShowDateOfMeasurement";

		#endregion // [Constants]

		#region [Variables]

		// Private variable declarations

		private int m_Width;
        private int m_Height;
        private bool m_ShowDataSourceName;
        private bool m_ShowNoOfMeasSeries;
        private bool m_ShowDateOfMeasurement;

		#endregion // [Variables]

		#region [Contructors, Destructor]

		/// <summary>Default constructor.</summary>
		public ImageExportConfig(Action<ChangedArgs> changedCallback) :
			base(changedCallback)
		{
			// int.MinValue marks a size that was never loaded or copied.
			m_Width  = int.MinValue;
            m_Height = int.MinValue;
            m_ShowDataSourceName = false;
            m_ShowNoOfMeasSeries = false;
            m_ShowDateOfMeasurement = false;
		}

		/// <summary>Initialize from the specified configuration.</summary>
		public ImageExportConfig(IImageExportConfig master, Action<ChangedArgs> changedCallback) : this(changedCallback)
		{
			InitializeSilent(master);
		}

		#endregion // [Constructors, Destructor]

		#region [Load, Init, Save]

		/// <summary>Load configuration fields from the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
		public void LoadFrom(XmlNode parentNode)
		{
			LoadFromSilent(parentNode);
			Changed();
		}

		/// <summary>Load configuration fields from the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
		public void LoadFromSilent(XmlNode parentNode)
		{
			// Fails when the ImageExport element is missing, before any field is changed.
			XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);

			LoadFromInternal(rootNode);
		}

		/// <summary>Store configuration fields to the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that will hold these values.</param>
		public void SaveTo(XmlNode parentNode)
		{
            // Appends a new element on every call; saving twice into one parent yields duplicates
            // that LoadListFrom returns as separate entries.
            XmlElement elmSelf              =   XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(elmSelf, NODE_WIDTH,            Width);
            XmlUtilities.AppendNode(elmSelf, NODE_HEIGHT,           Height);
            XmlUtilities.AppendNode(elmSelf, NODE_SHOWDATASOURCENAME, ShowDataSourceName);
            XmlUtilities.AppendNode(elmSelf, NODE_SHOWNOOFMEASSERIES, ShowNoOfMeasSeries);
            XmlUtilities.AppendNode(elmSelf, NODE_SHOWDATEOFMEASUREMENT, ShowDateOfMeasurement);
		}

		/// <summary>Load a list of configurations from the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
		public static List<IImageExportConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
		{
			// Returns an empty list when no ImageExport element exists.
			List<IImageExportConfig> lstSelf    =   new List<IImageExportConfig>();
			var subnodes					    =   XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

			foreach (XmlNode node in subnodes)
			{
				ImageExportConfig self      = new ImageExportConfig(changedCallback);

				// Reads the ImageExport node itself; LoadFromSilent would look for a child of the
				// same name instead.
				self.LoadFromInternal(node);
				lstSelf.Add(self);
			}

			return lstSelf;
		}

		#endregion // [Load, Init, Save]

		#region [Properties]

		public int Width {
			get { return m_Width; }
			set 
			{
				// Skips equal values so the callback sees only real changes.
				if (m_Width == value) return;

				int
					oldValue = m_Width;

				m_Width = value;

				// The element name doubles as the change key.
				Changed(NODE_WIDTH, oldValue, value);
			}
		}

        public int Height {
            get { return m_Height; }
            set 
            {
                if (m_Height == value) return;

                int
                    oldValue = m_Height;

                m_Height = value;

                Changed(NODE_HEIGHT, oldValue, value);
            }
        }

        public bool ShowDataSourceName
        {
            get { return m_ShowDataSourceName; }
            set
            {
                if (m_ShowDataSourceName == value) return;

                bool
                    oldValue = m_ShowDataSourceName;

                m_ShowDataSourceName = value;

                Changed(NODE_SHOWDATASOURCENAME, oldValue, value);
            }
        }

        public bool ShowNoOfMeasSeries
        {
            get { return m_ShowNoOfMeasSeries; }
            set
            {
                if (m_ShowNoOfMeasSeries == value) return;

                bool
                    oldValue = m_ShowNoOfMeasSeries;

                m_ShowNoOfMeasSeries = value;

                Changed(NODE_SHOWNOOFMEASSERIES, oldValue, value);
            }
        }

        public bool ShowDateOfMeasurement
        {
            get { return m_ShowDateOfMeasurement; }
            set
            {
                if (m_ShowDateOfMeasurement == value) return;

                bool
                    oldValue = m_ShowDateOfMeasurement;

                m_ShowDateOfMeasurement = value;

                Changed(NODE_SHOWDATEOFMEASUREMENT, oldValue, value);
            }
        }

        #endregion // [Properties]

		#region [Methods]

		/// <summary>Initialize from the specified configuration.</summary>
		public void Initialize(IImageExportConfig master)
		{
			InitializeSilent(master);
			Changed();
		}

		/// <summary>Initialize from the specified configuration.</summary>
		public void InitializeSilent(IImageExportConfig master)
		{
			// Direct field copies: no per-field notifications; Initialize raises one summary
			// change afterward.
			m_Width							= master.Width;
            m_Height						= master.Height;
            m_ShowDataSourceName		    = master.ShowDataSourceName;
            m_ShowNoOfMeasSeries		    = master.ShowNoOfMeasSeries;
            m_ShowDateOfMeasurement		= master.ShowDateOfMeasurement;
		}

		/// <summary>Loads the members from the specified xml node.</summary>
		private void LoadFromInternal(XmlNode rootNode)
		{
			XmlUtilities.ReadSubnode(rootNode, NODE_WIDTH,      out m_Width);
            XmlUtilities.ReadSubnode(rootNode, NODE_HEIGHT,     out m_Height);
            XmlUtilities.ReadSubnode(rootNode, NODE_SHOWDATASOURCENAME, out m_ShowDataSourceName);
            XmlUtilities.ReadSubnode(rootNode, NODE_SHOWNOOFMEASSERIES, out m_ShowNoOfMeasSeries);
            XmlUtilities.ReadSubnode(rootNode, NODE_SHOWDATEOFMEASUREMENT, out m_ShowDateOfMeasurement);
		}

		#endregion // [Methods]
	}
}
