using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;
using System;
using System.Collections.Generic;
using System.Xml;

namespace LordeNo.Configuration.Manager
{
	/// <summary>Configuration parameters for the localization settings.</summary>
	public class LocalizationConfig : ConfigurationBase, ILocalizationConfig
	{
		#region [Constants]

		/// <summary>Source for tracing messages.</summary>
		private static readonly Source  s_Log = new Source("Configuration.Manager.LocalizationConfig");

		/// <summary>Name of this configuration in the xml configuration file.</summary>
		private const string NODE_ROOT					= "Localization";

		private const string    NODE_AUTODETECTLANGUAGE          = "AutoDetectLanguage";
        private const string    NODE_SELECTEDLANGUAGE            = "SelectedLanguage";

		#endregion // [Constants]

		#region [Variables]

		// Private variable declarations

		private bool m_AutoDetectLanguage;
        private string m_SelectedLanguage;

		#endregion // [Variables]

		#region [Contructors, Destructor]

		/// <summary>Default constructor.</summary>
		public LocalizationConfig(Action<ChangedArgs> changedCallback) :
			base(changedCallback)
		{
			// An empty selected language is the starting value until a load or copy replaces it.
			m_AutoDetectLanguage  = false;
            m_SelectedLanguage = string.Empty;
		}

		/// <summary>Initialize from the specified configuration.</summary>
		public LocalizationConfig(ILocalizationConfig master, Action<ChangedArgs> changedCallback) : this(changedCallback)
		{
			// Silent copy: the callback must not fire during construction.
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
			// Fails when the Localization element is missing, before anything is read.
			XmlNode rootNode = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);

			LoadFromInternal(rootNode);
		}

		/// <summary>Store configuration fields to the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that will hold these values.</param>
		public void SaveTo(XmlNode parentNode)
		{
            // Appends a new element on every call, so repeated saves into one parent create
            // duplicates.
            XmlElement elmSelf              =   XmlUtilities.AppendNode(parentNode, NODE_ROOT);

            XmlUtilities.AppendNode(elmSelf, NODE_AUTODETECTLANGUAGE,          AutoDetectLanguage);
			XmlUtilities.AppendNode(elmSelf, NODE_SELECTEDLANGUAGE,            SelectedLanguage);
		}

		/// <summary>Load a list of configurations from the specified configuration xml node.</summary>
		/// <param name="parentNode">Reference to the parent xml configuration node that holds these values.</param>
		public static List<ILocalizationConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
		{
			List<ILocalizationConfig> lstSelf   =   new List<ILocalizationConfig>();
			var subnodes					    =   XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);

			foreach (XmlNode node in subnodes)
			{
				LocalizationConfig self      =   new LocalizationConfig(changedCallback);

				// Reads the Localization node itself rather than searching below it.
				self.LoadFromInternal(node);
				lstSelf.Add(self);
			}

			return lstSelf;
		}

		#endregion // [Load, Init, Save]

		#region [Properties]

		public bool AutoDetectLanguage {
			get { return m_AutoDetectLanguage; }
			set 
			{
				if (m_AutoDetectLanguage == value) return;

				bool
					oldValue = m_AutoDetectLanguage;

				m_AutoDetectLanguage = value;

				Changed(NODE_AUTODETECTLANGUAGE, oldValue, value);
			}
		}

		public string SelectedLanguage {
			get { return m_SelectedLanguage; }
			set 
			{
				// String equality compares by content, so setting the same text again raises
				// nothing.
				if (m_SelectedLanguage == value) return;

                string
					oldValue = m_SelectedLanguage;

				m_SelectedLanguage = value;

				// Both old and new values go to the callback, so listeners can tell what was
				// replaced.
				Changed(NODE_SELECTEDLANGUAGE, oldValue, value);
			}
		}

		#endregion // [Properties]

		#region [Methods]

		/// <summary>Initialize from the specified configuration.</summary>
		public void Initialize(ILocalizationConfig master)
		{
			InitializeSilent(master);
			Changed();
		}

		/// <summary>Initialize from the specified configuration.</summary>
		public void InitializeSilent(ILocalizationConfig master)
		{
			// Copies the string reference; strings are immutable, so sharing it with the master is
			// harmless.
			m_AutoDetectLanguage    			= master.AutoDetectLanguage;
			m_SelectedLanguage      			= master.SelectedLanguage;
		}

		/// <summary>Loads the members from the specified xml node.</summary>
		private void LoadFromInternal(XmlNode rootNode)
		{
			XmlUtilities.ReadSubnode(rootNode, NODE_AUTODETECTLANGUAGE,    out m_AutoDetectLanguage);
			XmlUtilities.ReadSubnode(rootNode, NODE_SELECTEDLANGUAGE,      out m_SelectedLanguage);
		}

		#endregion // [Methods]
	}
}
