#pragma warning disable 1591

namespace CALRATOR.ModBusAPI.Forms.Properties {
    
    
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CALRATOR.ModBusAPI.Forms.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        
        internal static string FormEditVariableValue_compareSettings {
            get {
                return ResourceManager.GetString("FormEditVariableValue_compareSettings", resourceCulture);
            }
        }
        
        internal static string sAccept {
            get {
                return ResourceManager.GetString("sAccept", resourceCulture);
            }
        }
        
        internal static string sAdd {
            get {
                return ResourceManager.GetString("sAdd", resourceCulture);
            }
        }
        
        internal static string sCancel {
            get {
                return ResourceManager.GetString("sCancel", resourceCulture);
            }
        }
        
        internal static string sCoils {
            get {
                return ResourceManager.GetString("sCoils", resourceCulture);
            }
        }
        
        internal static string sConflictOperateOfSlaveDevice {
            get {
                return ResourceManager.GetString("sConflictOperateOfSlaveDevice", resourceCulture);
            }
        }
        
        internal static string sDesignMode {
            get {
                return ResourceManager.GetString("sDesignMode", resourceCulture);
            }
        }
        
        internal static string sDiscreteInputs {
            get {
                return ResourceManager.GetString("sDiscreteInputs", resourceCulture);
            }
        }
        
        internal static string sEdit {
            get {
                return ResourceManager.GetString("sEdit", resourceCulture);
            }
        }
        
        internal static string sEditDateTimeVariable {
            get {
                return ResourceManager.GetString("sEditDateTimeVariable", resourceCulture);
            }
        }
        
        internal static string sEditNumericVariable {
            get {
                return ResourceManager.GetString("sEditNumericVariable", resourceCulture);
            }
        }
        
        internal static string sEditSlaveDeviceNewDevice {
            get {
                return ResourceManager.GetString("sEditSlaveDeviceNewDevice", resourceCulture);
            }
        }
        
        internal static string sEditSlaveDeviceSettings {
            get {
                return ResourceManager.GetString("sEditSlaveDeviceSettings", resourceCulture);
            }
        }
        
        internal static string sGatewayControls {
            get {
                return ResourceManager.GetString("sGatewayControls", resourceCulture);
            }
        }
        
        internal static string sHoldingRegisters {
            get {
                return ResourceManager.GetString("sHoldingRegisters", resourceCulture);
            }
        }
        
        internal static string sInputRegisters {
            get {
                return ResourceManager.GetString("sInputRegisters", resourceCulture);
            }
        }
        
        internal static string sModBusTCPGatewayNonStarted {
            get {
                return ResourceManager.GetString("sModBusTCPGatewayNonStarted", resourceCulture);
            }
        }
        
        internal static string sModBusTCPGatewayReady {
            get {
                return ResourceManager.GetString("sModBusTCPGatewayReady", resourceCulture);
            }
        }
        
        internal static string sModBusTCPGatewayStarting {
            get {
                return ResourceManager.GetString("sModBusTCPGatewayStarting", resourceCulture);
            }
        }
        
        internal static string sModBusTCPGatewayStopping {
            get {
                return ResourceManager.GetString("sModBusTCPGatewayStopping", resourceCulture);
            }
        }
        
        internal static string sRemove {
            get {
                return ResourceManager.GetString("sRemove", resourceCulture);
            }
        }
        
        internal static string sSlaveDeviceIsOperate {
            get {
                return ResourceManager.GetString("sSlaveDeviceIsOperate", resourceCulture);
            }
        }
        
        internal static string sStart {
            get {
                return ResourceManager.GetString("sStart", resourceCulture);
            }
        }
        
        internal static string sStarting {
            get {
                return ResourceManager.GetString("sStarting", resourceCulture);
            }
        }
        
        internal static string sStop {
            get {
                return ResourceManager.GetString("sStop", resourceCulture);
            }
        }
        
        internal static string sStopping {
            get {
                return ResourceManager.GetString("sStopping", resourceCulture);
            }
        }
        
        internal static string sTableOfSlaveDevices {
            get {
                return ResourceManager.GetString("sTableOfSlaveDevices", resourceCulture);
            }
        }
        
        internal static string sTableOfSlaveDevicesWithEdit {
            get {
                return ResourceManager.GetString("sTableOfSlaveDevicesWithEdit", resourceCulture);
            }
        }
        
        internal static string sTableOfTransports {
            get {
                return ResourceManager.GetString("sTableOfTransports", resourceCulture);
            }
        }
        
        internal static string sTableOfTransportsWithEdit {
            get {
                return ResourceManager.GetString("sTableOfTransportsWithEdit", resourceCulture);
            }
        }
        
        internal static string sTableOfVariables {
            get {
                return ResourceManager.GetString("sTableOfVariables", resourceCulture);
            }
        }
        
        internal static string sTableOfVariablesWithEdit {
            get {
                return ResourceManager.GetString("sTableOfVariablesWithEdit", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
