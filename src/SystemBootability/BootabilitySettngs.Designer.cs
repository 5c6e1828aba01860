namespace SystemMigrator.SystemBootability {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class BootabilitySettngs : global::System.Configuration.ApplicationSettingsBase {
        
        private static BootabilitySettngs defaultInstance = ((BootabilitySettngs)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new BootabilitySettngs())));
        
        public static BootabilitySettngs Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BootabilityProcessActive {
            get {
                return ((bool)(this["BootabilityProcessActive"]));
            }
            set {
                this["BootabilityProcessActive"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BootPartitionMountedManually {
            get {
                return ((bool)(this["BootPartitionMountedManually"]));
            }
            set {
                this["BootPartitionMountedManually"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint BootPartitionId {
            get {
                return ((uint)(this["BootPartitionId"]));
            }
            set {
                this["BootPartitionId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint SystemPartitionId {
            get {
                return ((uint)(this["SystemPartitionId"]));
            }
            set {
                this["SystemPartitionId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint DestinationDiskId {
            get {
                return ((uint)(this["DestinationDiskId"]));
            }
            set {
                this["DestinationDiskId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public char BootPartitionMountedLetter {
            get {
                return ((char)(this["BootPartitionMountedLetter"]));
            }
            set {
                this["BootPartitionMountedLetter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SystemPartitionMountPath {
            get {
                return ((string)(this["SystemPartitionMountPath"]));
            }
            set {
                this["SystemPartitionMountPath"] = value;
            }
        }
    }
}
