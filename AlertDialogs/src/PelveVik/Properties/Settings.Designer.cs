namespace PelveVik.Properties {
    using AlertDialogs;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string Usuario {
            get {
                return ((string)(this[StringTable.Get(2258)]));
            }
            set {
                this[StringTable.Get(2258)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Senha {
            get {
                return ((string)(this[StringTable.Get(2273)]));
            }
            set {
                this[StringTable.Get(2273)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public long idEmpresaLocalRevelacao {
            get {
                return ((long)(this[StringTable.Get(2284)]));
            }
            set {
                this[StringTable.Get(2284)] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool mostrarRelatorio {
            get {
                return ((bool)(this[StringTable.Get(2331)]));
            }
            set {
                this[StringTable.Get(2331)] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool utilizarAnimacoes {
            get {
                return ((bool)(this[StringTable.Get(2364)]));
            }
            set {
                this[StringTable.Get(2364)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool mostrarRelatorioFinalizacao {
            get {
                return ((bool)(this[StringTable.Get(2399)]));
            }
            set {
                this[StringTable.Get(2399)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool abrirEmTelaCheia {
            get {
                return ((bool)(this[StringTable.Get(2454)]));
            }
            set {
                this[StringTable.Get(2454)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool utilizarBackground {
            get {
                return ((bool)(this[StringTable.Get(2487)]));
            }
            set {
                this[StringTable.Get(2487)] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool mostrarAlertaEdicao {
            get {
                return ((bool)(this[StringTable.Get(2524)]));
            }
            set {
                this[StringTable.Get(2524)] = value;
            }
        }
    }
}
