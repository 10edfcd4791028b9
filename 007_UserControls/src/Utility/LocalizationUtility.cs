/*
 * Localizes WinForms UI from a shared resource manager. RenderControls walks a control tree and
 * replaces text, tooltips, images, tab titles and list view column headers with resources keyed by
 * control names or by Tag values. String keys are uppercased before lookup, and an empty or failed
 * lookup leaves the designer value in place. The root control's Tag is stamped with the chosen
 * language so that a repeat call for the same language skips its children. GetLocalizedMessage
 * falls back to the values of MKeys fields when no resource exists.
 */
using System;
using IDComponent.AppResource;
using IDComponent.Localization;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;

namespace UserControls.Utility
{
    public class LocalizationUtility
    {
        #region Private Members
        /// <summary>
        /// List of Supported Localization types
        /// </summary>
        static List<Type> lstLocalizationSupportedTypes = new List<Type>() {
            typeof(UserControl),
            typeof(Label),
            typeof(LinkLabel),
            typeof(Button),
            typeof(PictureBox),
            typeof(ToolStripMenuItem),
            typeof(CheckBox),
            typeof(RadioButton)
        };
        #endregion

        #region Public Methods
        /// <summary>
        /// Render ContextMenu Controls
        /// </summary>
        /// <param name="control">ContextMenu control</param>
        public static void RenderContextMenuControls(ContextMenuStrip control)
        {
            string itemName = string.Empty;
            // Menu items get text from their Name and a tooltip from their Tag. Submenus are
            // handled through RenderToolStripMenuItems, which visits only their direct
            // DropDownItems.
            foreach (var item in control.Items)
            {
                if (item is ToolStripMenuItem)
                {
                    var tmpmenuItem = (ToolStripMenuItem)item;
                    if (tmpmenuItem.DropDownItems.Count > 0)
                    {
                        RenderToolStripMenuItems(tmpmenuItem);
                    }
                    itemName = GetLocalizationString(tmpmenuItem.Name);
                    if (!string.IsNullOrEmpty(itemName))
                    {
                        tmpmenuItem.Text = itemName;
                    }
                    // The Tag holds the tooltip's resource key. The tooltip is assigned whatever
                    // the lookup returns, including an empty or null string.
                    if (tmpmenuItem.Tag != null && !string.IsNullOrEmpty(tmpmenuItem.Tag.ToString()))
                    {
                        tmpmenuItem.ToolTipText = GetLocalizationString(tmpmenuItem.Tag.ToString());
                    }
                }
                // Hosted controls such as a text box in a menu receive only a tooltip, read
                // through their Tag, and no text.
                if (item is ToolStripControlHost)
                {
                    var toolStripItem = item as ToolStripControlHost;
                    if (toolStripItem.Tag != null && !string.IsNullOrEmpty(toolStripItem.Tag.ToString()))
                    {
                        toolStripItem.ToolTipText = GetLocalizationString(toolStripItem.Tag.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Render ToolStripMenuItems Controls
        /// </summary>
        /// <param name="control">ToolStripMenuItem control</param>
        private static void RenderToolStripMenuItems(ToolStripMenuItem control)
        {
            string itemName = string.Empty;
            foreach (var DropDownItems in control.DropDownItems)
            {
                if (DropDownItems is ToolStripMenuItem)
                {
                    itemName = GetLocalizationString(((ToolStripMenuItem)DropDownItems).Name);
                    if (!string.IsNullOrEmpty(itemName))
                    {
                        ((ToolStripMenuItem)DropDownItems).Text = itemName;
                    }
                }
                // Every dropdown entry is cast to ToolStripItem, which separators also are, so any
                // entry with a Tag gets a localized tooltip.
                if (((ToolStripItem)DropDownItems).Tag != null && !string.IsNullOrEmpty(((ToolStripItem)DropDownItems).Tag.ToString()))
                {
                    ((ToolStripItem)DropDownItems).ToolTipText = GetLocalizationString(((ToolStripItem)DropDownItems).Tag.ToString());
                }
            }
        }

        /// <summary>
        /// Render TabPages Controls
        /// </summary>
        /// <param name="control"></param>
        private static void RenderTabPages(TabControl control)
        {
            // Tab titles are keyed by each TabPage's Name.
            foreach (TabPage page in control.TabPages)
            {
                var itemName = GetLocalizationString(page.Name);
                if (!string.IsNullOrEmpty(itemName))
                {
                    page.Text = itemName;
                }
            }
        }

        /// <summary>
        /// To remove extra characters.
        /// </summary>
        /// <param name="line">localize string</param>
        /// <returns></returns>
        public static string StripExtraNewLineChars(string line)
        {
            // Null passes through unchanged. Resource text holding the two-character sequences
            // backslash-r or backslash-n becomes real CR and LF, so a stored "A\nB" displays on
            // two lines.
            if (line == null)
            {
                return line;
            }
            return line.Replace(@"\r", "\r").Replace(@"\n", "\n");
        }

        /// <summary>
        /// Render Controls
        /// </summary>
        /// <param name="frmName">Control name</param>
        public static void RenderControls(Control frmName)
        {
            // The root's own context menu is re-rendered on every call, before the language check
            // below.
            if (frmName.ContextMenuStrip != null)
            {
                RenderContextMenuControls(frmName.ContextMenuStrip);
            }

            if (!(frmName.Tag != null && frmName.Tag.ToString() == LocalizationResourceManager.Instance.UserChosenLanguage))
            {
                foreach (var control in frmName.Controls)
                {
                    if (((Control)control).ContextMenuStrip != null)
                    {
                        RenderContextMenuControls(((Control)control).ContextMenuStrip);
                    }

                    if (control is TabControl)
                    {
                        RenderTabPages((TabControl)control);
                    }

                    // At this top level, a container is only recursed into and is never localized
                    // itself. IterateControls, by contrast, does both for nested controls.
                    if (((Control)control).HasChildren)
                    {
                        IterateControls(((Control)control));
                    }
                    else if (lstLocalizationSupportedTypes.Any(item => item == ((Control)control).GetType() || item == ((Control)control).GetType().BaseType))
                    {
                        setLocalizationValue((Control)control);
                    }
                }
                frmName.Tag = LocalizationResourceManager.Instance.UserChosenLanguage;
            }
        }
        #endregion

        #region Utility
        /// <summary>
        /// Iterate Controls
        /// </summary>
        /// <param name="parentControl">Control name</param>
        private static void IterateControls(Control parentControl)
        {
            // For each nested control, the order is: column headers, context menu, tab pages, its
            // own value, then recursion into its children.
            foreach (var control in parentControl.Controls)
            {
                // Column headers are keyed by ColumnHeader.Name, not by their current text.
                if (control is ListView)
                {
                    foreach (ColumnHeader columnHeader in ((ListView)control).Columns)
                    {
                        var itemName = GetLocalizationString(columnHeader.Name);
                        if (!string.IsNullOrEmpty(itemName))
                        {
                            columnHeader.Text = itemName;
                        }
                    }
                }

                if (((Control)control).ContextMenuStrip != null)
                {
                    RenderContextMenuControls(((Control)control).ContextMenuStrip);
                }
                if (control is TabControl)
                {
                    RenderTabPages((TabControl)control);
                }
                if (lstLocalizationSupportedTypes.Any(item => item == ((Control)control).GetType() || item == ((Control)control).GetType().BaseType))
                {
                    setLocalizationValue((Control)control);
                }
                if (((Control)control).HasChildren)
                {
                    IterateControls(((Control)control));
                }
            }
        }

        /// <summary>
        /// Set Localization for control
        /// </summary>
        /// <param name="control">Control name</param>
        private static void setLocalizationValue(Control control)
        {
            try
            {
                // A Button whose Tag trims to "img" gets an image looked up by its Name, and its
                // Text is left as it is.
                if (control is Button && ((Button)control).Tag != null && ((Button)control).Tag.ToString().Trim() == "img")
                {
                    var image = (Image)GetLocalizationObject(control.Name);
                    if (image != null)
                    {
                        ((Button)control).Image = image;
                    }
                }
                else if (control is PictureBox && ((PictureBox)control).Tag != null && !string.IsNullOrEmpty(((PictureBox)control).Tag.ToString()))
                {
                    // For a PictureBox, the Tag value itself is the image's resource key.
                    var image = (Image)GetLocalizationObject(((PictureBox)control).Tag.ToString());
                    if (image != null)
                    {
                        ((PictureBox)control).Image = image;
                    }
                }
                else if (control is TabControlEx)
                {
                    // The Image property is found by reflection at run time. If the type has no
                    // such property, the resource is ignored.
                    var image = (Image)GetLocalizationObject(control.Name);
                    if (image != null)
                    {
                        var imageProperty = control.GetType().GetProperty("Image");
                        if (imageProperty != null)
                        {
                            imageProperty.SetValue(control, image, null);
                        }
                    }
                }
                else if (control is CustomButton)
                {
                    CustomButton ctrl = control as CustomButton;
                    var itemName = GetLocalizationString(control.Name);
                    if (!string.IsNullOrEmpty(itemName))
                    {
                        control.Text = itemName;
                    }
                    // The tooltip key is "TT_" plus the control's Name, uppercased on lookup; for
                    // example "btnSave" becomes "TT_BTNSAVE".
                    if (ctrl.HasToolTip)
                    {
                        itemName = GetLocalizationString("TT_" + control.Name);
                        if (!string.IsNullOrEmpty(itemName))
                        {
                            ctrl.ToolTipText = itemName;
                        }
                    }
                }
                else
                {
                    var itemName = GetLocalizationString(control.Name);
                    if (!string.IsNullOrEmpty(itemName))
                    {
                        control.Text = itemName;
                    }
                }
                // Invalidate forces a repaint with the new text or image. The catch below swallows
                // every exception, such as a resource that isn't an Image, and leaves the control
                // as it was.
                control.Invalidate();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Get Localization Object
        /// </summary>
        /// <param name="resourceKey">Resource Key</param>
        /// <returns>Localization Object</returns>
        public static object GetLocalizationObject(string resourceKey)
        {
            // Unlike string lookups, the key is used exactly as given, with no uppercasing. Any
            // failure returns null.
            object strResourceValue = null;
            try
            {
                strResourceValue = LocalizationResourceManager.Instance.resourceManager.GetObject(resourceKey);
            }
            catch
            {
            }
            return strResourceValue;
        }

        /// <summary>
        /// Get Localization String
        /// </summary>
        /// <param name="resourceKey">Resource Key</param>
        /// <returns>Localization string</returns>
        public static string GetLocalizationString(string resourceKey)
        {
            string strResourceValue = string.Empty;
            try
            {
                // A null or empty key skips the lookup and returns "". The key is uppercased, so
                // "lblTitle" is looked up as "LBLTITLE". A missing key yields null, which callers
                // treat like empty. Only MissingManifestResourceException is caught here, so other
                // exceptions reach the caller.
                if (!string.IsNullOrEmpty(resourceKey))
                {
                    strResourceValue = LocalizationResourceManager.Instance.resourceManager.GetString(resourceKey.ToUpper());
                }
                strResourceValue = StripExtraNewLineChars(strResourceValue);
            }
            catch (MissingManifestResourceException)
            {
            }
            return strResourceValue;
        }

        /// <summary>
        /// Get Summary Log dictonary
        /// </summary>
        /// <returns>dictonary</returns>
        public static Dictionary<string, string> GetLogSummaryKeys()
        {
            // Reads each public field of MKeys whose name starts with "MSG_LOG_" and maps the
            // field name to its value's ToString. GetValue(null) works only for static or const
            // fields. Field names are unique, so ToDictionary cannot meet a duplicate key.
            Type t = typeof(MKeys);
            return (from item in t.GetFields() where item.Name.StartsWith("MSG_LOG_") select item).ToDictionary(key => key.Name, value => (value.GetValue(null)).ToString());
        }

        /// <summary>
        /// Get Localized Message
        /// </summary>
        /// <param name="resourceKey">Resource Key</param>
        /// <returns>Localized message</returns>
        public static string GetLocalizedMessage(string resourceKey)
        {
            string strMessage = null;
            try
            {
                try
                {
                    if (!string.IsNullOrEmpty(resourceKey))
                    {
                        strMessage = LocalizationResourceManager.Instance.resourceManager.GetString(resourceKey.ToUpper());
                    }
                    strMessage = StripExtraNewLineChars(strMessage);
                }
                catch (MissingManifestResourceException)
                {
                }
                // The fallback applies when the resource is missing or empty. It takes the value
                // of the MKeys field whose name equals resourceKey exactly, as given and
                // case-sensitive, or null if none matches. Any other exception turns the result
                // into an empty string.
                if (string.IsNullOrEmpty(strMessage))
                {
                    Type t = typeof(MKeys);
                    strMessage = (from item in
                        (from field in t.GetFields() where field.Name == resourceKey select field)
                                  select item.GetValue(null).ToString()).FirstOrDefault();
                }
            }
            catch (Exception)
            {
                strMessage = string.Empty;
            }
            return strMessage;
        }
        #endregion
    }
}
