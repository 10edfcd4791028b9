/*
 * Holds the main form's settings, flags and events that other code reads or sets, mostly as plain
 * backing-field or auto properties. Members that read form state check InvokeRequired, because
 * WinForms controls may only be touched on the thread that created them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IDComponent.Utility;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        public System.DateTime SnapShotEndDate { get; set; }

        /// <summary>
        /// Static, so it reports one running flag shared by every instance of the form.
        /// </summary>
        public static bool IsSchBackupRunning
        {
            get
            {
                return Main_UI.bSchBackupIsRunning;
            }
        }

        public event EventHandler ShowRestoreTabLocal;

        public event EventHandler ShowRestoreTab;
        public string searchPath
        {
            get
            {
                return m_SreachPath;
            }
            set
            {
                m_SreachPath=value;
            }
        }

        public bool IsNoMirrorPath()
        {
            if (base.InvokeRequired)
            {
                // Off the UI thread, the call re-enters itself through Invoke so the field is read
                // on the UI thread.
                return (bool)base.Invoke(new Main_UI.delMirrorPath(this.IsNoMirrorPath));
            }
            return _NoMirrorPath;
        }

        public string GetNoMirrorPath()
        {
            if (base.InvokeRequired)
                return "";
            return "";
        }

        [Category("Boolean"), Description("Snapshots toggle"), DefaultValue("False")]
        public bool IsSnapshotsEnabled
        {
            get;
            set;
        }

        public bool IsLocalTreeview
        {
            get
            {
                // From another thread this returns false without reading the control, so a caller
                // there cannot tell a local tree from a thread mismatch.
                if (this.cmbbox_RestoreTreeType.InvokeRequired)
                {
                    return false;
                }
                // Index 1 of the combo box selects the local tree, and any other index does not.
                return this.cmbbox_RestoreTreeType.SelectedIndex == 1;
            }
            set
            {
                // True selects index 1 and false selects index 0.
                if (value)
                {
                    this.cmbbox_RestoreTreeType.SelectedIndex = 1;
                    return;
                }
                this.cmbbox_RestoreTreeType.SelectedIndex = 0;
            }
        }

        public string PrevUser
        {
            get
            {
                return this._prevuser;
            }
            set
            {
                this._prevuser = value;
            }
        }

        public int nPvtRetryCnt { get; set; }

        [DefaultValue("False"), Category("Boolean")]
        public bool IsForcedLogin
        {
            get;
            set;
        }

        [DefaultValue("False"), Category("Boolean")]
        public bool IsSubAccount
        {
            get;
            set;
        }

        public event EventHandler<Util.UpdateStatusEventArgs> UpdateSaveStatus;
    }
}
