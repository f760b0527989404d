/*
 * Exchanges files with ShareFile shares through the ShareFile API client: DownloadToStream fetches
 * a share's file as a stream, and UploadStream sends a stream to a share as a named file. Both
 * first turn the share id into an API URI via GetApiLink and report percentages to one replaceable
 * progress listener, which starts as a do-nothing NullProgressListener. A download first registers
 * the caller as a share recipient built from the update configuration, and fills in anonymous
 * defaults only when the share is the update-information share. Upload progress arrives through
 * the uploader's transfer event, and m_ErrorOccured, reset at the start of each upload, keeps that
 * event from reporting success after a failure. ApiFileDownloaderConstants supplies the share ids,
 * and a static flag switches them between two application variants.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using GardeVik.Tools.TraceLog;
using ShareFile.Api.Client;
using ShareFile.Api.Client.Entities;
using ShareFile.Api.Client.Exceptions;
using ShareFile.Api.Client.FileSystem;
using ShareFile.Api.Client.Transfers;
using ShareFile.Api.Client.Transfers.Uploaders;
using ShareFile.Api.Models;

#pragma warning disable 1591

namespace LordeNo.Logic.AutoUpdate
{
    public class ApiFileDownloader : ISharefileExchanger
    {
        private static readonly Source s_Log = new Source("Logic.ApiFileDownloader");
        
        /// <summary>
        /// First name sent when downloading the update-information share and no first name is
        /// configured.
        /// </summary>
        private const string CheckForUpdateFirstName = "Anonymous";
        
        /// <summary>
        /// Percentage reported just before the upload starts; OnUploadProgress maps the transferred
        /// bytes onto the remaining range from 10 to 100.
        /// </summary>
        private const int ProgressOnTransferStart = 10;
        private readonly IConfigurationManager m_ConfigManager;
        /// <summary>
        /// One API client per instance, built against a fixed API base address and shared by
        /// downloads, uploads and URI lookups.
        /// </summary>
        private readonly ShareFileClient m_Client;
        private IProgressListener m_Progress;
        /// <summary>
        /// Set when an upload throws, so a later Complete event from the uploader cannot report
        /// success.
        /// </summary>
        private bool m_ErrorOccured;
        

        public ApiFileDownloader(IConfigurationManager configManager)
        {
            m_ConfigManager = configManager;
            m_Client = new ShareFileClient("https://telvetia.sf-api.com/sf/v3/", null);
            m_Progress = new NullProgressListener();
            m_ErrorOccured = false;
        }

        public void SetProgressListener(IProgressListener listener)
        {
            // A null listener is replaced by the do-nothing listener, so the rest of the class
            // never checks m_Progress for null.
            m_Progress = listener ?? new NullProgressListener();
        }

        /// <summary>
        /// Users whose domain contains "telvetia" keep their plain user name; everyone else gets a
        /// value derived from an MD5 hash of the user name.
        /// </summary>
        private static string GetAnonymousLastName(string username, string domain)
        {
            // The domain is lowercased first, so the substring match ignores case.
            if (domain.ToLower().Contains("telvetia"))
            {
                return username;
            }
            else
            {
                // The 16-byte hash is turned into text with the default code page and at most its
                // first 16 characters are kept. The result can hold unprintable characters.
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                var byteArray = Encoding.Default.GetBytes(username);
                var hash = md5.ComputeHash(byteArray);
                var result = Encoding.Default.GetString(hash);
                return result.Substring(0, Math.Min(16, result.Length));
            }
        }
        
        private static string GetAnonymousEmail(string domain)
        {
            // Builds "LordeNo" followed by the executing assembly's four-part version, then "@",
            // the given domain and ".de".
            return string.Format("LordeNo{0}@{1}.de", Assembly.GetExecutingAssembly().GetName().Version, domain);
        }

        /// <summary>
        /// Reports 0, then 20 after the share URI is resolved, 25 after the recipient is created,
        /// and 100 with success once the download stream is obtained. A failure in the API calls
        /// finishes the progress with false before the exception leaves.
        /// </summary>
        public Stream DownloadToStream(string sendShareId)
        {
            s_Log.LogVerbose(string.Format("DownloadToStream with ShareId = {0}", sendShareId));
            m_Progress.OnProgressStarted();
            m_Progress.OnProgress(0);

            var shareUri = GetApiLink(sendShareId);
            m_Progress.OnProgress(20);

            IUpdateConfig updateConfigToUse;
            string firstNameToUse;
            string lastNameToUse;
            string companyToUse;
            string emailToUse;
            IUpdateConfig updateConfig = m_ConfigManager.CurrentConfiguration.GlobalConfig.UpdateConfig; // current config
            // Only the update-information share gets defaults for blank fields; every other share
            // uses the configured values as they are.
            if (ApiFileDownloaderConstants.UpdateXmlShareId == sendShareId)
            {
                updateConfigToUse = updateConfig;
                // Blank first name becomes "Anonymous", blank last name comes from
                // GetAnonymousLastName, and blank company becomes the Windows domain name.
                firstNameToUse = string.IsNullOrWhiteSpace(updateConfigToUse.FirstName)
                                    ? CheckForUpdateFirstName
                                    : updateConfigToUse.FirstName;
                lastNameToUse = string.IsNullOrWhiteSpace(updateConfigToUse.LastName)
                                    ? GetAnonymousLastName(Environment.UserName, Environment.UserDomainName)
                                    : updateConfigToUse.LastName;
                companyToUse = string.IsNullOrWhiteSpace(updateConfigToUse.Company)
                                    ? Environment.UserDomainName
                                    : updateConfigToUse.Company;
                emailToUse = updateConfigToUse.EMail;

                // An email address that fails ValidateEmailAddress, including an empty one, is
                // replaced by the generated one from GetAnonymousEmail.
                if (!ValidateEmailAddress(emailToUse))
                {
                    // use the Anonymous mail address (if not default config set in FunctionalityTestENV the empty address from current config would be used)
                    emailToUse = GetAnonymousEmail(Environment.UserDomainName);
                }
            }
            else
            {
                // Values are passed on even when blank, and the email address is not validated on
                // this path.
                updateConfigToUse = updateConfig;
                firstNameToUse = updateConfigToUse.FirstName;
                lastNameToUse = updateConfigToUse.LastName;
                companyToUse = updateConfigToUse.Company;
                emailToUse = updateConfigToUse.EMail;
            }

            Stream resultStream;
            try
            {
                // The server first creates a recipient from the caller's details, and that
                // recipient's Id is then used as the alias for the download.
                var fileRecipients = m_Client.Shares.CreateRecipients(shareUri, emailToUse, firstNameToUse, lastNameToUse, companyToUse).Execute();
                m_Progress.OnProgress(25);
                resultStream = m_Client.Shares.DownloadWithAlias(shareUri, fileRecipients.Id, null, true).Execute();
            }
            catch (ODataException)
            {
                m_Progress.OnProgressFinished(false);
                throw;
            }
            catch (Exception ex)
            {
                m_Progress.OnProgressFinished(false);
                throw new IOException(string.Format("ApiFileDownloader.DownloadToStream failed with message: {0}", ex.Message));
            }

            m_Progress.OnProgress(100);
            m_Progress.OnProgressFinished(true);
            return resultStream;
        }

        /// <summary>
        /// Returns false instead of throwing on any failure. On success it does not finish the
        /// progress itself; that is left to OnUploadProgress when the transfer reports Complete.
        /// </summary>
        public bool UploadStream(string requestShareId, Stream stream, string targetFileName)
        {
            try
            {
                // Cleared at the start of every upload so that a failure from an earlier call does
                // not suppress this one's success report.
                m_ErrorOccured = false;
                m_Progress.OnProgressStarted();
                m_Progress.OnProgress(0);

                var shareUri = GetApiLink(requestShareId);
                
                // Instantiate an UploadSpecificationRequest object. This object defines the parameters of the file that will be uploaded.
                // You can define many things here, such as the file name, the method in which you are uploading the file, etc.
                var specRequest = new UploadSpecificationRequest(targetFileName, stream.Length, shareUri, UploadMethod.Standard);
                // stream.Length is read for the specification and for the wrapper, so the caller's
                // stream must support Length.
                using (var fileStream = new PlatformFileStream(stream, stream.Length, targetFileName, null))
                {
                    SyncUploaderBase uploader = m_Client.GetFileUploader(specRequest, fileStream);
                    // The handler is attached before Upload is called so that no transfer events
                    // from this upload are missed.
                    uploader.OnTransferProgress += OnUploadProgress;
                    m_Progress.OnProgress(ProgressOnTransferStart);
                    uploader.Upload();
                }
            }
            catch (Exception ex)
            {
                m_ErrorOccured = true;
                m_Progress.OnProgressFinished(false);
                s_Log.LogError(string.Format("ApiFileDownloader.UploadStream failed with message: {0}", ex));
                return false;
            }

            return true;
        }


        /// <summary>
        /// An address is accepted only if it is not blank, passes EmailAddressAttribute, and has at
        /// least two characters after its last dot.
        /// </summary>
        internal static bool ValidateEmailAddress(string emailAddress)
        {
            if (string.IsNullOrWhiteSpace(emailAddress))
            {
                return false;
            }

            var validationAttribute = new EmailAddressAttribute();
            if (!validationAttribute.IsValid(emailAddress))
            {
                return false;
            }

            // simple plausibility check of email address, e.g. neither name@a.a nor name@o.o
            int mailLength = emailAddress.Length;
            int lastDotPosition = emailAddress.LastIndexOf(".", StringComparison.Ordinal);
            return (mailLength - lastDotPosition) >= 3;
        }
        
        private void OnUploadProgress(object sender, TransferEventArgs transferEventArgs)
        {
            double totalBytes = transferEventArgs.Progress.TotalBytes;
            double transferredBytes = transferEventArgs.Progress.BytesTransferred;
            // A total of zero or less gives factor 0 instead of dividing by zero.
            var factor =  totalBytes <= 0.0 ? 0.0 : (transferredBytes / totalBytes);
            // Half of the bytes transferred gives 10 + 90 * 0.5 = 55; all of them gives 100.
            var result = ProgressOnTransferStart + ((100 - ProgressOnTransferStart) * factor);
            int progressValue = (int) Math.Round(result);
            // Clamped to 0..100 in case the byte counts give a value out of range.
            m_Progress.OnProgress(progressValue < 0 ? 0 : (progressValue > 100 ? 100 : progressValue));
            if(transferEventArgs.Progress.Complete && !m_ErrorOccured)
                m_Progress.OnProgressFinished(true);
        }

        /// <summary>
        /// Any failure to build the URI, whatever its type, leaves as an IOException with the
        /// original message.
        /// </summary>
        private Uri GetApiLink(string shareId)
        {
            try
            {
                return m_Client.Shares.GetEntityUriFromId(shareId);
            }
            catch (Exception e)
            {
                throw new IOException(string.Format("ApiFileDownloader.GetApiLink failed with message: {0}", e.Message));
            }
        }
    }

    /// <summary>
    /// Do-nothing listener that ApiFileDownloader uses whenever no listener has been set.
    /// </summary>
    internal class NullProgressListener : IProgressListener
    {
        // Implementation of the Null pattern
        public void OnProgressStarted()
        {
        }
        public void OnProgress(int percentage)
        {
        }
        public void OnProgressFinished(bool success)
        {
        }
    }

    /// <summary>
    /// Share ids and an application id that depend on which application variant is running.
    /// </summary>
    internal static class ApiFileDownloaderConstants
    {
        /// <summary>
        /// Static and false until set; it switches both LordeNoApplicationId and UpdateXmlShareId
        /// for every caller in the process.
        /// </summary>
        public static bool IsLordeNoReader { get; set; }

        static ApiFileDownloaderConstants()
        {
            IsLordeNoReader = false;
        }

        public static string LordeNoApplicationId
        {
            get { return IsLordeNoReader ? "LordeNoReader" : "LordeNo"; }
        }

        /// <summary>
        /// DownloadToStream compares the requested share id with this value to decide whether
        /// anonymous defaults apply.
        /// </summary>
        public static string UpdateXmlShareId
        {
            get { return IsLordeNoReader ? "<reader-update-info-share-id>" : "<update-info-share-id>"; }
        }

        /// <summary>
        /// Share that ApplicationReportSharefileSender uploads report files to.
        /// </summary>
        public const string SharefileRequestShare = "<report-request-share-id>"; // Sharefile
    }
}
