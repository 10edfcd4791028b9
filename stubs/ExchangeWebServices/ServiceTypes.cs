// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.Data, not served): the small types
// around ExchangeService that 008_office365lib uses: credentials, impersonation, mailboxes, name
// resolution and tracing.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// An OAuth access token sent with each request.
    /// </summary>
    public class OAuthCredentials
    {
        public OAuthCredentials(string token)
        {
            Token = token;
        }

        internal string Token { get; private set; }
    }

    public enum ConnectingIdType
    {
        SmtpAddress
    }

    /// <summary>
    /// The user whose mailbox the requests act on when no mailbox is named.
    /// </summary>
    public class ImpersonatedUserId
    {
        public ImpersonatedUserId(ConnectingIdType idType, string id)
        {
            Id = id;
        }

        internal string Id { get; private set; }
    }

    public enum MailboxType
    {
        Mailbox
    }

    /// <summary>
    /// A mailbox named by its SMTP address.
    /// </summary>
    public class Mailbox
    {
        public Mailbox(string smtpAddress)
        {
            Address = smtpAddress;
        }

        public string Address { get; private set; }

        public MailboxType? MailboxType { get; internal set; }
    }

    public enum ResolveNameSearchLocation
    {
        DirectoryOnly
    }

    /// <summary>
    /// One answer of <see cref="ExchangeService.ResolveName"/>.
    /// </summary>
    public class NameResolution
    {
        internal NameResolution(Mailbox mailbox, Contact contact)
        {
            Mailbox = mailbox;
            Contact = contact;
        }

        public Mailbox Mailbox { get; private set; }

        public Contact Contact { get; private set; }
    }

    public class NameResolutionCollection : IEnumerable<NameResolution>
    {
        private readonly List<NameResolution> items;

        internal NameResolutionCollection(List<NameResolution> items)
        {
            this.items = items;
        }

        public IEnumerator<NameResolution> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    [System.Flags]
    public enum TraceFlags
    {
        EwsRequest = 1,
        EwsResponse = 2
    }

    /// <summary>
    /// Receives the trace of requests and responses.
    /// </summary>
    public interface ITraceListener
    {
        void Trace(string traceType, string traceMessage);
    }
}

namespace Microsoft.Exchange.WebServices.Autodiscover
{
    /// <summary>
    /// Decides whether Autodiscover may follow a redirection to <paramref name="redirectionUrl"/>.
    /// </summary>
    public delegate bool AutodiscoverRedirectionUrlValidationCallback(string redirectionUrl);
}
