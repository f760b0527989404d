/*
 * Holds a report user's display name, email address and company, set once through the internal
 * constructor and read through IApplicationReportUser.
 */
using LordeNo.Contracts.Logic;

#pragma warning disable 1591

namespace LordeNo.Logic.AutoUpdate
{
    internal class ApplicationReportUser : IApplicationReportUser
    {
        internal ApplicationReportUser(string name, string mail, string company)
        {
            this.Name = name;
            this.Mail = mail;
            this.Company = company;
        }

        #region IApplicationReportUser Member

        public string Name { get; private set; }

        public string Mail { get; private set; }

        public string Company { get; private set; }

        #endregion
    }
}
