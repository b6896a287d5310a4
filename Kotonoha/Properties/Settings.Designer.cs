namespace Kotonoha.Properties
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)System.Configuration.SettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Black")]
        public System.Drawing.Color BackColor_CaptionWnd
        {
            get
            {
                return (System.Drawing.Color)this["BackColor_CaptionWnd"];
            }
            set
            {
                this["BackColor_CaptionWnd"] = value;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.Drawing.Color ForeColor_CaptionWnd
        {
            get
            {
                return (System.Drawing.Color)this["ForeColor_CaptionWnd"];
            }
            set
            {
                this["ForeColor_CaptionWnd"] = value;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string UserID
        {
            get
            {
                return (string)this["UserID"];
            }
            set
            {
                this["UserID"] = value;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string SharingUserData
        {
            get
            {
                return (string)this["SharingUserData"];
            }
            set
            {
                this["SharingUserData"] = value;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string UserIdentifer
        {
            get
            {
                return (string)this["UserIdentifer"];
            }
            set
            {
                this["UserIdentifer"] = value;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("ＭＳ ゴシック, 18pt")]
        public System.Drawing.Font DisplayFont
        {
            get
            {
                return (System.Drawing.Font)this["DisplayFont"];
            }
            set
            {
                this["DisplayFont"] = value;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("False")]
        public bool mnu_NomakeRubi
        {
            get
            {
                return (bool)this["mnu_NomakeRubi"];
            }
            set
            {
                this["mnu_NomakeRubi"] = value;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool mnu_NomakePict
        {
            get
            {
                return (bool)this["mnu_NomakePict"];
            }
            set
            {
                this["mnu_NomakePict"] = value;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool mnu_NotSendSpace
        {
            get
            {
                return (bool)this["mnu_NotSendSpace"];
            }
            set
            {
                this["mnu_NotSendSpace"] = value;
            }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool mnu_HideTimeLine
        {
            get
            {
                return (bool)this["mnu_HideTimeLine"];
            }
            set
            {
                this["mnu_HideTimeLine"] = value;
            }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool ApiEnabled
        {
            get
            {
                return (bool)this["ApiEnabled"];
            }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("8080")]
        public int ApiPort
        {
            get
            {
                return (int)this["ApiPort"];
            }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("5")]
        public int SeekSeconds
        {
            get
            {
                return (int)this["SeekSeconds"];
            }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("False")]
        public bool ApiAllowRemote
        {
            get
            {
                return (bool)this["ApiAllowRemote"];
            }
        }

        [System.Configuration.ApplicationScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string ApiToken
        {
            get
            {
                return (string)this["ApiToken"];
            }
        }
    }
}
