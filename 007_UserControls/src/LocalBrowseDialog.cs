/*
 * Two thin wrappers around SystemBrowseDialogForAdvanced: one passes false to the base constructor
 * and exposes the chosen folder's full path, the other passes true and exposes multi-select and
 * file-name results from inherited state.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace UserControls
{
	public class LocalFolderBrowseDialogForAdvanced : SystemBrowseDialogForAdvanced
	{
		public LocalFolderBrowseDialogForAdvanced()
			: base(false)
		{
		}

		public string SelectedFolder {
			get {
				// Dereferences the inherited folder field, so reading this before that field is
				// set throws a NullReferenceException.
				return this.folder.FullName;
			}
		}
	}

	public class LocalFileBrowseDialogForAdvanced : SystemBrowseDialogForAdvanced
	{
		public LocalFileBrowseDialogForAdvanced()
			: base(true)
		{
		}

		public bool IsMultiSelect {
			get {
				return this.IsMultiSelectEnabled;
			}

			set {
				this.IsMultiSelectEnabled = value;
			}
		}

		public string FileName {
			get {
				// The base qualifier reads the inherited FileName, which this read-only property
				// hides.
				return base.FileName;
			}
		}

		public List<string> FileNames {
			get {
				// Returns the inherited list itself, so changes made by callers affect the
				// dialog's own list.
				return this.fileNames;
			}
		}
	}
}
