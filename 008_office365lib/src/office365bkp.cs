/*
 * Backs up an Exchange Online mailbox over EWS into a zip archive, restores items from extracted
 * backup files into a mailbox, lists tenant mailboxes, and launches a separate process for long
 * backup or restore runs. On backup, backupmailbox binds the mailbox root and backupEWSmails picks
 * an exporter by folder class. Each exporter pages through items 100 at a time, batch-binds them,
 * hands each one by item class to writemailbytearray, and recurses into subfolders. Every archive
 * write reopens the zip named by the static destination_temp, and the static Guid_hash collects
 * entry-name-to-item-id pairs that are serialized beside the archive at the end. On restore,
 * Getfolderid recreates the folder path through the folderhash cache, and uploadmailitems routes
 * each file by extension to an uploader that binds the original item through Guid_restore when it
 * can and otherwise creates a new one. This state lives in static fields shared by every call in
 * the process, and the code here never clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using glib.Email;
using Microsoft.Exchange.WebServices.Autodiscover;
using Microsoft.Exchange.WebServices.Data;
using Ionic.Zip;
using System.Diagnostics;
using System.Threading;

namespace office365lib
{
	public class office365bkp
	{
		/// <summary>
		/// Directory holding this assembly, computed once when the type is loaded.
		/// </summary>
		public static string temppath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		private long lSave;
		public long sizeofzip = 0L;
		/// <summary>
		/// Path of the archive that writemailbytearray and write_todestination open on every call.
		/// It must be set before an export starts. writemailbytearray renames it in place when the
		/// archive grows past its size limit, so later writes go to the new part.
		/// </summary>
		public static string destination_temp;
		/// <summary>
		/// Restore-side cache from a backslash-separated folder path to the Folder found or created
		/// for it. checkforfolderid fills it so that each path is resolved against the server once
		/// per process.
		/// </summary>
		public static Hashtable folderhash = new Hashtable();
		/// <summary>
		/// Backup-side map from a zip entry name to the item's EWS UniqueId. writemailbytearray
		/// adds to it, and backupmailbox serializes it next to the archive.
		/// </summary>
		public static Hashtable Guid_hash = new Hashtable();
		public static string filepath_trace = "";
		/// <summary>
		/// Restore-side map from an entry name to a UniqueId. The upload methods look items up here
		/// so they can bind and update the original item instead of creating a copy.
		/// </summary>
		public static Hashtable Guid_restore = new Hashtable();
		/// <summary>
		/// Number given to the next archive part when the current one passes the size limit; it
		/// starts at 1 and grows by one per rollover.
		/// </summary>
		public static long countzip = 1L;
		/// <summary>
		/// Digit appended to the timestamp in entry names; it is raised before each write and reset
		/// to 0 after a successful save.
		/// </summary>
		public static int zipcount = 0;
		/// <summary>
		/// Win32 INI profile read and write functions imported from kernel32.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
		[DllImport("kernel32.dll")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
		/// <summary>
		/// Fills newContact from the dictionary built by the vCard parser, attaches the collected
		/// addresses, and saves the contact to folderid. newContact may be a fresh contact or one
		/// bound from Guid_restore; uploaditemcontact has already set the fields that have no
		/// dictionary key. An exception from a setter or from the photo decode propagates to
		/// uploaditemcontact, whose catch ends that contact silently.
		/// </summary>
		private static void CreateContact(ExchangeService service, Dictionary<ContactSchemaProperties, string> contactInfo, FolderId folderid, ref Contact newContact, string zipfilename = "")
		{
			PhysicalAddressEntry physicalAddressEntry = null;
			PhysicalAddressEntry homeAddressEntry = null;
			PhysicalAddressEntry otherAddressEntry = null;
			// Each key sets one field. Address parts of one kind are collected into one shared
			// entry, and the three entries are attached after the loop so that street, city, state
			// and the rest end up together.
			foreach (ContactSchemaProperties item in contactInfo.Keys)
			{
				switch (item)
				{
				case ContactSchemaProperties.Surname:
					newContact.Surname = contactInfo[item];
					break;
				case ContactSchemaProperties.GivenName:
					newContact.GivenName = contactInfo[item];
					break;
				case ContactSchemaProperties.DisplayName:
					newContact.DisplayName = contactInfo[item];
					break;
				case ContactSchemaProperties.JobTitle:
					newContact.JobTitle = contactInfo[item];
					break;
				case ContactSchemaProperties.Birthday:
					// A birthday that does not parse becomes null instead of failing the save.
					newContact.Birthday = ((!DateTime.TryParse(contactInfo[item], out var value)) ? ((DateTime?)null) : new DateTime?(value));
					break;
				case ContactSchemaProperties.CompanyName:
					newContact.CompanyName = contactInfo[item];
					break;
				case ContactSchemaProperties.Companies:
				{
					StringList stringList = new StringList();
					stringList.Add(contactInfo[item]);
					newContact.Companies = stringList;
					break;
				}
				case ContactSchemaProperties.Department:
					newContact.Department = contactInfo[item];
					break;
				case ContactSchemaProperties.EmailAddress1:
					newContact.EmailAddresses[EmailAddressKey.EmailAddress1] = contactInfo[item];
					break;
				case ContactSchemaProperties.EmailAddress2:
					newContact.EmailAddresses[EmailAddressKey.EmailAddress2] = contactInfo[item];
					break;
				case ContactSchemaProperties.EmailAddress3:
					newContact.EmailAddresses[EmailAddressKey.EmailAddress3] = contactInfo[item];
					break;
				case ContactSchemaProperties.BusinessAddressStreet:
				case ContactSchemaProperties.BusinessAddressCity:
				case ContactSchemaProperties.BusinessAddressState:
				case ContactSchemaProperties.BusinessAddressPostalCode:
				case ContactSchemaProperties.BusinessAddressCountryOrRegion:
					if (physicalAddressEntry == null)
					{
						physicalAddressEntry = new PhysicalAddressEntry();
					}
					SetContactDetails.SetAddress(item, contactInfo[item], physicalAddressEntry);
					break;
				case ContactSchemaProperties.HomeAddressStreet:
				case ContactSchemaProperties.HomeAddressCity:
				case ContactSchemaProperties.HomeAddressState:
				case ContactSchemaProperties.HomeAddressPostalCode:
				case ContactSchemaProperties.HomeAddressCountryOrRegion:
					if (homeAddressEntry == null)
					{
						homeAddressEntry = new PhysicalAddressEntry();
					}
					SetContactDetails.SetAddress(item, contactInfo[item], homeAddressEntry);
					break;
				case ContactSchemaProperties.OtherAddressStreet:
				case ContactSchemaProperties.OtherAddressCity:
				case ContactSchemaProperties.OtherAddressState:
				case ContactSchemaProperties.OtherAddressPostalCode:
				case ContactSchemaProperties.OtherAddressCountryOrRegion:
					if (otherAddressEntry == null)
					{
						otherAddressEntry = new PhysicalAddressEntry();
					}
					SetContactDetails.SetAddress(item, contactInfo[item], otherAddressEntry);
					break;
				case ContactSchemaProperties.BusinessPhone:
					newContact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = contactInfo[item];
					break;
				case ContactSchemaProperties.BusinessPhone2:
					newContact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = contactInfo[item];
					break;
				case ContactSchemaProperties.HomePhone:
					newContact.PhoneNumbers[PhoneNumberKey.HomePhone] = contactInfo[item];
					break;
				case ContactSchemaProperties.HomePhone2:
					newContact.PhoneNumbers[PhoneNumberKey.HomePhone2] = contactInfo[item];
					break;
				case ContactSchemaProperties.MobilePhone:
					newContact.PhoneNumbers[PhoneNumberKey.MobilePhone] = contactInfo[item];
					break;
				case ContactSchemaProperties.Photo:
				{
					// The text here is the base64 gathered by ImportPhoto. Invalid base64 throws
					// at this point and ends the contact build.
					byte[] contactPicture = Convert.FromBase64String(contactInfo[item]);
					newContact.SetContactPicture(contactPicture);
					break;
				}
				}
			}
			if (physicalAddressEntry != null)
			{
				newContact.PhysicalAddresses[PhysicalAddressKey.Business] = physicalAddressEntry;
			}
			if (homeAddressEntry != null)
			{
				newContact.PhysicalAddresses[PhysicalAddressKey.Home] = homeAddressEntry;
			}
			if (otherAddressEntry != null)
			{
				newContact.PhysicalAddresses[PhysicalAddressKey.Other] = otherAddressEntry;
			}
			// This overrides the SurnameCommaGivenName mapping set earlier by uploaditemcontact,
			// so contacts are saved with this mapping.
			newContact.FileAsMapping = FileAsMapping.SurnameGivenNameMiddleSuffix;
			// Save works for a new contact. A contact bound from Guid_restore already exists on
			// the server, so Save fails for it, and Update pushes the changes with automatic
			// conflict resolution instead.
			try
			{
				newContact.Save(folderid);
			}
			catch (Exception)
			{
				newContact.Update(ConflictResolutionMode.AutoResolve);
			}
		}

		/// <summary>
		/// Routes one vCard property into contactInfo by its name prefix, either directly or
		/// through ImportContactDetails. Dictionary.Add throws on a repeated key and each branch
		/// swallows that, so the first value seen for a key wins. Names that match no prefix, such
		/// as NOTE, are dropped here.
		/// </summary>
		private static void ImportContactDetail(Dictionary<ContactSchemaProperties, string> contactInfo, string keyName, string keyValue, StreamReader reader)
		{
			if (keyName.StartsWith("Names"))
			{
				try
				{
					string[] valueParts = keyValue.Split(new char[]
					{
						';'
					});
					// Example: the value 'Doe;Jane;;;' gives Surname Doe and GivenName Jane. A
					// value without a semicolon adds nothing.
					if (valueParts.Length >= 2)
					{
						contactInfo.Add(ContactSchemaProperties.Surname, valueParts[0]);
						contactInfo.Add(ContactSchemaProperties.GivenName, valueParts[1]);
					}
				}
				catch (Exception)
				{
				}
			}
			else if (keyName.StartsWith("FN"))
			{
				try
				{
					contactInfo.Add(ContactSchemaProperties.DisplayName, keyValue);
				}
				catch (Exception)
				{
				}
			}
			else if (keyName.StartsWith("ORG"))
			{
				try
				{
					// Example: 'Example Ltd;Sales' gives CompanyName and Companies 'Example Ltd'
					// and Department 'Sales'. With no semicolon, valueParts[1] throws after the
					// first two adds, so the company is kept without a department.
					string[] valueParts = keyValue.Split(new char[]
					{
						';'
					});
					contactInfo.Add(ContactSchemaProperties.CompanyName, valueParts[0]);
					contactInfo.Add(ContactSchemaProperties.Companies, valueParts[0]);
					contactInfo.Add(ContactSchemaProperties.Department, valueParts[1]);
				}
				catch (Exception)
				{
				}
			}
			else if (keyName.StartsWith("TITLE"))
			{
				try
				{
					contactInfo.Add(ContactSchemaProperties.JobTitle, keyValue);
				}
				catch (Exception)
				{
				}
			}
			else if (keyName.StartsWith("PHOTO"))
			{
				try
				{
					// The reader is passed along because a photo spans several folded lines, which
					// ImportPhoto consumes itself and then repositions past.
					ImportContactDetails.ImportPhoto(contactInfo, keyName, reader, keyValue);
				}
				catch (Exception)
				{
				}
			}
			else if (keyName.StartsWith("TEL"))
			{
				try
				{
					ImportContactDetails.ImportTelephone(contactInfo, keyName, keyValue);
				}
				catch (Exception)
				{
				}
			}
			else if (keyName.StartsWith("ADR"))
			{
				try
				{
					ImportContactDetails.ImportAddress(contactInfo, keyName, keyValue);
				}
				catch (Exception)
				{
				}
			}
			else if (keyName.StartsWith("EMAIL"))
			{
				try
				{
					ImportContactDetails.ImportEmail(contactInfo, keyName, keyValue);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Appends a timestamped line to a trace file in a bin subfolder of the assembly directory.
		/// That folder is not created here. Any failure, including a missing folder, is swallowed.
		/// </summary>
		public static void writetrace(string tracecontent)
		{
			try
			{
				StreamWriter streamWriter = new StreamWriter(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\bin\\vmwarebkptrace.txt", true);
				if (streamWriter != null)
				{
					streamWriter.WriteLine(DateTime.Now.ToString("MM/dd/yyyy H:mm") + " :: " + tracecontent);
					streamWriter.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Has the remote-certificate callback shape and returns whatever
		/// CertificateValidationCallBack decides.
		/// </summary>
		public static bool AcceptAllCertifications(object sender, X509Certificate certification, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			return CertificateValidationCallBack(sender, certification, chain, sslPolicyErrors);
		}

		private static bool RedirectionCallback(string url)
		{
			return url.ToLower().StartsWith("https://");
		}

		/// <summary>
		/// Server certificate check installed on ServicePointManager. A result with no policy
		/// errors passes. When the chain-error flag is set, the decision rests on the chain
		/// statuses alone. Any result without that flag but with other errors, such as a name
		/// mismatch or a missing certificate, fails.
		/// </summary>
		public static bool CertificateValidationCallBack(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
			{
				return true;
			}
			if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != System.Net.Security.SslPolicyErrors.None)
			{
				if (chain != null && chain.ChainStatus != null)
				{
					X509ChainStatus[] chainStatus = chain.ChainStatus;
					foreach (X509ChainStatus x509ChainStatus in chainStatus)
					{
						// Example: a self-signed server certificate has Subject equal to Issuer
						// and reports UntrustedRoot, so that status is skipped. A certificate from
						// another issuer with UntrustedRoot reaches the NoError test and is
						// rejected.
						if (certificate.Subject != certificate.Issuer || x509ChainStatus.Status != X509ChainStatusFlags.UntrustedRoot)
						{
							if (x509ChainStatus.Status != X509ChainStatusFlags.NoError)
							{
								return false;
							}
						}
					}
				}
				// Reached when every status was tolerated, or when the chain or its status list is
				// null.
				return true;
			}
			return false;
		}

		/// <summary>
		/// Lists primary SMTP addresses through a remote Exchange Online PowerShell session opened
		/// with basic authentication and the given user name and password. It first tries to set
		/// the local execution policy in a separate PowerShell instance; a failure there is only
		/// traced, and the listing continues. Any later error is traced, and the addresses
		/// collected so far, possibly none, are returned.
		/// </summary>
		public static List<string> ListMailboxesNew(string username, string password)
		{
			List<string> mailboxes = new List<string>();
			try
			{
				using (PowerShell powerShell = PowerShell.Create())
				{
					string script = "Set-ExecutionPolicy RemoteSigned";
					powerShell.AddScript(script);
					powerShell.Invoke();
				}
			}
			catch (Exception ex)
			{
				Write_trace("Error in Set-ExecutionPolicy" + ex.ToString());
			}
			try
			{
				// PSCredential needs a SecureString, so the plain password is copied into one a
				// character at a time.
				SecureString secureString = new SecureString();
				string plainPassword = password;
				for (int i = 0; i < plainPassword.Length; i++)
				{
					char c = plainPassword[i];
					secureString.AppendChar(c);
				}
				PSCredential credential = new PSCredential(username, secureString);
				WSManConnectionInfo wSManConnectionInfo = new WSManConnectionInfo(new Uri("https://outlook.office365.com/powershell-liveid/"), "http://schemas.microsoft.com/powershell/Microsoft.Exchange", credential);
				wSManConnectionInfo.AuthenticationMechanism = AuthenticationMechanism.Basic;
				// Lets the remote endpoint redirect the connection up to 25 times before opening
				// fails.
				wSManConnectionInfo.MaximumConnectionRedirectionCount = 25;
				Runspace runspace = RunspaceFactory.CreateRunspace(wSManConnectionInfo);
				runspace.Open();
				Command command = new Command("get-mailbox");
				// ResultSize Unlimited asks get-mailbox for all mailboxes instead of its default
				// limited result set.
				command.Parameters.Add("ResultSize", "Unlimited");
				Pipeline pipeline = runspace.CreatePipeline();
				pipeline.Commands.Add(command);
				Collection<PSObject> collection = pipeline.Invoke();
				foreach (PSObject mailbox in collection)
				{
					try
					{
						string discoveryMailboxPrefix = "discoverysearchmailbox";
						string primarySmtpAddress = mailbox.Members["PrimarySmtpAddress"].Value.ToString();
						// Discovery search mailboxes are skipped. The prefix test is
						// case-insensitive because the address is lowercased first.
						if (!primarySmtpAddress.ToLower().StartsWith(discoveryMailboxPrefix))
						{
							Write_trace("Mailbox Listing from runspace" + primarySmtpAddress);
							mailboxes.Add(primarySmtpAddress);
						}
					}
					catch (Exception)
					{
					}
				}
				pipeline.Runspace.Close();
				pipeline.Runspace.Dispose();
				pipeline.Stop();
				pipeline.Dispose();
				runspace.Close();
			}
			catch (Exception ex2)
			{
				Write_trace("Error " + ex2.ToString());
			}
			return mailboxes;
		}

		/// <summary>
		/// Lists mailbox addresses by resolving the partial name 'SMTP:' against the directory
		/// only, with contact details returned. An entry counts when its contact has an alias and
		/// its mailbox type, lowercased, is 'mailbox', which leaves out entries typed as groups or
		/// contacts. On failure, error receives the exception text and the list built so far is
		/// returned.
		/// </summary>
		public static List<string> ListallSMTPaddress(ref ExchangeService obj_service, string username, string password, ref string error)
		{
			List<string> mailboxAddresses = new List<string>();
			new List<string>();
			int aliasCount = 0;
			try
			{
				PropertySet propertySet = new PropertySet(BasePropertySet.FirstClassProperties);
				NameResolutionCollection collection = obj_service.ResolveName("SMTP:", ResolveNameSearchLocation.DirectoryOnly, true, propertySet);
				foreach (NameResolution item in collection)
				{
					if (item.Contact.Alias != null)
					{
						aliasCount++;
						if (item.Mailbox.MailboxType.Value.ToString().ToLower() == "mailbox")
						{
							mailboxAddresses.Add(item.Mailbox.Address);
							Write_trace("Mailbox Listing :" + item.Mailbox.Address);
						}
					}
				}
			}
			catch (Exception ex)
			{
				error = ex.ToString();
			}
			return mailboxAddresses;
		}

		/// <summary>
		/// Lists mailboxes through EWS. It points tracing at the local-service path, sets TLS 1.0
		/// to 1.2 and both certificate hooks process-wide, signs in with login365, and lists
		/// addresses with ListallSMTPaddress only if sign-in succeeds. service, gpmailbox and
		/// folder_id come back filled by login365 for later calls. An exception sets error to its
		/// message and returns an empty list.
		/// </summary>
		public static List<string> ListEWS_SMTP(string global_administrator, string username, string password, ref ExchangeService service, ref Mailbox gpmailbox, ref FolderId folder_id, ref string error, string cmdArgs)
		{
			List<string> result = new List<string>();
			filepath_trace = get_iblocalpath();
			try
			{
				Write_trace("Entered ListEWS_SMTP new listing ::" + username);
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				ServicePointManager.CertificatePolicy = new CertPolicy();
				ServicePointManager.ServerCertificateValidationCallback = CertificateValidationCallBack;
				// With Expect100Continue off, request bodies are sent at once instead of after a
				// 100 Continue reply.
				ServicePointManager.Expect100Continue = false;
				if (login365(ref global_administrator, ref username, password, ref service, ref gpmailbox, ref folder_id, ref error, cmdArgs))
				{
					result = ListallSMTPaddress(ref service, global_administrator, password, ref error);
				}
			}
			catch (Exception ex)
			{
				error = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Instance wrapper that discards the session objects ListEWS_SMTP produces and returns
		/// only the address list. Exceptions give an empty list; error is set only by the inner
		/// call.
		/// </summary>
		public List<string> ListMailboxSMTP(string global_administrator, string username, string password, ref string error, string cmdArgs = "")
		{
			List<string> result = new List<string>();
			try
			{
				ExchangeService service = null;
				Mailbox gpmailbox = null;
				FolderId folder_id = null;
				result = ListEWS_SMTP(global_administrator, username, password, ref service, ref gpmailbox, ref folder_id, ref error, cmdArgs);
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Obtains an access token by running a helper executable from a Package_graph folder
		/// beside the assembly. tenant.txt must exist, and user.txt supplies the account name,
		/// which is written back through global_administrator. If either file is missing, the
		/// method returns an empty string without launching anything. The helper is polled every
		/// 100 ms until it exits, with no upper bound on the wait, and the token is then read from
		/// token.txt.
		/// </summary>
		public static string getToken(ref string global_administrator)
		{
			try
			{
				string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				Process process = null;
				ProcessStartInfo procstartinfo = new ProcessStartInfo("\"" + directoryName + "\\Package_graph\\msgraph.exe\"")
				{
					UseShellExecute = false,
					ErrorDialog = false,
					CreateNoWindow = true,
					RedirectStandardOutput = false,
					Verb = "runas",
					WindowStyle = ProcessWindowStyle.Hidden
				};
				string s = string.Empty;
				if (File.Exists(directoryName + "\\Package_graph\\tenant.txt"))
				{
					s = File.ReadAllText(directoryName + "\\Package_graph\\tenant.txt");
				}
				else
				{
					return string.Empty;
				}
				if (File.Exists(directoryName + "\\Package_graph\\user.txt"))
				{
					global_administrator = File.ReadAllText(directoryName + "\\Package_graph\\user.txt");
				}
				else
				{
					return string.Empty;
				}
				// Example: tenant.txt containing T gives the arguments '1 T'. The file text is
				// used as it is, including any trailing line break.
				procstartinfo.Arguments = "1" + " " + s;
				process = Process.Start(procstartinfo);
				do
				{
					Thread.Sleep(100);
				}
				while (!process.HasExited);
				Console.WriteLine("get token completed");
				if (File.Exists(directoryName + "\\Package_graph\\token.txt"))
				{
					return File.ReadAllText(directoryName + "\\Package_graph\\token.txt");
				}
				return string.Empty;
			}
			catch (Exception ex)
			{
				Write_trace("Error in getToken " + ex.ToString());
				return string.Empty;
			}
		}

		/// <summary>
		/// Builds the EWS session for one mailbox. The password argument is used as the OAuth
		/// bearer token. username is overwritten with global_administrator, so impersonation, the
		/// anchor header and the bound mailbox all use that account. Returns false when the token
		/// is empty or binding the root folder fails, with error then holding the message. Any
		/// other exception is only traced, and the method still returns true.
		/// </summary>
		public static bool login365(ref string global_administrator, ref string username, string password, ref ExchangeService service, ref Mailbox gpmailbox, ref FolderId folder_id, ref string error, string cmdArgsFile)
		{
			try
			{
				string token = password;
				username = global_administrator;
				if (token == string.Empty)
				{
					Write_trace("unable to get the token");
					return false;
				}
				service = new ExchangeService();
				// Timeout is in milliseconds: 600000 allows ten minutes per request.
				service.Timeout = 600000;
				// Request and response tracing is turned on and routed to a TraceListener
				// instance.
				service.TraceListener = new TraceListener();
				service.TraceFlags = TraceFlags.EwsRequest | TraceFlags.EwsResponse;
				service.TraceEnabled = true;
				service.Credentials = new OAuthCredentials(token);
				// Autodiscover against the admin address runs only if assigning the fixed Office
				// 365 URL throws. Its redirects are limited by RedirectionCallback.
				try
				{
					string ewsUrl = "https://outlook.office365.com/EWS/Exchange.asmx";
					service.Url = new Uri(ewsUrl);
				}
				catch (Exception)
				{
					service.AutodiscoverUrl(global_administrator, RedirectionCallback);
				}
				service.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, username);
				try
				{
					// X-AnchorMailbox names the mailbox the requests target. If the header is
					// already present on this service, Add throws, and only a trace is written.
					service.HttpHeaders.Add("X-AnchorMailbox", username);
				}
				catch (Exception ex2)
				{
					Write_trace("Error in login lib - AnchorMailbox" + ex2.ToString());
				}
				Write_trace("Impersonate login lib");
				gpmailbox = new Mailbox(username);
				folder_id = new FolderId(WellKnownFolderName.MsgFolderRoot, gpmailbox);
				Folder folder = null;
				try
				{
					folder = Folder.Bind(service, folder_id);
				}
				catch (Exception ex3)
				{
					error = ex3.Message.ToString();
					// A retry hint is added to the message returned to the caller only for a 403
					// Forbidden response.
					if (error.Contains("(403) Forbidden"))
					{
						error += ". Please try after some time";
					}
					Write_trace("Error in login lib" + ex3.ToString());
					return false;
				}
				Console.WriteLine("The " + folder.DisplayName + " has " + folder.ChildFolderCount + " child folders.");
				folder.Load();
				Write_trace("Login root folder loaded Successfully");
			}
			catch (Exception ex4)
			{
				Write_trace("Error in login " + ex4.ToString());
			}
			return true;
		}

		/// <summary>
		/// Recursive exporter for task subfolders, and the general pattern the other exporters
		/// share. Items are read a page at a time and batch-bound, then each item is written by its
		/// class. If the batch fails, the page goes to Exportonbatchfailure. Subfolders are
		/// recorded in the archive and handled by recursion. Any exception outside the per-item
		/// tries is traced and ends this folder, including the subfolders not yet reached.
		/// </summary>
		private static void recursiveExporttaskITEM(ref ExchangeService service, Folder task, string destination, string parentfoler)
		{
			try
			{
				// Pages through the folder 100 items at a time. offset keeps the start of the
				// current page so that a failed batch can be retried item by item from the same
				// position.
				ItemView itemView = new ItemView(100);
				int offset = 0;
				FindItemsResults<Item> findItemsResults = null;
				do
				{
					findItemsResults = task.FindItems(itemView);
					// The batch needs ItemClass for dispatch and MimeContent for mail items.
					// Appointments and tasks are bound again by their own exporters with their own
					// property sets.
					PropertySet propertySet = new PropertySet(ItemSchema.ItemClass, ItemSchema.MimeContent, ItemSchema.Subject, TaskSchema.StartDate, TaskSchema.Owner, TaskSchema.Mileage, ItemSchema.LastModifiedName, TaskSchema.DueDate, TaskSchema.TotalWork, TaskSchema.PercentComplete, TaskSchema.Owner, ItemSchema.LastModifiedName, TaskSchema.Mileage, ItemSchema.ReminderDueBy, ItemSchema.IsReminderSet, ItemSchema.Importance, ItemSchema.Id);
					ServiceResponseCollection<GetItemResponse> serviceResponseCollection = null;
					try
					{
						// One GetItem request covers the whole page. If it throws, the null result
						// sends the page to Exportonbatchfailure.
						serviceResponseCollection = service.BindToItems(findItemsResults.Select(item => item.Id), propertySet);
					}
					catch (Exception)
					{
						Write_trace("batch item response failed");
					}
					if (serviceResponseCollection == null)
					{
						Write_trace("Enetred batchfailure update");
						Exportonbatchfailure(ref service, ref task, offset, destination, parentfoler);
					}
					else
					{
						foreach (GetItemResponse item in serviceResponseCollection)
						{
							try
							{
								Item item2 = item.Item;
								string itemClass = item2.ItemClass;
								// Dispatch tests a substring of the lowercased item class, so
								// derived classes such as IPM.Note.SMIME go to the mail branch.
								// Meeting requests, whose class is under IPM.Schedule, fall to the
								// last branch.
								if (itemClass.ToLower().Contains("ipm.note"))
								{
									EmailMessage emailMessage = (EmailMessage)item2;
									writemailbytearray(emailMessage.MimeContent.Content, emailMessage.Subject, ".eml", destination, parentfoler, "", item2.Id.UniqueId);
								}
								else if (itemClass.ToLower().Contains("ipm.appointment"))
								{
									Exportindividualappointment(ref service, item2, ref propertySet, destination, parentfoler);
								}
								else if (itemClass.ToLower().Contains("ipm.contact"))
								{
									Exportindividualcontact(ref service, item2, ref propertySet, destination, parentfoler);
								}
								else if (itemClass.ToLower().Contains("ipm.task"))
								{
									Exportindividualtask(ref service, item2, ref propertySet, destination, parentfoler);
								}
								else
								{
									// Remaining classes are attempted as email. The cast fails for
									// item types that are not messages, and such an item is only
									// traced.
									try
									{
										_ = (EmailMessage)item2;
										writemailbytearray(item2.MimeContent.Content, item2.Subject, ".eml", destination, parentfoler, "", item2.Id.UniqueId);
									}
									catch (Exception)
									{
										Write_trace("unknown item");
									}
								}
							}
							catch (Exception ex3)
							{
								Console.WriteLine("Exception while getting a message: {0}", ex3.Message);
							}
						}
					}
					// Offset advances by the number of items actually returned, and MoreAvailable
					// ends the loop after the last page. An empty folder still makes one pass.
					itemView.Offset += findItemsResults.Items.Count;
					offset = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				// FolderView(int.MaxValue) asks for all child folders in one call. Each subfolder
				// has its class recorded in the archive before its items are exported, and
				// recursion repeats this for deeper levels.
				FindFoldersResults findFoldersResults = task.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder item3 in findFoldersResults.Folders)
				{
					// Paths are joined with '//' here; writemailbytearray and write_todestination
					// collapse it to '/' inside the archive.
					string subfolderPath = parentfoler + "//" + item3.DisplayName;
					write_todestination(destination, subfolderPath, item3.FolderClass.ToString());
					Write_trace("Entered backup mails for folder" + subfolderPath);
					recursiveExporttaskITEM(ref service, item3, destination, subfolderPath);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		/// <summary>
		/// Top-level exporter for task folders. It uses the same paging, batch bind and fallback as
		/// the recursive exporters, with the folder's own display name as the archive path. Each
		/// direct subfolder is then recorded and handed to recursiveExporttaskITEM. The extra
		/// Folder.Bind fetches the folder used for the subfolder search; items are read through
		/// folderid itself.
		/// </summary>
		private static void ExporttaskITEM(ref ExchangeService service, string destination, ref Folder folderid)
		{
			try
			{
				Folder folder = Folder.Bind(service, folderid.Id);
				ItemView itemView = new ItemView(100);
				FindItemsResults<Item> findItemsResults = null;
				int offset = 0;
				do
				{
					findItemsResults = folderid.FindItems(itemView);
					PropertySet propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.ItemClass, ItemSchema.Subject, TaskSchema.StartDate, TaskSchema.Owner, TaskSchema.Mileage, ItemSchema.LastModifiedName, TaskSchema.DueDate, TaskSchema.TotalWork, TaskSchema.PercentComplete, TaskSchema.Owner, ItemSchema.LastModifiedName, TaskSchema.Mileage, ItemSchema.ReminderDueBy, ItemSchema.IsReminderSet, ItemSchema.Importance);
					ServiceResponseCollection<GetItemResponse> serviceResponseCollection = null;
					try
					{
						serviceResponseCollection = service.BindToItems(findItemsResults.Select(item => item.Id), propertySet);
					}
					catch (Exception ex)
					{
						Write_trace("batch update failed:" + ex.ToString());
					}
					if (serviceResponseCollection == null)
					{
						Exportonbatchfailure(ref service, ref folderid, offset, destination, folderid.DisplayName);
					}
					else
					{
						foreach (GetItemResponse item in serviceResponseCollection)
						{
							try
							{
								Item item2 = item.Item;
								string itemClass = item2.ItemClass;
								if (itemClass.ToLower().Contains("ipm.note"))
								{
									EmailMessage emailMessage = (EmailMessage)item2;
									writemailbytearray(emailMessage.MimeContent.Content, emailMessage.Subject, ".eml", destination, folderid.DisplayName, "", item2.Id.UniqueId);
								}
								else if (itemClass.ToLower().Contains("ipm.appointment"))
								{
									Exportindividualappointment(ref service, item2, ref propertySet, destination, folderid.DisplayName);
								}
								else if (itemClass.ToLower().Contains("ipm.contact"))
								{
									Exportindividualcontact(ref service, item2, ref propertySet, destination, folderid.DisplayName);
								}
								else if (itemClass.ToLower().Contains("ipm.task"))
								{
									Exportindividualtask(ref service, item2, ref propertySet, destination, folderid.DisplayName);
								}
								else
								{
									try
									{
										_ = (EmailMessage)item2;
										// This write passes no item id, so the entry is not added
										// to Guid_hash.
										writemailbytearray(item2.MimeContent.Content, item2.Subject, ".eml", destination, folderid.DisplayName, "", "");
									}
									catch (Exception)
									{
										Write_trace("unknown item");
									}
								}
							}
							catch (Exception ex3)
							{
								Console.WriteLine("Exception while getting a message: {0}", ex3.Message);
							}
						}
					}
					itemView.Offset += findItemsResults.Items.Count;
					offset = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				foreach (Folder subfolder in folder.FindFolders(new FolderView(int.MaxValue)).Folders)
				{
					string subfolderPath = folder.DisplayName + "//" + subfolder.DisplayName;
					write_todestination(destination, subfolderPath, subfolder.FolderClass);
					recursiveExporttaskITEM(ref service, subfolder, destination, subfolderPath);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		/// <summary>
		/// Top-level exporter for contact folders. It has no try of its own, so a failing
		/// Folder.Bind or FindItems propagates to backupEWSmails, which traces it. Subfolders are
		/// joined with a single '/' and handed to recursiveExportMIMEContact.
		/// </summary>
		private static void ExportMIMEContact(ref ExchangeService service, string destination, ref Folder folderid)
		{
			Folder folder = Folder.Bind(service, folderid.Id);
			string displayName = folder.DisplayName;
			ItemView itemView = new ItemView(100);
			FindItemsResults<Item> findItemsResults = null;
			int offset = 0;
			do
			{
				findItemsResults = folderid.FindItems(itemView);
				// Only MIME content, class and subject are fetched, because
				// Exportindividualcontact writes contacts as their MIME content in a .vcf entry.
				PropertySet propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.ItemClass, ItemSchema.Subject);
				ServiceResponseCollection<GetItemResponse> serviceResponseCollection = null;
				try
				{
					serviceResponseCollection = service.BindToItems(findItemsResults.Select(item => item.Id), propertySet);
				}
				catch (Exception)
				{
				}
				if (serviceResponseCollection == null)
				{
					Exportonbatchfailure(ref service, ref folderid, offset, destination, displayName);
				}
				else
				{
					foreach (GetItemResponse item in serviceResponseCollection)
					{
						try
						{
							Item item2 = item.Item;
							string itemClass = item2.ItemClass;
							if (itemClass.ToLower().Contains("ipm.note"))
							{
								EmailMessage emailMessage = (EmailMessage)item2;
								writemailbytearray(emailMessage.MimeContent.Content, emailMessage.Subject, ".eml", destination, folderid.DisplayName, "", item2.Id.UniqueId);
							}
							else if (itemClass.ToLower().Contains("ipm.appointment"))
							{
								Exportindividualappointment(ref service, item2, ref propertySet, destination, folderid.DisplayName);
							}
							else if (itemClass.ToLower().Contains("ipm.contact"))
							{
								Exportindividualcontact(ref service, item2, ref propertySet, destination, folderid.DisplayName);
							}
							else if (itemClass.ToLower().Contains("ipm.task"))
							{
								Exportindividualtask(ref service, item2, ref propertySet, destination, folderid.DisplayName);
							}
							else
							{
								try
								{
									EmailMessage otherMessage = (EmailMessage)item2;
									writemailbytearray(otherMessage.MimeContent.Content, otherMessage.Subject, ".eml", destination, folderid.DisplayName, "", item2.Id.UniqueId);
								}
								catch (Exception)
								{
								}
							}
						}
						catch (Exception ex3)
						{
							Console.WriteLine("Exception while getting a message: {0}", ex3.Message);
						}
					}
				}
				itemView.Offset += findItemsResults.Items.Count;
				offset = itemView.Offset;
			}
			while (findItemsResults.MoreAvailable);
			foreach (Folder subfolder in folder.FindFolders(new FolderView(int.MaxValue)).Folders)
			{
				string subfolderPath = folder.DisplayName + "/" + subfolder.DisplayName;
				write_todestination(destination, subfolderPath, subfolder.FolderClass);
				Write_trace("Entered backup mails for folder" + subfolder.DisplayName);
				recursiveExportMIMEContact(ref service, subfolder, destination, subfolderPath);
			}
		}

		/// <summary>
		/// Writes the contact's MIME content, which must already be loaded on item, as a .vcf entry
		/// named after the subject. The cast throws for an item that is not a Contact, and that
		/// item is only traced.
		/// </summary>
		public static void Exportindividualcontact(ref ExchangeService service, Item item, ref PropertySet props, string destination, string displayname)
		{
			try
			{
				writemailbytearray(((Contact)item).MimeContent.Content, item.Subject, ".vcf", destination, displayname, "", item.Id.UniqueId);
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

		/// <summary>
		/// Writes an appointment as its MIME content in an .ics entry, plus an .attendee sidecar
		/// listing attendees that uploaditemappointment re-adds on restore. It binds twice: first
		/// with first-class properties to read the attendee lists, then with only MimeContent and
		/// Id for the entry body. Because props is passed by ref, the caller's property set
		/// variable is replaced by the last set used here.
		/// </summary>
		public static void Exportindividualappointment(ref ExchangeService service, Item item, ref PropertySet props, string destination, string displayname)
		{
			try
			{
				props = new PropertySet(BasePropertySet.FirstClassProperties);
				Appointment appointment = Appointment.Bind(service, item.Id, props);
				int count = appointment.RequiredAttendees.Count;
				string requiredAttendees = "";
				string optionalAttendees = "";
				string attendees = "";
				for (int i = 0; i < count; i++)
				{
					string address = appointment.RequiredAttendees[i].Address;
					requiredAttendees = requiredAttendees + ";" + address;
				}
				// Example: required attendees A and B and optional attendee C give 'Required
				// =;A;B' and 'Optional =;C' on separate lines. The leading semicolon becomes an
				// empty part that is skipped on restore.
				attendees = "Required =" + requiredAttendees + Environment.NewLine;
				count = appointment.OptionalAttendees.Count;
				for (int j = 0; j < count; j++)
				{
					string optionalAttendeeAddress = appointment.OptionalAttendees[j].Address;
					optionalAttendees = optionalAttendees + ";" + optionalAttendeeAddress;
				}
				attendees = attendees + "Optional =" + optionalAttendees + Environment.NewLine;
				props = new PropertySet(ItemSchema.MimeContent, ItemSchema.Id);
				appointment = Appointment.Bind(service, item.Id, props);
				writemailbytearray(appointment.MimeContent.Content, item.Subject, ".ics", destination, displayname, attendees, item.Id.UniqueId);
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

		/// <summary>
		/// Encodes the string's UTF-8 bytes as base64. It returns an empty string if encoding
		/// fails, for example on a null input.
		/// </summary>
		public static string Base64Encode(string plainText)
		{
			string result = "";
			try
			{
				byte[] bytes = Encoding.UTF8.GetBytes(plainText);
				result = Convert.ToBase64String(bytes);
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Writes a task as its MIME content with a .task extension, plus an XML sidecar of task
		/// fields that create_task applies on restore. Each field is appended inside its own try,
		/// so one unreadable property leaves its element empty instead of losing the task. The XML
		/// is built by concatenation, and only the body is base64-encoded.
		/// </summary>
		public static void Exportindividualtask(ref ExchangeService service, Item item, ref PropertySet props, string destination, string displayname)
		{
			props = new PropertySet(BasePropertySet.FirstClassProperties);
			try
			{
				Microsoft.Exchange.WebServices.Data.Task task = Microsoft.Exchange.WebServices.Data.Task.Bind(service, item.Id, props);
				string xml = "";
				xml = "<root><startdate>";
				try
				{
					if (task.StartDate.HasValue)
					{
						// The start date is written with the current culture's DateTime.ToString,
						// and create_task parses it back with Convert.ToDateTime, so both sides
						// depend on the process culture.
						DateTime dateTime = Convert.ToDateTime(task.StartDate);
						xml += dateTime.ToString();
					}
					xml += "</startdate>";
				}
				catch (Exception)
				{
					xml += "</startdate>";
				}
				try
				{
					// Unlike startdate, the duedate element is written only when a due date is
					// set.
					if (task.DueDate.HasValue)
					{
						xml += "<duedate>";
						DateTime dueDate = Convert.ToDateTime(task.DueDate);
						xml = xml + dueDate.ToString() + "</duedate>";
					}
				}
				catch (Exception)
				{
					xml += "</duedate>";
				}
				string subject = task.Subject;
				xml = xml + "<subject>" + subject + "</subject>";
				try
				{
					xml += "<txtbody>";
					// The body text is base64-encoded so that markup inside it cannot break the
					// XML. create_task decodes it with Base64Decode.
					string body = Base64Encode(task.Body.ToString());
					xml = xml + body + "</txtbody>";
				}
				catch (Exception)
				{
					xml += "</txtbody>";
				}
				try
				{
					xml += "<totalwork>";
					string totalWork = task.TotalWork.ToString();
					xml = xml + totalWork + "</totalwork>";
				}
				catch (Exception)
				{
					xml += "</totalwork>";
				}
				try
				{
					xml += "<Listcomp>";
					string companyList = "";
					// Example: companies X and Y give ';X;Y'. create_task splits on ';' and skips
					// the empty first part.
					StringList companies = task.Companies;
					if (companies.Count > 0)
					{
						for (int i = 0; i < companies.Count; i++)
						{
							companyList = companyList + ";" + companies[i];
						}
					}
					xml = xml + companyList + "</Listcomp>";
				}
				catch (Exception)
				{
					xml += "</Listcomp>";
				}
				try
				{
					xml += "<CompleteDate>";
					string completeDate = task.CompleteDate.ToString();
					xml = xml + completeDate + "</CompleteDate>";
				}
				catch (Exception)
				{
					xml += "</CompleteDate>";
				}
				try
				{
					xml += "<percentcomplete>";
					string percentComplete = task.PercentComplete.ToString();
					xml = xml + percentComplete + "</percentcomplete>";
				}
				catch (Exception)
				{
					xml += "</percentcomplete>";
				}
				try
				{
					xml += "<owner>";
					string owner = task.Owner;
					xml = xml + owner + "</owner>";
				}
				catch (Exception)
				{
					xml += "</owner>";
				}
				try
				{
					xml += "<teamtask>";
					string isTeamTask = task.IsTeamTask.ToString();
					xml = xml + isTeamTask + "</teamtask>";
				}
				catch (Exception)
				{
					xml += "</teamtask>";
				}
				try
				{
					xml += "<LastModifiedName>";
					string lastModifiedName = task.LastModifiedName;
					xml = xml + lastModifiedName + "</LastModifiedName>";
				}
				catch (Exception)
				{
					xml += "</LastModifiedName>";
				}
				try
				{
					xml += "<Billing>";
					string billingInformation = task.BillingInformation;
					xml = xml + billingInformation + "</Billing>";
				}
				catch (Exception)
				{
					xml += "</Billing>";
				}
				try
				{
					xml += "<Status>";
					string status = task.Status.ToString();
					xml = xml + status + "</Status>";
				}
				catch (Exception)
				{
					xml += "</Status>";
				}
				try
				{
					xml += "<Mileage>";
					string mileage = task.Mileage;
					xml = xml + mileage + "</Mileage>";
				}
				catch (Exception)
				{
				}
				try
				{
					xml += "<ReminderDueBy>";
					string reminderDueBy = task.ReminderDueBy.ToString();
					xml = xml + reminderDueBy + "</ReminderDueBy>";
				}
				catch (Exception)
				{
					xml += "</ReminderDueBy>";
				}
				try
				{
					xml += "<ReminderDueBy_minutes>";
					string reminderMinutesBeforeStart = task.ReminderMinutesBeforeStart.ToString();
					xml = xml + reminderMinutesBeforeStart + "</ReminderDueBy_minutes>";
				}
				catch (Exception)
				{
					xml += "</ReminderDueBy_minutes>";
				}
				try
				{
					xml += "<IsReminderSet>";
					string isReminderSet = task.IsReminderSet.ToString();
					xml = xml + isReminderSet + "</IsReminderSet>";
				}
				catch (Exception)
				{
					xml += "</IsReminderSet>";
				}
				try
				{
					xml += "<actualwork>";
					string actualWork = task.ActualWork.ToString();
					xml = xml + actualWork + "</actualwork>";
				}
				catch (Exception)
				{
					xml += "</actualwork>";
				}
				try
				{
					xml += "<DisplayCc>";
					string displayCc = task.DisplayCc;
					xml = xml + displayCc + "</DisplayCc>";
				}
				catch (Exception)
				{
					xml += "</DisplayCc>";
				}
				try
				{
					xml += "<DisplayTo>";
					string displayTo = task.DisplayTo;
					xml = xml + displayTo + "</DisplayTo>";
				}
				catch (Exception)
				{
					xml += "</DisplayCc>";
				}
				// Recurrence fields are written only for recurring tasks.
				Recurrence recurrence = task.Recurrence;
				if (recurrence != null)
				{
					_ = task.Sensitivity;
					try
					{
						xml += "<recurrence.StartDate>";
						string recurrenceStartDate = recurrence.StartDate.ToString();
						xml = xml + recurrenceStartDate + "</recurrence.StartDate>";
					}
					catch (Exception)
					{
						xml += "</recurrence.StartDate>";
					}
					try
					{
						xml += "<recurrence.EndDate>";
						string recurrenceEndDate = recurrence.EndDate.ToString();
						xml = xml + recurrenceEndDate + "</recurrence.EndDate>";
					}
					catch (Exception)
					{
						xml += "</recurrence.EndDate>";
					}
					try
					{
						xml += "<recurrence.NumberOfOccurrences>";
						string numberOfOccurrences = recurrence.NumberOfOccurrences.ToString();
						xml = xml + numberOfOccurrences + "</recurrence.NumberOfOccurrences>";
					}
					catch (Exception)
					{
						xml += "</recurrence.NumberOfOccurrences>";
					}
					try
					{
						xml += "<sensisitivity>";
						Sensitivity sensitivity = task.Sensitivity;
						xml = xml + sensitivity.ToString() + "</sensisitivity>";
					}
					catch (Exception)
					{
					}
				}
				try
				{
					xml += "<LastModifiedtime>";
					string lastModifiedName = task.LastModifiedName.ToString();
					xml = xml + lastModifiedName + "</LastModifiedtime>";
				}
				catch (Exception)
				{
					xml += "</LastModifiedtime>";
				}
				try
				{
					xml += "<LastModifiedName>";
					string lastModifiedName = task.LastModifiedName.ToString();
					xml = xml + lastModifiedName + "</LastModifiedName>";
				}
				catch (Exception)
				{
					xml += "</LastModifiedName>";
				}
				try
				{
					xml += "<totalwork>";
					string totalWork = task.TotalWork.ToString();
					xml = xml + totalWork + "</totalwork>";
				}
				catch (Exception)
				{
					xml += "</totalwork>";
				}
				try
				{
					xml += "<importance>";
					string importance = task.Importance.ToString();
					xml = xml + importance + "</importance>";
				}
				catch (Exception)
				{
					xml += "</importance>";
				}
				xml += "</root>";
				// The second bind fetches only the MIME content, which becomes the entry body. The
				// XML goes in as the sidecar string; at more than three characters,
				// writemailbytearray stores it as a .taskprop entry.
				props = new PropertySet(ItemSchema.MimeContent);
				task = Microsoft.Exchange.WebServices.Data.Task.Bind(service, item.Id, props);
				writemailbytearray(task.MimeContent.Content, item.Subject, ".task", destination, displayname, xml, item.Id.UniqueId);
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

		/// <summary>
		/// Behaves the same as Exportindividualcontact.
		/// </summary>
		public static void Exportindividualcontact1(ref ExchangeService service, Item item, ref PropertySet props, string destination, string displayname)
		{
			try
			{
				writemailbytearray(((Contact)item).MimeContent.Content, item.Subject, ".vcf", destination, displayname, "", item.Id.UniqueId);
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

		/// <summary>
		/// Fallback used when a page's batch bind fails. It finds the same 100-item page again,
		/// counted from the start of the folder, and handles each item singly, so one bad item does
		/// not lose the rest of the page. Mail items get their own bind with MIME content, while
		/// appointments and tasks go to their exporters, which bind the item themselves. Failures
		/// are swallowed per item, or for the whole call if the search itself fails.
		/// </summary>
		public static void Exportonbatchfailure(ref ExchangeService service, ref Folder folder, int offset, string destination_folder, string folderpath)
		{
			try
			{
				Write_trace("Enter of Exportonbatchfailure:: ");
				// Example: a failure on the third page arrives with offset 200 and re-reads items
				// 200 to 299.
				ItemView itemView = new ItemView(100, offset, OffsetBasePoint.Beginning);
				FindItemsResults<Item> findItemsResults = folder.FindItems(itemView);
				PropertySet propertySet = null;
				foreach (Item item2 in findItemsResults)
				{
					try
					{
						string itemClass = item2.ItemClass;
						if (itemClass.ToLower().Contains("ipm.note"))
						{
							try
							{
								propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.Subject, ItemSchema.ItemClass, ItemSchema.Id);
								EmailMessage emailMessage = EmailMessage.Bind(service, item2.Id, propertySet);
								// The empty item id means entries written in this branch are not
								// recorded in Guid_hash.
								writemailbytearray(emailMessage.MimeContent.Content, emailMessage.Subject, ".eml", destination_folder, folderpath, "", "");
								continue;
							}
							catch (Exception ex)
							{
								Write_trace("Single item failure " + ex.ToString());
								continue;
							}
						}
						if (itemClass.ToLower().Contains("ipm.appointment"))
						{
							Exportindividualappointment(ref service, item2, ref propertySet, destination_folder, folderpath);
							continue;
						}
						if (itemClass.ToLower().Contains("ipm.contact"))
						{
							propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.Subject, ItemSchema.ItemClass);
							Contact.Bind(service, item2.Id, propertySet);
							Exportindividualcontact(ref service, item2, ref propertySet, destination_folder, folderpath);
							continue;
						}
						if (itemClass.ToLower().Contains("ipm.task"))
						{
							Exportindividualtask(ref service, item2, ref propertySet, destination_folder, folderpath);
							continue;
						}
						try
						{
							propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.Subject, ItemSchema.ItemClass);
							EmailMessage otherMessage = EmailMessage.Bind(service, item2.Id, propertySet);
							writemailbytearray(otherMessage.MimeContent.Content, otherMessage.Subject, ".eml", destination_folder, folderpath, "", item2.Id.UniqueId);
						}
						catch (Exception)
						{
						}
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public static void enumerate_getresponse(ref ExchangeService service, ServiceResponseCollection<GetItemResponse> response)
		{
		}

		/// <summary>
		/// Top-level exporter for mail and for any folder class the other exporters do not handle.
		/// It pages, batch-binds MIME content, id, subject and class, and dispatches by item class
		/// like the other exporters. It then records each direct subfolder's class under
		/// 'folder/subfolder' and hands the subfolder to recursiveExportMAIL.
		/// </summary>
		public static void ExportMAIL(ref ExchangeService service, ref Folder folder, string destination_folder)
		{
			try
			{
				_ = folder.FolderClass;
				Console.WriteLine("\nName: " + folder.DisplayName + "\n  Id: " + folder.Id);
				_ = folder.DisplayName;
				ItemView itemView = new ItemView(100);
				FindItemsResults<Item> findItemsResults = null;
				int offset = 0;
				do
				{
					findItemsResults = folder.FindItems(itemView);
					PropertySet propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.Id, ItemSchema.Subject, ItemSchema.ItemClass);
					ServiceResponseCollection<GetItemResponse> serviceResponseCollection = null;
					try
					{
						serviceResponseCollection = service.BindToItems(findItemsResults.Select(item => item.Id), propertySet);
					}
					catch (Exception ex)
					{
						Write_trace("failure of batch update:: " + ex.ToString());
					}
					if (serviceResponseCollection == null)
					{
						Exportonbatchfailure(ref service, ref folder, offset, destination_folder, folder.DisplayName);
					}
					else
					{
						foreach (GetItemResponse item in serviceResponseCollection)
						{
							try
							{
								Item item2 = item.Item;
								string itemClass = item2.ItemClass;
								if (itemClass.ToLower().Contains("ipm.note"))
								{
									EmailMessage emailMessage = (EmailMessage)item2;
									writemailbytearray(emailMessage.MimeContent.Content, emailMessage.Subject, ".eml", destination_folder, folder.DisplayName, "", item2.Id.UniqueId);
								}
								else if (itemClass.ToLower().Contains("ipm.appointment"))
								{
									Exportindividualappointment(ref service, item2, ref propertySet, destination_folder, folder.DisplayName);
								}
								else if (itemClass.ToLower().Contains("ipm.contact"))
								{
									Exportindividualcontact(ref service, item2, ref propertySet, destination_folder, folder.DisplayName);
								}
								else if (itemClass.ToLower().Contains("ipm.task"))
								{
									Exportindividualtask(ref service, item2, ref propertySet, destination_folder, folder.DisplayName);
								}
								else
								{
									try
									{
										EmailMessage otherMessage = (EmailMessage)item2;
										writemailbytearray(otherMessage.MimeContent.Content, otherMessage.Subject, ".eml", destination_folder, folder.DisplayName, "", item2.Id.UniqueId);
									}
									catch (Exception)
									{
										Write_trace("unknown item");
									}
								}
							}
							catch (Exception ex3)
							{
								Console.WriteLine("Exception while getting a message: {0}", ex3.Message);
							}
						}
					}
					itemView.Offset += findItemsResults.Items.Count;
					offset = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				// Only direct children are listed here; deeper levels are reached through
				// recursiveExportMAIL.
				FindFoldersResults findFoldersResults = folder.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder subfolder in findFoldersResults.Folders)
				{
					string folderClass = "";
					folderClass = subfolder.FolderClass;
					string subfolderDestination = destination_folder;
					string subfolderPath = folder.DisplayName + "/" + subfolder.DisplayName;
					write_todestination(destination_folder, subfolderPath, folderClass);
					recursiveExportMAIL(ref service, subfolder, subfolderDestination, subfolderPath);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		/// <summary>
		/// Top-level exporter for calendar folders. The batch set includes the attendee lists,
		/// although Exportindividualappointment binds again to read them. Subfolders are joined
		/// with '//' and passed to RecursiveMIMEAppointment. Like ExportMIMEContact, it has no try
		/// of its own, so failures reach backupEWSmails.
		/// </summary>
		private static void ExportMIMEAppointment(ref ExchangeService service, string destination, ref Folder folderid)
		{
			Folder folder = Folder.Bind(service, folderid.Id);
			int offset = 0;
			ItemView itemView = new ItemView(100);
			FindItemsResults<Item> findItemsResults = null;
			do
			{
				findItemsResults = folderid.FindItems(itemView);
				PropertySet propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.ItemClass, ItemSchema.Subject, AppointmentSchema.RequiredAttendees, AppointmentSchema.OptionalAttendees);
				ServiceResponseCollection<GetItemResponse> serviceResponseCollection = null;
				try
				{
					serviceResponseCollection = service.BindToItems(findItemsResults.Select(item => item.Id), propertySet);
				}
				catch (Exception)
				{
					Write_trace("batch update failed");
				}
				if (serviceResponseCollection == null)
				{
					Exportonbatchfailure(ref service, ref folderid, offset, destination, folder.DisplayName);
				}
				else
				{
					foreach (GetItemResponse item in serviceResponseCollection)
					{
						try
						{
							Item item2 = item.Item;
							string itemClass = item2.ItemClass;
							if (itemClass.ToLower().Contains("ipm.note"))
							{
								EmailMessage emailMessage = (EmailMessage)item2;
								writemailbytearray(emailMessage.MimeContent.Content, emailMessage.Subject, ".eml", destination, folder.DisplayName, "", item2.Id.UniqueId);
							}
							else if (itemClass.ToLower().Contains("ipm.appointment"))
							{
								Exportindividualappointment(ref service, item2, ref propertySet, destination, folder.DisplayName);
							}
							else if (itemClass.ToLower().Contains("ipm.contact"))
							{
								Exportindividualcontact(ref service, item2, ref propertySet, destination, folder.DisplayName);
							}
							else if (itemClass.ToLower().Contains("ipm.task"))
							{
								Exportindividualtask(ref service, item2, ref propertySet, destination, folder.DisplayName);
							}
							else
							{
								try
								{
									EmailMessage otherMessage = (EmailMessage)item2;
									writemailbytearray(otherMessage.MimeContent.Content, otherMessage.Subject, ".eml", destination, folder.DisplayName, "", item2.Id.UniqueId);
								}
								catch (Exception)
								{
									Write_trace("unknown item");
								}
							}
						}
						catch (Exception ex2)
						{
							Console.WriteLine("Exception while getting a message: {0}", ex2.Message);
						}
					}
				}
				itemView.Offset += findItemsResults.Items.Count;
				offset = itemView.Offset;
			}
			while (findItemsResults.MoreAvailable);
			FindFoldersResults findFoldersResults = folder.FindFolders(new FolderView(int.MaxValue));
			foreach (Folder subfolder in findFoldersResults.Folders)
			{
				string subfolderPath = folder.DisplayName + "//" + subfolder.DisplayName;
				write_todestination(destination, subfolderPath, subfolder.FolderClass.ToString());
				Write_trace("Entered backup mails for folder" + subfolder.DisplayName);
				RecursiveMIMEAppointment(ref service, subfolder, destination, subfolderPath);
			}
		}

		/// <summary>
		/// Appends a timestamped line to a trace file in a fixed subfolder of filepath_trace,
		/// creating that folder if needed. filepath_trace falls back to the assembly directory when
		/// it holds at most one character, which covers the value left when the local-service path
		/// file cannot be read. The file is opened and closed for every line, and any failure is
		/// swallowed.
		/// </summary>
		public static void Write_trace(string content)
		{
			try
			{
				try
				{
					if (filepath_trace.Length <= 1)
					{
						filepath_trace = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
					}
					string traceFolder = filepath_trace;
					Directory.CreateDirectory(traceFolder + "\\IBCOMMON");
					StreamWriter streamWriter = new StreamWriter(traceFolder + "\\IBCOMMON\\IDoffice365trace.txt", true);
					if (streamWriter != null)
					{
						streamWriter.WriteLine(DateTime.Now.ToString("MM/dd/yyyy H:mm") + " :: " + content);
						streamWriter.Close();
					}
				}
				catch (Exception)
				{
				}
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

		/// <summary>
		/// Opens or creates a ZipFile for destination, with parallel deflate turned off (-1), no
		/// splitting into segments (0), and Zip64 used only when sizes require it. On failure, file
		/// keeps its previous value and the error is traced.
		/// </summary>
		public static void initialisezip(ref ZipFile file, string destination)
		{
			try
			{
				file = new ZipFile(destination);
				file.ParallelDeflateThreshold = -1L;
				file.MaxOutputSegmentSize = 0;
				file.UseZip64WhenSaving = Zip64Option.AsNecessary;
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

		/// <summary>
		/// Variant of writemailbytearray that writes to the destination argument instead of
		/// destination_temp and rolls over at 524288000 bytes (500 × 1024 × 1024). The renamed path
		/// exists only for this call; countzip is the only state carried to later calls. Entry
		/// names, sidecars and Guid_hash records are built exactly as in writemailbytearray.
		/// </summary>
		public static void writemailbytearray_original(byte[] content, string subjectname, string mailformat, string destination, string folderpath, string AttendeeeString = "", string itemid = "")
		{
			string uniqueSuffix = "";
			try
			{
				uniqueSuffix = (DateTime.Now - DateTime.MinValue).TotalMilliseconds.ToString() + zipcount;
			}
			catch (Exception)
			{
			}
			try
			{
				zipcount++;
				folderpath = folderpath.Replace('\\', '/');
				folderpath = folderpath.Replace("//", "/");
				if (File.Exists(destination))
				{
					if (new FileInfo(destination).Length >= 524288000)
					{
						int dotIndex = destination.LastIndexOf('.');
						if (dotIndex > 0)
						{
							// Example: 'bk.zip' at or above the limit, with countzip 1, becomes
							// 'bk.zip_1.ofl', and countzip becomes 2.
							destination = destination + "_" + countzip + ".ofl";
							countzip++;
						}
					}
				}
				using (ZipFile zipFile = new ZipFile(destination))
				{
					zipFile.ParallelDeflateThreshold = -1L;
					zipFile.UseZip64WhenSaving = Zip64Option.AsNecessary;
					if (AttendeeeString.Length > 3)
					{
						try
						{
							if (mailformat == ".task")
							{
								try
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + ".taskprop", AttendeeeString);
								}
								catch (Exception ex2)
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item.taskprop", AttendeeeString);
									Write_trace("Error in updating Zip with extra item" + ex2.ToString() + " Path" + folderpath + "/" + subjectname + "-" + uniqueSuffix + "-taskprop.attendee");
								}
							}
							else
							{
								try
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + ".attendee", AttendeeeString);
								}
								catch (Exception ex3)
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item.attendee", AttendeeeString);
									Write_trace("Error in updating Zip with extra item" + ex3.ToString() + " Path" + folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item.attendee");
								}
							}
						}
						catch (Exception)
						{
						}
					}
					try
					{
						zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + mailformat, content);
						if (itemid.Length > 10)
						{
							try
							{
								Guid_hash.Add(folderpath + "/" + subjectname + "-" + uniqueSuffix + mailformat, itemid);
							}
							catch (Exception)
							{
							}
						}
					}
					catch (Exception ex4)
					{
						try
						{
							zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item" + mailformat, content);
							Write_trace("Error in updating Zip with extra item" + ex4.ToString() + " Path" + folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item" + mailformat);
						}
						catch (Exception)
						{
						}
					}
					zipFile.Save();
					zipcount = 0;
				}
			}
			catch (Exception ex5)
			{
				Write_trace("Error in updating Zip" + ex5.ToString() + " Path" + folderpath + "/" + subjectname + "-" + uniqueSuffix + mailformat);
			}
		}

		/// <summary>
		/// Central writer for backup entries. It opens the archive at destination_temp, creating it
		/// if absent, and adds the item content as folderpath/subject-suffix plus the extension. It
		/// can also add a sidecar and record the entry's item id in Guid_hash, then it saves. The
		/// archive is opened and saved again for every item. Failures are traced and swallowed, so
		/// a lost item does not stop the export.
		/// </summary>
		public static void writemailbytearray(byte[] content, string subjectname, string mailformat, string destination, string folderpath, string AttendeeeString = "", string itemid = "")
		{
			string uniqueSuffix = "";
			try
			{
				// The suffix is the text of the milliseconds since DateTime.MinValue followed by
				// zipcount. It keeps repeated subjects distinct as long as the clock has moved
				// between writes.
				uniqueSuffix = (DateTime.Now - DateTime.MinValue).TotalMilliseconds.ToString() + zipcount;
			}
			catch (Exception)
			{
			}
			try
			{
				// zipcount is raised here and reset to 0 after a successful save. So the digit
				// appended to a suffix is 0 unless the previous call failed before saving.
				zipcount++;
				// Backslashes become '/' and doubled slashes collapse to one, so 'Inbox//Sub' and
				// 'Inbox\Sub' both land in 'Inbox/Sub' inside the archive.
				folderpath = folderpath.Replace('\\', '/');
				folderpath = folderpath.Replace("//", "/");
				if (File.Exists(destination_temp))
				{
					// Rollover happens at 1048576000 bytes (1000 × 1024 × 1024). The next part's
					// name is derived from the current one and stored back in destination_temp. A
					// path without a '.' after its first character keeps its name.
					if (new FileInfo(destination_temp).Length >= 1048576000)
					{
						int dotIndex = destination_temp.LastIndexOf('.');
						if (dotIndex > 0)
						{
							// Example: 'C:\bk\m.zip' becomes 'C:\bk\m.zip_1.ofl', and countzip
							// becomes 2. At the next rollover, the text before the last '.' is
							// 'C:\bk\m.zip_1'. It is cut at its last '_' and given '_2.ofl', which
							// yields 'C:\bk\m.zip_2.ofl'.
							if (countzip == 1)
							{
								destination_temp = destination_temp + "_" + countzip + ".ofl";
								countzip++;
							}
							else
							{
								string pathWithoutExtension = destination_temp.Substring(0, dotIndex);
								int underscoreIndex = pathWithoutExtension.LastIndexOf('_');
								if (underscoreIndex > 1)
								{
									destination_temp = pathWithoutExtension.Substring(0, underscoreIndex) + "_" + countzip + ".ofl";
									countzip++;
								}
							}
						}
					}
				}
				// Constructing ZipFile with a path reads an existing archive or starts a new one
				// at that path, and Save writes it back there.
				using (ZipFile zipFile = new ZipFile(destination_temp))
				{
					zipFile.ParallelDeflateThreshold = -1L;
					zipFile.UseZip64WhenSaving = Zip64Option.AsNecessary;
					// A sidecar longer than three characters is stored beside the item and shares
					// its base name. Task XML is stored as .taskprop, and other text, such as
					// appointment attendees, as .attendee.
					if (AttendeeeString.Length > 3)
					{
						try
						{
							if (mailformat == ".task")
							{
								try
								{
									// AddEntry throws when the entry name already exists. The
									// retry adds '-Extra Item' to the name.
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + ".taskprop", AttendeeeString);
								}
								catch (Exception ex2)
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item.taskprop", AttendeeeString);
									Write_trace("Error in updating Zip with extra item" + ex2.ToString() + " Path" + folderpath + "/" + subjectname + "-" + uniqueSuffix + "-taskprop.attendee");
								}
							}
							else
							{
								try
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + ".attendee", AttendeeeString);
								}
								catch (Exception ex3)
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item.attendee", AttendeeeString);
									Write_trace("Error in updating Zip with extra item" + ex3.ToString() + " Path" + folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item.attendee");
								}
							}
						}
						catch (Exception)
						{
						}
					}
					try
					{
						zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + mailformat, content);
						// Only ids longer than 10 characters are recorded, which leaves out the
						// empty id some callers pass. A duplicate key is ignored.
						if (itemid.Length > 10)
						{
							try
							{
								Guid_hash.Add(folderpath + "/" + subjectname + "-" + uniqueSuffix + mailformat, itemid);
							}
							catch (Exception)
							{
							}
						}
					}
					catch (Exception ex4)
					{
						try
						{
							zipFile.AddEntry(folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item" + mailformat, content);
							Write_trace("Error in updating Zip with extra item" + ex4.ToString() + " Path" + folderpath + "/" + subjectname + "-" + uniqueSuffix + "-Extra Item" + mailformat);
						}
						catch (Exception)
						{
						}
					}
					// Save commits this call's entries. An exception before it loses only this
					// item, and the outer catch traces it.
					zipFile.Save();
					zipcount = 0;
				}
			}
			catch (Exception ex5)
			{
				Write_trace("Error in updating Zip" + ex5.ToString() + " Path" + folderpath + "/" + subjectname + "-" + uniqueSuffix + mailformat);
			}
		}

		/// <summary>
		/// Records a folder in the archive at destination_temp. It adds a directory entry for
		/// filepath and a fldcls.txt entry inside that directory holding the folder class text.
		/// Recording the same path twice makes an add throw, which is only traced.
		/// </summary>
		public static void write_todestination(string destination, string filepath, string content)
		{
			try
			{
				filepath = filepath.Replace("//", "/");
				using (ZipFile zipFile = new ZipFile(destination_temp))
				{
					zipFile.ParallelDeflateThreshold = -1L;
					zipFile.UseZip64WhenSaving = Zip64Option.AsNecessary;
					zipFile.AddDirectoryByName(filepath);
					zipFile.AddEntry(filepath + "/fldcls.txt", content);
					zipFile.Save();
				}
			}
			catch (Exception ex)
			{
				Write_trace("Error in write_todestination1" + ex.ToString());
			}
		}

		/// <summary>
		/// Recursive calendar exporter with the same paging, fallback and dispatch, and no try of
		/// its own. For subfolders, destination is extended with '//name'. Writes go to
		/// destination_temp, so only parentfolderdisplay shapes the path inside the archive.
		/// </summary>
		private static void RecursiveMIMEAppointment(ref ExchangeService service, Folder Appointmentfol, string destination, string parentfolderdisplay)
		{
			ItemView itemView = new ItemView(100);
			FindItemsResults<Item> findItemsResults = null;
			int offset = 0;
			do
			{
				findItemsResults = Appointmentfol.FindItems(itemView);
				PropertySet propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.ItemClass, ItemSchema.Subject, AppointmentSchema.RequiredAttendees, AppointmentSchema.OptionalAttendees);
				ServiceResponseCollection<GetItemResponse> serviceResponseCollection = null;
				try
				{
					serviceResponseCollection = service.BindToItems(findItemsResults.Select(item => item.Id), propertySet);
				}
				catch (Exception ex)
				{
					Write_trace("failed batch response" + ex.ToString());
				}
				if (serviceResponseCollection == null)
				{
					Write_trace("Enetred batchfailure update");
					Exportonbatchfailure(ref service, ref Appointmentfol, offset, destination, parentfolderdisplay);
				}
				else
				{
					foreach (GetItemResponse item in serviceResponseCollection)
					{
						try
						{
							Item item2 = item.Item;
							string itemClass = item2.ItemClass;
							if (itemClass.ToLower().Contains("ipm.note"))
							{
								EmailMessage emailMessage = (EmailMessage)item2;
								writemailbytearray(emailMessage.MimeContent.Content, emailMessage.Subject, ".eml", destination, parentfolderdisplay, "", item2.Id.UniqueId);
							}
							else if (itemClass.ToLower().Contains("ipm.appointment"))
							{
								Exportindividualappointment(ref service, item2, ref propertySet, destination, parentfolderdisplay);
							}
							else if (itemClass.ToLower().Contains("ipm.contact"))
							{
								Exportindividualcontact(ref service, item2, ref propertySet, destination, parentfolderdisplay);
							}
							else if (itemClass.ToLower().Contains("ipm.task"))
							{
								Exportindividualtask(ref service, item2, ref propertySet, destination, parentfolderdisplay);
							}
							else
							{
								try
								{
									EmailMessage otherMessage = (EmailMessage)item2;
									writemailbytearray(otherMessage.MimeContent.Content, otherMessage.Subject, ".eml", destination, parentfolderdisplay, "", item2.Id.UniqueId);
								}
								catch (Exception)
								{
									Write_trace("unknown item");
								}
							}
						}
						catch (Exception ex3)
						{
							Console.WriteLine("Exception while getting a message: {0}", ex3.Message);
						}
					}
				}
				itemView.Offset += findItemsResults.Items.Count;
				offset = itemView.Offset;
			}
			while (findItemsResults.MoreAvailable);
			FindFoldersResults findFoldersResults = Appointmentfol.FindFolders(new FolderView(int.MaxValue));
			foreach (Folder folder in findFoldersResults.Folders)
			{
				string subfolderDestination = destination + "//" + folder.DisplayName;
				string subfolderPath = parentfolderdisplay + "//" + folder.DisplayName;
				Write_trace("Entered backup mails for folder" + folder.DisplayName);
				write_todestination(destination, subfolderPath, folder.FolderClass.ToString());
				RecursiveMIMEAppointment(ref service, folder, subfolderDestination, subfolderPath);
			}
		}

		/// <summary>
		/// Recursive mail exporter with the same paging, fallback and dispatch. Subfolder paths use
		/// a single '/' and are passed down without a write_todestination call, so no folder-class
		/// entry is written for these subfolders.
		/// </summary>
		public static void recursiveExportMAIL(ref ExchangeService service, Folder folder, string destination_folder, string parentfolderdisplay)
		{
			try
			{
				_ = folder.FolderClass;
				ItemView itemView = new ItemView(100);
				FindItemsResults<Item> findItemsResults = null;
				int offset = 0;
				do
				{
					findItemsResults = folder.FindItems(itemView);
					PropertySet propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.Subject, ItemSchema.ItemClass);
					ServiceResponseCollection<GetItemResponse> serviceResponseCollection = null;
					try
					{
						serviceResponseCollection = service.BindToItems(findItemsResults.Select(item => item.Id), propertySet);
					}
					catch (Exception ex)
					{
						Write_trace("failure of batch update:: " + ex.ToString());
					}
					if (serviceResponseCollection == null)
					{
						Write_trace("Enetred batchfailure update");
						Exportonbatchfailure(ref service, ref folder, offset, destination_folder, parentfolderdisplay);
					}
					else
					{
						foreach (GetItemResponse item in serviceResponseCollection)
						{
							try
							{
								Item item2 = item.Item;
								string itemClass = item2.ItemClass;
								if (itemClass.ToLower().Contains("ipm.note"))
								{
									EmailMessage emailMessage = (EmailMessage)item2;
									writemailbytearray(emailMessage.MimeContent.Content, emailMessage.Subject, ".eml", destination_folder, parentfolderdisplay, "", item2.Id.UniqueId);
								}
								else if (itemClass.ToLower().Contains("ipm.appointment"))
								{
									Exportindividualappointment(ref service, item2, ref propertySet, destination_folder, parentfolderdisplay);
								}
								else if (itemClass.ToLower().Contains("ipm.contact"))
								{
									Exportindividualcontact(ref service, item2, ref propertySet, destination_folder, parentfolderdisplay);
								}
								else if (itemClass.ToLower().Contains("ipm.task"))
								{
									Exportindividualtask(ref service, item2, ref propertySet, destination_folder, parentfolderdisplay);
								}
								else
								{
									try
									{
										EmailMessage otherMessage = (EmailMessage)item2;
										writemailbytearray(otherMessage.MimeContent.Content, otherMessage.Subject, ".eml", destination_folder, parentfolderdisplay, "", item2.Id.UniqueId);
									}
									catch (Exception)
									{
										Write_trace("unknown item");
									}
								}
							}
							catch (Exception ex3)
							{
								Console.WriteLine("Exception while getting a message: {0}", ex3.Message);
							}
						}
					}
					itemView.Offset += findItemsResults.Items.Count;
					offset = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				FindFoldersResults findFoldersResults = folder.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder subfolder in findFoldersResults.Folders)
				{
					string subfolderPath = parentfolderdisplay + "/" + subfolder.DisplayName;
					Write_trace("Entered backup mails for folder" + subfolderPath);
					recursiveExportMAIL(ref service, subfolder, destination_folder, subfolderPath);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		/// <summary>
		/// Recursive contact exporter. It pages, batch-binds MIME content, dispatches each item,
		/// records each subfolder under a '//'-joined path, and recurses. A failure in a folder is
		/// traced and ends that folder's export, including the subfolders not yet reached.
		/// </summary>
		private static void recursiveExportMIMEContact(ref ExchangeService service, Folder Contactfol, string destination, string parentfolder)
		{
			try
			{
				ItemView itemView = new ItemView(100);
				FindItemsResults<Item> findItemsResults = null;
				int offset = 0;
				do
				{
					findItemsResults = Contactfol.FindItems(itemView);
					PropertySet propertySet = new PropertySet(ItemSchema.MimeContent, ItemSchema.ItemClass, ItemSchema.Subject);
					ServiceResponseCollection<GetItemResponse> serviceResponseCollection = null;
					try
					{
						serviceResponseCollection = service.BindToItems(findItemsResults.Select(item => item.Id), propertySet);
					}
					catch (Exception ex)
					{
						Write_trace("failed batch response" + ex.ToString());
					}
					if (serviceResponseCollection == null)
					{
						Write_trace("Enetred batchfailure update");
						Exportonbatchfailure(ref service, ref Contactfol, offset, destination, parentfolder);
					}
					else
					{
						foreach (GetItemResponse item in serviceResponseCollection)
						{
							try
							{
								Item item2 = item.Item;
								string itemClass = item2.ItemClass;
								if (itemClass.ToLower().Contains("ipm.note"))
								{
									EmailMessage emailMessage = (EmailMessage)item2;
									writemailbytearray(emailMessage.MimeContent.Content, emailMessage.Subject, ".eml", destination, parentfolder, "", item2.Id.UniqueId);
								}
								else if (itemClass.ToLower().Contains("ipm.appointment"))
								{
									Exportindividualappointment(ref service, item2, ref propertySet, destination, parentfolder);
								}
								else if (itemClass.ToLower().Contains("ipm.contact"))
								{
									Exportindividualcontact(ref service, item2, ref propertySet, destination, parentfolder);
								}
								else if (itemClass.ToLower().Contains("ipm.task"))
								{
									Exportindividualtask(ref service, item2, ref propertySet, destination, parentfolder);
								}
								else
								{
									try
									{
										EmailMessage otherMessage = (EmailMessage)item2;
										writemailbytearray(otherMessage.MimeContent.Content, otherMessage.Subject, ".eml", destination, parentfolder, "", item2.Id.UniqueId);
									}
									catch (Exception ex2)
									{
										Write_trace("unknown item" + ex2.ToString());
									}
								}
							}
							catch (Exception ex3)
							{
								Console.WriteLine("Exception while getting a message: {0}", ex3.Message);
							}
						}
					}
					itemView.Offset += findItemsResults.Items.Count;
					offset = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				FindFoldersResults findFoldersResults = Contactfol.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder folder in findFoldersResults.Folders)
				{
					string subfolderPath = parentfolder + "//" + folder.DisplayName;
					write_todestination(destination, subfolderPath, folder.FolderClass.ToString());
					Write_trace("Entered backup mails for folder" + subfolderPath);
					recursiveExportMIMEContact(ref service, folder, destination, subfolderPath);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		/// <summary>
		/// Chooses the exporter by exact folder class. IPF.Appointment, IPF.Contact and IPF.Task
		/// have their own exporters. Anything else, such as IPF.Contact.MOC.QuickContacts or an
		/// empty class, is recorded as IPF.Note and exported by ExportMAIL. The folder's class
		/// entry is written before its items.
		/// </summary>
		public static void backupEWSmails(ref ExchangeService objservice, ref Folder folder, string destination_folder)
		{
			try
			{
				_ = folder.Id;
				if (folder.FolderClass == "IPF.Appointment")
				{
					write_todestination(destination_folder, folder.DisplayName, "IPF.Appointment");
					ExportMIMEAppointment(ref objservice, destination_folder, ref folder);
				}
				else if (folder.FolderClass == "IPF.Contact")
				{
					write_todestination(destination_folder, folder.DisplayName, "IPF.Contact");
					ExportMIMEContact(ref objservice, destination_folder, ref folder);
				}
				else if (folder.FolderClass == "IPF.Task")
				{
					write_todestination(destination_folder, folder.DisplayName, "IPF.Task");
					ExporttaskITEM(ref objservice, destination_folder, ref folder);
				}
				else
				{
					write_todestination(destination_folder, folder.DisplayName, "IPF.Note");
					ExportMAIL(ref objservice, ref folder, destination_folder);
				}
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

		/// <summary>
		/// Backs up one mailbox. It binds the message folder root of username, exports each
		/// top-level folder through backupEWSmails, and then writes Guid_hash with BinaryFormatter
		/// to Metadata.txt in the directory of destination. gpInbox and gpmailbox are handed back
		/// to the caller. Guid_hash is static and is not cleared here, so entries from earlier
		/// calls in the process are written too.
		/// </summary>
		public static void backupmailbox(ref ExchangeService service, ref FolderId gpInbox, ref Mailbox gpmailbox, string username, string destination)
		{
			try
			{
				gpmailbox = new Mailbox(username);
				gpInbox = new FolderId(WellKnownFolderName.MsgFolderRoot, gpmailbox);
				Folder folder = Folder.Bind(service, gpInbox);
				Console.WriteLine("The " + folder.DisplayName + " has " + folder.ChildFolderCount + " child folders.");
				folder.Load();
				Write_trace("started Backup of Mails for Mailbox" + username);
				// Only direct children of the root are listed here; the exporters' recursion
				// reaches deeper levels.
				FindFoldersResults findFoldersResults = folder.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder item in findFoldersResults)
				{
					Folder mailboxFolder = item;
					_ = item.Id;
					Write_trace("Entered backup mails for folder" + item.DisplayName);
					backupEWSmails(ref service, ref mailboxFolder, destination);
				}
				if (Guid_hash.Count > 0)
				{
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					int separatorIndex = destination.LastIndexOf("\\");
					if (separatorIndex > 0)
					{
						FileStream fileStream = new FileStream(destination.Substring(0, separatorIndex) + "\\Metadata.txt", FileMode.CreateNew, FileAccess.ReadWrite);
						StreamWriter streamWriter = new StreamWriter(fileStream);
						binaryFormatter.Serialize(streamWriter.BaseStream, Guid_hash);
						streamWriter.Close();
						fileStream.Close();
					}
				}
				Write_trace("Completed Backup of Mails for Mailbox" + username);
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

		/// <summary>
		/// Returns the child of parentFolderId whose display name matches folderName, ignoring
		/// case. If none matches, it creates and saves a new folder with folderType. Returns null
		/// when the search or the save fails.
		/// </summary>
		private static Folder GetFolder(FolderId parentFolderId, string folderName, string folderType, ref ExchangeService m_exchangeService)
		{
			try
			{
				foreach (Folder item in from folder in m_exchangeService.FindFolders(parentFolderId, new FolderView(int.MaxValue))
					where folderName.Equals(folder.DisplayName, StringComparison.InvariantCultureIgnoreCase)
					select folder)
				{
					return item;
				}
				Folder newFolder = new Folder(m_exchangeService);
				newFolder.DisplayName = folderName;
				newFolder.FolderClass = folderType;
				try
				{
					newFolder.Save(parentFolderId);
					_ = newFolder.Id;
					return newFolder;
				}
				catch (Exception ex)
				{
					Write_trace("Error " + ex.ToString());
				}
			}
			catch (Exception ex2)
			{
				Write_trace("Error " + ex2.ToString());
			}
			return null;
		}

		/// <summary>
		/// Same lookup-or-create as GetFolder, but under the message folder root of the service's
		/// mailbox. A failing search here throws to the caller instead of returning null.
		/// </summary>
		private static Folder GetTopLevelFolder(string folderName, string folderType, ref ExchangeService m_exchangeService)
		{
			foreach (Folder item in from folder in m_exchangeService.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(int.MaxValue))
				where folderName.Equals(folder.DisplayName, StringComparison.InvariantCultureIgnoreCase)
				select folder)
			{
				return item;
			}
			Folder newFolder = new Folder(m_exchangeService);
			newFolder.DisplayName = folderName;
			newFolder.FolderClass = folderType;
			try
			{
				newFolder.Save(WellKnownFolderName.MsgFolderRoot);
				_ = newFolder.Id;
				return newFolder;
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
			return null;
		}

		/// <summary>
		/// Walks a backslash-separated path. The first segment is resolved under the mailbox root
		/// and each later segment under the previous result, and missing folders are created, all
		/// with folderType. Empty segments are skipped, and the last folder resolved is returned.
		/// Example: 'Inbox\Projects' finds Inbox at the root, then finds or creates Projects under
		/// it.
		/// </summary>
		public static Folder createfolder(string ewsFolderPath, string folderType, ref ExchangeService m_service)
		{
			string[] folderNames = ewsFolderPath.Split('\\');
			Folder folder = null;
			Folder result = null;
			for (int i = 0; i < folderNames.Length; i++)
			{
				if (folderNames[i] != "")
				{
					if (i == 0)
					{
						folder = GetTopLevelFolder(folderNames[i], folderType, ref m_service);
						result = folder;
					}
					else
					{
						result = GetFolder(folder.Id, folderNames[i], folderType, ref m_service);
						folder = result;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the folder for folderpath from folderhash, or creates the path and caches it.
		/// Hashtable returns null for a missing key, so that case needs no exception. The cache key
		/// is the path alone, so a later request for the same path with another class gets the
		/// cached folder.
		/// </summary>
		public static void checkforfolderid(string folderpath, string folderType, ref ExchangeService service_local, ref Folder folder)
		{
			try
			{
				Folder cachedFolder = null;
				try
				{
					cachedFolder = (Folder)folderhash[folderpath];
				}
				catch (Exception)
				{
				}
				if (cachedFolder == null)
				{
					folder = createfolder(folderpath, folderType, ref service_local);
					folderhash.Add(folderpath, folder);
				}
				else
				{
					folder = cachedFolder;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Restore entry point for a folder. filepath names a text file holding the folder class,
		/// and an empty file means IPF.Note. folderdisplayname uses '//' between levels, which is
		/// converted to the backslash form createfolder splits on. Example: 'Inbox//Projects'
		/// becomes 'Inbox\Projects'. If the file cannot be read, folder is left unchanged.
		/// </summary>
		public static void Getfolderid(string filepath, string folderdisplayname, ref ExchangeService obj_service, ref Folder folder)
		{
			try
			{
				string folderClass = File.ReadAllText(filepath);
				if (folderClass.Length < 1)
				{
					folderClass = "IPF.Note";
				}
				folderdisplayname = folderdisplayname.Replace("//", "\\");
				checkforfolderid(folderdisplayname, folderClass, ref obj_service, ref folder);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Same as Getfolderid, with the class fixed to IPF.Note.
		/// </summary>
		public static void Getfolderid_tem(string folderdisplayname, ref ExchangeService obj_service, ref Folder folder)
		{
			try
			{
				folderdisplayname = folderdisplayname.Replace("//", "\\");
				checkforfolderid(folderdisplayname, "IPF.Note", ref obj_service, ref folder);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Inverse of Base64Encode. Invalid base64 or a null input gives an empty string.
		/// </summary>
		public static string Base64Decode(string base64EncodedData)
		{
			string result = "";
			try
			{
				byte[] bytes = Convert.FromBase64String(base64EncodedData);
				result = Encoding.UTF8.GetString(bytes);
			}
			catch (Exception)
			{
			}
			return result;
		}

		private static void create_task(ref Microsoft.Exchange.WebServices.Data.Task task, string task_string)
		{
			try
			{
				string startDate = "";
				string dueDate = "";
				string subject = "";
				string totalWork = "";
				string percentComplete = "";
				string mileage = "";
				string reminderDueBy = "";
				string importance = "";
				string isReminderSet = "";
				// DTD processing is prohibited on the reader. ReadNode reads the root element, and
				// its children are the field elements.
				XmlTextReader r = new XmlTextReader(new StringReader(task_string));
				r.DtdProcessing = DtdProcessing.Prohibit;
				XmlDocument xmlDocument = new XmlDocument();
				XmlNodeList childNodes = xmlDocument.ReadNode(r).ChildNodes;
				foreach (XmlNode item in childNodes)
				{
					if (item.Name == "startdate")
					{
						startDate = item.InnerText;
						// A start date of one character or less is skipped, so the empty element
						// written for a task without a start date leaves StartDate unset.
						if (startDate.Length <= 1)
						{
							continue;
						}
						try
						{
							task.StartDate = Convert.ToDateTime(startDate);
						}
						catch (Exception)
						{
						}
					}
					else if (item.Name == "CompleteDate")
					{
						string completeDate = item.InnerText;
						if (completeDate.Length <= 0)
						{
							continue;
						}
						try
						{
							task.CompleteDate = Convert.ToDateTime(completeDate);
						}
						catch (Exception)
						{
						}
					}
					else if (item.Name == "duedate")
					{
						dueDate = item.InnerText;
						if (dueDate.Length <= 0)
						{
							continue;
						}
						try
						{
							task.DueDate = Convert.ToDateTime(dueDate);
						}
						catch (Exception)
						{
						}
					}
					else if (item.Name == "subject")
					{
						subject = item.FirstChild.Value.ToString();
						if (subject.Length > 0)
						{
							task.Subject = subject;
						}
					}
					else
					{
						if (item.Name == "totalwork")
						{
							try
							{
								totalWork = item.FirstChild.Value.ToString();
								if (totalWork.Length > 0)
								{
									task.TotalWork = Convert.ToInt32(totalWork);
								}
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "percentcomplete")
						{
							try
							{
								percentComplete = item.FirstChild.Value.ToString();
								if (percentComplete.Length > 0)
								{
									task.PercentComplete = Convert.ToDouble(percentComplete);
								}
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "ReminderDueBy_minutes")
						{
							try
							{
								string reminderMinutesBeforeStart = item.FirstChild.Value.ToString();
								if (reminderMinutesBeforeStart.Length > 0)
								{
									task.ReminderMinutesBeforeStart = Convert.ToInt32(reminderMinutesBeforeStart);
								}
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "owner")
						{
							try
							{
								item.FirstChild.Value.ToString();
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "Billing")
						{
							try
							{
								task.BillingInformation = item.FirstChild.Value.ToString();
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "Status")
						{
							try
							{
								string status = item.FirstChild.Value.ToString();
								// Status text is compared case-insensitively with the TaskStatus
								// names that ToString wrote on backup, such as 'InProgress'. Any
								// other value leaves the status unchanged.
								if (status.ToLower() == "inprogress")
								{
									task.Status = TaskStatus.InProgress;
								}
								if (status.ToLower() == "deferred")
								{
									task.Status = TaskStatus.Deferred;
								}
								if (status.ToLower() == "notstarted")
								{
									task.Status = TaskStatus.NotStarted;
								}
								if (status.ToLower() == "waitingonothers")
								{
									task.Status = TaskStatus.WaitingOnOthers;
								}
								if (status.ToLower() == "completed")
								{
									task.Status = TaskStatus.Completed;
								}
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "actualwork")
						{
							try
							{
								string actualWork = item.FirstChild.Value.ToString();
								if (actualWork != null)
								{
									task.ActualWork = Convert.ToInt32(actualWork);
								}
							}
							catch (Exception)
							{
							}
						}
						if (item.Name == "Listcomp")
						{
							try
							{
								string companyList = item.FirstChild.Value.ToString();
								if (companyList.Length > 0)
								{
									// Example: ';X;Y' splits into '', 'X' and 'Y', and only X and
									// Y are added to Companies.
									string[] companies = Regex.Split(companyList, ";");
									if (companies.Length != 0)
									{
										for (int i = 0; i < companies.Length; i++)
										{
											if (companies[i] != "")
											{
												task.Companies.Add(companies[i]);
											}
										}
									}
								}
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "Mileage")
						{
							try
							{
								mileage = item.FirstChild.Value.ToString();
								if (mileage.Length > 0)
								{
									task.Mileage = mileage;
								}
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "ReminderDueBy")
						{
							try
							{
								reminderDueBy = item.FirstChild.Value.ToString();
								if (reminderDueBy.Length > 0)
								{
									task.ReminderDueBy = Convert.ToDateTime(reminderDueBy);
								}
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "IsReminderSet")
						{
							try
							{
								isReminderSet = item.FirstChild.Value.ToString();
								if (isReminderSet.Length > 0)
								{
									// Any non-empty value other than 'false', in any case, turns
									// the reminder on.
									if (isReminderSet.ToLower() == "false")
									{
										task.IsReminderSet = false;
									}
									else
									{
										task.IsReminderSet = true;
									}
								}
								continue;
							}
							catch (Exception)
							{
								continue;
							}
						}
						if (item.Name == "txtbody")
						{
							try
							{
								task.Body = Base64Decode(item.FirstChild.Value.ToString());
							}
							catch (Exception)
							{
							}
						}
						if (item.Name == "importance")
						{
							try
							{
								importance = item.FirstChild.Value.ToString();
								if (importance.Length > 0)
								{
									// Importance is matched case-sensitively against the enum
									// names that ToString wrote on backup; other text leaves it
									// unchanged.
									if (importance == "Normal")
									{
										task.Importance = Importance.Normal;
									}
									if (importance == "Low")
									{
										task.Importance = Importance.Low;
									}
									if (importance == "High")
									{
										task.Importance = Importance.High;
									}
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Reads the stream to the end as text, rewinds it and closes it. Returns an empty string
		/// on failure.
		/// </summary>
		private static string StreamToString(Stream stream)
		{
			string result = string.Empty;
			try
			{
				using (StreamReader streamReader = new StreamReader(stream))
				{
					result = streamReader.ReadToEnd();
					stream.Seek(0L, SeekOrigin.Begin);
					stream.Close();
				}
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Parses the exported .task MIME file with MimeReader. Each attachment is copied to a tmp
		/// folder beside the assembly under its file name and then attached to the task from that
		/// file. FileMode.Create overwrites an earlier temp file with the same name. A failing
		/// attachment is skipped, and the rest are still tried.
		/// </summary>
		private static void uuploadtaskattachment(ref Microsoft.Exchange.WebServices.Data.Task task, string filepath)
		{
			try
			{
				string path = filepath;
				string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				directoryName += "\\tmp";
				Directory.CreateDirectory(directoryName);
				MimeReader mimeReader = new MimeReader();
				RxMailMessage email = mimeReader.GetEmail(path);
				foreach (System.Net.Mail.Attachment attachment in email.Attachments)
				{
					try
					{
						Stream contentStream = attachment.ContentStream;
						// Path.GetFileName strips any directory part of the attachment name, so
						// the copy stays inside the tmp folder.
						string attachmentPath = directoryName + "\\" + Path.GetFileName(attachment.Name);
						using (FileStream fileStream = new FileStream(attachmentPath, FileMode.Create))
						{
							contentStream.CopyTo(fileStream);
						}
						task.Attachments.AddFileAttachment(attachmentPath);
					}
					catch (Exception)
					{
					}
				}
				foreach (AlternateView alternateView in email.AlternateViews)
				{
					if (string.Compare(alternateView.ContentType.MediaType, "text/plain", true) == 0)
					{
						StreamToString(alternateView.ContentStream);
					}
					else if (string.Compare(alternateView.ContentType.MediaType, "text/html", true) == 0)
					{
						StreamToString(alternateView.ContentStream);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Restores one task. If zipfilename is a key in Guid_restore and the bind succeeds, the
		/// original task is used; otherwise a new task is started. Attachments come from the MIME
		/// file at path, and fields come from taskprop through create_task. Save works for a new
		/// task. For a bound task, Save fails and Update with AutoResolve is tried, and the first
		/// error is traced only if both fail.
		/// </summary>
		private static void uploaditemtask(ref ExchangeService service, ref FolderId folder, string path, string zipfilename = "", string taskprop = "")
		{
			try
			{
				string taskFilePath = path;
				Microsoft.Exchange.WebServices.Data.Task task = null;
				string uniqueId = (string)Guid_restore[zipfilename];
				bool foundExisting = false;
				if (uniqueId != null)
				{
					try
					{
						task = Microsoft.Exchange.WebServices.Data.Task.Bind(service, new ItemId(uniqueId));
						foundExisting = true;
					}
					catch (Exception)
					{
					}
				}
				else
				{
					task = new Microsoft.Exchange.WebServices.Data.Task(service);
				}
				// A failed bind also ends here, so a task that can no longer be bound is recreated
				// as new.
				if (!foundExisting)
				{
					task = new Microsoft.Exchange.WebServices.Data.Task(service);
				}
				uuploadtaskattachment(ref task, taskFilePath);
				if (taskprop.Length > 0)
				{
					create_task(ref task, taskprop);
				}
				try
				{
					task.Save(folder);
				}
				catch (Exception ex2)
				{
					try
					{
						task.Update(ConflictResolutionMode.AutoResolve);
					}
					catch (Exception)
					{
						Write_trace("Error " + ex2.ToString());
					}
				}
				task = null;
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		/// <summary>
		/// Restores one message from an .eml file. It binds the original through Guid_restore when
		/// possible and otherwise starts a new EmailMessage. It sets the MIME content from the
		/// whole file and saves to the folder, falling back to Update for a bound item.
		/// </summary>
		private static void uploaditemmail(ref ExchangeService service, ref FolderId folder, string path, string zipfilename = "")
		{
			try
			{
				string mailFilePath = path;
				EmailMessage emailMessage = null;
				string uniqueId = (string)Guid_restore[zipfilename];
				bool foundExisting = false;
				if (uniqueId != null)
				{
					try
					{
						emailMessage = EmailMessage.Bind(service, new ItemId(uniqueId));
						foundExisting = true;
					}
					catch (Exception)
					{
					}
				}
				else
				{
					emailMessage = new EmailMessage(service);
				}
				if (!foundExisting)
				{
					emailMessage = new EmailMessage(service);
				}
				if (emailMessage == null)
				{
					return;
				}
				using (FileStream fileStream = new FileStream(mailFilePath, FileMode.Open, FileAccess.Read))
				{
					byte[] mimeBytes = new byte[fileStream.Length];
					int bytesToRead = (int)fileStream.Length;
					int bytesRead = 0;
					// Read can return fewer bytes than asked for, so the loop continues until the
					// file length has been read. A return of 0 ends it early if the file shrank.
					while (bytesToRead > 0)
					{
						int chunkLength = fileStream.Read(mimeBytes, bytesRead, bytesToRead);
						if (chunkLength == 0)
						{
							break;
						}
						bytesRead += chunkLength;
						bytesToRead -= chunkLength;
					}
					emailMessage.MimeContent = new MimeContent("UTF-8", mimeBytes);
				}
				// The integer extended property with tag 3591 is set to 1 before the save, so it
				// is sent with the item.
				ExtendedPropertyDefinition propertyDefinition = new ExtendedPropertyDefinition(3591, MapiPropertyType.Integer);
				emailMessage.SetExtendedProperty(propertyDefinition, 1);
				try
				{
					emailMessage.Save(folder);
				}
				catch (Exception ex2)
				{
					try
					{
						emailMessage.Update(ConflictResolutionMode.AutoResolve);
					}
					catch (Exception)
					{
						Write_trace("Error " + ex2.ToString());
					}
				}
				emailMessage = null;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Restores a contact from a .vcf file in two layers. Properties with no
		/// ContactSchemaProperties key are collected into locals by name prefix, and everything
		/// else goes through ImportContactDetail into a dictionary. The contact, bound through
		/// Guid_restore or new, then gets the locals, and CreateContact applies the dictionary and
		/// saves. Any exception outside the per-field tries ends the restore of this contact
		/// silently.
		/// </summary>
		private static void uploaditemcontact(ref ExchangeService service, ref FolderId folder, string path, string zipfilename = "")
		{
			try
			{
				string note = "";
				string manager = "";
				string surname = "";
				string middleName = "";
				string givenName = "";
				string namePrefix = "";
				string generation = "";
				string homeFax = "";
				string otherFax = "";
				string pager = "";
				string assistantPhone = "";
				string ttyTddPhone = "";
				string callbackPhone = "";
				string companyMainPhone = "";
				string radioPhone = "";
				string nickName = "";
				string spouseName = "";
				string personalHomePage = "";
				string assistantName = "";
				string jobTitle = "";
				string businessHomePage = "";
				string telex = "";
				string birthday = "";
				string weddingAnniversary = "";
				string imAddresses = "";
				string businessFax = "";
				string carPhone = "";
				string otherTelephone = "";
				using (StreamReader streamReader = new StreamReader(path))
				{
					Dictionary<ContactSchemaProperties, string> dictionary = new Dictionary<ContactSchemaProperties, string>();
					bool restoreContact = true;
					string line;
					// ReadLine returns null at end of file. IsNullOrWhiteSpace sends that to
					// continue, which in a do-while jumps to the test line != null and ends the
					// loop.
					do
					{
						line = streamReader.ReadLine();
						if (string.IsNullOrWhiteSpace(line))
						{
							continue;
						}
						// Lines without a colon are skipped here; ImportPhoto reads photo
						// continuation lines itself.
						int colonIndex = line.IndexOf(":");
						if (colonIndex < 0)
						{
							continue;
						}
						string propertyName = null;
						string propertyValue = null;
						if ((!line.StartsWith("N:")) && (!line.StartsWith("N;LANGUAGE")))
						{
							propertyName = line.Substring(0, colonIndex);
							propertyValue = line.Substring(colonIndex + 1);
							// An ADR property takes the next line as a continuation unless that
							// line is a LABEL property. Either way the next line is consumed, so a
							// LABEL line following an address is not processed further.
							if (propertyName.StartsWith("ADR;"))
							{
								string nextLine = "";
								nextLine = streamReader.ReadLine();
								if (!nextLine.StartsWith("LABEL;"))
								{
									propertyValue += nextLine;
								}
							}
						}
						else if (line.StartsWith("N:"))
						{
							try
							{
								propertyName = "Names";
								propertyValue = line.Substring(colonIndex + 1);
								string[] nameParts = propertyValue.Split(';');
								if (nameParts.Length >= 2)
								{
									surname = nameParts[0];
									givenName = nameParts[1];
									middleName = nameParts[2];
									namePrefix = nameParts[3];
									generation = nameParts[4];
								}
							}
							catch (Exception)
							{
							}
						}
						if (propertyName.StartsWith("NOTE"))
						{
							note = propertyValue;
						}
						// Prefix order matters in this chain. The TEL;TYPE=FAX test does not match
						// 'TEL;TYPE=WORK,FAX' or 'TEL;TYPE=HOME,FAX', which are tested further
						// down.
						if (propertyName.StartsWith("TEL;TYPE=FAX"))
						{
							otherFax = propertyValue;
						}
						else if (propertyName.StartsWith("EMAIL;TYPE=TLX"))
						{
							telex = propertyValue;
						}
						else if (propertyName.StartsWith("TEL;TYPE=PAGER"))
						{
							pager = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=ASSISTANT"))
						{
							assistantPhone = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=TTYTDD"))
						{
							ttyTddPhone = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=CALLBACK"))
						{
							callbackPhone = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=COMPANY"))
						{
							companyMainPhone = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=RADIO"))
						{
							radioPhone = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-SPOUSE;TYPE=N"))
						{
							spouseName = propertyValue;
						}
						else if (propertyName.StartsWith("NICKNAME"))
						{
							nickName = propertyValue;
						}
						else if (!propertyName.StartsWith("X-MS-INTERESTS"))
						{
							if (propertyName.StartsWith("URL;TYPE=HOME"))
							{
								personalHomePage = propertyValue;
							}
							else if (propertyName.StartsWith("URL;TYPE=WORK"))
							{
								businessHomePage = propertyValue;
							}
							else if (propertyName.StartsWith("BDAY;"))
							{
								birthday = propertyValue;
							}
							else if (propertyName.StartsWith("X-MS-ANNIVERSARY;"))
							{
								weddingAnniversary = propertyValue;
							}
							else if (propertyName.StartsWith("X-MS-MANAGER"))
							{
								manager = propertyValue;
							}
							else if (propertyName.StartsWith("X-MS-ASSISTANT"))
							{
								assistantName = propertyValue;
							}
							else if (propertyName.StartsWith("X-MS-IMADDRESS"))
							{
								imAddresses = propertyValue;
							}
							else if (propertyName.StartsWith("TITLE"))
							{
								jobTitle = propertyValue;
							}
							else if (propertyName.StartsWith("TEL;TYPE=WORK,FAX"))
							{
								businessFax = propertyValue;
							}
							else if (propertyName.StartsWith("TEL;TYPE=CAR"))
							{
								carPhone = propertyValue;
							}
							else if (propertyName.StartsWith("TEL;TYPE=VOICE"))
							{
								otherTelephone = propertyValue;
							}
							else if (propertyName.StartsWith("TEL;TYPE=HOME,FAX"))
							{
								homeFax = propertyValue;
							}
							else
							{
								try
								{
									ImportContactDetail(dictionary, propertyName, propertyValue, streamReader);
								}
								catch (Exception)
								{
								}
							}
						}
					}
					while (line != null);
					if (restoreContact)
					{
						// A failed bind of the remembered id falls back to a new contact.
						string uniqueId = (string)Guid_restore[zipfilename];
						Contact contact = null;
						if (uniqueId != null)
						{
							try
							{
								contact = Contact.Bind(service, new ItemId(uniqueId));
							}
							catch (Exception)
							{
								contact = new Contact(service);
							}
						}
						else
						{
							contact = new Contact(service);
						}
						// These setters run on both new and bound contacts, so fields absent from
						// the file are written as empty strings.
						contact.JobTitle = jobTitle;
						contact.AssistantName = assistantName;
						contact.Manager = manager;
						contact.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
						contact.Body = note;
						contact.Surname = surname;
						contact.GivenName = givenName;
						contact.MiddleName = middleName;
						contact.Generation = generation;
						contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = businessFax;
						contact.PhoneNumbers[PhoneNumberKey.HomeFax] = homeFax;
						contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = companyMainPhone;
						contact.PhoneNumbers[PhoneNumberKey.Callback] = callbackPhone;
						contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = assistantPhone;
						contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = radioPhone;
						contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = ttyTddPhone;
						contact.PhoneNumbers[PhoneNumberKey.Pager] = pager;
						contact.PhoneNumbers[PhoneNumberKey.Telex] = telex;
						contact.PhoneNumbers[PhoneNumberKey.CarPhone] = carPhone;
						contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = otherTelephone;
						contact.PhoneNumbers[PhoneNumberKey.OtherFax] = otherFax;
						contact.NickName = nickName;
						contact.SpouseName = spouseName;
						try
						{
							// OfficeLocation comes only from the work-address part that
							// ImportAddress stores. Without one, the indexer throws
							// KeyNotFoundException and this step is skipped. The value is written
							// as the string extended property with tag 14873.
							string officeLocation = dictionary[ContactSchemaProperties.OfficeLocation];
							if (officeLocation.Length > 0)
							{
								try
								{
									ExtendedPropertyDefinition propertyDefinition = new ExtendedPropertyDefinition(14873, MapiPropertyType.String);
									contact.SetExtendedProperty(propertyDefinition, officeLocation);
								}
								catch (Exception)
								{
								}
							}
						}
						catch (Exception)
						{
						}
						try
						{
							// An empty or unparsable date makes Convert.ToDateTime throw and
							// leaves Birthday unset; the anniversary below works the same way.
							contact.Birthday = Convert.ToDateTime(birthday);
						}
						catch (Exception)
						{
						}
						try
						{
							contact.WeddingAnniversary = Convert.ToDateTime(weddingAnniversary);
						}
						catch (Exception)
						{
						}
						if (businessHomePage.Length > 0)
						{
							try
							{
								ExtendedPropertyDefinition businessHomePageProperty = new ExtendedPropertyDefinition(14929, MapiPropertyType.String);
								contact.SetExtendedProperty(businessHomePageProperty, businessHomePage);
							}
							catch (Exception)
							{
							}
						}
						if (personalHomePage.Length > 0)
						{
							try
							{
								ExtendedPropertyDefinition personalHomePageProperty = new ExtendedPropertyDefinition(14928, MapiPropertyType.String);
								contact.SetExtendedProperty(personalHomePageProperty, personalHomePage);
							}
							catch (Exception)
							{
							}
						}
						if (imAddresses.Length > 0)
						{
							try
							{
								// Example: 'a;b;c;d' sets ImAddress1 to ImAddress3 from a, b and c
								// and drops d. A value with no semicolon goes straight to
								// ImAddress1.
								if (imAddresses.Contains(";"))
								{
									try
									{
										string[] imAddressParts = imAddresses.Split(new char[1]
										{
											';'
										}, StringSplitOptions.RemoveEmptyEntries);
										if (imAddressParts.Length != 0)
										{
											if (imAddressParts.Length == 1)
											{
												contact.ImAddresses[ImAddressKey.ImAddress1] = imAddressParts[0];
											}
											if (imAddressParts.Length == 2)
											{
												contact.ImAddresses[ImAddressKey.ImAddress1] = imAddressParts[0];
												contact.ImAddresses[ImAddressKey.ImAddress2] = imAddressParts[1];
											}
											if (imAddressParts.Length >= 3)
											{
												contact.ImAddresses[ImAddressKey.ImAddress1] = imAddressParts[0];
												contact.ImAddresses[ImAddressKey.ImAddress2] = imAddressParts[1];
												contact.ImAddresses[ImAddressKey.ImAddress3] = imAddressParts[2];
											}
										}
									}
									catch (Exception)
									{
									}
								}
								else
								{
									contact.ImAddresses[ImAddressKey.ImAddress1] = imAddresses;
								}
							}
							catch (Exception)
							{
							}
						}
						if (namePrefix.Length > 0)
						{
							try
							{
								ExtendedPropertyDefinition namePrefixProperty = new ExtendedPropertyDefinition(14917, MapiPropertyType.String);
								contact.SetExtendedProperty(namePrefixProperty, namePrefix);
							}
							catch (Exception)
							{
							}
						}
						// CreateContact applies the dictionary fields and performs the save.
						CreateContact(service, dictionary, folder, ref contact, zipfilename);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Restores one appointment from an .ics file. attendeee_result is the text of the
		/// .attendee sidecar, and its addresses are added to the appointment after its MIME content
		/// is set. The item is bound through Guid_restore or created new, then saved, with Update
		/// as the fallback for a bound item.
		/// </summary>
		private static void uploaditemappointment(ref ExchangeService service, ref FolderId folder, string path, string zipfilename = "", string attendeee_result = "")
		{
			try
			{
				Appointment appointment = null;
				string requiredAttendees = "";
				string optionalAttendees = "";
				try
				{
					if (attendeee_result.Length > 0)
					{
						// Example: 'Required =;A;B', a line break, then 'Optional =;C'.
						// Substring(10) drops the 10-character label on each line, which leaves
						// ';A;B' and ';C'.
						string[] attendeeLines = Regex.Split(attendeee_result, Environment.NewLine);
						if (attendeeLines.Length != 0)
						{
							for (int i = 0; i < attendeeLines.Length; i++)
							{
								if (attendeeLines[i].Contains("Required ="))
								{
									requiredAttendees = attendeeLines[i].Substring(10);
								}
								if (attendeeLines[i].Contains("Optional ="))
								{
									optionalAttendees = attendeeLines[i].Substring(10);
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}
				string uniqueId = (string)Guid_restore[zipfilename];
				bool foundExisting = false;
				if (uniqueId != null)
				{
					try
					{
						appointment = Appointment.Bind(service, new ItemId(uniqueId));
						foundExisting = true;
					}
					catch (Exception)
					{
					}
				}
				else
				{
					appointment = new Appointment(service);
				}
				if (!foundExisting)
				{
					appointment = new Appointment(service);
				}
				using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					byte[] mimeBytes = new byte[fileStream.Length];
					int bytesToRead = (int)fileStream.Length;
					int bytesRead = 0;
					while (bytesToRead > 0)
					{
						int chunkLength = fileStream.Read(mimeBytes, bytesRead, bytesToRead);
						if (chunkLength == 0)
						{
							break;
						}
						bytesRead += chunkLength;
						bytesToRead -= chunkLength;
					}
					appointment.MimeContent = new MimeContent("UTF-8", mimeBytes);
				}
				if (requiredAttendees.Length > 0)
				{
					try
					{
						// Empty parts, such as the one left by the leading ';', are skipped.
						string[] requiredAddresses = Regex.Split(requiredAttendees, ";");
						if (requiredAddresses.Length != 0)
						{
							for (int j = 0; j < requiredAddresses.Length; j++)
							{
								if (requiredAddresses[j] != "")
								{
									appointment.RequiredAttendees.Add(requiredAddresses[j]);
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
				if (optionalAttendees.Length > 0)
				{
					try
					{
						string[] optionalAddresses = Regex.Split(optionalAttendees, ";");
						if (optionalAddresses.Length != 0)
						{
							for (int k = 0; k < optionalAddresses.Length; k++)
							{
								if (optionalAddresses[k] != "")
								{
									appointment.OptionalAttendees.Add(optionalAddresses[k]);
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
				// Save works for a new appointment. A bound one fails here and is updated with
				// AutoResolve, and the error is traced only if both fail.
				try
				{
					appointment.Save(folder);
				}
				catch (Exception ex2)
				{
					try
					{
						appointment.Update(ConflictResolutionMode.AutoResolve);
					}
					catch (Exception)
					{
						Write_trace("Error " + ex2.ToString());
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Restore dispatcher that picks the uploader by file extension, compared case-sensitively.
		/// attendee_task carries the attendee text for .ics files and the task XML for .task files.
		/// Any other extension is uploaded as mail with no zip entry name passed. Errors are
		/// swallowed.
		/// </summary>
		public static void uploadmailitems(ref ExchangeService obj_service, ref Folder folder, string destinationfile, string zipfile = "", string attendee_task = "")
		{
			try
			{
				string extension;
				FolderId folderId = folder.Id;
				extension = Path.GetExtension(destinationfile);
				if (extension == ".ics")
				{
					uploaditemappointment(ref obj_service, ref folderId, destinationfile, zipfile, attendee_task);
				}
				else if (extension == ".vcf")
				{
					uploaditemcontact(ref obj_service, ref folderId, destinationfile, zipfile);
				}
				else if (extension == ".task")
				{
					uploaditemtask(ref obj_service, ref folderId, destinationfile, zipfile, attendee_task);
				}
				else if (extension == ".eml")
				{
					uploaditemmail(ref obj_service, ref folderId, destinationfile, zipfile);
				}
				else
				{
					uploaditemmail(ref obj_service, ref folderId, destinationfile);
				}
			}
			catch (Exception)
			{
			}
		}

		public void Get_attendeee(string zipfilepath)
		{
		}

		/// <summary>
		/// Starts the restore in a separate office365bkp.exe process. It sets the same TLS and
		/// certificate hooks as backup and writes admin, user name, password and destination file
		/// as four lines to officecred.txt beside the assembly. It passes the quoted file path plus
		/// 'restore' and polls once a second until the process exits, with no cancel check. The
		/// line order differs from DobackupEWS, which writes the password before the user name.
		/// </summary>
		public void Dorestore(string global_administrator, string username, string password, string destinationfile, string cmdargs = "")
		{
			try
			{
				ServicePointManager.ServerCertificateValidationCallback = CertificateValidationCallBack;
				ServicePointManager.DefaultConnectionLimit = 99;
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				ServicePointManager.CertificatePolicy = new CertPolicy();
			}
			catch (Exception)
			{
			}
			try
			{
				string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				string fileName = Path.Combine(directoryName, "office365bkp.exe");
				using (StreamWriter streamWriter = new StreamWriter(directoryName + "\\officecred.txt"))
				{
					streamWriter.WriteLine(global_administrator);
					streamWriter.WriteLine(username);
					streamWriter.WriteLine(password);
					streamWriter.WriteLine(destinationfile);
				}
				string arguments = "";
				if (File.Exists(directoryName + "\\officecred.txt"))
				{
					arguments = "\"" + directoryName + "\\officecred.txt\" \"restore\"";
				}
				Process process = Process.Start(new ProcessStartInfo
				{
					FileName = fileName,
					Arguments = arguments,
					UseShellExecute = false,
					ErrorDialog = false,
					CreateNoWindow = true,
					RedirectStandardOutput = false,
					Verb = "runas",
					WindowStyle = ProcessWindowStyle.Hidden
				});
				do
				{
					Thread.Sleep(1000);
				}
				while (!process.HasExited);
			}
			catch (Exception ex)
			{
				Write_trace("Error in Restore function" + ex.ToString());
			}
		}

		/// <summary>
		/// Returns the first line of a path file beside the assembly, read as ASCII. Returns an
		/// empty string if the file is missing or cannot be read. Write_trace and checkforcancel
		/// use this value, through filepath_trace, as their base folder.
		/// </summary>
		public static string get_iblocalpath()
		{
			string result = "";
			try
			{
				string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				if (File.Exists(directoryName + "\\IBLocalService.txt"))
				{
					StreamReader streamReader = new StreamReader(directoryName + "\\IBLocalService.txt", Encoding.ASCII);
					if (streamReader != null)
					{
						result = streamReader.ReadLine();
						streamReader.Close();
					}
				}
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Polled by DobackupEWS. Returns true when the first line of a termination file in the
		/// trace base folder is exactly '3'. With termcomp true it returns false without reading. A
		/// missing or unreadable file counts as not cancelled.
		/// </summary>
		public bool checkforcancel(string filename, bool termcomp)
		{
			bool result = false;
			string cancelFilePath = filepath_trace;
			if (cancelFilePath.Length < 1)
			{
				cancelFilePath = get_iblocalpath();
			}
			if (!termcomp)
			{
				cancelFilePath += "\\sch_term_office365.txt";
				try
				{
					StreamReader streamReader = new StreamReader(cancelFilePath, Encoding.ASCII);
					if (streamReader != null)
					{
						string cancelStatus = streamReader.ReadLine();
						if (cancelStatus == "3")
						{
							Write_trace("filepath for cancel " + cancelStatus);
							result = true;
						}
						else
						{
							Write_trace("filepath for cancel " + cancelStatus);
							result = false;
						}
						streamReader.Close();
					}
				}
				catch
				{
					result = false;
				}
				return result;
			}
			return false;
		}

		/// <summary>
		/// Runs the backup in a separate office365bkp.exe process and reports success. It writes
		/// admin, password, user name and destination path to officecred.txt and starts the process
		/// with that path and 'backup'. It then sleeps a second per loop and checks for cancel
		/// every 60 loops; on cancel it kills the process and returns false. After the process
		/// ends, an error file under the local-service path that contains the character '3' also
		/// makes the result false.
		/// </summary>
		public bool DobackupEWS(string global_administrator, string password, string username, string destinationpath)
		{
			bool result = true;
			try
			{
				ServicePointManager.ServerCertificateValidationCallback = CertificateValidationCallBack;
				ServicePointManager.DefaultConnectionLimit = 99;
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				ServicePointManager.CertificatePolicy = new CertPolicy();
			}
			catch (Exception)
			{
			}
			try
			{
				filepath_trace = get_iblocalpath();
				Write_trace("get_iblocalpath " + filepath_trace + filepath_trace);
				string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				string fileName = Path.Combine(directoryName, "office365bkp.exe");
				using (StreamWriter streamWriter = new StreamWriter(directoryName + "\\officecred.txt"))
				{
					streamWriter.WriteLine(global_administrator);
					streamWriter.WriteLine(password);
					streamWriter.WriteLine(username);
					streamWriter.WriteLine(destinationpath);
				}
				string arguments = "";
				if (File.Exists(directoryName + "\\officecred.txt"))
				{
					arguments = "\"" + directoryName + "\\officecred.txt\" \"backup\"";
					Write_trace("cmdline" + arguments);
				}
				Process process = Process.Start(new ProcessStartInfo
				{
					FileName = fileName,
					Arguments = arguments,
					UseShellExecute = false,
					ErrorDialog = false,
					CreateNoWindow = true,
					RedirectStandardOutput = false,
					Verb = "runas",
					WindowStyle = ProcessWindowStyle.Hidden
				});
				// Example: the first cancel check runs after 61 one-second sleeps and later ones
				// every 60, because the counter is reset to 0 and then incremented in the same
				// pass.
				int secondsSinceCheck = 0;
				do
				{
					Thread.Sleep(1000);
					if (secondsSinceCheck == 60)
					{
						secondsSinceCheck = 0;
						if (checkforcancel("", termcomp: false))
						{
							// Only the launched process is killed; result false reports the
							// cancelled run to the caller.
							process.Kill();
							result = false;
							break;
						}
					}
					secondsSinceCheck++;
				}
				while (!process.HasExited);
				string errorCode = "";
				try
				{
					string path = get_iblocalpath();
					path += "\\IBCOMMON\\office365Error.txt";
					if (File.Exists(path))
					{
						StreamReader streamReader = new StreamReader(path);
						if (streamReader != null)
						{
							Write_trace("error code" + errorCode);
							errorCode = streamReader.ReadToEnd();
							streamReader.Close();
						}
					}
				}
				catch (Exception)
				{
				}
				// Contains matches any '3' in the file, so text such as '13' also counts as a
				// failure.
				if (errorCode.Contains("3"))
				{
					result = false;
				}
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Keys shared by the vCard parsers, ImportContactDetail and ImportContactDetails, and by
		/// CreateContact. OfficeLocation has no case in CreateContact; uploaditemcontact reads it
		/// from the dictionary itself.
		/// </summary>
		public enum ContactSchemaProperties
		{
			Surname,
			GivenName,
			DisplayName,
			CompanyName,
			Companies,
			Department,
			JobTitle,
			BusinessPhone,
			BusinessPhone2,
			HomePhone,
			HomePhone2,
			MobilePhone,
			BusinessAddressStreet,
			BusinessAddressCity,
			BusinessAddressState,
			BusinessAddressPostalCode,
			BusinessAddressCountryOrRegion,
			OfficeLocation,
			HomeAddressStreet,
			HomeAddressCity,
			HomeAddressState,
			HomeAddressPostalCode,
			HomeAddressCountryOrRegion,
			OtherAddressStreet,
			OtherAddressCity,
			OtherAddressState,
			OtherAddressPostalCode,
			OtherAddressCountryOrRegion,
			EmailAddress1,
			EmailAddress2,
			EmailAddress3,
			Photo,
			Birthday
		}

		/// <summary>
		/// Parsers for multi-part vCard properties, each adding to the shared dictionary. A
		/// repeated key makes Add throw, and the per-branch catch in ImportContactDetail absorbs
		/// it.
		/// </summary>
		public static class ImportContactDetails
		{
			public static void ImportTelephone(Dictionary<ContactSchemaProperties, string> contactInfo, string keyName, string keyValue)
			{
				// The type is the text after the first '='. Example: 'TEL;TYPE=WORK' gives WORK,
				// while 'TEL;TYPE=WORK,VOICE' gives 'WORK,VOICE' and matches no case. A name
				// without '=' throws IndexOutOfRangeException.
				switch (keyName.Split('=')[1])
				{
				case "WORK":
					// The first WORK number becomes BusinessPhone and the second BusinessPhone2. A
					// third throws on the duplicate key and is lost.
					if (!contactInfo.ContainsKey(ContactSchemaProperties.BusinessPhone))
					{
						contactInfo.Add(ContactSchemaProperties.BusinessPhone, keyValue);
					}
					else
					{
						contactInfo.Add(ContactSchemaProperties.BusinessPhone2, keyValue);
					}
					break;
				case "HOME":
				case "HOME,FAX":
					if (!contactInfo.ContainsKey(ContactSchemaProperties.HomePhone))
					{
						contactInfo.Add(ContactSchemaProperties.HomePhone, keyValue);
					}
					else
					{
						contactInfo.Add(ContactSchemaProperties.HomePhone2, keyValue);
					}
					break;
				case "CELL":
					contactInfo.Add(ContactSchemaProperties.MobilePhone, keyValue);
					break;
				}
			}

			public static void ImportAddress(Dictionary<ContactSchemaProperties, string> contactInfo, string keyName, string keyValue)
			{
				// Value parts follow the vCard ADR order. Part 0 is skipped, part 1 is stored as
				// OfficeLocation for work addresses only, and parts 2 to 6 map to street, city,
				// state, postal code and country. Example: ';R;S;C;P;Z;N' gives OfficeLocation R
				// and street S. A value with more than seven parts throws at key index 5, after
				// the first five are added.
				switch (keyName.Split('=')[1])
				{
				case "WORK":
				case "WORK,PREF":
				{
					string[] workParts = keyValue.Split(';');
					if (workParts.Length >= 1)
					{
						contactInfo.Add(ContactSchemaProperties.OfficeLocation, workParts[1]);
					}
					ContactSchemaProperties[] workKeys = new ContactSchemaProperties[5]
					{
						ContactSchemaProperties.BusinessAddressStreet,
						ContactSchemaProperties.BusinessAddressCity,
						ContactSchemaProperties.BusinessAddressState,
						ContactSchemaProperties.BusinessAddressPostalCode,
						ContactSchemaProperties.BusinessAddressCountryOrRegion
					};
					for (int k = 2; k < workParts.Length; k++)
					{
						contactInfo.Add(workKeys[k - 2], workParts[k]);
					}
					break;
				}
				case "HOME":
				case "HOME,PREF":
				{
					string[] homeParts = keyValue.Split(';');
					ContactSchemaProperties[] homeKeys = new ContactSchemaProperties[5]
					{
						ContactSchemaProperties.HomeAddressStreet,
						ContactSchemaProperties.HomeAddressCity,
						ContactSchemaProperties.HomeAddressState,
						ContactSchemaProperties.HomeAddressPostalCode,
						ContactSchemaProperties.HomeAddressCountryOrRegion
					};
					for (int j = 2; j < homeParts.Length; j++)
					{
						contactInfo.Add(homeKeys[j - 2], homeParts[j]);
					}
					break;
				}
				// POSTAL addresses are stored as the contact's other address.
				case "POSTAL":
				{
					string[] postalParts = keyValue.Split(';');
					ContactSchemaProperties[] postalKeys = new ContactSchemaProperties[5]
					{
						ContactSchemaProperties.OtherAddressStreet,
						ContactSchemaProperties.OtherAddressCity,
						ContactSchemaProperties.OtherAddressState,
						ContactSchemaProperties.OtherAddressPostalCode,
						ContactSchemaProperties.OtherAddressCountryOrRegion
					};
					for (int i = 2; i < postalParts.Length; i++)
					{
						contactInfo.Add(postalKeys[i - 2], postalParts[i]);
					}
					break;
				}
				}
			}

			/// <summary>
			/// Fills EmailAddress1, 2 and 3 in the order the addresses appear. A fourth address
			/// throws on the duplicate EmailAddress3 key and is dropped by the caller's catch.
			/// </summary>
			public static void ImportEmail(Dictionary<ContactSchemaProperties, string> contactInfo, string keyName, string keyValue)
			{
				if (!contactInfo.ContainsKey(ContactSchemaProperties.EmailAddress1))
				{
					contactInfo.Add(ContactSchemaProperties.EmailAddress1, keyValue);
				}
				else if (!contactInfo.ContainsKey(ContactSchemaProperties.EmailAddress2))
				{
					contactInfo.Add(ContactSchemaProperties.EmailAddress2, keyValue);
				}
				else
				{
					contactInfo.Add(ContactSchemaProperties.EmailAddress3, keyValue);
				}
			}

			/// <summary>
			/// Collects a base64 photo that spans several lines, and only when the property name
			/// contains ENCODING. It starts with the value on the PHOTO line and appends each
			/// following line, trimmed, until one contains ':'. That line starts the next property,
			/// so the reader is moved back to it, and the caller's next ReadLine returns that line
			/// again.
			/// </summary>
			public static void ImportPhoto(Dictionary<ContactSchemaProperties, string> contactInfo, string keyName, StreamReader reader, string keyvalue = "")
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (!keyName.Contains("ENCODING"))
				{
					return;
				}
				if (keyvalue.Length > 0)
				{
					stringBuilder.Append(keyvalue.Trim());
				}
				string line = reader.ReadLine();
				bool foundNextProperty = false;
				long nextPropertyPosition = 0L;
				while (!line.Contains(":"))
				{
					stringBuilder.Append(line.Trim());
					line = reader.ReadLine();
					if (line.Contains(":"))
					{
						foundNextProperty = true;
						nextPropertyPosition = reader.BaseStream.Position;
						// To find where the next property starts, the whole stream is read again
						// from the beginning; buffered data is discarded so that ReadToEnd starts
						// at offset 0.
						reader.BaseStream.Seek(0L, SeekOrigin.Begin);
						reader.BaseStream.Seek(0L, SeekOrigin.Begin);
						reader.DiscardBufferedData();
						string fileText = reader.ReadToEnd();
						if (fileText.Length > 0)
						{
							// IndexOf finds the first occurrence of that line's text. It gives a
							// character index, which equals the byte offset for single-byte text.
							long lineIndex = fileText.IndexOf(line, 0);
							if (lineIndex > 0)
							{
								nextPropertyPosition = lineIndex;
							}
							foundNextProperty = true;
						}
					}
				}
				if (foundNextProperty)
				{
					try
					{
						line = "";
						if (nextPropertyPosition > 0)
						{
							reader.DiscardBufferedData();
							reader.BaseStream.Seek(nextPropertyPosition, SeekOrigin.Begin);
						}
					}
					catch (Exception)
					{
					}
				}
				if (stringBuilder.Length > 0)
				{
					contactInfo.Add(ContactSchemaProperties.Photo, stringBuilder.ToString());
				}
			}
		}

		public static class SetContactDetails
		{
			/// <summary>
			/// Sets one field of an address entry by the part that key names, whatever its
			/// business, home or other group. CreateContact passes the entry that belongs to the
			/// group.
			/// </summary>
			public static void SetAddress(ContactSchemaProperties key, string keyValue, PhysicalAddressEntry addressEntry)
			{
				switch (key)
				{
				case ContactSchemaProperties.BusinessAddressStreet:
				case ContactSchemaProperties.HomeAddressStreet:
				case ContactSchemaProperties.OtherAddressStreet:
					addressEntry.Street = keyValue;
					break;
				case ContactSchemaProperties.BusinessAddressCity:
				case ContactSchemaProperties.HomeAddressCity:
				case ContactSchemaProperties.OtherAddressCity:
					addressEntry.City = keyValue;
					break;
				case ContactSchemaProperties.BusinessAddressState:
				case ContactSchemaProperties.HomeAddressState:
				case ContactSchemaProperties.OtherAddressState:
					addressEntry.State = keyValue;
					break;
				case ContactSchemaProperties.BusinessAddressPostalCode:
				case ContactSchemaProperties.HomeAddressPostalCode:
				case ContactSchemaProperties.OtherAddressPostalCode:
					addressEntry.PostalCode = keyValue;
					break;
				case ContactSchemaProperties.BusinessAddressCountryOrRegion:
				case ContactSchemaProperties.HomeAddressCountryOrRegion:
				case ContactSchemaProperties.OtherAddressCountryOrRegion:
					addressEntry.CountryOrRegion = keyValue;
					break;
				}
			}
		}

		/// <summary>
		/// ICertificatePolicy assigned to ServicePointManager.CertificatePolicy alongside the
		/// validation callback. For each request it records nonzero problem codes and refuses. When
		/// a call with problem 0 arrives for a request with recorded problems, it prints their
		/// texts to the console, forgets them and accepts.
		/// </summary>
		public class CertPolicy : ICertificatePolicy
		{
			/// <summary>
			/// Problem codes as unsigned values; the constructor's table gives the text for each
			/// one.
			/// </summary>
			private enum CertificateProblem : uint
			{
				CertEXPIRED = 2148204801u,
				CertVALIDITYPERIODNESTING = 2148204802u,
				CertROLE = 2148204803u,
				CertPATHLENCONST = 2148204804u,
				CertCRITICAL = 2148204805u,
				CertPURPOSE = 2148204806u,
				CertISSUERCHAINING = 2148204807u,
				CertMALFORMED = 2148204808u,
				CertUNTRUSTEDROOT = 2148204809u,
				CertCHAINING = 2148204810u,
				CertREVOKED = 2148204812u,
				CertUNTRUSTEDTESTROOT = 2148204813u,
				CertREVOCATION_FAILURE = 2148204814u,
				CertCN_NO_MATCH = 2148204815u,
				CertWRONG_USAGE = 2148204816u,
				CertUNTRUSTEDCA = 2148204818u
			}

			/// <summary>
			/// Text table built by the first constructor call and shared by all instances.
			/// </summary>
			private static Hashtable problem2text_;

			/// <summary>
			/// Per-instance map from a WebRequest to an ArrayList of its recorded problem codes.
			/// </summary>
			private Hashtable request2problems_;

			public CertPolicy()
			{
				try
				{
					if (problem2text_ == null)
					{
						problem2text_ = new Hashtable();
						problem2text_.Add(2148204801u, "A required certificate is not within its validity period.");
						problem2text_.Add(2148204802u, "The validity periods of the certification chain do not nest correctly.");
						problem2text_.Add(2148204803u, "A certificate that can only be used as an end-entity is being used as a CA or visa versa.");
						problem2text_.Add(2148204804u, "A path length constraint in the certification chain has been violated.");
						problem2text_.Add(2148204805u, "An extension of unknown type that is labeled 'critical' is present in a certificate.");
						problem2text_.Add(2148204806u, "A certificate is being used for a purpose other than that for which it is permitted.");
						problem2text_.Add(2148204807u, "A parent of a given certificate in fact did not issue that child certificate.");
						problem2text_.Add(2148204808u, "A certificate is missing or has an empty value for an important field, such as a subject or issuer name.");
						problem2text_.Add(2148204809u, "A certification chain processed correctly, but terminated in a root certificate which isn't trusted by the trust provider.");
						problem2text_.Add(2148204810u, "A chain of certs didn't chain as they should in a certain application of chaining.");
						problem2text_.Add(2148204812u, "A certificate was explicitly revoked by its issuer.");
						problem2text_.Add(2148204813u, "The root certificate is a testing certificate and the policy settings disallow test certificates.");
						problem2text_.Add(2148204814u, "The revocation process could not continue - the certificate(s) could not be checked.");
						problem2text_.Add(2148204815u, "The certificate's CN name does not match the passed value.");
						problem2text_.Add(2148204816u, "The certificate is not valid for the requested usage.");
						problem2text_.Add(2148204818u, "Untrusted CA");
					}
					request2problems_ = new Hashtable();
				}
				catch (Exception)
				{
					Write_trace("Error in cerpolicy");
				}
			}

			public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest request, int problem)
			{
				try
				{
					if (problem == 0)
					{
						ArrayList arrayList = (ArrayList)request2problems_[request];
						if (arrayList == null)
						{
							return true;
						}
						string problemSummary = "";
						// Codes missing from the table print as 'Unknown problem'.
						foreach (uint item in arrayList)
						{
							string problemText = (string)problem2text_[item];
							if (problemText == null)
							{
								problemText = "Unknown problem";
							}
							problemSummary = problemSummary + "* " + problemText + "\n\n";
						}
						request2problems_.Remove(request);
						Console.WriteLine("There were one or more problems with the server certificate:\n\n" + problemSummary);
						return true;
					}
					ArrayList requestProblems = (ArrayList)request2problems_[request];
					if (requestProblems == null)
					{
						requestProblems = new ArrayList();
						request2problems_[request] = requestProblems;
					}
					// The int problem is cast to uint so that it matches the table's unsigned keys
					// when looked up later.
					requestProblems.Add((uint)problem);
					return false;
				}
				catch (Exception ex)
				{
					Write_trace("Error in checkvalidation result" + ex.ToString());
				}
				return false;
			}
		}
	}
}
