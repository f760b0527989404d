/*
 * Stores two caller-supplied checks and re-runs them on every property read, so both flags follow
 * the current state instead of a snapshot.
 */
using System;

namespace LordeNo.Logic.Models
{
    public struct ApplicationWorkingMode
    {

        private readonly Func<bool> m_IsLordeNoReaderMode;
        private readonly Func<bool> m_IsInExpertMode;

        public ApplicationWorkingMode(Func<bool> isLordeNoReaderMode, Func<bool> isInExpertMode)
        {
            m_IsLordeNoReaderMode = isLordeNoReaderMode;
            m_IsInExpertMode = isInExpertMode;
        }

        public bool LordeNoReaderMode => m_IsLordeNoReaderMode.Invoke ();

        public bool ExpertMode => m_IsInExpertMode.Invoke ();
    }

}
