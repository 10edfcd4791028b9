/*
 * Tests office365bkp against mailbox folders that it reaches through EWS_MAILBOX_ROOT, one folder
 * per mailbox under the host folder. The constructor saves any earlier IBLocalService.txt text
 * before overwriting it, and Dispose restores it, unsets the variable and clears filepath_trace,
 * so no state reaches the next test. Login drives login365 to get an ExchangeService, and the
 * helpers create folders and fetch a folder's single item. The main test fills a mailbox, backs it
 * up, empties it, restores it and compares the items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Exchange.WebServices.Data;
using MimeKit;
using office365lib;
using Xunit;
using MimeContent = Microsoft.Exchange.WebServices.Data.MimeContent;
using Task = Microsoft.Exchange.WebServices.Data.Task;
using TaskStatus = Microsoft.Exchange.WebServices.Data.TaskStatus;

namespace Tests.office365lib
{
    /// <summary>
    /// Backs up and restores mailboxes of the EWS stand-in, whose store EWS_MAILBOX_ROOT points at a
    /// temporary folder (login365 names the Microsoft 365 host, so the store is its sub-folder).
    /// IBLocalService.txt beside office365lib.dll points its IBCOMMON folder there for the test's time.
    /// </summary>
    public class Office365BackupTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "o365-" + Guid.NewGuid().ToString("N"));
        private readonly string localService = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IBLocalService.txt");
        /// <summary>
        /// Null means there was no file before, and Dispose then deletes the file instead of
        /// writing text back.
        /// </summary>
        private readonly string previousLocalPath;

        public Office365BackupTests()
        {
            Environment.SetEnvironmentVariable("EWS_MAILBOX_ROOT", root);
            Directory.CreateDirectory(Path.Combine(root, "outlook.office365.com", "alice@contoso.test"));
            Directory.CreateDirectory(Path.Combine(root, "outlook.office365.com", "bob@contoso.test"));
            previousLocalPath = File.Exists(localService) ? File.ReadAllText(localService) : null;
            File.WriteAllText(localService, root);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("EWS_MAILBOX_ROOT", null);
            if (previousLocalPath == null)
            {
                File.Delete(localService);
            }
            else
            {
                File.WriteAllText(localService, previousLocalPath);
            }
            // filepath_trace is static, so it is reset here to keep the next test from seeing this
            // one's value.
            office365bkp.filepath_trace = "";
            Directory.Delete(root, true);
        }

        private static ExchangeService Login(string mailbox)
        {
            // login365 takes the administrator, user name, service, mailbox, root folder id and
            // error by ref; only the service and the error are used here, the error as the failure
            // message.
            string administrator = mailbox;
            string username = "";
            string error = "";
            ExchangeService service = null;
            Mailbox gpmailbox = null;
            FolderId rootId = null;
            Assert.True(office365bkp.login365(ref administrator, ref username, "token", ref service, ref gpmailbox, ref rootId, ref error, ""), error);
            return service;
        }

        private static Folder NewFolder(ExchangeService service, string name, string folderClass)
        {
            Folder folder = new Folder(service) { DisplayName = name, FolderClass = folderClass };
            // Folders are created under the message root, which is where OnlyItem searches.
            folder.Save(WellKnownFolderName.MsgFolderRoot);
            return folder;
        }

        private static Item OnlyItem(ExchangeService service, string folderName)
        {
            // The views cap results at 10, and Single fails the test unless exactly one folder has
            // the name and it holds exactly one item.
            Folder folder = service.FindFolders(WellKnownFolderName.MsgFolderRoot, new FolderView(10)).Single(f => f.DisplayName == folderName);
            // Items found by FindItems are bound again with FirstClassProperties to load their
            // fields for the comparisons.
            return service.BindToItems(folder.FindItems(new ItemView(10)).Select(i => i.Id), new PropertySet(BasePropertySet.FirstClassProperties)).Single().Item;
        }

        [Fact]
        public void ListsTheMailboxesOfTheTenant()
        {
            string error = "";
            List<string> mailboxes = new office365bkp().ListMailboxSMTP("alice@contoso.test", "alice@contoso.test", "token", ref error);
            // The two mailbox folders made by the constructor come back in this order.
            Assert.Equal(new[] { "alice@contoso.test", "bob@contoso.test" }, mailboxes);
        }

        [Fact]
        public void BackupOfAMailboxRestoredAfterItWasEmptiedBringsMailContactAndTaskBack()
        {
            ExchangeService alice = Login("alice@contoso.test");
            // A multipart message with a small base64 attachment; the restored MIME bytes must
            // match it byte for byte.
            byte[] mail = Encoding.ASCII.GetBytes("From: carol@contoso.test\r\nTo: alice@contoso.test\r\nSubject: Invoice\r\nMIME-Version: 1.0\r\n"
                + "Content-Type: multipart/mixed; boundary=\"b\"\r\n\r\n--b\r\nContent-Type: text/plain\r\n\r\nSee attached.\r\n"
                + "--b\r\nContent-Type: application/pdf; name=\"invoice.pdf\"\r\nContent-Disposition: attachment; filename=\"invoice.pdf\"\r\n"
                + "Content-Transfer-Encoding: base64\r\n\r\nJVBERi0xLjQ=\r\n--b--\r\n");
            new EmailMessage(alice) { MimeContent = new MimeContent("UTF-8", mail) }.Save(NewFolder(alice, "Inbox", "IPF.Note").Id);
            Contact contact = new Contact(alice) { GivenName = "Carol", Surname = "Jones", CompanyName = "Contoso", JobTitle = "Buyer" };
            contact.EmailAddresses[EmailAddressKey.EmailAddress1] = "carol@contoso.test";
            contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = "+1 555 0100";
            contact.Save(NewFolder(alice, "Contacts", "IPF.Contact").Id);
            string notes = Path.Combine(root, "notes.txt");
            File.WriteAllText(notes, "call Carol");
            // The task carries a file attachment so the restore can be checked through the task's
            // MIME content.
            Task task = new Task(alice) { Subject = "Pay invoice", Body = "Before Friday", Status = TaskStatus.InProgress, PercentComplete = 50, StartDate = new DateTime(2024, 5, 1) };
            task.Attachments.AddFileAttachment(notes);
            task.Save(NewFolder(alice, "Tasks", "IPF.Task").Id);

            // DobackupEWS and Dorestore run office365bkp.exe beside office365lib.dll; it reports a failed
            // sign-in in IBCOMMON\office365Error.txt and clears it on the next good run.
            office365bkp office = new office365bkp();
            // The first call names a mailbox with no folder under the root, so it returns false;
            // the second succeeds for a mailbox that exists.
            Assert.False(office.DobackupEWS("carol@contoso.test", "token", "carol@contoso.test", root + "\\carol.ofl"));
            Assert.True(office.DobackupEWS("alice@contoso.test", "token", "alice@contoso.test", root + "\\alice.ofl"));
            // Deleting and recreating the folder empties the mailbox, so everything found
            // afterwards must have come from the backup file.
            Directory.Delete(Path.Combine(root, "outlook.office365.com", "alice@contoso.test"), true);
            Directory.CreateDirectory(Path.Combine(root, "outlook.office365.com", "alice@contoso.test"));
            office.Dorestore("alice@contoso.test", "alice@contoso.test", "token", root + "\\alice.ofl");
            // A new login gives a fresh service to read the restored store.
            alice = Login("alice@contoso.test");

            Assert.Equal(mail, OnlyItem(alice, "Inbox").MimeContent.Content);
            Contact restoredContact = (Contact)OnlyItem(alice, "Contacts");
            Assert.Equal(new[] { "Carol", "Jones", "Contoso", "Buyer", "carol@contoso.test", "+1 555 0100" },
                new[] { restoredContact.GivenName, restoredContact.Surname, restoredContact.CompanyName, restoredContact.JobTitle,
                    restoredContact.EmailAddresses[EmailAddressKey.EmailAddress1], restoredContact.PhoneNumbers[PhoneNumberKey.BusinessPhone] });
            Task restoredTask = (Task)OnlyItem(alice, "Tasks");
            // PercentComplete is a double, so 50.0 is needed for Equal over object arrays, and
            // Body is turned into text first.
            Assert.Equal(new object[] { "Pay invoice", "Before Friday", TaskStatus.InProgress, 50.0 },
                new object[] { restoredTask.Subject, restoredTask.Body.ToString(), restoredTask.Status, restoredTask.PercentComplete });
            // The attachment is read from the task's MIME form with MimeKit, decoding its transfer
            // encoding before the bytes are compared.
            MimePart attachment = MimeMessage.Load(new MemoryStream(restoredTask.MimeContent.Content)).Attachments.OfType<MimePart>().Single();
            MemoryStream content = new MemoryStream();
            attachment.Content.DecodeTo(content);
            Assert.Equal("notes.txt", attachment.FileName);
            Assert.Equal("call Carol", Encoding.UTF8.GetString(content.ToArray()));
        }
    }
}
