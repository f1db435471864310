namespace ServiceOrderCommon.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Message {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Message() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ServiceOrderCommon.Resources.Message", typeof(Message).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AssetManager_Tool_SN {
            get {
                return ResourceManager.GetString("AssetManager_Tool_SN", resourceCulture);
            }
        }

        public static string AssetManager_Tool_Tag {
            get {
                return ResourceManager.GetString("AssetManager_Tool_Tag", resourceCulture);
            }
        }

        public static string Common_AuthorizationFailureAjax {
            get {
                return ResourceManager.GetString("Common_AuthorizationFailureAjax", resourceCulture);
            }
        }

        public static string CompanyManager_ServiceOrder_CustomerTaxExcempt {
            get {
                return ResourceManager.GetString("CompanyManager_ServiceOrder_CustomerTaxExcempt", resourceCulture);
            }
        }

        public static string CompanyManager_ServiceOrder_ServiceSiteIsNoConfigured {
            get {
                return ResourceManager.GetString("CompanyManager_ServiceOrder_ServiceSiteIsNoConfigured", resourceCulture);
            }
        }

        public static string CompanyManager_ServiceOrder_TaxesTotalIsSetTo {
            get {
                return ResourceManager.GetString("CompanyManager_ServiceOrder_TaxesTotalIsSetTo", resourceCulture);
            }
        }

        public static string CompanyManager_Tool_EquipmentId {
            get {
                return ResourceManager.GetString("CompanyManager_Tool_EquipmentId", resourceCulture);
            }
        }

        public static string EntityChangeLogs_OrderCompleteReason {
            get {
                return ResourceManager.GetString("EntityChangeLogs_OrderCompleteReason", resourceCulture);
            }
        }

        public static string LightManager_OrderItem_WorkStatus_Completed {
            get {
                return ResourceManager.GetString("LightManager_OrderItem_WorkStatus_Completed", resourceCulture);
            }
        }

        public static string LightManager_OrderItem_WorkStatus_Delayed {
            get {
                return ResourceManager.GetString("LightManager_OrderItem_WorkStatus_Delayed", resourceCulture);
            }
        }

        public static string LightManager_OrderItem_WorkStatus_InProgress {
            get {
                return ResourceManager.GetString("LightManager_OrderItem_WorkStatus_InProgress", resourceCulture);
            }
        }

        public static string LightManager_OrderItem_WorkStatus_Locked {
            get {
                return ResourceManager.GetString("LightManager_OrderItem_WorkStatus_Locked", resourceCulture);
            }
        }

        public static string LightManager_OrderItem_WorkStatus_New {
            get {
                return ResourceManager.GetString("LightManager_OrderItem_WorkStatus_New", resourceCulture);
            }
        }

        public static string LightManager_OrderItem_WorkStatus_Pending {
            get {
                return ResourceManager.GetString("LightManager_OrderItem_WorkStatus_Pending", resourceCulture);
            }
        }

        public static string LightManager_OrderItem_WorkStatus_Withdrawn {
            get {
                return ResourceManager.GetString("LightManager_OrderItem_WorkStatus_Withdrawn", resourceCulture);
            }
        }

        public static string NotFoundException_ServiceOrder_Not_Found {
            get {
                return ResourceManager.GetString("NotFoundException_ServiceOrder_Not_Found", resourceCulture);
            }
        }

        public static string ServiceOrder_ServiceProviderNotExists {
            get {
                return ResourceManager.GetString("ServiceOrder_ServiceProviderNotExists", resourceCulture);
            }
        }
    }
}
