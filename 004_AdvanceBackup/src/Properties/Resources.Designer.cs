namespace AdvanceBackup.Properties {

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class Resources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources() {
    }
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            if (object.ReferenceEquals(resourceMan, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AdvanceBackup.Properties.Resources", typeof(Resources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            resourceCulture = value;
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_ico_loginrefresh_click {
        get {
            object obj = ResourceManager.GetObject("ib_ico_loginrefresh_click", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_ico_loginrefresh_hover {
        get {
            object obj = ResourceManager.GetObject("ib_ico_loginrefresh_hover", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_ico_loginrefresh_normal {
        get {
            object obj = ResourceManager.GetObject("ib_ico_loginrefresh_normal", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_miniarrow {
        get {
            object obj = ResourceManager.GetObject("ib_miniarrow", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_serverico_backup {
        get {
            object obj = ResourceManager.GetObject("ib_serverico_backup", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_serverico_backup_clk {
        get {
            object obj = ResourceManager.GetObject("ib_serverico_backup_clk", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_serverico_backup_ovr {
        get {
            object obj = ResourceManager.GetObject("ib_serverico_backup_ovr", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_serverico_restore {
        get {
            object obj = ResourceManager.GetObject("ib_serverico_restore", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_serverico_restore_clk {
        get {
            object obj = ResourceManager.GetObject("ib_serverico_restore_clk", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ib_serverico_restore_ovr {
        get {
            object obj = ResourceManager.GetObject("ib_serverico_restore_ovr", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_btn_big_clk {
        get {
            object obj = ResourceManager.GetObject("ide_btn_big_clk", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_btn_big_nor {
        get {
            object obj = ResourceManager.GetObject("ide_btn_big_nor", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_btn_big_ovr {
        get {
            object obj = ResourceManager.GetObject("ide_btn_big_ovr", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_btn_medium_clk {
        get {
            object obj = ResourceManager.GetObject("ide_btn_medium_clk", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_btn_medium_nor {
        get {
            object obj = ResourceManager.GetObject("ide_btn_medium_nor", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_btn_medium_ovr {
        get {
            object obj = ResourceManager.GetObject("ide_btn_medium_ovr", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_btn_small_clk {
        get {
            object obj = ResourceManager.GetObject("ide_btn_small_clk", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_btn_small_nor {
        get {
            object obj = ResourceManager.GetObject("ide_btn_small_nor", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_btn_small_ovr {
        get {
            object obj = ResourceManager.GetObject("ide_btn_small_ovr", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_cbt_tooltip {
        get {
            object obj = ResourceManager.GetObject("ide_cbt_tooltip", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_connecting2 {
        get {
            object obj = ResourceManager.GetObject("ide_connecting2", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_help12_1 {
        get {
            object obj = ResourceManager.GetObject("ide_help12_1", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_msgbox_hedbg {
        get {
            object obj = ResourceManager.GetObject("ide_msgbox_hedbg", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ide_pic_Close {
        get {
            object obj = ResourceManager.GetObject("ide_pic_Close", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ids_btn_serverlogin_click {
        get {
            object obj = ResourceManager.GetObject("ids_btn_serverlogin_click", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ids_btn_serverlogin_hover {
        get {
            object obj = ResourceManager.GetObject("ids_btn_serverlogin_hover", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap ids_btn_serverlogin_normal {
        get {
            object obj = ResourceManager.GetObject("ids_btn_serverlogin_normal", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap whitedownarrow_nor {
        get {
            object obj = ResourceManager.GetObject("whitedownarrow_nor", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static global::System.Drawing.Bitmap whitedownarrow_ovr {
        get {
            object obj = ResourceManager.GetObject("whitedownarrow_ovr", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
}
}
