using System.Collections.Generic;
using System.DirectoryServices;
using System.Text;

namespace AdvanceBackup.Exchange
{
    /// <summary>
    /// Brick level (mailbox) listing for Exchange 2000-2007: the mailboxes of a mailbox store are
    /// the Active Directory users whose home database (homeMDB) is that store.
    /// </summary>
    public class BrickLevel
    {
        /// <summary>
        /// Adds the alias of each mailbox kept in the store sMailboxStore of the storage group
        /// sStorageGroup on sServerName. A store the directory does not hold adds nothing.
        /// </summary>
        public void DB_Mailboxes(string sServerName, string sStorageGroup, string sMailboxStore, ref List<string> lstMailboxes)
        {
            using (DirectoryEntry rootDse = new DirectoryEntry("LDAP://RootDSE"))
            {
                string configuration = rootDse.Properties["configurationNamingContext"].Value.ToString();
                string domain = rootDse.Properties["defaultNamingContext"].Value.ToString();
                // The store's own path ends in its storage group, the information store and the
                // server: CN=<store>,CN=<group>,CN=InformationStore,CN=<server>,CN=Servers,...
                string storeParents = string.Format(",CN={0},CN=InformationStore,CN={1},", sStorageGroup, sServerName).ToUpperInvariant();
                string storeDN = null;

                using (DirectoryEntry configurationRoot = new DirectoryEntry("LDAP://" + configuration))
                using (DirectorySearcher storeSearcher = new DirectorySearcher(configurationRoot, "(&(objectClass=msExchPrivateMDB)(cn=" + Escape(sMailboxStore) + "))", new[] { "distinguishedName" }))
                using (SearchResultCollection stores = storeSearcher.FindAll())
                {
                    foreach (SearchResult store in stores)
                    {
                        string dn = store.Properties["distinguishedName"][0].ToString();
                        if (dn.ToUpperInvariant().Contains(storeParents))
                        {
                            storeDN = dn;
                            break;
                        }
                    }
                }
                if (storeDN == null)
                {
                    return;
                }

                using (DirectoryEntry domainRoot = new DirectoryEntry("LDAP://" + domain))
                using (DirectorySearcher userSearcher = new DirectorySearcher(domainRoot, "(&(objectCategory=person)(homeMDB=" + Escape(storeDN) + "))", new[] { "mailNickname" }))
                {
                    userSearcher.PageSize = 500;
                    using (SearchResultCollection users = userSearcher.FindAll())
                    {
                        foreach (SearchResult user in users)
                        {
                            if (user.Properties["mailNickname"].Count > 0)
                            {
                                lstMailboxes.Add(user.Properties["mailNickname"][0].ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Escapes the characters an LDAP filter value may not hold as they are.
        /// </summary>
        private static string Escape(string value)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '\\' || c == '*' || c == '(' || c == ')' || c == '\0')
                {
                    escaped.AppendFormat("\\{0:x2}", (int)c);
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }
    }
}
