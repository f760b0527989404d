/*
 * A rule that also carries a message, which is produced lazily from the supplied function.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LordeNo.Contracts.Logic;

namespace LordeNo.Logic
{
	internal class ValidationRule : Rule, IValidationRule
	{
		private readonly Func<string> m_GetMessageFunc;

		public ValidationRule(ISourcePredicateContainer container, IEnumerable<ITransmitterValueBase> dest, Func<string> getMessageFunc,
			Action<TransmitterValueSetterBase, IRule, bool> action, [CallerMemberName] string actionName = "")
			: base(container, dest, action, actionName)
		{
			m_GetMessageFunc = getMessageFunc;
		}

		/// <summary>
		/// A detached rule logs an error, but the message function is still called and its result
		/// returned.
		/// </summary>
		public string Message
		{
			get
			{
				if(IsDetached)
				{
					Log.LogError(string.Format("Rule used despite being detached {0}", this));
				}
				return m_GetMessageFunc();
			}
		}
	}
}
