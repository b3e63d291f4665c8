/*
 * Typed wrapper over .NET application settings, exposed through one shared instance from Default.
 * Every property reads and writes the base indexer under a key equal to its own name. Unsaved or
 * missing values fall back to the value in the DefaultSettingValue attribute, and the
 * UserScopedSetting attribute makes each value storable per user.
 */
namespace FenroTor.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once by the static initializer and wrapped by Synchronized, so all threads share
        /// one instance that serializes access to the values.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Returns that same instance on every call.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Starting page for the application. The key string in the getter and setter must match
        /// the property name, or the attribute default is not tied to it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.vendor.example/vtax/index_pc.html")]
        public string DefaultPage {
            get {
                return ((string)(this["DefaultPage"]));
            }
            set {
                this["DefaultPage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.etax-gd.gov.cn/sso/login?service=https://www.etax-gd.gov.cn/xxmh/html" +
            "/index_login.html?bszmFrom=1&t=1552975249125")]
        public string DZSWJ_URL {
            get {
                return ((string)(this["DZSWJ_URL"]));
            }
            set {
                this["DZSWJ_URL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.gd-n-tax.gov.cn/gdsw/zhhqsw/zhhqsw_index.shtml")]
        public string HQGZH_URL {
            get {
                return ((string)(this["HQGZH_URL"]));
            }
            set {
                this["HQGZH_URL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.vendor.example/vtax/index_sq.html#/yhzc")]
        public string TZ_URL {
            get {
                return ((string)(this["TZ_URL"]));
            }
            set {
                this["TZ_URL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://yscportal.gdds.tax.cn/")]
        public string BZSM_URL {
            get {
                return ((string)(this["BZSM_URL"]));
            }
            set {
                this["BZSM_URL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("vendor.example")]
        public string RDS_Domain {
            get {
                return ((string)(this["RDS_Domain"]));
            }
            set {
                this["RDS_Domain"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.vendor.example/vtax/index_sq.html#/yhzc")]
        public string ZC_URL {
            get {
                return ((string)(this["ZC_URL"]));
            }
            set {
                this["ZC_URL"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://zhmtax.gdltax.gov.cn/hqvtax/r.asyn")]
        public string DMZ_SERVER_URL {
            get {
                return ((string)(this["DMZ_SERVER_URL"]));
            }
            set {
                this["DMZ_SERVER_URL"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsDebug {
            get {
                return ((bool)(this["IsDebug"]));
            }
            set {
                this["IsDebug"] = value;
            }
        }
    }
}
