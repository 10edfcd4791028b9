using System;
using System.Windows.Forms;
using UserControls;

namespace Backup.Controls
{
    /// <summary>
    /// Folder picker over one network share: the share the user signed in to through
    /// NetworkPathForBrowser is shown under "My Computer\Network\server\share" and its folders are
    /// read, when expanded, through the connected path (strNewUNC) in place of the one the user typed
    /// (strUserEnteredPath). The connections it uses are listed in NewUNCList and allUNCPaths for
    /// the caller to close.
    /// </summary>
    public class NetworkView : SystemBrowseDialog
    {
        private const string NetworkRoot = "My Computer\\Network\\";

        private string networkPath;

        public NetworkView(bool isFileBrowse, bool includeNetworkDrive, bool isMultiSelect)
            : base(isFileBrowse)
        {
            IncludeNetworkDrive = includeNetworkDrive;
            IsMultiSelectEnabled = isMultiSelect;
        }

        /// <summary>
        /// The share as the user typed it, e.g. "\\server\share".
        /// </summary>
        public static string strUserEnteredPath
        {
            get { return sUserEnteredUNC; }
            set { sUserEnteredUNC = value; }
        }

        /// <summary>
        /// The text above the tree.
        /// </summary>
        public string TitleMessage
        {
            get { return Caption; }
            set { Caption = value; }
        }

        /// <summary>
        /// The chosen folder as a network path, e.g. "\\server\share\dir"; "" when none is chosen.
        /// </summary>
        public string SelectedFolder
        {
            get
            {
                string path = FullPath ?? string.Empty;
                int index = path.IndexOf(NetworkRoot, StringComparison.OrdinalIgnoreCase);
                return index < 0 ? string.Empty : "\\\\" + path.Substring(index + NetworkRoot.Length);
            }
        }

        /// <summary>
        /// Shows the share "\\server\share" as the only branch of the tree, ready to expand.
        /// </summary>
        public void DrawNetworkTree(string uncPath)
        {
            networkPath = uncPath;
            string[] parts = (uncPath ?? string.Empty).Trim('\\').Split(new[] { '\\' }, 2);

            trvLocalReeview.Nodes.Clear();
            TreeNode root = trvLocalReeview.Nodes.Add("My Computer", "My Computer");
            // Nodes tagged true are already filled and are not read again when expanded.
            root.Tag = true;
            TreeNode network = root.Nodes.Add("Network", "Network");
            network.Tag = true;
            TreeNode server = network.Nodes.Add(parts[0], parts[0]);
            server.Tag = true;
            if (parts.Length > 1)
            {
                TreeNode share = server.Nodes.Add(parts[1], parts[1]);
                // The placeholder gives the share its expand glyph; expanding reads its folders.
                share.Nodes.Add("Folder");
            }
            root.Expand();
            network.Expand();
            server.Expand();
        }

        /// <summary>
        /// The base dialog fills the tree with this computer's drives when shown; the share is put
        /// back in their place.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (networkPath != null)
            {
                DrawNetworkTree(networkPath);
            }
        }
    }
}
