/*
 * Keeps an ordered list of HeaderDetails and saves it as HeaderDetails child elements inside a
 * LeastRecentlyUsedHeaderDetails element. The list is exposed read-only, so it changes only
 * through the add, delete and clear methods. Each of these passes its own name and null values to
 * Changed. Every item it creates is given this object's ChangedCallback. Loading replaces the
 * whole list with HeaderDetails.LoadListFrom, and InitializeSilent replaces it with one copy per
 * master item.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;

namespace LordeNo.Configuration.Manager
{
	public class LeastRecentlyUsedHeaderDetails : ConfigurationBase
		, ILeastRecentlyUsedHeaderDetails
	{
		private static readonly Source s_Log = new Source( "Configuration.Manager.LeastRecentlyUsedHeaderDetails" );


		private const string NODE_ROOT = "LeastRecentlyUsedHeaderDetails";

		private List<IHeaderDetails> m_HeaderInfos;
		

		public static List<ILeastRecentlyUsedHeaderDetails> LoadListFrom(
				XmlNode parentNode, Action<ChangedArgs> changedCallback )
		{
			List<ILeastRecentlyUsedHeaderDetails> info = new List<ILeastRecentlyUsedHeaderDetails>();

			XmlNodeList nodes = XmlUtilities.GetSubnodes( parentNode, NODE_ROOT );
			foreach( XmlNode node in nodes )
			{
				LeastRecentlyUsedHeaderDetails item = new LeastRecentlyUsedHeaderDetails( changedCallback );
				item.LoadFromInternal( node );
				info.Add( item );
			}
			return info;
		}

		public LeastRecentlyUsedHeaderDetails( Action<ChangedArgs> changedCallback )
			: base( changedCallback )
		{
			m_HeaderInfos = new List<IHeaderDetails>();
		}

		public LeastRecentlyUsedHeaderDetails( 
				ILeastRecentlyUsedHeaderDetails master,
				Action<ChangedArgs> changedCallback )
			: this( changedCallback )
		{
			InitializeSilent( master );
		}


		public void LoadFrom( XmlNode parentNode )
		{
			LoadFromSilent( parentNode );
			Changed();
		}

		public void LoadFromSilent( XmlNode parentNode )
		{
			XmlNode rootNode = XmlUtilities.GetRequiredSubnode( parentNode, NODE_ROOT );
			LoadFromInternal( rootNode );
		}

		public void SaveTo( XmlNode parentNode )
		{
			XmlElement rootNode = XmlUtilities.AppendNode( parentNode, NODE_ROOT );
			// Every item in the list is created as a HeaderDetails by this class's constructors,
			// loaders or add methods, so the cast inside the loop holds.
			foreach( IHeaderDetails item in HeaderInfos )
			{
				(( HeaderDetails )item).SaveTo( rootNode );
			}
		}


		public IList<IHeaderDetails> HeaderInfos
		{
			// AsReadOnly wraps the list without copying it, so callers see later additions but
			// cannot add or remove items themselves.
			get { return m_HeaderInfos.AsReadOnly(); }
		}

		public IHeaderDetails AddNewHeaderInfo()
		{
			IHeaderDetails headerDetails = new HeaderDetails( ChangedCallback );
			m_HeaderInfos.Add( headerDetails );
			Changed( "AddNewHeaderInfo", null, null );
			return headerDetails;
		}

		public IHeaderDetails AddNewHeaderInfo(
				IHeaderDetails master )
		{
			IHeaderDetails headerDetails = new HeaderDetails( master, ChangedCallback );
			m_HeaderInfos.Add( headerDetails );
			Changed( "AddNewHeaderInfo", null, null );
			return headerDetails;
		}

		public bool DeleteHeaderInfo(
				IHeaderDetails headerDetails )
		{
			// Changed runs whether or not Remove found the item. The returned flag is false when
			// headerDetails was not in the list, which Remove checks by Equals.
			bool ret = m_HeaderInfos.Remove( headerDetails );
			Changed( "DeleteHeaderInfo", null, null );
			return ret;
		}

		public void ClearHeaderInfos()
		{
			m_HeaderInfos.Clear();
			Changed( "ClearHeaderInfos", null, null );
		}

		public void Initialize( ILeastRecentlyUsedHeaderDetails master )
		{
			InitializeSilent( master );
			Changed();
		}

		public void InitializeSilent( ILeastRecentlyUsedHeaderDetails master )
		{
			// Building a new list of new HeaderDetails copies means later edits to master's items
			// do not reach this object.
			m_HeaderInfos = new List<IHeaderDetails>();
			foreach( IHeaderDetails item in master.HeaderInfos )
			{
				var clone = new HeaderDetails( item, ChangedCallback );
				m_HeaderInfos.Add( clone );
			}
		}


		private void LoadFromInternal( XmlNode rootNode )
		{
			// Replaces the list with the HeaderDetails elements found directly under this object's
			// root element.
			m_HeaderInfos = HeaderDetails.LoadListFrom( rootNode, ChangedCallback );
		}

	}


}
