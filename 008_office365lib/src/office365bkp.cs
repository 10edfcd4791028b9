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
		public static string temppath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		private long lSave;
		public long sizeofzip = 0L;
		public static string destination_temp;
		public static Hashtable folderhash = new Hashtable();
		public static Hashtable Guid_hash = new Hashtable();
		public static string filepath_trace = "";
		public static Hashtable Guid_restore = new Hashtable();
		public static long countzip = 1L;
		public static int zipcount = 0;
		[DllImport("kernel32.dll")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
		[DllImport("kernel32.dll")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
		private static void CreateContact(ExchangeService service, Dictionary<ContactSchemaProperties, string> contactInfo, FolderId folderid, ref Contact newContact, string zipfilename = "")
		{
			PhysicalAddressEntry physicalAddressEntry = null;
			PhysicalAddressEntry physicalAddressEntry2 = null;
			PhysicalAddressEntry physicalAddressEntry3 = null;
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
					if (physicalAddressEntry2 == null)
					{
						physicalAddressEntry2 = new PhysicalAddressEntry();
					}
					SetContactDetails.SetAddress(item, contactInfo[item], physicalAddressEntry2);
					break;
				case ContactSchemaProperties.OtherAddressStreet:
				case ContactSchemaProperties.OtherAddressCity:
				case ContactSchemaProperties.OtherAddressState:
				case ContactSchemaProperties.OtherAddressPostalCode:
				case ContactSchemaProperties.OtherAddressCountryOrRegion:
					if (physicalAddressEntry3 == null)
					{
						physicalAddressEntry3 = new PhysicalAddressEntry();
					}
					SetContactDetails.SetAddress(item, contactInfo[item], physicalAddressEntry3);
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
			if (physicalAddressEntry2 != null)
			{
				newContact.PhysicalAddresses[PhysicalAddressKey.Home] = physicalAddressEntry2;
			}
			if (physicalAddressEntry3 != null)
			{
				newContact.PhysicalAddresses[PhysicalAddressKey.Other] = physicalAddressEntry3;
			}
			newContact.FileAsMapping = FileAsMapping.SurnameGivenNameMiddleSuffix;
			try
			{
				newContact.Save(folderid);
			}
			catch (Exception)
			{
				newContact.Update(ConflictResolutionMode.AutoResolve);
			}
		}

		private static void ImportContactDetail(Dictionary<ContactSchemaProperties, string> contactInfo, string keyName, string keyValue, StreamReader reader)
		{
			if (keyName.StartsWith("Names"))
			{
				try
				{
					string[] array = keyValue.Split(new char[]
					{
						';'
					});
					if (array.Length >= 2)
					{
						contactInfo.Add(ContactSchemaProperties.Surname, array[0]);
						contactInfo.Add(ContactSchemaProperties.GivenName, array[1]);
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
					string[] array = keyValue.Split(new char[]
					{
						';'
					});
					contactInfo.Add(ContactSchemaProperties.CompanyName, array[0]);
					contactInfo.Add(ContactSchemaProperties.Companies, array[0]);
					contactInfo.Add(ContactSchemaProperties.Department, array[1]);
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

		public static bool AcceptAllCertifications(object sender, X509Certificate certification, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			return CertificateValidationCallBack(sender, certification, chain, sslPolicyErrors);
		}

		private static bool RedirectionCallback(string url)
		{
			return url.ToLower().StartsWith("https://");
		}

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
						if (certificate.Subject != certificate.Issuer || x509ChainStatus.Status != X509ChainStatusFlags.UntrustedRoot)
						{
							if (x509ChainStatus.Status != X509ChainStatusFlags.NoError)
							{
								return false;
							}
						}
					}
				}
				return true;
			}
			return false;
		}

		public static List<string> ListMailboxesNew(string username, string password)
		{
			List<string> list = new List<string>();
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
				SecureString secureString = new SecureString();
				string text = password;
				for (int i = 0; i < text.Length; i++)
				{
					char c = text[i];
					secureString.AppendChar(c);
				}
				PSCredential credential = new PSCredential(username, secureString);
				WSManConnectionInfo wSManConnectionInfo = new WSManConnectionInfo(new Uri("https://outlook.office365.com/powershell-liveid/"), "http://schemas.microsoft.com/powershell/Microsoft.Exchange", credential);
				wSManConnectionInfo.AuthenticationMechanism = AuthenticationMechanism.Basic;
				wSManConnectionInfo.MaximumConnectionRedirectionCount = 25;
				Runspace runspace = RunspaceFactory.CreateRunspace(wSManConnectionInfo);
				runspace.Open();
				Command command = new Command("get-mailbox");
				command.Parameters.Add("ResultSize", "Unlimited");
				Pipeline pipeline = runspace.CreatePipeline();
				pipeline.Commands.Add(command);
				Collection<PSObject> collection = pipeline.Invoke();
				foreach (PSObject current in collection)
				{
					try
					{
						string text2 = "discoverysearchmailbox";
						string text3 = current.Members["PrimarySmtpAddress"].Value.ToString();
						if (!text3.ToLower().StartsWith(text2))
						{
							Write_trace("Mailbox Listing from runspace" + text3);
							list.Add(text3);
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
			return list;
		}

		public static List<string> ListallSMTPaddress(ref ExchangeService obj_service, string username, string password, ref string error)
		{
			List<string> list = new List<string>();
			new List<string>();
			int num = 0;
			try
			{
				PropertySet propertySet = new PropertySet(BasePropertySet.FirstClassProperties);
				NameResolutionCollection collection = obj_service.ResolveName("SMTP:", ResolveNameSearchLocation.DirectoryOnly, true, propertySet);
				foreach (NameResolution item in collection)
				{
					if (item.Contact.Alias != null)
					{
						num++;
						if (item.Mailbox.MailboxType.Value.ToString().ToLower() == "mailbox")
						{
							list.Add(item.Mailbox.Address);
							Write_trace("Mailbox Listing :" + item.Mailbox.Address);
						}
					}
				}
			}
			catch (Exception ex)
			{
				error = ex.ToString();
			}
			return list;
		}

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
				service.Timeout = 600000;
				service.TraceListener = new TraceListener();
				service.TraceFlags = TraceFlags.EwsRequest | TraceFlags.EwsResponse;
				service.TraceEnabled = true;
				service.Credentials = new OAuthCredentials(token);
				try
				{
					string text = "https://outlook.office365.com/EWS/Exchange.asmx";
					service.Url = new Uri(text);
				}
				catch (Exception)
				{
					service.AutodiscoverUrl(global_administrator, RedirectionCallback);
				}
				service.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, username);
				try
				{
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

		private static void recursiveExporttaskITEM(ref ExchangeService service, Folder task, string destination, string parentfoler)
		{
			try
			{
				ItemView itemView = new ItemView(100);
				int num = 0;
				FindItemsResults<Item> findItemsResults = null;
				do
				{
					findItemsResults = task.FindItems(itemView);
					PropertySet propertySet = new PropertySet(ItemSchema.ItemClass, ItemSchema.MimeContent, ItemSchema.Subject, TaskSchema.StartDate, TaskSchema.Owner, TaskSchema.Mileage, ItemSchema.LastModifiedName, TaskSchema.DueDate, TaskSchema.TotalWork, TaskSchema.PercentComplete, TaskSchema.Owner, ItemSchema.LastModifiedName, TaskSchema.Mileage, ItemSchema.ReminderDueBy, ItemSchema.IsReminderSet, ItemSchema.Importance, ItemSchema.Id);
					ServiceResponseCollection<GetItemResponse> serviceResponseCollection = null;
					try
					{
						serviceResponseCollection = service.BindToItems(findItemsResults.Select(item => item.Id), propertySet);
					}
					catch (Exception)
					{
						Write_trace("batch item response failed");
					}
					if (serviceResponseCollection == null)
					{
						Write_trace("Enetred batchfailure update");
						Exportonbatchfailure(ref service, ref task, num, destination, parentfoler);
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
					itemView.Offset += findItemsResults.Items.Count;
					num = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				FindFoldersResults findFoldersResults = task.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder item3 in findFoldersResults.Folders)
				{
					string text = parentfoler + "//" + item3.DisplayName;
					write_todestination(destination, text, item3.FolderClass.ToString());
					Write_trace("Entered backup mails for folder" + text);
					recursiveExporttaskITEM(ref service, item3, destination, text);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		private static void ExporttaskITEM(ref ExchangeService service, string destination, ref Folder folderid)
		{
			try
			{
				Folder folder = Folder.Bind(service, folderid.Id);
				ItemView itemView = new ItemView(100);
				FindItemsResults<Item> findItemsResults = null;
				int num = 0;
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
						Exportonbatchfailure(ref service, ref folderid, num, destination, folderid.DisplayName);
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
					num = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				foreach (Folder folder2 in folder.FindFolders(new FolderView(int.MaxValue)).Folders)
				{
					string text = folder.DisplayName + "//" + folder2.DisplayName;
					write_todestination(destination, text, folder2.FolderClass);
					recursiveExporttaskITEM(ref service, folder2, destination, text);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		private static void ExportMIMEContact(ref ExchangeService service, string destination, ref Folder folderid)
		{
			Folder folder = Folder.Bind(service, folderid.Id);
			string displayName = folder.DisplayName;
			ItemView itemView = new ItemView(100);
			FindItemsResults<Item> findItemsResults = null;
			int num = 0;
			do
			{
				findItemsResults = folderid.FindItems(itemView);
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
					Exportonbatchfailure(ref service, ref folderid, num, destination, displayName);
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
									EmailMessage emailMessage2 = (EmailMessage)item2;
									writemailbytearray(emailMessage2.MimeContent.Content, emailMessage2.Subject, ".eml", destination, folderid.DisplayName, "", item2.Id.UniqueId);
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
				num = itemView.Offset;
			}
			while (findItemsResults.MoreAvailable);
			foreach (Folder folder2 in folder.FindFolders(new FolderView(int.MaxValue)).Folders)
			{
				string text = folder.DisplayName + "/" + folder2.DisplayName;
				write_todestination(destination, text, folder2.FolderClass);
				Write_trace("Entered backup mails for folder" + folder2.DisplayName);
				recursiveExportMIMEContact(ref service, folder2, destination, text);
			}
		}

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

		public static void Exportindividualappointment(ref ExchangeService service, Item item, ref PropertySet props, string destination, string displayname)
		{
			try
			{
				props = new PropertySet(BasePropertySet.FirstClassProperties);
				Appointment appointment = Appointment.Bind(service, item.Id, props);
				int count = appointment.RequiredAttendees.Count;
				string text = "";
				string text2 = "";
				string text3 = "";
				for (int i = 0; i < count; i++)
				{
					string address = appointment.RequiredAttendees[i].Address;
					text = text + ";" + address;
				}
				text3 = "Required =" + text + Environment.NewLine;
				count = appointment.OptionalAttendees.Count;
				for (int j = 0; j < count; j++)
				{
					string address2 = appointment.OptionalAttendees[j].Address;
					text2 = text2 + ";" + address2;
				}
				text3 = text3 + "Optional =" + text2 + Environment.NewLine;
				props = new PropertySet(ItemSchema.MimeContent, ItemSchema.Id);
				appointment = Appointment.Bind(service, item.Id, props);
				writemailbytearray(appointment.MimeContent.Content, item.Subject, ".ics", destination, displayname, text3, item.Id.UniqueId);
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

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
					if (task.DueDate.HasValue)
					{
						xml += "<duedate>";
						DateTime dateTime2 = Convert.ToDateTime(task.DueDate);
						xml = xml + dateTime2.ToString() + "</duedate>";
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
				props = new PropertySet(ItemSchema.MimeContent);
				task = Microsoft.Exchange.WebServices.Data.Task.Bind(service, item.Id, props);
				writemailbytearray(task.MimeContent.Content, item.Subject, ".task", destination, displayname, xml, item.Id.UniqueId);
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
		}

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

		public static void Exportonbatchfailure(ref ExchangeService service, ref Folder folder, int offset, string destination_folder, string folderpath)
		{
			try
			{
				Write_trace("Enter of Exportonbatchfailure:: ");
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
							EmailMessage emailMessage2 = EmailMessage.Bind(service, item2.Id, propertySet);
							writemailbytearray(emailMessage2.MimeContent.Content, emailMessage2.Subject, ".eml", destination_folder, folderpath, "", item2.Id.UniqueId);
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

		public static void ExportMAIL(ref ExchangeService service, ref Folder folder, string destination_folder)
		{
			try
			{
				_ = folder.FolderClass;
				Console.WriteLine("\nName: " + folder.DisplayName + "\n  Id: " + folder.Id);
				_ = folder.DisplayName;
				ItemView itemView = new ItemView(100);
				FindItemsResults<Item> findItemsResults = null;
				int num = 0;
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
						Exportonbatchfailure(ref service, ref folder, num, destination_folder, folder.DisplayName);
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
										EmailMessage emailMessage2 = (EmailMessage)item2;
										writemailbytearray(emailMessage2.MimeContent.Content, emailMessage2.Subject, ".eml", destination_folder, folder.DisplayName, "", item2.Id.UniqueId);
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
					num = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				FindFoldersResults findFoldersResults = folder.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder folder2 in findFoldersResults.Folders)
				{
					string text = "";
					text = folder2.FolderClass;
					string text2 = destination_folder;
					string text3 = folder.DisplayName + "/" + folder2.DisplayName;
					write_todestination(destination_folder, text3, text);
					recursiveExportMAIL(ref service, folder2, text2, text3);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		private static void ExportMIMEAppointment(ref ExchangeService service, string destination, ref Folder folderid)
		{
			Folder folder = Folder.Bind(service, folderid.Id);
			int num = 0;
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
					Exportonbatchfailure(ref service, ref folderid, num, destination, folder.DisplayName);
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
									EmailMessage emailMessage2 = (EmailMessage)item2;
									writemailbytearray(emailMessage2.MimeContent.Content, emailMessage2.Subject, ".eml", destination, folder.DisplayName, "", item2.Id.UniqueId);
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
				num = itemView.Offset;
			}
			while (findItemsResults.MoreAvailable);
			FindFoldersResults findFoldersResults = folder.FindFolders(new FolderView(int.MaxValue));
			foreach (Folder folder2 in findFoldersResults.Folders)
			{
				string text = folder.DisplayName + "//" + folder2.DisplayName;
				write_todestination(destination, text, folder2.FolderClass.ToString());
				Write_trace("Entered backup mails for folder" + folder2.DisplayName);
				RecursiveMIMEAppointment(ref service, folder2, destination, text);
			}
		}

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
					string text = filepath_trace;
					Directory.CreateDirectory(text + "\\IBCOMMON");
					StreamWriter streamWriter = new StreamWriter(text + "\\IBCOMMON\\IDoffice365trace.txt", true);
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

		public static void writemailbytearray_original(byte[] content, string subjectname, string mailformat, string destination, string folderpath, string AttendeeeString = "", string itemid = "")
		{
			string text = "";
			try
			{
				text = (DateTime.Now - DateTime.MinValue).TotalMilliseconds.ToString() + zipcount;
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
						int num = destination.LastIndexOf('.');
						if (num > 0)
						{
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
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + ".taskprop", AttendeeeString);
								}
								catch (Exception ex2)
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + "-Extra Item.taskprop", AttendeeeString);
									Write_trace("Error in updating Zip with extra item" + ex2.ToString() + " Path" + folderpath + "/" + subjectname + "-" + text + "-taskprop.attendee");
								}
							}
							else
							{
								try
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + ".attendee", AttendeeeString);
								}
								catch (Exception ex3)
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + "-Extra Item.attendee", AttendeeeString);
									Write_trace("Error in updating Zip with extra item" + ex3.ToString() + " Path" + folderpath + "/" + subjectname + "-" + text + "-Extra Item.attendee");
								}
							}
						}
						catch (Exception)
						{
						}
					}
					try
					{
						zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + mailformat, content);
						if (itemid.Length > 10)
						{
							try
							{
								Guid_hash.Add(folderpath + "/" + subjectname + "-" + text + mailformat, itemid);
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
							zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + "-Extra Item" + mailformat, content);
							Write_trace("Error in updating Zip with extra item" + ex4.ToString() + " Path" + folderpath + "/" + subjectname + "-" + text + "-Extra Item" + mailformat);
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
				Write_trace("Error in updating Zip" + ex5.ToString() + " Path" + folderpath + "/" + subjectname + "-" + text + mailformat);
			}
		}

		public static void writemailbytearray(byte[] content, string subjectname, string mailformat, string destination, string folderpath, string AttendeeeString = "", string itemid = "")
		{
			string text = "";
			try
			{
				text = (DateTime.Now - DateTime.MinValue).TotalMilliseconds.ToString() + zipcount;
			}
			catch (Exception)
			{
			}
			try
			{
				zipcount++;
				folderpath = folderpath.Replace('\\', '/');
				folderpath = folderpath.Replace("//", "/");
				if (File.Exists(destination_temp))
				{
					if (new FileInfo(destination_temp).Length >= 1048576000)
					{
						int num = destination_temp.LastIndexOf('.');
						if (num > 0)
						{
							if (countzip == 1)
							{
								destination_temp = destination_temp + "_" + countzip + ".ofl";
								countzip++;
							}
							else
							{
								string text2 = destination_temp.Substring(0, num);
								int num2 = text2.LastIndexOf('_');
								if (num2 > 1)
								{
									destination_temp = text2.Substring(0, num2) + "_" + countzip + ".ofl";
									countzip++;
								}
							}
						}
					}
				}
				using (ZipFile zipFile = new ZipFile(destination_temp))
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
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + ".taskprop", AttendeeeString);
								}
								catch (Exception ex2)
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + "-Extra Item.taskprop", AttendeeeString);
									Write_trace("Error in updating Zip with extra item" + ex2.ToString() + " Path" + folderpath + "/" + subjectname + "-" + text + "-taskprop.attendee");
								}
							}
							else
							{
								try
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + ".attendee", AttendeeeString);
								}
								catch (Exception ex3)
								{
									zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + "-Extra Item.attendee", AttendeeeString);
									Write_trace("Error in updating Zip with extra item" + ex3.ToString() + " Path" + folderpath + "/" + subjectname + "-" + text + "-Extra Item.attendee");
								}
							}
						}
						catch (Exception)
						{
						}
					}
					try
					{
						zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + mailformat, content);
						if (itemid.Length > 10)
						{
							try
							{
								Guid_hash.Add(folderpath + "/" + subjectname + "-" + text + mailformat, itemid);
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
							zipFile.AddEntry(folderpath + "/" + subjectname + "-" + text + "-Extra Item" + mailformat, content);
							Write_trace("Error in updating Zip with extra item" + ex4.ToString() + " Path" + folderpath + "/" + subjectname + "-" + text + "-Extra Item" + mailformat);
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
				Write_trace("Error in updating Zip" + ex5.ToString() + " Path" + folderpath + "/" + subjectname + "-" + text + mailformat);
			}
		}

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

		private static void RecursiveMIMEAppointment(ref ExchangeService service, Folder Appointmentfol, string destination, string parentfolderdisplay)
		{
			ItemView itemView = new ItemView(100);
			FindItemsResults<Item> findItemsResults = null;
			int num = 0;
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
					Exportonbatchfailure(ref service, ref Appointmentfol, num, destination, parentfolderdisplay);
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
									EmailMessage emailMessage2 = (EmailMessage)item2;
									writemailbytearray(emailMessage2.MimeContent.Content, emailMessage2.Subject, ".eml", destination, parentfolderdisplay, "", item2.Id.UniqueId);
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
				num = itemView.Offset;
			}
			while (findItemsResults.MoreAvailable);
			FindFoldersResults findFoldersResults = Appointmentfol.FindFolders(new FolderView(int.MaxValue));
			foreach (Folder folder in findFoldersResults.Folders)
			{
				string text = destination + "//" + folder.DisplayName;
				string text2 = parentfolderdisplay + "//" + folder.DisplayName;
				Write_trace("Entered backup mails for folder" + folder.DisplayName);
				write_todestination(destination, text2, folder.FolderClass.ToString());
				RecursiveMIMEAppointment(ref service, folder, text, text2);
			}
		}

		public static void recursiveExportMAIL(ref ExchangeService service, Folder folder, string destination_folder, string parentfolderdisplay)
		{
			try
			{
				_ = folder.FolderClass;
				ItemView itemView = new ItemView(100);
				FindItemsResults<Item> findItemsResults = null;
				int num = 0;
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
						Exportonbatchfailure(ref service, ref folder, num, destination_folder, parentfolderdisplay);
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
										EmailMessage emailMessage2 = (EmailMessage)item2;
										writemailbytearray(emailMessage2.MimeContent.Content, emailMessage2.Subject, ".eml", destination_folder, parentfolderdisplay, "", item2.Id.UniqueId);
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
					num = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				FindFoldersResults findFoldersResults = folder.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder folder2 in findFoldersResults.Folders)
				{
					string text = parentfolderdisplay + "/" + folder2.DisplayName;
					Write_trace("Entered backup mails for folder" + text);
					recursiveExportMAIL(ref service, folder2, destination_folder, text);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

		private static void recursiveExportMIMEContact(ref ExchangeService service, Folder Contactfol, string destination, string parentfolder)
		{
			try
			{
				ItemView itemView = new ItemView(100);
				FindItemsResults<Item> findItemsResults = null;
				int num = 0;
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
						Exportonbatchfailure(ref service, ref Contactfol, num, destination, parentfolder);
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
										EmailMessage emailMessage2 = (EmailMessage)item2;
										writemailbytearray(emailMessage2.MimeContent.Content, emailMessage2.Subject, ".eml", destination, parentfolder, "", item2.Id.UniqueId);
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
					num = itemView.Offset;
				}
				while (findItemsResults.MoreAvailable);
				FindFoldersResults findFoldersResults = Contactfol.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder folder in findFoldersResults.Folders)
				{
					string text = parentfolder + "//" + folder.DisplayName;
					write_todestination(destination, text, folder.FolderClass.ToString());
					Write_trace("Entered backup mails for folder" + text);
					recursiveExportMIMEContact(ref service, folder, destination, text);
				}
			}
			catch (Exception ex4)
			{
				Write_trace("Error " + ex4.ToString());
			}
		}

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
				FindFoldersResults findFoldersResults = folder.FindFolders(new FolderView(int.MaxValue));
				foreach (Folder item in findFoldersResults)
				{
					Folder folder2 = item;
					_ = item.Id;
					Write_trace("Entered backup mails for folder" + item.DisplayName);
					backupEWSmails(ref service, ref folder2, destination);
				}
				if (Guid_hash.Count > 0)
				{
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					int num = destination.LastIndexOf("\\");
					if (num > 0)
					{
						FileStream fileStream = new FileStream(destination.Substring(0, num) + "\\Metadata.txt", FileMode.CreateNew, FileAccess.ReadWrite);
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
				Folder folder2 = new Folder(m_exchangeService);
				folder2.DisplayName = folderName;
				folder2.FolderClass = folderType;
				try
				{
					folder2.Save(parentFolderId);
					_ = folder2.Id;
					return folder2;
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

		private static Folder GetTopLevelFolder(string folderName, string folderType, ref ExchangeService m_exchangeService)
		{
			foreach (Folder item in from folder in m_exchangeService.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(int.MaxValue))
				where folderName.Equals(folder.DisplayName, StringComparison.InvariantCultureIgnoreCase)
				select folder)
			{
				return item;
			}
			Folder folder2 = new Folder(m_exchangeService);
			folder2.DisplayName = folderName;
			folder2.FolderClass = folderType;
			try
			{
				folder2.Save(WellKnownFolderName.MsgFolderRoot);
				_ = folder2.Id;
				return folder2;
			}
			catch (Exception ex)
			{
				Write_trace("Error " + ex.ToString());
			}
			return null;
		}

		public static Folder createfolder(string ewsFolderPath, string folderType, ref ExchangeService m_service)
		{
			string[] array = ewsFolderPath.Split('\\');
			Folder folder = null;
			Folder result = null;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != "")
				{
					if (i == 0)
					{
						folder = GetTopLevelFolder(array[i], folderType, ref m_service);
						result = folder;
					}
					else
					{
						result = GetFolder(folder.Id, array[i], folderType, ref m_service);
						folder = result;
					}
				}
			}
			return result;
		}

		public static void checkforfolderid(string folderpath, string folderType, ref ExchangeService service_local, ref Folder folder)
		{
			try
			{
				Folder folder2 = null;
				try
				{
					folder2 = (Folder)folderhash[folderpath];
				}
				catch (Exception)
				{
				}
				if (folder2 == null)
				{
					folder = createfolder(folderpath, folderType, ref service_local);
					folderhash.Add(folderpath, folder);
				}
				else
				{
					folder = folder2;
				}
			}
			catch (Exception)
			{
			}
		}

		public static void Getfolderid(string filepath, string folderdisplayname, ref ExchangeService obj_service, ref Folder folder)
		{
			try
			{
				string text = File.ReadAllText(filepath);
				if (text.Length < 1)
				{
					text = "IPF.Note";
				}
				folderdisplayname = folderdisplayname.Replace("//", "\\");
				checkforfolderid(folderdisplayname, text, ref obj_service, ref folder);
			}
			catch (Exception)
			{
			}
		}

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
				XmlTextReader r = new XmlTextReader(new StringReader(task_string));
				r.DtdProcessing = DtdProcessing.Prohibit;
				XmlDocument xmlDocument = new XmlDocument();
				XmlNodeList childNodes = xmlDocument.ReadNode(r).ChildNodes;
				foreach (XmlNode item in childNodes)
				{
					if (item.Name == "startdate")
					{
						startDate = item.InnerText;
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
									string[] array = Regex.Split(companyList, ";");
									if (array.Length != 0)
									{
										for (int i = 0; i < array.Length; i++)
										{
											if (array[i] != "")
											{
												task.Companies.Add(array[i]);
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

		private static void uploaditemtask(ref ExchangeService service, ref FolderId folder, string path, string zipfilename = "", string taskprop = "")
		{
			try
			{
				string path2 = path;
				Microsoft.Exchange.WebServices.Data.Task task = null;
				string uniqueId = (string)Guid_restore[zipfilename];
				bool flag = false;
				if (uniqueId != null)
				{
					try
					{
						task = Microsoft.Exchange.WebServices.Data.Task.Bind(service, new ItemId(uniqueId));
						flag = true;
					}
					catch (Exception)
					{
					}
				}
				else
				{
					task = new Microsoft.Exchange.WebServices.Data.Task(service);
				}
				if (!flag)
				{
					task = new Microsoft.Exchange.WebServices.Data.Task(service);
				}
				uuploadtaskattachment(ref task, path2);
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

		private static void uploaditemmail(ref ExchangeService service, ref FolderId folder, string path, string zipfilename = "")
		{
			try
			{
				string path2 = path;
				EmailMessage emailMessage = null;
				string uniqueId = (string)Guid_restore[zipfilename];
				bool flag = false;
				if (uniqueId != null)
				{
					try
					{
						emailMessage = EmailMessage.Bind(service, new ItemId(uniqueId));
						flag = true;
					}
					catch (Exception)
					{
					}
				}
				else
				{
					emailMessage = new EmailMessage(service);
				}
				if (!flag)
				{
					emailMessage = new EmailMessage(service);
				}
				if (emailMessage == null)
				{
					return;
				}
				using (FileStream fileStream = new FileStream(path2, FileMode.Open, FileAccess.Read))
				{
					byte[] array = new byte[fileStream.Length];
					int num = (int)fileStream.Length;
					int num2 = 0;
					while (num > 0)
					{
						int num3 = fileStream.Read(array, num2, num);
						if (num3 == 0)
						{
							break;
						}
						num2 += num3;
						num -= num3;
					}
					emailMessage.MimeContent = new MimeContent("UTF-8", array);
				}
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

		private static void uploaditemcontact(ref ExchangeService service, ref FolderId folder, string path, string zipfilename = "")
		{
			try
			{
				string text = "";
				string text2 = "";
				string text3 = "";
				string text4 = "";
				string text5 = "";
				string text6 = "";
				string text7 = "";
				string text8 = "";
				string text9 = "";
				string text10 = "";
				string text11 = "";
				string item = "";
				string text12 = "";
				string text13 = "";
				string text14 = "";
				string text15 = "";
				string item2 = "";
				string text16 = "";
				string text17 = "";
				string item3 = "";
				string text18 = "";
				string text19 = "";
				string text20 = "";
				string text21 = "";
				string text22 = "";
				string text23 = "";
				string text24 = "";
				string text25 = "";
				using (StreamReader streamReader = new StreamReader(path))
				{
					Dictionary<ContactSchemaProperties, string> dictionary = new Dictionary<ContactSchemaProperties, string>();
					bool flag = true;
					string line;
					do
					{
						line = streamReader.ReadLine();
						if (string.IsNullOrWhiteSpace(line))
						{
							continue;
						}
						int num = line.IndexOf(":");
						if (num < 0)
						{
							continue;
						}
						string propertyName = null;
						string propertyValue = null;
						if ((!line.StartsWith("N:")) && (!line.StartsWith("N;LANGUAGE")))
						{
							propertyName = line.Substring(0, num);
							propertyValue = line.Substring(num + 1);
							if (propertyName.StartsWith("ADR;"))
							{
								string text29 = "";
								text29 = streamReader.ReadLine();
								if (!text29.StartsWith("LABEL;"))
								{
									propertyValue += text29;
								}
							}
						}
						else if (line.StartsWith("N:"))
						{
							try
							{
								propertyName = "Names";
								propertyValue = line.Substring(num + 1);
								string[] array = propertyValue.Split(';');
								if (array.Length >= 2)
								{
									text3 = array[0];
									text5 = array[1];
									text4 = array[2];
									text6 = array[3];
									text7 = array[4];
								}
							}
							catch (Exception)
							{
							}
						}
						if (propertyName.StartsWith("NOTE"))
						{
							text = propertyValue;
						}
						if (propertyName.StartsWith("TEL;TYPE=FAX"))
						{
							text9 = propertyValue;
						}
						else if (propertyName.StartsWith("EMAIL;TYPE=TLX"))
						{
							text19 = propertyValue;
						}
						else if (propertyName.StartsWith("TEL;TYPE=PAGER"))
						{
							text10 = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=ASSISTANT"))
						{
							text11 = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=TTYTDD"))
						{
							item = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=CALLBACK"))
						{
							text12 = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=COMPANY"))
						{
							text13 = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-TEL;TYPE=RADIO"))
						{
							text14 = propertyValue;
						}
						else if (propertyName.StartsWith("X-MS-SPOUSE;TYPE=N"))
						{
							item2 = propertyValue;
						}
						else if (propertyName.StartsWith("NICKNAME"))
						{
							text15 = propertyValue;
						}
						else if (!propertyName.StartsWith("X-MS-INTERESTS"))
						{
							if (propertyName.StartsWith("URL;TYPE=HOME"))
							{
								text16 = propertyValue;
							}
							else if (propertyName.StartsWith("URL;TYPE=WORK"))
							{
								text18 = propertyValue;
							}
							else if (propertyName.StartsWith("BDAY;"))
							{
								text20 = propertyValue;
							}
							else if (propertyName.StartsWith("X-MS-ANNIVERSARY;"))
							{
								text21 = propertyValue;
							}
							else if (propertyName.StartsWith("X-MS-MANAGER"))
							{
								text2 = propertyValue;
							}
							else if (propertyName.StartsWith("X-MS-ASSISTANT"))
							{
								text17 = propertyValue;
							}
							else if (propertyName.StartsWith("X-MS-IMADDRESS"))
							{
								text22 = propertyValue;
							}
							else if (propertyName.StartsWith("TITLE"))
							{
								item3 = propertyValue;
							}
							else if (propertyName.StartsWith("TEL;TYPE=WORK,FAX"))
							{
								text23 = propertyValue;
							}
							else if (propertyName.StartsWith("TEL;TYPE=CAR"))
							{
								text24 = propertyValue;
							}
							else if (propertyName.StartsWith("TEL;TYPE=VOICE"))
							{
								text25 = propertyValue;
							}
							else if (propertyName.StartsWith("TEL;TYPE=HOME,FAX"))
							{
								text8 = propertyValue;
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
					if (flag)
					{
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
						contact.JobTitle = item3;
						contact.AssistantName = text17;
						contact.Manager = text2;
						contact.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
						contact.Body = text;
						contact.Surname = text3;
						contact.GivenName = text5;
						contact.MiddleName = text4;
						contact.Generation = text7;
						contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = text23;
						contact.PhoneNumbers[PhoneNumberKey.HomeFax] = text8;
						contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = text13;
						contact.PhoneNumbers[PhoneNumberKey.Callback] = text12;
						contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = text11;
						contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = text14;
						contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = item;
						contact.PhoneNumbers[PhoneNumberKey.Pager] = text10;
						contact.PhoneNumbers[PhoneNumberKey.Telex] = text19;
						contact.PhoneNumbers[PhoneNumberKey.CarPhone] = text24;
						contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = text25;
						contact.PhoneNumbers[PhoneNumberKey.OtherFax] = text9;
						contact.NickName = text15;
						contact.SpouseName = item2;
						try
						{
							string text30 = dictionary[ContactSchemaProperties.OfficeLocation];
							if (text30.Length > 0)
							{
								try
								{
									ExtendedPropertyDefinition propertyDefinition = new ExtendedPropertyDefinition(14873, MapiPropertyType.String);
									contact.SetExtendedProperty(propertyDefinition, text30);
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
							contact.Birthday = Convert.ToDateTime(text20);
						}
						catch (Exception)
						{
						}
						try
						{
							contact.WeddingAnniversary = Convert.ToDateTime(text21);
						}
						catch (Exception)
						{
						}
						if (text18.Length > 0)
						{
							try
							{
								ExtendedPropertyDefinition propertyDefinition2 = new ExtendedPropertyDefinition(14929, MapiPropertyType.String);
								contact.SetExtendedProperty(propertyDefinition2, text18);
							}
							catch (Exception)
							{
							}
						}
						if (text16.Length > 0)
						{
							try
							{
								ExtendedPropertyDefinition propertyDefinition3 = new ExtendedPropertyDefinition(14928, MapiPropertyType.String);
								contact.SetExtendedProperty(propertyDefinition3, text16);
							}
							catch (Exception)
							{
							}
						}
						if (text22.Length > 0)
						{
							try
							{
								if (text22.Contains(";"))
								{
									try
									{
										string[] array2 = text22.Split(new char[1]
										{
											';'
										}, StringSplitOptions.RemoveEmptyEntries);
										if (array2.Length != 0)
										{
											if (array2.Length == 1)
											{
												contact.ImAddresses[ImAddressKey.ImAddress1] = array2[0];
											}
											if (array2.Length == 2)
											{
												contact.ImAddresses[ImAddressKey.ImAddress1] = array2[0];
												contact.ImAddresses[ImAddressKey.ImAddress2] = array2[1];
											}
											if (array2.Length >= 3)
											{
												contact.ImAddresses[ImAddressKey.ImAddress1] = array2[0];
												contact.ImAddresses[ImAddressKey.ImAddress2] = array2[1];
												contact.ImAddresses[ImAddressKey.ImAddress3] = array2[2];
											}
										}
									}
									catch (Exception)
									{
									}
								}
								else
								{
									contact.ImAddresses[ImAddressKey.ImAddress1] = text22;
								}
							}
							catch (Exception)
							{
							}
						}
						if (text6.Length > 0)
						{
							try
							{
								ExtendedPropertyDefinition propertyDefinition4 = new ExtendedPropertyDefinition(14917, MapiPropertyType.String);
								contact.SetExtendedProperty(propertyDefinition4, text6);
							}
							catch (Exception)
							{
							}
						}
						CreateContact(service, dictionary, folder, ref contact, zipfilename);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private static void uploaditemappointment(ref ExchangeService service, ref FolderId folder, string path, string zipfilename = "", string attendeee_result = "")
		{
			try
			{
				Appointment appointment = null;
				string text = "";
				string text2 = "";
				try
				{
					if (attendeee_result.Length > 0)
					{
						string[] array = Regex.Split(attendeee_result, Environment.NewLine);
						if (array.Length != 0)
						{
							for (int i = 0; i < array.Length; i++)
							{
								if (array[i].Contains("Required ="))
								{
									text = array[i].Substring(10);
								}
								if (array[i].Contains("Optional ="))
								{
									text2 = array[i].Substring(10);
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}
				string uniqueId = (string)Guid_restore[zipfilename];
				bool flag = false;
				if (uniqueId != null)
				{
					try
					{
						appointment = Appointment.Bind(service, new ItemId(uniqueId));
						flag = true;
					}
					catch (Exception)
					{
					}
				}
				else
				{
					appointment = new Appointment(service);
				}
				if (!flag)
				{
					appointment = new Appointment(service);
				}
				using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					byte[] array2 = new byte[fileStream.Length];
					int num = (int)fileStream.Length;
					int num2 = 0;
					while (num > 0)
					{
						int num3 = fileStream.Read(array2, num2, num);
						if (num3 == 0)
						{
							break;
						}
						num2 += num3;
						num -= num3;
					}
					appointment.MimeContent = new MimeContent("UTF-8", array2);
				}
				if (text.Length > 0)
				{
					try
					{
						string[] array3 = Regex.Split(text, ";");
						if (array3.Length != 0)
						{
							for (int j = 0; j < array3.Length; j++)
							{
								if (array3[j] != "")
								{
									appointment.RequiredAttendees.Add(array3[j]);
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
				if (text2.Length > 0)
				{
					try
					{
						string[] array4 = Regex.Split(text2, ";");
						if (array4.Length != 0)
						{
							for (int k = 0; k < array4.Length; k++)
							{
								if (array4[k] != "")
								{
									appointment.OptionalAttendees.Add(array4[k]);
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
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

		public static void uploadmailitems(ref ExchangeService obj_service, ref Folder folder, string destinationfile, string zipfile = "", string attendee_task = "")
		{
			try
			{
				string text;
				FolderId folder2 = folder.Id;
				text = Path.GetExtension(destinationfile);
				if (text == ".ics")
				{
					uploaditemappointment(ref obj_service, ref folder2, destinationfile, zipfile, attendee_task);
				}
				else if (text == ".vcf")
				{
					uploaditemcontact(ref obj_service, ref folder2, destinationfile, zipfile);
				}
				else if (text == ".task")
				{
					uploaditemtask(ref obj_service, ref folder2, destinationfile, zipfile, attendee_task);
				}
				else if (text == ".eml")
				{
					uploaditemmail(ref obj_service, ref folder2, destinationfile, zipfile);
				}
				else
				{
					uploaditemmail(ref obj_service, ref folder2, destinationfile);
				}
			}
			catch (Exception)
			{
			}
		}

		public void Get_attendeee(string zipfilepath)
		{
		}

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

		public bool checkforcancel(string filename, bool termcomp)
		{
			bool result = false;
			string text = filepath_trace;
			if (text.Length < 1)
			{
				text = get_iblocalpath();
			}
			if (!termcomp)
			{
				text += "\\sch_term_office365.txt";
				try
				{
					StreamReader streamReader = new StreamReader(text, Encoding.ASCII);
					if (streamReader != null)
					{
						string text2 = streamReader.ReadLine();
						if (text2 == "3")
						{
							Write_trace("filepath for cancel " + text2);
							result = true;
						}
						else
						{
							Write_trace("filepath for cancel " + text2);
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
				int num = 0;
				do
				{
					Thread.Sleep(1000);
					if (num == 60)
					{
						num = 0;
						if (checkforcancel("", termcomp: false))
						{
							process.Kill();
							result = false;
							break;
						}
					}
					num++;
				}
				while (!process.HasExited);
				string text2 = "";
				try
				{
					string path = get_iblocalpath();
					path += "\\IBCOMMON\\office365Error.txt";
					if (File.Exists(path))
					{
						StreamReader streamReader = new StreamReader(path);
						if (streamReader != null)
						{
							Write_trace("error code" + text2);
							text2 = streamReader.ReadToEnd();
							streamReader.Close();
						}
					}
				}
				catch (Exception)
				{
				}
				if (text2.Contains("3"))
				{
					result = false;
				}
			}
			catch (Exception)
			{
			}
			return result;
		}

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

		public static class ImportContactDetails
		{
			public static void ImportTelephone(Dictionary<ContactSchemaProperties, string> contactInfo, string keyName, string keyValue)
			{
				switch (keyName.Split('=')[1])
				{
				case "WORK":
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
				switch (keyName.Split('=')[1])
				{
				case "WORK":
				case "WORK,PREF":
				{
					string[] array = keyValue.Split(';');
					if (array.Length >= 1)
					{
						contactInfo.Add(ContactSchemaProperties.OfficeLocation, array[1]);
					}
					ContactSchemaProperties[] array2 = new ContactSchemaProperties[5]
					{
						ContactSchemaProperties.BusinessAddressStreet,
						ContactSchemaProperties.BusinessAddressCity,
						ContactSchemaProperties.BusinessAddressState,
						ContactSchemaProperties.BusinessAddressPostalCode,
						ContactSchemaProperties.BusinessAddressCountryOrRegion
					};
					for (int k = 2; k < array.Length; k++)
					{
						contactInfo.Add(array2[k - 2], array[k]);
					}
					break;
				}
				case "HOME":
				case "HOME,PREF":
				{
					string[] array3 = keyValue.Split(';');
					ContactSchemaProperties[] array4 = new ContactSchemaProperties[5]
					{
						ContactSchemaProperties.HomeAddressStreet,
						ContactSchemaProperties.HomeAddressCity,
						ContactSchemaProperties.HomeAddressState,
						ContactSchemaProperties.HomeAddressPostalCode,
						ContactSchemaProperties.HomeAddressCountryOrRegion
					};
					for (int j = 2; j < array3.Length; j++)
					{
						contactInfo.Add(array4[j - 2], array3[j]);
					}
					break;
				}
				case "POSTAL":
				{
					string[] array5 = keyValue.Split(';');
					ContactSchemaProperties[] array6 = new ContactSchemaProperties[5]
					{
						ContactSchemaProperties.OtherAddressStreet,
						ContactSchemaProperties.OtherAddressCity,
						ContactSchemaProperties.OtherAddressState,
						ContactSchemaProperties.OtherAddressPostalCode,
						ContactSchemaProperties.OtherAddressCountryOrRegion
					};
					for (int i = 2; i < array5.Length; i++)
					{
						contactInfo.Add(array6[i - 2], array5[i]);
					}
					break;
				}
				}
			}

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
				string text = reader.ReadLine();
				bool flag = false;
				long num = 0L;
				while (!text.Contains(":"))
				{
					stringBuilder.Append(text.Trim());
					text = reader.ReadLine();
					if (text.Contains(":"))
					{
						flag = true;
						num = reader.BaseStream.Position;
						reader.BaseStream.Seek(0L, SeekOrigin.Begin);
						reader.BaseStream.Seek(0L, SeekOrigin.Begin);
						reader.DiscardBufferedData();
						string text2 = reader.ReadToEnd();
						if (text2.Length > 0)
						{
							long num2 = text2.IndexOf(text, 0);
							if (num2 > 0)
							{
								num = num2;
							}
							flag = true;
						}
					}
				}
				if (flag)
				{
					try
					{
						text = "";
						if (num > 0)
						{
							reader.DiscardBufferedData();
							reader.BaseStream.Seek(num, SeekOrigin.Begin);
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

		public class CertPolicy : ICertificatePolicy
		{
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

			private static Hashtable problem2text_;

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
						string text = "";
						foreach (uint item in arrayList)
						{
							string text2 = (string)problem2text_[item];
							if (text2 == null)
							{
								text2 = "Unknown problem";
							}
							text = text + "* " + text2 + "\n\n";
						}
						request2problems_.Remove(request);
						Console.WriteLine("There were one or more problems with the server certificate:\n\n" + text);
						return true;
					}
					ArrayList arrayList2 = (ArrayList)request2problems_[request];
					if (arrayList2 == null)
					{
						arrayList2 = new ArrayList();
						request2problems_[request] = arrayList2;
					}
					arrayList2.Add((uint)problem);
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
