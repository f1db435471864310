namespace MeasurementCommon.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Message {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Message() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("MeasurementCommon.Resources.Message", typeof(Message).Assembly);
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
        
        public static string Common_MissingValue {
            get {
                return ResourceManager.GetString("Common_MissingValue", resourceCulture);
            }
        }
        
        public static string Common_MultipleAssetsFound {
            get {
                return ResourceManager.GetString("Common_MultipleAssetsFound", resourceCulture);
            }
        }
        
        public static string Common_Order_Placeholder {
            get {
                return ResourceManager.GetString("Common_Order_Placeholder", resourceCulture);
            }
        }
        
        public static string Common_SearchClientAssets_NoAssetsFound {
            get {
                return ResourceManager.GetString("Common_SearchClientAssets_NoAssetsFound", resourceCulture);
            }
        }
        
        public static string CompanyManager_Tool_InvalidTools {
            get {
                return ResourceManager.GetString("CompanyManager_Tool_InvalidTools", resourceCulture);
            }
        }
        
        public static string FulfillmentInterface_ThisReferenceStandardsBelongToAnotherOrderItem {
            get {
                return ResourceManager.GetString("FulfillmentInterface_ThisReferenceStandardsBelongToAnotherOrderItem", resourceCulture);
            }
        }
        
        public static string Measurement_ApplySpecification_AsRangeNotApplied {
            get {
                return ResourceManager.GetString("Measurement_ApplySpecification_AsRangeNotApplied", resourceCulture);
            }
        }
        
        public static string Measurement_ApplySpecification_ForceNotApplied {
            get {
                return ResourceManager.GetString("Measurement_ApplySpecification_ForceNotApplied", resourceCulture);
            }
        }
        
        public static string Measurement_ApplySpecification_MultipleSpecificationsFound {
            get {
                return ResourceManager.GetString("Measurement_ApplySpecification_MultipleSpecificationsFound", resourceCulture);
            }
        }
        
        public static string Measurement_ApplySpecification_NotApplied {
            get {
                return ResourceManager.GetString("Measurement_ApplySpecification_NotApplied", resourceCulture);
            }
        }
        
        public static string Measurement_ApplySpecification_PartiallyApplied {
            get {
                return ResourceManager.GetString("Measurement_ApplySpecification_PartiallyApplied", resourceCulture);
            }
        }
        
        public static string Measurement_ApplySpecification_SpecificationsNotFound {
            get {
                return ResourceManager.GetString("Measurement_ApplySpecification_SpecificationsNotFound", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_DateIsRequired {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_DateIsRequired", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_DropDownListDoesNotContainsThisValue {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_DropDownListDoesNotContainsThisValue", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_IntegerIsOutOfValidRange {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_IntegerIsOutOfValidRange", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_InvalidDate {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_InvalidDate", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_InvalidRange {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_InvalidRange", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_InvalidValue {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_InvalidValue", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_LookupDoesNotContainsThisValue {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_LookupDoesNotContainsThisValue", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_LookupListHasDuplicateText {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_LookupListHasDuplicateText", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_LookupListHasDuplicateValues {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_LookupListHasDuplicateValues", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_LookupListIsEmpty {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_LookupListIsEmpty", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_LookupListWithoutText {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_LookupListWithoutText", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_LookupListWithoutValue {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_LookupListWithoutValue", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_NumberIsOutOfValidRange {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_NumberIsOutOfValidRange", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_NumberIsRequired {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_NumberIsRequired", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_StringIsRequired {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_StringIsRequired", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_StringLengthDoesNotMatchTheValidValue {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_StringLengthDoesNotMatchTheValidValue", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_ValidValueHasToBeAboveZero {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_ValidValueHasToBeAboveZero", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_ValidValueHasToBeInteger {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_ValidValueHasToBeInteger", resourceCulture);
            }
        }
        
        public static string MeasurementField_Validation_ValidValueHasToBeNumber {
            get {
                return ResourceManager.GetString("MeasurementField_Validation_ValidValueHasToBeNumber", resourceCulture);
            }
        }
        
        public static string NotFoundException_ConditionFactor_Not_Found {
            get {
                return ResourceManager.GetString("NotFoundException_ConditionFactor_Not_Found", resourceCulture);
            }
        }
        
        public static string NotFoundException_Measurement_Not_Found {
            get {
                return ResourceManager.GetString("NotFoundException_Measurement_Not_Found", resourceCulture);
            }
        }
        
        public static string NotFoundException_MeasurementBatch_Not_FoundId {
            get {
                return ResourceManager.GetString("NotFoundException_MeasurementBatch_Not_FoundId", resourceCulture);
            }
        }
        
        public static string NotFoundException_MeasurementField_Not_Found {
            get {
                return ResourceManager.GetString("NotFoundException_MeasurementField_Not_Found", resourceCulture);
            }
        }
        
        public static string NotFoundException_MeasurementPoint_Not_Found {
            get {
                return ResourceManager.GetString("NotFoundException_MeasurementPoint_Not_Found", resourceCulture);
            }
        }
        
        public static string NotFoundException_MeasurementSet_Not_Found {
            get {
                return ResourceManager.GetString("NotFoundException_MeasurementSet_Not_Found", resourceCulture);
            }
        }
        
        public static string NotFoundException_MeasurementTool_Not_Found {
            get {
                return ResourceManager.GetString("NotFoundException_MeasurementTool_Not_Found", resourceCulture);
            }
        }
        
        public static string SelectSpecification_AsFoundSpecification {
            get {
                return ResourceManager.GetString("SelectSpecification_AsFoundSpecification", resourceCulture);
            }
        }
        
        public static string SelectSpecification_AsLeftSpecification {
            get {
                return ResourceManager.GetString("SelectSpecification_AsLeftSpecification", resourceCulture);
            }
        }
        
        public static string SelectSpecification_LastUsed {
            get {
                return ResourceManager.GetString("SelectSpecification_LastUsed", resourceCulture);
            }
        }
        
        public static string ServiceMeasurement_InvalidMeasurementPoints {
            get {
                return ResourceManager.GetString("ServiceMeasurement_InvalidMeasurementPoints", resourceCulture);
            }
        }
        
        public static string Tools_NotFound {
            get {
                return ResourceManager.GetString("Tools_NotFound", resourceCulture);
            }
        }
    }
}
