/*
 * Base for rules. It holds the target items and exposes them filtered to
 * TransmitterValueSetterBase. On Detach it removes this rule from each target's Errors and marks
 * itself detached.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Logic
{
    internal abstract class RuleBase : IRule
    {
        #region Globals

        /// <summary>
        /// One log source is shared by all rules.
        /// </summary>
        protected static readonly Source Log = new Source("Rule");
        readonly IEnumerable<ITransmitterValueBase> m_Dest;

        #endregion

        #region Constructor

        protected RuleBase(IEnumerable<ITransmitterValueBase> dest)
        {
            m_Dest = dest;
        }



        #endregion

        #region Overrides

        public abstract IRule DebugMe();

        #endregion

        protected IEnumerable<TransmitterValueSetterBase> Dest
        {
            get
            {
                // Re-run on every enumeration, so an item that is not a setter is logged and
                // skipped again each time Dest is used.
                foreach (var item in m_Dest)
                {
                    var setter = item as TransmitterValueSetterBase;
                    if (setter == null)
                    {
                        var errorMessage = $"Found ITransmitterValueBase which is no TranmitterValueSetterBase {item}";
                        Log.LogError(errorMessage);
                        continue;
                    }

                    yield return setter;
                }
            }
        }

        protected bool IsDetached { get; private set; }

        public virtual void Detach()
        {
            foreach (var item in Dest)
            {
                // Only the first entry that is this same rule is removed from each target.
                var rule = item.Errors.FirstOrDefault(e => e == this);
                if (rule != null)
                {
                    item.Errors.Remove(rule);
                }
            }

            // Set after the cleanup, and Rule checks it to refuse any later action.
            IsDetached = true;
        }
    }
}
