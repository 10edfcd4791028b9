// Stand-in for the EWS Managed API folder types (Microsoft.Exchange.WebServices.Data, not served):
// Folder, FolderId, the views and the search results, over the folders of MailboxStore.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName
    {
        MsgFolderRoot
    }

    /// <summary>
    /// Names a folder: a well-known folder of a mailbox, or a folder by its unique id.
    /// </summary>
    public class FolderId
    {
        public FolderId(WellKnownFolderName folderName, Mailbox mailbox)
        {
            FolderName = folderName;
            Mailbox = mailbox;
        }

        internal FolderId(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        internal WellKnownFolderName FolderName { get; private set; }

        internal Mailbox Mailbox { get; private set; }

        internal string UniqueId { get; private set; }

        public override string ToString()
        {
            return UniqueId ?? FolderName.ToString();
        }
    }

    /// <summary>
    /// A mail folder of a mailbox.
    /// </summary>
    public class Folder
    {
        private readonly ExchangeService service;
        private string path;

        public Folder(ExchangeService service)
        {
            this.service = service;
        }

        public static Folder Bind(ExchangeService service, FolderId id)
        {
            service.Trace("GetFolder", id.ToString());
            Folder folder = new Folder(service);
            folder.path = service.Store.FolderPath(id);
            folder.Load();
            return folder;
        }

        public FolderId Id { get; private set; }

        public string DisplayName { get; set; }

        public string FolderClass { get; set; }

        public int ChildFolderCount
        {
            get { return path == null ? 0 : Directory.GetDirectories(path).Length; }
        }

        /// <summary>
        /// Reads the folder's name and class again from the store.
        /// </summary>
        public void Load()
        {
            if (path == null)
            {
                throw new InvalidOperationException("This service object doesn't have an ID.");
            }
            MailboxStore.ReadFolder(path, out string displayName, out string folderClass);
            DisplayName = displayName;
            FolderClass = folderClass;
            Id = service.Store.FolderIdOf(path);
        }

        /// <summary>
        /// Creates this new folder under <paramref name="parentFolderId"/>.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            service.Trace("CreateFolder", DisplayName);
            if (path != null)
            {
                throw new InvalidOperationException("This operation can't be performed because this service object already has an ID.");
            }
            string parent = service.Store.FolderPath(parentFolderId);
            string newPath = Path.Combine(parent, MailboxStore.DirectoryName(DisplayName));
            if (Directory.Exists(newPath))
            {
                // This stub throws InvalidOperationException for a name already in use, whereas
                // EWS reports the folder-exists error as a ServiceResponseException.
                throw new InvalidOperationException("A folder with the specified name already exists.");
            }
            Directory.CreateDirectory(newPath);
            MailboxStore.WriteFolder(newPath, DisplayName, FolderClass ?? "IPF.Note");
            path = newPath;
            Load();
        }

        public void Save(WellKnownFolderName parentFolderName)
        {
            Save(new FolderId(parentFolderName, null));
        }

        /// <summary>
        /// One page of the folder's items, in the order of their files.
        /// </summary>
        public FindItemsResults<Item> FindItems(ItemView view)
        {
            service.Trace("FindItem", DisplayName);
            string[] files = Directory.GetFiles(path, "*" + MailboxStore.ItemExtension).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            List<Item> page = files.Skip(view.Offset).Take(view.PageSize).Select(f => Item.Load(service, f)).ToList();
            return new FindItemsResults<Item>(page, view.Offset + page.Count < files.Length);
        }

        public FindFoldersResults FindFolders(FolderView view)
        {
            service.Trace("FindFolder", DisplayName);
            List<Folder> folders = new List<Folder>();
            // Only the first PageSize direct children are returned. Unlike EWS, the view has no
            // offset and the results carry no MoreAvailable, so folders past the first page can't
            // be reached.
            foreach (string child in Directory.GetDirectories(path).OrderBy(d => d, StringComparer.Ordinal).Take(view.PageSize))
            {
                Folder folder = new Folder(service);
                folder.path = child;
                folder.Load();
                folders.Add(folder);
            }
            return new FindFoldersResults(folders);
        }
    }

    public enum OffsetBasePoint
    {
        Beginning
    }

    /// <summary>
    /// A page of items: its size and its offset from the first item.
    /// </summary>
    public class ItemView
    {
        public ItemView(int pageSize)
        {
            PageSize = pageSize;
        }

        public ItemView(int pageSize, int offset, OffsetBasePoint offsetBasePoint)
        {
            PageSize = pageSize;
            // The offsetBasePoint argument is ignored, so the offset always counts from the first
            // item; EWS also accepts End, which counts from the last item.
            Offset = offset;
        }

        internal int PageSize { get; private set; }

        public int Offset { get; set; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        internal int PageSize { get; private set; }
    }

    public class FindItemsResults<TItem> : IEnumerable<TItem> where TItem : Item
    {
        internal FindItemsResults(IList<TItem> items, bool moreAvailable)
        {
            Items = new Collection<TItem>(items);
            MoreAvailable = moreAvailable;
        }

        public Collection<TItem> Items { get; private set; }

        public bool MoreAvailable { get; private set; }

        public IEnumerator<TItem> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        internal FindFoldersResults(IList<Folder> folders)
        {
            Folders = new Collection<Folder>(folders);
        }

        public Collection<Folder> Folders { get; private set; }

        public IEnumerator<Folder> GetEnumerator()
        {
            return Folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
