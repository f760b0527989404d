using System;

namespace GardeVik.Tools.TraceLog
{
	/// <summary>
	/// Represents the debug string information.
	/// </summary>	
	internal class DebugStringInfo
	{	
		/// <summary>
		/// Sets up a debug string info representation based on the supplied information.
		/// </summary>
		/// <param name="time">The time the message was logged.</param>
		/// <param name="pid">The process id of the process that logged the message.</param>
		/// <param name="text">The message text.</param>
		public DebugStringInfo(DateTime time, int pid, string text) 
		{
			// Time and Pid stay as given here; only Text changes as chunks are appended.
			m_time = time;
			m_pid = pid;
			m_text = text;	
		}



		/// <summary>
		/// Gets the time the message was logged.
		/// </summary>
		public DateTime Time
		{
			get { return m_time; }
		}

		/// <summary>
		/// Gets the process id of the process that logged the message.
		/// </summary>
		public int Pid
		{
			get { return m_pid; }
		}

		/// <summary>
		/// Gets/sets the message text.
		/// </summary>
		/// <remarks>Multiple debug string infos can be accumulated to a single 
		/// one by appending one to another. This happens because the output is 
		/// written in chunks and these chunks are appended until the final newline
		/// character is reached (see <see cref="IsFinished"/>).</remarks>
		public string Text
		{	
			get { return m_text; }
			// Settable so a following chunk can be appended onto this open message rather than
			// kept as a separate entry.
			set { m_text = value; }			
		}

		/// <summary>
		/// Determines if this debug string info object is finished, i.e. if the message was terminated.
		/// </summary>
		/// <returns><c>true</c> if the message contained in this debug string info object is finished, <c>false</c> otherwise.</returns>
		/// <remarks>A debug string info is finished if it contains the stored message is terminated by a newline character.</remarks>
		public bool IsFinished()
		{
			// Only a trailing "\n" ends a message, so a chunk ending in "\r" alone or with no
			// newline stays open for more chunks. Throws if Text was set to null.
			return m_text.EndsWith("\n");			
		}

		/// <summary>
		/// Determines if the supplied debug string info can be used to complete the string info message.
		/// </summary>
		/// <param name="debugStringInfo">The debug string info to check.</param>
		/// <returns><c>true</c> if it makes sense to complete this message with the supplied debug string message, <c>false</c> otherwise.</returns>
		public bool CanBeCompletedBy(DebugStringInfo debugStringInfo)
		{
			// Only the process id is compared; time and text are ignored, so any later chunk from
			// the same process counts as a continuation.
			return debugStringInfo.m_pid == m_pid;
		}

		private DateTime	m_time;
		private int			m_pid;
		private string		m_text;
	} // class DebugStringInfo

} // namespace GardeVik.Tools.TraceLog
