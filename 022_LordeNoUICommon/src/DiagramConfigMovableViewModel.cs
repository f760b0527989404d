/*
 * Adds to a diagram's settings its place in a stack of diagrams, its heights and commands to
 * remove, move or hide it. Remove and move commands only raise events for an owner to act on;
 * hiding clears IsVisible directly. Position feeds the localized display name, so changing it
 * notifies both.
 */
using System;
using System.Windows.Input;
using LordeNo.Localization.UI;

namespace LordeNo.UI.Common
{
	/// <summary>
	/// This class can be used for derived diagrams to be made movable within the stackpanel
	/// </summary>
	public abstract class DiagramConfigMovableViewModel : DiagramConfigBaseViewModel
	{
		public event EventHandler<EventArgs> DiagramRemoveRequestEvent;
		public event EventHandler<MoveEventArgs> DiagramMoveRequestEvent;

		public ICommand RemoveDiagramCommand { get; private set; }
		public ICommand MovePositionUpCommand { get; private set; }
		public ICommand MovePositionDownCommand { get; private set; }
		public ICommand HideDiagramCommand { get; private set; }

		public override string DisplayName
		{
			get
			{
				// Localized diagram label followed by the position, so Position 3 ends the name in
				// " 3".
				return LordeNo.Localization.UI.UI.CommonDiagram + String.Format(" {0}", Position);
			}
		}

		private int m_Position;
		public int Position
		{
			get
			{
				return m_Position;
			}
			set
			{
				if (value == m_Position)
				{
					return;
				}
				m_Position = value;
				OnPropertyChanged(() => Position);
				OnPropertyChanged(() => DisplayName);
			}
		}

		/// <summary>
		/// Protected so derived diagrams can set the height without a change notification.
		/// </summary>
		protected double m_RelativeHeight;
		
		public double RelativeHeight
		{
			get
			{
				return m_RelativeHeight;
			}
			set
			{
				if (value == m_RelativeHeight)
				{
					return;
				}
				m_RelativeHeight = value;
				OnPropertyChanged(() => RelativeHeight);
			}
		}
		/// <summary>
		/// Like m_RelativeHeight, writable by derived classes without notification.
		/// </summary>
		protected double m_MinPixelHeight;

		/// <summary>
		/// The min pixelheight of the corresponding diagram.
		/// </summary>
		public double MinPixelHeight
		{
			get
			{
				return m_MinPixelHeight;
			}
			set
			{
				if (value == m_MinPixelHeight)
				{
					return;
				}
				m_MinPixelHeight = value;
				OnPropertyChanged(() => MinPixelHeight);
			}
		}

		private double m_RealPixelHeight;
		/// <summary>
		/// The last known absolute PixelHeight. 
		/// </summary>
		public double RealPixelHeight
		{
			get
			{
				return m_RealPixelHeight;
			}
			set
			{
				if (value == m_RealPixelHeight)
				{
					return;
				}
				m_RealPixelHeight = value;
				OnPropertyChanged(() => RealPixelHeight);
			}
		}

		protected DiagramConfigMovableViewModel(ChartInteractionMode interactionMode) : base(interactionMode)
		{
			// Position starts at 0, so moving up stays disabled until an owner assigns a position.
			m_Position = 0;
			RemoveDiagramCommand = new RelayCommandWithParameter(OnRemoveDiagram, Logic.ApplicationReportManager);
			// Up is enabled from Position 2 on; down only when the command parameter is an int
			// greater than Position, such as the number of diagrams, so with 4 diagrams the one at
			// 4 cannot move down.
			MovePositionUpCommand = new RelayCommandWithParameter(OnMovePositionUp, OnMovePositionUpCanExecuted, Logic.ApplicationReportManager);
			MovePositionDownCommand = new RelayCommandWithParameter(OnMovePositionDown, OnMovePositionDownCanExecuted, Logic.ApplicationReportManager);
			HideDiagramCommand = new RelayCommandWithParameter(OnHideDiagramCommand, Logic.ApplicationReportManager);
		}

		private void OnRemoveDiagram(object paramter)
		{
			// With no subscriber the request is dropped.
			if (DiagramRemoveRequestEvent == null)
			{
				return;
			}

			DiagramRemoveRequestEvent(this, EventArgs.Empty);
		}

		private void OnMovePositionUp(object parameter)
		{
			if (DiagramMoveRequestEvent == null)
			{
				return;
			}
			// false asks the owner to move the diagram up; OnMovePositionDown passes true for
			// down.
			DiagramMoveRequestEvent(this, new MoveEventArgs(false));
		}
		private bool OnMovePositionUpCanExecuted(object paramter)
		{
			return (m_Position - 1) > 0;
		}
		private void OnMovePositionDown(object parameter)
		{
			if (DiagramMoveRequestEvent == null)
			{
				return;
			}
			DiagramMoveRequestEvent(this, new MoveEventArgs(true));
		}
		private bool OnMovePositionDownCanExecuted(object paramter)
		{
			return (paramter != null) && (paramter is int) && (m_Position < (int)paramter);
		}
		private void OnHideDiagramCommand(object parameter)
		{
			// Hiding needs no owner: the inherited visibility flag is cleared directly.
			IsVisible = false;
		}
	}
}
