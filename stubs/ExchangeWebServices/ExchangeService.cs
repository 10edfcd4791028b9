// Stand-in for Microsoft.Exchange.WebServices.Data.ExchangeService (EWS Managed API, not served).
// No mail server is called: the service URL names a folder of files on this machine that holds one
// folder per mailbox (see MailboxStore), and every request is carried out on those files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.Exchange.WebServices.Autodiscover;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// A binding to the mailbox store that <see cref="Url"/> points at.
    /// </summary>
    public class ExchangeService
    {
        private readonly Dictionary<string, string> httpHeaders = new Dictionary<string, string>();

        public ExchangeService()
        {
        }

        public int Timeout { get; set; }

        public ITraceListener TraceListener { get; set; }

        public TraceFlags TraceFlags { get; set; }

        public bool TraceEnabled { get; set; }

        public OAuthCredentials Credentials { get; set; }

        public Uri Url { get; set; }

        public ImpersonatedUserId ImpersonatedUserId { get; set; }

        public IDictionary<string, string> HttpHeaders
        {
            get { return httpHeaders; }
        }

        /// <summary>
        /// Finds the store holding the mailbox of <paramref name="emailAddress"/> and sets
        /// <see cref="Url"/> to it, if <paramref name="validateRedirectionUrlCallback"/> accepts it.
        /// </summary>
        public void AutodiscoverUrl(string emailAddress, AutodiscoverRedirectionUrlValidationCallback validateRedirectionUrlCallback)
        {
            Trace("Autodiscover", emailAddress);
            string root = MailboxStore.DefaultRoot;
            string mailbox = emailAddress.ToLowerInvariant();
            string host = Directory.Exists(root)
                ? Directory.GetDirectories(root).Select(Path.GetFileName).FirstOrDefault(h => Directory.Exists(Path.Combine(root, h, mailbox)))
                : null;
            if (host == null)
            {
                throw new InvalidOperationException("The Autodiscover service couldn't be located.");
            }
            string url = "https://" + host + "/EWS/Exchange.asmx";
            if (validateRedirectionUrlCallback != null && !validateRedirectionUrlCallback(url))
            {
                throw new InvalidOperationException("Autodiscover blocked a potentially insecure redirection to " + url + ".");
            }
            Url = new Uri(url);
        }

        /// <summary>
        /// Resolves "SMTP:prefix" against the mailboxes of the store: each mailbox whose address
        /// starts with the prefix is one resolution.
        /// </summary>
        public NameResolutionCollection ResolveName(string nameToResolve, ResolveNameSearchLocation searchScope, bool returnContactDetails, PropertySet contactDataPropertySet)
        {
            Trace("ResolveNames", nameToResolve);
            string prefix = nameToResolve.StartsWith("SMTP:", StringComparison.OrdinalIgnoreCase) ? nameToResolve.Substring(5) : nameToResolve;
            List<NameResolution> resolutions = new List<NameResolution>();
            foreach (string address in Store.MailboxAddresses())
            {
                if (address.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    Contact contact = new Contact(this);
                    contact.Set("Alias", address.Split('@')[0]);
                    contact.DisplayName = address;
                    contact.EmailAddresses[EmailAddressKey.EmailAddress1] = address;
                    resolutions.Add(new NameResolution(new Mailbox(address) { MailboxType = Data.MailboxType.Mailbox }, contact));
                }
            }
            return new NameResolutionCollection(resolutions);
        }

        /// <summary>
        /// Reads the items with the given ids; an id that names no item gives a response without item.
        /// </summary>
        public ServiceResponseCollection<GetItemResponse> BindToItems(IEnumerable<ItemId> itemIds, PropertySet propertySet)
        {
            List<GetItemResponse> responses = new List<GetItemResponse>();
            foreach (ItemId id in itemIds)
            {
                Trace("GetItem", id.UniqueId);
                string path = Store.FindItemFile(id);
                responses.Add(new GetItemResponse(path == null ? null : Item.Load(this, path)));
            }
            return new ServiceResponseCollection<GetItemResponse>(responses);
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            return Folder.Bind(this, parentFolderId).FindFolders(view);
        }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(new FolderId(parentFolderName, null), view);
        }

        /// <summary>
        /// The store that <see cref="Url"/> names; refuses requests made without credentials.
        /// </summary>
        internal MailboxStore Store
        {
            get
            {
                if (Url == null)
                {
                    throw new InvalidOperationException("The Url property on the ExchangeService object must be set.");
                }
                if (Credentials == null || string.IsNullOrEmpty(Credentials.Token))
                {
                    throw new WebException("The request failed. The remote server returned an error: (401) Unauthorized.");
                }
                return new MailboxStore(this);
            }
        }

        /// <summary>
        /// Hands a request and its answer to the trace listener when tracing is on.
        /// </summary>
        internal void Trace(string operation, string detail)
        {
            if (!TraceEnabled || TraceListener == null)
            {
                return;
            }
            if ((TraceFlags & TraceFlags.EwsRequest) != 0)
            {
                TraceListener.Trace("EwsRequest", "<" + operation + ">" + detail + "</" + operation + ">");
            }
            if ((TraceFlags & TraceFlags.EwsResponse) != 0)
            {
                TraceListener.Trace("EwsResponse", "<" + operation + "Response ResponseClass=\"Success\"/>");
            }
        }
    }
}
