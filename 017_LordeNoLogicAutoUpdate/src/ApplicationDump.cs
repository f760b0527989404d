/*
 * Holds an application dump as an array of text lines, together with the local time the object was
 * created; the array is stored as passed.
 */
using System;
using LordeNo.Contracts.Logic;

#pragma warning disable 1591

namespace LordeNo.Logic.AutoUpdate
{
    public class ApplicationDump : IApplicationDump
    {
        public ApplicationDump(string[] content)
        {
            CreationDate = DateTime.Now;
            Content = content;
        }

        #region IApplicationDump Member

        public DateTime CreationDate { get; private set; }

        public string[] Content { get; private set; }

        #endregion
    }
}
