namespace Sydabex.Localization.Properties {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Sydabex.Localization.Properties.Resources", typeof(Resources).Assembly);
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

        public static string AddAssetToAgreementPopup_IncompatibleServicePlan {
            get {
                return ResourceManager.GetString("AddAssetToAgreementPopup_IncompatibleServicePlan", resourceCulture);
            }
        }

        public static string AddAssetToAgreementPopup_SelectServicePlan {
            get {
                return ResourceManager.GetString("AddAssetToAgreementPopup_SelectServicePlan", resourceCulture);
            }
        }

        public static string AssetManager_Tool_List_NextServiceDateNotValid {
            get {
                return ResourceManager.GetString("AssetManager_Tool_List_NextServiceDateNotValid", resourceCulture);
            }
        }

        public static string AssetManager_Tool_List_ReceivedDateNotValid {
            get {
                return ResourceManager.GetString("AssetManager_Tool_List_ReceivedDateNotValid", resourceCulture);
            }
        }

        public static string AssetPopup_AssetPopup_Add {
            get {
                return ResourceManager.GetString("AssetPopup_AssetPopup_Add", resourceCulture);
            }
        }

        public static string AssetPopup_AssetPopup_AlreadyAdded {
            get {
                return ResourceManager.GetString("AssetPopup_AssetPopup_AlreadyAdded", resourceCulture);
            }
        }

        public static string Batch_DeleteReasonMessage_ServiceComment {
            get {
                return ResourceManager.GetString("Batch_DeleteReasonMessage_ServiceComment", resourceCulture);
            }
        }

        public static string Batch_DeleteReasonMessage_ServiceCommentNotification {
            get {
                return ResourceManager.GetString("Batch_DeleteReasonMessage_ServiceCommentNotification", resourceCulture);
            }
        }

        public static string Charges_CommonStatusChanged {
            get {
                return ResourceManager.GetString("Charges_CommonStatusChanged", resourceCulture);
            }
        }

        public static string Charges_PartsChargeValidation {
            get {
                return ResourceManager.GetString("Charges_PartsChargeValidation", resourceCulture);
            }
        }

        public static string Charges_RepairsChargeValidation {
            get {
                return ResourceManager.GetString("Charges_RepairsChargeValidation", resourceCulture);
            }
        }

        public static string Charges_ServiceChargeValidation {
            get {
                return ResourceManager.GetString("Charges_ServiceChargeValidation", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_DropDownListDoesNotContainsThisValue {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_DropDownListDoesNotContainsThisValue", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_InvalidDate {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_InvalidDate", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_InvalidDateTime {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_InvalidDateTime", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_InvalidRange {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_InvalidRange", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_InvalidValue {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_InvalidValue", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_ListMustContainParameters {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_ListMustContainParameters", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_NumberIsOutOfValidRange {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_NumberIsOutOfValidRange", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_ParameterHasToBeAboveZero {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_ParameterHasToBeAboveZero", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_ParameterHasToBeInteger {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_ParameterHasToBeInteger", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_ParameterHasToBeNumber {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_ParameterHasToBeNumber", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_StringLengthDoesNotMatchTheParameter {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_StringLengthDoesNotMatchTheParameter", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_ValueMustBeOf {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_ValueMustBeOf", resourceCulture);
            }
        }

        public static string ChecklistField_Validation_ValueMustBeWithNoMoreThan {
            get {
                return ResourceManager.GetString("ChecklistField_Validation_ValueMustBeWithNoMoreThan", resourceCulture);
            }
        }

        public static string Checklist_DocumentNotExist {
            get {
                return ResourceManager.GetString("Checklist_DocumentNotExist", resourceCulture);
            }
        }

        public static string ClientManager_Assets {
            get {
                return ResourceManager.GetString("ClientManager_Assets", resourceCulture);
            }
        }

        public static string ClientManager_CompaniesDeletionProcessingMessage {
            get {
                return ResourceManager.GetString("ClientManager_CompaniesDeletionProcessingMessage", resourceCulture);
            }
        }

        public static string ClientManager_Company {
            get {
                return ResourceManager.GetString("ClientManager_Company", resourceCulture);
            }
        }

        public static string ClientManager_InternalServiceOrders {
            get {
                return ResourceManager.GetString("ClientManager_InternalServiceOrders", resourceCulture);
            }
        }

        public static string ClientManager_MyOrders {
            get {
                return ResourceManager.GetString("ClientManager_MyOrders", resourceCulture);
            }
        }

        public static string ClientManager_Orders {
            get {
                return ResourceManager.GetString("ClientManager_Orders", resourceCulture);
            }
        }

        public static string ClientManager_SearchCompanyName {
            get {
                return ResourceManager.GetString("ClientManager_SearchCompanyName", resourceCulture);
            }
        }

        public static string ClientManager_SearchHint {
            get {
                return ResourceManager.GetString("ClientManager_SearchHint", resourceCulture);
            }
        }

        public static string Common_Ago {
            get {
                return ResourceManager.GetString("Common_Ago", resourceCulture);
            }
        }

        public static string Common_AirBuoyancy {
            get {
                return ResourceManager.GetString("Common_AirBuoyancy", resourceCulture);
            }
        }

        public static string Common_Alert {
            get {
                return ResourceManager.GetString("Common_Alert", resourceCulture);
            }
        }

        public static string Common_Altitude {
            get {
                return ResourceManager.GetString("Common_Altitude", resourceCulture);
            }
        }

        public static string Common_Android_InternalErrorSendReport {
            get {
                return ResourceManager.GetString("Common_Android_InternalErrorSendReport", resourceCulture);
            }
        }

        public static string Common_Any {
            get {
                return ResourceManager.GetString("Common_Any", resourceCulture);
            }
        }

        public static string Common_Back_Short {
            get {
                return ResourceManager.GetString("Common_Back_Short", resourceCulture);
            }
        }

        public static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }

        public static string Common_Clear {
            get {
                return ResourceManager.GetString("Common_Clear", resourceCulture);
            }
        }

        public static string Common_Clients {
            get {
                return ResourceManager.GetString("Common_Clients", resourceCulture);
            }
        }

        public static string Common_Close {
            get {
                return ResourceManager.GetString("Common_Close", resourceCulture);
            }
        }

        public static string Common_Confirmation {
            get {
                return ResourceManager.GetString("Common_Confirmation", resourceCulture);
            }
        }

        public static string Common_Copy {
            get {
                return ResourceManager.GetString("Common_Copy", resourceCulture);
            }
        }

        public static string Common_Day {
            get {
                return ResourceManager.GetString("Common_Day", resourceCulture);
            }
        }

        public static string Common_DayHourMinutes {
            get {
                return ResourceManager.GetString("Common_DayHourMinutes", resourceCulture);
            }
        }

        public static string Common_Delete {
            get {
                return ResourceManager.GetString("Common_Delete", resourceCulture);
            }
        }

        public static string Common_DeleteConfirmation {
            get {
                return ResourceManager.GetString("Common_DeleteConfirmation", resourceCulture);
            }
        }

        public static string Common_DeleteSelected {
            get {
                return ResourceManager.GetString("Common_DeleteSelected", resourceCulture);
            }
        }

        public static string Common_EndTime {
            get {
                return ResourceManager.GetString("Common_EndTime", resourceCulture);
            }
        }

        public static string Common_Error {
            get {
                return ResourceManager.GetString("Common_Error", resourceCulture);
            }
        }

        public static string Common_EvaporationRate {
            get {
                return ResourceManager.GetString("Common_EvaporationRate", resourceCulture);
            }
        }

        public static string Common_Force {
            get {
                return ResourceManager.GetString("Common_Force", resourceCulture);
            }
        }

        public static string Common_Friday {
            get {
                return ResourceManager.GetString("Common_Friday", resourceCulture);
            }
        }

        public static string Common_HourMinutes {
            get {
                return ResourceManager.GetString("Common_HourMinutes", resourceCulture);
            }
        }

        public static string Common_Hours {
            get {
                return ResourceManager.GetString("Common_Hours", resourceCulture);
            }
        }

        public static string Common_Humidity {
            get {
                return ResourceManager.GetString("Common_Humidity", resourceCulture);
            }
        }

        public static string Common_InputLengthIsIncorrect_ShouldBeBetween {
            get {
                return ResourceManager.GetString("Common_InputLengthIsIncorrect_ShouldBeBetween", resourceCulture);
            }
        }

        public static string Common_InternetConnectionLost {
            get {
                return ResourceManager.GetString("Common_InternetConnectionLost", resourceCulture);
            }
        }

        public static string Common_JustNow {
            get {
                return ResourceManager.GetString("Common_JustNow", resourceCulture);
            }
        }

        public static string Common_LightIntensity {
            get {
                return ResourceManager.GetString("Common_LightIntensity", resourceCulture);
            }
        }

        public static string Common_Minutes {
            get {
                return ResourceManager.GetString("Common_Minutes", resourceCulture);
            }
        }

        public static string Common_MinutesLowerCase {
            get {
                return ResourceManager.GetString("Common_MinutesLowerCase", resourceCulture);
            }
        }

        public static string Common_MinutesPlaceHolder {
            get {
                return ResourceManager.GetString("Common_MinutesPlaceHolder", resourceCulture);
            }
        }

        public static string Common_MissingValue {
            get {
                return ResourceManager.GetString("Common_MissingValue", resourceCulture);
            }
        }

        public static string Common_Monday {
            get {
                return ResourceManager.GetString("Common_Monday", resourceCulture);
            }
        }

        public static string Common_NA {
            get {
                return ResourceManager.GetString("Common_NA", resourceCulture);
            }
        }

        public static string Common_Never {
            get {
                return ResourceManager.GetString("Common_Never", resourceCulture);
            }
        }

        public static string Common_No {
            get {
                return ResourceManager.GetString("Common_No", resourceCulture);
            }
        }

        public static string Common_NoOfflineAccess {
            get {
                return ResourceManager.GetString("Common_NoOfflineAccess", resourceCulture);
            }
        }

        public static string Common_NoiseLevel {
            get {
                return ResourceManager.GetString("Common_NoiseLevel", resourceCulture);
            }
        }

        public static string Common_Ok {
            get {
                return ResourceManager.GetString("Common_Ok", resourceCulture);
            }
        }

        public static string Common_OneTimeService {
            get {
                return ResourceManager.GetString("Common_OneTimeService", resourceCulture);
            }
        }

        public static string Common_Override {
            get {
                return ResourceManager.GetString("Common_Override", resourceCulture);
            }
        }

        public static string Common_Password {
            get {
                return ResourceManager.GetString("Common_Password", resourceCulture);
            }
        }

        public static string Common_PhLevel {
            get {
                return ResourceManager.GetString("Common_PhLevel", resourceCulture);
            }
        }

        public static string Common_PleaseCheckInternetConnection {
            get {
                return ResourceManager.GetString("Common_PleaseCheckInternetConnection", resourceCulture);
            }
        }

        public static string Common_PleaseInputValidDate {
            get {
                return ResourceManager.GetString("Common_PleaseInputValidDate", resourceCulture);
            }
        }

        public static string Common_PleaseWait {
            get {
                return ResourceManager.GetString("Common_PleaseWait", resourceCulture);
            }
        }

        public static string Common_PleaseWaitWhileDataLoading {
            get {
                return ResourceManager.GetString("Common_PleaseWaitWhileDataLoading", resourceCulture);
            }
        }

        public static string Common_Pressure {
            get {
                return ResourceManager.GetString("Common_Pressure", resourceCulture);
            }
        }

        public static string Common_Proceed {
            get {
                return ResourceManager.GetString("Common_Proceed", resourceCulture);
            }
        }

        public static string Common_Question {
            get {
                return ResourceManager.GetString("Common_Question", resourceCulture);
            }
        }

        public static string Common_ReAuthenticate {
            get {
                return ResourceManager.GetString("Common_ReAuthenticate", resourceCulture);
            }
        }

        public static string Common_Saturday {
            get {
                return ResourceManager.GetString("Common_Saturday", resourceCulture);
            }
        }

        public static string Common_Save {
            get {
                return ResourceManager.GetString("Common_Save", resourceCulture);
            }
        }

        public static string Common_SecondsLowerCase {
            get {
                return ResourceManager.GetString("Common_SecondsLowerCase", resourceCulture);
            }
        }

        public static string Common_Select {
            get {
                return ResourceManager.GetString("Common_Select", resourceCulture);
            }
        }

        public static string Common_ServiceTag {
            get {
                return ResourceManager.GetString("Common_ServiceTag", resourceCulture);
            }
        }

        public static string Common_SlashHour {
            get {
                return ResourceManager.GetString("Common_SlashHour", resourceCulture);
            }
        }

        public static string Common_SolarRadiation {
            get {
                return ResourceManager.GetString("Common_SolarRadiation", resourceCulture);
            }
        }

        public static string Common_StartTime {
            get {
                return ResourceManager.GetString("Common_StartTime", resourceCulture);
            }
        }

        public static string Common_Submit {
            get {
                return ResourceManager.GetString("Common_Submit", resourceCulture);
            }
        }

        public static string Common_Sunday {
            get {
                return ResourceManager.GetString("Common_Sunday", resourceCulture);
            }
        }

        public static string Common_TBD {
            get {
                return ResourceManager.GetString("Common_TBD", resourceCulture);
            }
        }

        public static string Common_Temperature {
            get {
                return ResourceManager.GetString("Common_Temperature", resourceCulture);
            }
        }

        public static string Common_Thursday {
            get {
                return ResourceManager.GetString("Common_Thursday", resourceCulture);
            }
        }

        public static string Common_TotalTime {
            get {
                return ResourceManager.GetString("Common_TotalTime", resourceCulture);
            }
        }

        public static string Common_Tuesday {
            get {
                return ResourceManager.GetString("Common_Tuesday", resourceCulture);
            }
        }

        public static string Common_Update {
            get {
                return ResourceManager.GetString("Common_Update", resourceCulture);
            }
        }

        public static string Common_Username {
            get {
                return ResourceManager.GetString("Common_Username", resourceCulture);
            }
        }

        public static string Common_Uwp_InternalErrorSendReport {
            get {
                return ResourceManager.GetString("Common_Uwp_InternalErrorSendReport", resourceCulture);
            }
        }

        public static string Common_ValueOutsideRange_ShouldBeBetween {
            get {
                return ResourceManager.GetString("Common_ValueOutsideRange_ShouldBeBetween", resourceCulture);
            }
        }

        public static string Common_ValueShouldNotBeEmpty {
            get {
                return ResourceManager.GetString("Common_ValueShouldNotBeEmpty", resourceCulture);
            }
        }

        public static string Common_Version {
            get {
                return ResourceManager.GetString("Common_Version", resourceCulture);
            }
        }

        public static string Common_WaterConductivity {
            get {
                return ResourceManager.GetString("Common_WaterConductivity", resourceCulture);
            }
        }

        public static string Common_WaterTemperature {
            get {
                return ResourceManager.GetString("Common_WaterTemperature", resourceCulture);
            }
        }

        public static string Common_Wednesday {
            get {
                return ResourceManager.GetString("Common_Wednesday", resourceCulture);
            }
        }

        public static string Common_WindSpeed {
            get {
                return ResourceManager.GetString("Common_WindSpeed", resourceCulture);
            }
        }

        public static string Common_Yes {
            get {
                return ResourceManager.GetString("Common_Yes", resourceCulture);
            }
        }

        public static string Common_ZFactor {
            get {
                return ResourceManager.GetString("Common_ZFactor", resourceCulture);
            }
        }

        public static string CompanyManager_ApplyToolRangeResolution_Confirmation {
            get {
                return ResourceManager.GetString("CompanyManager_ApplyToolRangeResolution_Confirmation", resourceCulture);
            }
        }

        public static string CompanyManager_ChangeNextService {
            get {
                return ResourceManager.GetString("CompanyManager_ChangeNextService", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_AfterSuccessful {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_AfterSuccessful", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_April {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_April", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_August {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_August", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Day {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Day", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_December {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_December", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Every {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Every", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_EveryMonthOnDay {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_EveryMonthOnDay", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_EveryWeekDay {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_EveryWeekDay", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_EveryWeekOnWeekday {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_EveryWeekOnWeekday", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_EveryYearOnMonthOnDay {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_EveryYearOnMonthOnDay", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_February {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_February", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_FirstDay {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_FirstDay", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_FourthDay {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_FourthDay", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Friday {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Friday", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_January {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_January", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_July {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_July", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_June {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_June", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_LastDay {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_LastDay", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_March {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_March", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_May {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_May", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Monday {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Monday", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Month {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Month", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_November {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_November", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_October {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_October", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_OnDemand {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_OnDemand", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_OnFailAsFound {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_OnFailAsFound", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_OnFailAsLeft {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_OnFailAsLeft", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_OnFailSignificantAsFound {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_OnFailSignificantAsFound", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_OnPassAdjustmentAsFound {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_OnPassAdjustmentAsFound", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Saturday {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Saturday", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_SecondDay {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_SecondDay", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_September {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_September", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Sunday {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Sunday", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_ThirdDay {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_ThirdDay", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Thursday {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Thursday", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Tuesday {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Tuesday", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Wednesday {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Wednesday", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_WeekendDays {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_WeekendDays", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_WorkDays {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_WorkDays", resourceCulture);
            }
        }

        public static string CompanyManager_Schedule_Interval_Year {
            get {
                return ResourceManager.GetString("CompanyManager_Schedule_Interval_Year", resourceCulture);
            }
        }

        public static string EmployeesContact_ContactSearch {
            get {
                return ResourceManager.GetString("EmployeesContact_ContactSearch", resourceCulture);
            }
        }

        public static string EmployeesContact_Email {
            get {
                return ResourceManager.GetString("EmployeesContact_Email", resourceCulture);
            }
        }

        public static string EmployeesContact_FirstName {
            get {
                return ResourceManager.GetString("EmployeesContact_FirstName", resourceCulture);
            }
        }

        public static string EmployeesContact_LastName {
            get {
                return ResourceManager.GetString("EmployeesContact_LastName", resourceCulture);
            }
        }

        public static string EmployeesContact_Phone {
            get {
                return ResourceManager.GetString("EmployeesContact_Phone", resourceCulture);
            }
        }

        public static string Exception_AsrScheduleSegment {
            get {
                return ResourceManager.GetString("Exception_AsrScheduleSegment", resourceCulture);
            }
        }

        public static string Exception_AssetTaskManagedByTheClient {
            get {
                return ResourceManager.GetString("Exception_AssetTaskManagedByTheClient", resourceCulture);
            }
        }

        public static string HistoryChargesAction {
            get {
                return ResourceManager.GetString("HistoryChargesAction", resourceCulture);
            }
        }

        public static string Internet_Connection_NotAvailableSSOLogin {
            get {
                return ResourceManager.GetString("Internet_Connection_NotAvailableSSOLogin", resourceCulture);
            }
        }

        public static string LabelReports_SelectDateTime {
            get {
                return ResourceManager.GetString("LabelReports_SelectDateTime", resourceCulture);
            }
        }

        public static string LabelSettings_PrintLabel_PopupDescription {
            get {
                return ResourceManager.GetString("LabelSettings_PrintLabel_PopupDescription", resourceCulture);
            }
        }

        public static string LabelSettings_PrintLabel_PopupHeader {
            get {
                return ResourceManager.GetString("LabelSettings_PrintLabel_PopupHeader", resourceCulture);
            }
        }

        public static string LabelSettings_PrintLabel_StartColumn {
            get {
                return ResourceManager.GetString("LabelSettings_PrintLabel_StartColumn", resourceCulture);
            }
        }

        public static string LabelSettings_PrintLabel_StartRow {
            get {
                return ResourceManager.GetString("LabelSettings_PrintLabel_StartRow", resourceCulture);
            }
        }

        public static string LastServiceDate_Invalid {
            get {
                return ResourceManager.GetString("LastServiceDate_Invalid", resourceCulture);
            }
        }

        public static string Login_AnotherUserAuthorized {
            get {
                return ResourceManager.GetString("Login_AnotherUserAuthorized", resourceCulture);
            }
        }

        public static string Login_PinPlaceholder {
            get {
                return ResourceManager.GetString("Login_PinPlaceholder", resourceCulture);
            }
        }

        public static string Login_PinSaved {
            get {
                return ResourceManager.GetString("Login_PinSaved", resourceCulture);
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

        public static string MeasurementForm_AcclimationRequirements {
            get {
                return ResourceManager.GetString("MeasurementForm_AcclimationRequirements", resourceCulture);
            }
        }

        public static string MeasurementForm_AcclimationRequirementsTitle {
            get {
                return ResourceManager.GetString("MeasurementForm_AcclimationRequirementsTitle", resourceCulture);
            }
        }

        public static string Measurement_ApplySpecification_MultipleSpecificationsFound {
            get {
                return ResourceManager.GetString("Measurement_ApplySpecification_MultipleSpecificationsFound", resourceCulture);
            }
        }

        public static string Measurement_ApplySpecification_SpecificationsNotFound {
            get {
                return ResourceManager.GetString("Measurement_ApplySpecification_SpecificationsNotFound", resourceCulture);
            }
        }

        public static string Measurement_ConversionFormula_Errors {
            get {
                return ResourceManager.GetString("Measurement_ConversionFormula_Errors", resourceCulture);
            }
        }

        public static string Measurement_DeleteMeasurementsConfirm {
            get {
                return ResourceManager.GetString("Measurement_DeleteMeasurementsConfirm", resourceCulture);
            }
        }

        public static string Measurement_GuardBandFailDescription {
            get {
                return ResourceManager.GetString("Measurement_GuardBandFailDescription", resourceCulture);
            }
        }

        public static string Measurement_GuardBandFailShort {
            get {
                return ResourceManager.GetString("Measurement_GuardBandFailShort", resourceCulture);
            }
        }

        public static string Measurement_HighLimitMustBeANumber {
            get {
                return ResourceManager.GetString("Measurement_HighLimitMustBeANumber", resourceCulture);
            }
        }

        public static string Measurement_LowLimitMustBeANumber {
            get {
                return ResourceManager.GetString("Measurement_LowLimitMustBeANumber", resourceCulture);
            }
        }

        public static string Measurement_NoSpecification {
            get {
                return ResourceManager.GetString("Measurement_NoSpecification", resourceCulture);
            }
        }

        public static string Measurement_ServiceOrderInfo_AsFound {
            get {
                return ResourceManager.GetString("Measurement_ServiceOrderInfo_AsFound", resourceCulture);
            }
        }

        public static string Measurement_ServiceOrderInfo_AsLeft {
            get {
                return ResourceManager.GetString("Measurement_ServiceOrderInfo_AsLeft", resourceCulture);
            }
        }

        public static string Measurement_SpecificationForm_DeleteMeasurementSetConfirm {
            get {
                return ResourceManager.GetString("Measurement_SpecificationForm_DeleteMeasurementSetConfirm", resourceCulture);
            }
        }

        public static string Measurement_WrongAccuracy {
            get {
                return ResourceManager.GetString("Measurement_WrongAccuracy", resourceCulture);
            }
        }

        public static string Measurement_WrongLimitsMinMax {
            get {
                return ResourceManager.GetString("Measurement_WrongLimitsMinMax", resourceCulture);
            }
        }

        public static string Measurement_WrongResolution {
            get {
                return ResourceManager.GetString("Measurement_WrongResolution", resourceCulture);
            }
        }

        public static string Measurement_WrongResolutionCount {
            get {
                return ResourceManager.GetString("Measurement_WrongResolutionCount", resourceCulture);
            }
        }

        public static string Measurement_WrongToleranceMinMax {
            get {
                return ResourceManager.GetString("Measurement_WrongToleranceMinMax", resourceCulture);
            }
        }

        public static string Measurements_CustomFieldCurrentValue {
            get {
                return ResourceManager.GetString("Measurements_CustomFieldCurrentValue", resourceCulture);
            }
        }

        public static string Measurements_CustomFieldOriginalValue {
            get {
                return ResourceManager.GetString("Measurements_CustomFieldOriginalValue", resourceCulture);
            }
        }

        public static string Measurements_RevertToOriginalValue {
            get {
                return ResourceManager.GetString("Measurements_RevertToOriginalValue", resourceCulture);
            }
        }

        public static string Measurements_UndoCustomFieldValue {
            get {
                return ResourceManager.GetString("Measurements_UndoCustomFieldValue", resourceCulture);
            }
        }

        public static string NextServiceDate_Invalid {
            get {
                return ResourceManager.GetString("NextServiceDate_Invalid", resourceCulture);
            }
        }

        public static string NotFoundException {
            get {
                return ResourceManager.GetString("NotFoundException", resourceCulture);
            }
        }

        public static string OperationInpreterException_ErrorInSpecificationFormula {
            get {
                return ResourceManager.GetString("OperationInpreterException_ErrorInSpecificationFormula", resourceCulture);
            }
        }

        public static string OperationInterpreterException_ErrorInFormula {
            get {
                return ResourceManager.GetString("OperationInterpreterException_ErrorInFormula", resourceCulture);
            }
        }

        public static string OrderItems_CommentSaved {
            get {
                return ResourceManager.GetString("OrderItems_CommentSaved", resourceCulture);
            }
        }

        public static string OrderPartPopup_InvalidChargeDate {
            get {
                return ResourceManager.GetString("OrderPartPopup_InvalidChargeDate", resourceCulture);
            }
        }

        public static string OrderPartPopup_InvalidDeliveryCharge {
            get {
                return ResourceManager.GetString("OrderPartPopup_InvalidDeliveryCharge", resourceCulture);
            }
        }

        public static string OrderPartPopup_InvalidDiscount {
            get {
                return ResourceManager.GetString("OrderPartPopup_InvalidDiscount", resourceCulture);
            }
        }

        public static string OrderPartPopup_InvalidPrice {
            get {
                return ResourceManager.GetString("OrderPartPopup_InvalidPrice", resourceCulture);
            }
        }

        public static string OrderPartPopup_InvalidQuantity {
            get {
                return ResourceManager.GetString("OrderPartPopup_InvalidQuantity", resourceCulture);
            }
        }

        public static string OrderPartPopup_InvalidTimeSpent {
            get {
                return ResourceManager.GetString("OrderPartPopup_InvalidTimeSpent", resourceCulture);
            }
        }

        public static string OrderReportService_ServiceOrderModelIsNull {
            get {
                return ResourceManager.GetString("OrderReportService_ServiceOrderModelIsNull", resourceCulture);
            }
        }

        public static string Password_ChangePassword_Message {
            get {
                return ResourceManager.GetString("Password_ChangePassword_Message", resourceCulture);
            }
        }

        public static string Password_Suggestion_Message {
            get {
                return ResourceManager.GetString("Password_Suggestion_Message", resourceCulture);
            }
        }

        public static string Proceed_To_Service_Orders {
            get {
                return ResourceManager.GetString("Proceed_To_Service_Orders", resourceCulture);
            }
        }

        public static string Proceed_To_Synchronization {
            get {
                return ResourceManager.GetString("Proceed_To_Synchronization", resourceCulture);
            }
        }

        public static string Report_RdlcTemplateIsNull {
            get {
                return ResourceManager.GetString("Report_RdlcTemplateIsNull", resourceCulture);
            }
        }

        public static string Report_ServiceOrderModelIsNull {
            get {
                return ResourceManager.GetString("Report_ServiceOrderModelIsNull", resourceCulture);
            }
        }

        public static string Reports_MissingReport {
            get {
                return ResourceManager.GetString("Reports_MissingReport", resourceCulture);
            }
        }

        public static string Reports_RegenerateDocument {
            get {
                return ResourceManager.GetString("Reports_RegenerateDocument", resourceCulture);
            }
        }

        public static string Reports_RemoveDocument {
            get {
                return ResourceManager.GetString("Reports_RemoveDocument", resourceCulture);
            }
        }

        public static string Select_Companies {
            get {
                return ResourceManager.GetString("Select_Companies", resourceCulture);
            }
        }

        public static string ServiceCharge_ChargeTitle {
            get {
                return ResourceManager.GetString("ServiceCharge_ChargeTitle", resourceCulture);
            }
        }

        public static string ServiceCharge_ChargeUnit {
            get {
                return ResourceManager.GetString("ServiceCharge_ChargeUnit", resourceCulture);
            }
        }

        public static string ServiceCharge_Description {
            get {
                return ResourceManager.GetString("ServiceCharge_Description", resourceCulture);
            }
        }

        public static string ServiceCharge_FixedCharge {
            get {
                return ResourceManager.GetString("ServiceCharge_FixedCharge", resourceCulture);
            }
        }

        public static string ServiceCharge_FreeQuantity {
            get {
                return ResourceManager.GetString("ServiceCharge_FreeQuantity", resourceCulture);
            }
        }

        public static string ServiceCharge_InitialQuantity {
            get {
                return ResourceManager.GetString("ServiceCharge_InitialQuantity", resourceCulture);
            }
        }

        public static string ServiceCharge_PerUnitCharge {
            get {
                return ResourceManager.GetString("ServiceCharge_PerUnitCharge", resourceCulture);
            }
        }

        public static string ServiceItemTemplate {
            get {
                return ResourceManager.GetString("ServiceItemTemplate", resourceCulture);
            }
        }

        public static string ServiceLevel_NoServiceLevelAvailableMessage {
            get {
                return ResourceManager.GetString("ServiceLevel_NoServiceLevelAvailableMessage", resourceCulture);
            }
        }

        public static string ServiceOrderItems_WasNotFound {
            get {
                return ResourceManager.GetString("ServiceOrderItems_WasNotFound", resourceCulture);
            }
        }

        public static string ServiceOrder_ConfirmApplyServiceLevel {
            get {
                return ResourceManager.GetString("ServiceOrder_ConfirmApplyServiceLevel", resourceCulture);
            }
        }

        public static string ServiceOrder_CopyOrderConfirmation {
            get {
                return ResourceManager.GetString("ServiceOrder_CopyOrderConfirmation", resourceCulture);
            }
        }

        public static string ServiceOrder_EmployeeContacts {
            get {
                return ResourceManager.GetString("ServiceOrder_EmployeeContacts", resourceCulture);
            }
        }

        public static string ServiceOrder_Not_ServiceAgreement_Assets_AddAsset {
            get {
                return ResourceManager.GetString("ServiceOrder_Not_ServiceAgreement_Assets_AddAsset", resourceCulture);
            }
        }

        public static string ServiceOrder_Not_ServiceAgreement_Assets_Confirmation {
            get {
                return ResourceManager.GetString("ServiceOrder_Not_ServiceAgreement_Assets_Confirmation", resourceCulture);
            }
        }

        public static string ServiceOrder_OrderCanNotBeSetAsReady {
            get {
                return ResourceManager.GetString("ServiceOrder_OrderCanNotBeSetAsReady", resourceCulture);
            }
        }

        public static string ServiceOrder_OrderTask_DeleteConfirmationMessage {
            get {
                return ResourceManager.GetString("ServiceOrder_OrderTask_DeleteConfirmationMessage", resourceCulture);
            }
        }

        public static string ServiceOrder_ReadyStatus {
            get {
                return ResourceManager.GetString("ServiceOrder_ReadyStatus", resourceCulture);
            }
        }

        public static string ServiceOrder_Signature_ClearPreviousSignatureToDrawNew {
            get {
                return ResourceManager.GetString("ServiceOrder_Signature_ClearPreviousSignatureToDrawNew", resourceCulture);
            }
        }

        public static string ServiceOrder_Signature_PleaseSignHere_Hint {
            get {
                return ResourceManager.GetString("ServiceOrder_Signature_PleaseSignHere_Hint", resourceCulture);
            }
        }

        public static string ServiceOrder_SignedOn {
            get {
                return ResourceManager.GetString("ServiceOrder_SignedOn", resourceCulture);
            }
        }

        public static string ServiceOrder_WasNotFound {
            get {
                return ResourceManager.GetString("ServiceOrder_WasNotFound", resourceCulture);
            }
        }

        public static string SessionToken_RefreshFaild {
            get {
                return ResourceManager.GetString("SessionToken_RefreshFaild", resourceCulture);
            }
        }

        public static string SessionToken_RefreshSuccessfully {
            get {
                return ResourceManager.GetString("SessionToken_RefreshSuccessfully", resourceCulture);
            }
        }

        public static string Sydabex_Asset_Add {
            get {
                return ResourceManager.GetString("Sydabex_Asset_Add", resourceCulture);
            }
        }

        public static string Sydabex_Asset_Add_ErrorInfo {
            get {
                return ResourceManager.GetString("Sydabex_Asset_Add_ErrorInfo", resourceCulture);
            }
        }

        public static string Sydabex_Asset_EquipmentId {
            get {
                return ResourceManager.GetString("Sydabex_Asset_EquipmentId", resourceCulture);
            }
        }

        public static string Sydabex_Asset_LegacyId {
            get {
                return ResourceManager.GetString("Sydabex_Asset_LegacyId", resourceCulture);
            }
        }

        public static string Sydabex_Asset_SerialNumber {
            get {
                return ResourceManager.GetString("Sydabex_Asset_SerialNumber", resourceCulture);
            }
        }

        public static string Sydabex_Asset_SerialNumber_Short {
            get {
                return ResourceManager.GetString("Sydabex_Asset_SerialNumber_Short", resourceCulture);
            }
        }

        public static string Sydabex_Asset_SiteLocation {
            get {
                return ResourceManager.GetString("Sydabex_Asset_SiteLocation", resourceCulture);
            }
        }

        public static string Sydabex_Asset_Tag {
            get {
                return ResourceManager.GetString("Sydabex_Asset_Tag", resourceCulture);
            }
        }

        public static string Sydabex_Asset_User {
            get {
                return ResourceManager.GetString("Sydabex_Asset_User", resourceCulture);
            }
        }

        public static string Sydabex_Change_Login {
            get {
                return ResourceManager.GetString("Sydabex_Change_Login", resourceCulture);
            }
        }

        public static string Sydabex_Charge_Search {
            get {
                return ResourceManager.GetString("Sydabex_Charge_Search", resourceCulture);
            }
        }

        public static string Sydabex_Charges_TimeSpentValidation {
            get {
                return ResourceManager.GetString("Sydabex_Charges_TimeSpentValidation", resourceCulture);
            }
        }

        public static string Sydabex_CommenceWork_Confirmation {
            get {
                return ResourceManager.GetString("Sydabex_CommenceWork_Confirmation", resourceCulture);
            }
        }

        public static string Sydabex_Common_Id {
            get {
                return ResourceManager.GetString("Sydabex_Common_Id", resourceCulture);
            }
        }

        public static string Sydabex_Copy_DuplicateCommonMessage {
            get {
                return ResourceManager.GetString("Sydabex_Copy_DuplicateCommonMessage", resourceCulture);
            }
        }

        public static string Sydabex_Copy_MeasurementForm_Specification_Option {
            get {
                return ResourceManager.GetString("Sydabex_Copy_MeasurementForm_Specification_Option", resourceCulture);
            }
        }

        public static string Sydabex_Copy_TechnicianAssignments_Option {
            get {
                return ResourceManager.GetString("Sydabex_Copy_TechnicianAssignments_Option", resourceCulture);
            }
        }

        public static string Sydabex_Copy_Tool_Option {
            get {
                return ResourceManager.GetString("Sydabex_Copy_Tool_Option", resourceCulture);
            }
        }

        public static string Sydabex_Customer_List {
            get {
                return ResourceManager.GetString("Sydabex_Customer_List", resourceCulture);
            }
        }

        public static string Sydabex_Customer_Search_Placeholder {
            get {
                return ResourceManager.GetString("Sydabex_Customer_Search_Placeholder", resourceCulture);
            }
        }

        public static string Sydabex_Employee_Not_Exist {
            get {
                return ResourceManager.GetString("Sydabex_Employee_Not_Exist", resourceCulture);
            }
        }

        public static string Sydabex_Employee_Was_Locked {
            get {
                return ResourceManager.GetString("Sydabex_Employee_Was_Locked", resourceCulture);
            }
        }

        public static string Sydabex_Environment_AddReferenceStandard {
            get {
                return ResourceManager.GetString("Sydabex_Environment_AddReferenceStandard", resourceCulture);
            }
        }

        public static string Sydabex_Environment_DeleteToolsConfirmation {
            get {
                return ResourceManager.GetString("Sydabex_Environment_DeleteToolsConfirmation", resourceCulture);
            }
        }

        public static string Sydabex_Environment_EnvironmentConditions {
            get {
                return ResourceManager.GetString("Sydabex_Environment_EnvironmentConditions", resourceCulture);
            }
        }

        public static string Sydabex_Environment_InputValues {
            get {
                return ResourceManager.GetString("Sydabex_Environment_InputValues", resourceCulture);
            }
        }

        public static string Sydabex_Environment_MeasurementConditions {
            get {
                return ResourceManager.GetString("Sydabex_Environment_MeasurementConditions", resourceCulture);
            }
        }

        public static string Sydabex_Environment_Read {
            get {
                return ResourceManager.GetString("Sydabex_Environment_Read", resourceCulture);
            }
        }

        public static string Sydabex_Environment_ReadFrom {
            get {
                return ResourceManager.GetString("Sydabex_Environment_ReadFrom", resourceCulture);
            }
        }

        public static string Sydabex_Environment_SandboxDescriptiveMessage {
            get {
                return ResourceManager.GetString("Sydabex_Environment_SandboxDescriptiveMessage", resourceCulture);
            }
        }

        public static string Sydabex_IgnoreVersion {
            get {
                return ResourceManager.GetString("Sydabex_IgnoreVersion", resourceCulture);
            }
        }

        public static string Sydabex_Login {
            get {
                return ResourceManager.GetString("Sydabex_Login", resourceCulture);
            }
        }

        public static string Sydabex_Login_EmailValidation {
            get {
                return ResourceManager.GetString("Sydabex_Login_EmailValidation", resourceCulture);
            }
        }

        public static string Sydabex_Login_EmptyMessageValidation {
            get {
                return ResourceManager.GetString("Sydabex_Login_EmptyMessageValidation", resourceCulture);
            }
        }

        public static string Sydabex_Login_Next {
            get {
                return ResourceManager.GetString("Sydabex_Login_Next", resourceCulture);
            }
        }

        public static string Sydabex_Login_PasswordValidation {
            get {
                return ResourceManager.GetString("Sydabex_Login_PasswordValidation", resourceCulture);
            }
        }

        public static string Sydabex_Logout {
            get {
                return ResourceManager.GetString("Sydabex_Logout", resourceCulture);
            }
        }

        public static string Sydabex_Logout_Confirmation {
            get {
                return ResourceManager.GetString("Sydabex_Logout_Confirmation", resourceCulture);
            }
        }

        public static string Sydabex_MeasurementForm_BaseValue {
            get {
                return ResourceManager.GetString("Sydabex_MeasurementForm_BaseValue", resourceCulture);
            }
        }

        public static string Sydabex_MeasurementForm_TestValue {
            get {
                return ResourceManager.GetString("Sydabex_MeasurementForm_TestValue", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_AsFound_Data {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_AsFound_Data", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_AsLeft_Data {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_AsLeft_Data", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_CMC {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CMC", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_ChangeServiceLevel_ApplyToAllUnassigned {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_ChangeServiceLevel_ApplyToAllUnassigned", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_ChannelNumber_Format {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_ChannelNumber_Format", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Channels {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Channels", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Charges {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Charges", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Checklist_SelectServiceLevel {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Checklist_SelectServiceLevel", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Checklist_ServiceCapability {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Checklist_ServiceCapability", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Checklist_ServiceLevel {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Checklist_ServiceLevel", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_CopyAsFound_CopyData_Option {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CopyAsFound_CopyData_Option", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_CopyAsFound_CustomFileds_Option {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CopyAsFound_CustomFileds_Option", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_CopyAsFound_Specification_Option {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CopyAsFound_Specification_Option", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_CopyFromAsFound_ConfirmationMessage {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CopyFromAsFound_ConfirmationMessage", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_DiscardAllReadings {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_DiscardAllReadings", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_DiscardAllReadingsConfirmMsg {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_DiscardAllReadingsConfirmMsg", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_DiscardLastReadings {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_DiscardLastReadings", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_DiscardLastReadingsConfirmMsg {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_DiscardLastReadingsConfirmMsg", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_DiscardLineReadings {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_DiscardLineReadings", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_DiscardLineReadingsConfirmMsg {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_DiscardLineReadingsConfirmMsg", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_EditServiceTag {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_EditServiceTag", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_EnterMeasurementUncertaintyManually {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_EnterMeasurementUncertaintyManually", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_ExpectedValue {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_ExpectedValue", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Goto_Charges {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Goto_Charges", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Goto_Checklist {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Goto_Checklist", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Goto_Dashboard {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Goto_Dashboard", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Goto_LabelsAndReports {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Goto_LabelsAndReports", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Goto_Order {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Goto_Order", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_Goto_PartsAndLabor {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Goto_PartsAndLabor", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_MeasuredValue {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_MeasuredValue", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_MeasurementMeanValue {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_MeasurementMeanValue", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_MeasurementNotTaken {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_MeasurementNotTaken", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_MeasurementUncertainty {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_MeasurementUncertainty", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_NoSuitableUncertaintyBudgetFound {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_NoSuitableUncertaintyBudgetFound", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_NoToolRangesDefined {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_NoToolRangesDefined", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_RemovePrimaryToolDescription {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_RemovePrimaryToolDescription", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_RemovePrimaryTool_FromEntireForm {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_RemovePrimaryTool_FromEntireForm", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_RemovePrimaryTool_FromMeasurement {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_RemovePrimaryTool_FromMeasurement", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_SelectCorrectUncertantyBudget {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_SelectCorrectUncertantyBudget", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_SelectSecondaryTool {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_SelectSecondaryTool", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_SelectSensor {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_SelectSensor", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_SelectTool {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_SelectTool", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_SelectToolRange {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_SelectToolRange", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_SelectToolRangeInfo {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_SelectToolRangeInfo", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_ServiceNotes {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_ServiceNotes", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_ToolNotSelected {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_ToolNotSelected", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_ToolsReferenceStandardsUsed {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_ToolsReferenceStandardsUsed", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_UncertaintyBudget {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_UncertaintyBudget", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_UncertaintyBudgetNoLongerAvailable {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_UncertaintyBudgetNoLongerAvailable", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_UncertantyBudget_PickFromLastService {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_UncertantyBudget_PickFromLastService", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_UncertantyBudget_UsedInLastService {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_UncertantyBudget_UsedInLastService", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_UnselectPrimaryTool {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_UnselectPrimaryTool", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_UpdateEnvironmentConditions {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_UpdateEnvironmentConditions", resourceCulture);
            }
        }

        public static string Sydabex_Measurement_UpdateTechnicianAndTime {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_UpdateTechnicianAndTime", resourceCulture);
            }
        }

        public static string Sydabex_NewCompaniesToSync {
            get {
                return ResourceManager.GetString("Sydabex_NewCompaniesToSync", resourceCulture);
            }
        }

        public static string Sydabex_NewVersionAvailable {
            get {
                return ResourceManager.GetString("Sydabex_NewVersionAvailable", resourceCulture);
            }
        }

        public static string Sydabex_OrderDashboard_Assets {
            get {
                return ResourceManager.GetString("Sydabex_OrderDashboard_Assets", resourceCulture);
            }
        }

        public static string Sydabex_OrderItemPart_DeleteConfirmation {
            get {
                return ResourceManager.GetString("Sydabex_OrderItemPart_DeleteConfirmation", resourceCulture);
            }
        }

        public static string Sydabex_OrderItemPart_Description {
            get {
                return ResourceManager.GetString("Sydabex_OrderItemPart_Description", resourceCulture);
            }
        }

        public static string Sydabex_OrderItemPart_Discount {
            get {
                return ResourceManager.GetString("Sydabex_OrderItemPart_Discount", resourceCulture);
            }
        }

        public static string Sydabex_OrderItemPart_Name {
            get {
                return ResourceManager.GetString("Sydabex_OrderItemPart_Name", resourceCulture);
            }
        }

        public static string Sydabex_OrderItemPart_Price {
            get {
                return ResourceManager.GetString("Sydabex_OrderItemPart_Price", resourceCulture);
            }
        }

        public static string Sydabex_OrderItemPart_Quantity {
            get {
                return ResourceManager.GetString("Sydabex_OrderItemPart_Quantity", resourceCulture);
            }
        }

        public static string Sydabex_OrderItemPart_Total {
            get {
                return ResourceManager.GetString("Sydabex_OrderItemPart_Total", resourceCulture);
            }
        }

        public static string Sydabex_OrderItem_WorkStatus_Completed {
            get {
                return ResourceManager.GetString("Sydabex_OrderItem_WorkStatus_Completed", resourceCulture);
            }
        }

        public static string Sydabex_OrderItem_WorkStatus_Delayed {
            get {
                return ResourceManager.GetString("Sydabex_OrderItem_WorkStatus_Delayed", resourceCulture);
            }
        }

        public static string Sydabex_OrderItem_WorkStatus_InProgress {
            get {
                return ResourceManager.GetString("Sydabex_OrderItem_WorkStatus_InProgress", resourceCulture);
            }
        }

        public static string Sydabex_OrderItem_WorkStatus_Locked {
            get {
                return ResourceManager.GetString("Sydabex_OrderItem_WorkStatus_Locked", resourceCulture);
            }
        }

        public static string Sydabex_OrderItem_WorkStatus_Withdrawn {
            get {
                return ResourceManager.GetString("Sydabex_OrderItem_WorkStatus_Withdrawn", resourceCulture);
            }
        }

        public static string Sydabex_OrderTask_PerHour {
            get {
                return ResourceManager.GetString("Sydabex_OrderTask_PerHour", resourceCulture);
            }
        }

        public static string Sydabex_OrderTask_TimeSpentCannotBeLessThenZero {
            get {
                return ResourceManager.GetString("Sydabex_OrderTask_TimeSpentCannotBeLessThenZero", resourceCulture);
            }
        }

        public static string Sydabex_OrderTask_TimeSpent_HoursAndMinutes {
            get {
                return ResourceManager.GetString("Sydabex_OrderTask_TimeSpent_HoursAndMinutes", resourceCulture);
            }
        }

        public static string Sydabex_OrderTask_TimeSpent_Minutes {
            get {
                return ResourceManager.GetString("Sydabex_OrderTask_TimeSpent_Minutes", resourceCulture);
            }
        }

        public static string Sydabex_Order_AddClientSignature {
            get {
                return ResourceManager.GetString("Sydabex_Order_AddClientSignature", resourceCulture);
            }
        }

        public static string Sydabex_Order_AddVendorSignature {
            get {
                return ResourceManager.GetString("Sydabex_Order_AddVendorSignature", resourceCulture);
            }
        }

        public static string Sydabex_OverrideMeasurementConditionConfirmation {
            get {
                return ResourceManager.GetString("Sydabex_OverrideMeasurementConditionConfirmation", resourceCulture);
            }
        }

        public static string Sydabex_PartsLabor_AddMiscItem {
            get {
                return ResourceManager.GetString("Sydabex_PartsLabor_AddMiscItem", resourceCulture);
            }
        }

        public static string Sydabex_Product_Change {
            get {
                return ResourceManager.GetString("Sydabex_Product_Change", resourceCulture);
            }
        }

        public static string Sydabex_Products_Generic {
            get {
                return ResourceManager.GetString("Sydabex_Products_Generic", resourceCulture);
            }
        }

        public static string Sydabex_Products_Search_Hint {
            get {
                return ResourceManager.GetString("Sydabex_Products_Search_Hint", resourceCulture);
            }
        }

        public static string Sydabex_RemindLater {
            get {
                return ResourceManager.GetString("Sydabex_RemindLater", resourceCulture);
            }
        }

        public static string Sydabex_RemindToSync {
            get {
                return ResourceManager.GetString("Sydabex_RemindToSync", resourceCulture);
            }
        }

        public static string Sydabex_ReportDefinitions_InvalidReportType {
            get {
                return ResourceManager.GetString("Sydabex_ReportDefinitions_InvalidReportType", resourceCulture);
            }
        }

        public static string Sydabex_ServiceLevel_PreselectedServiceLevel {
            get {
                return ResourceManager.GetString("Sydabex_ServiceLevel_PreselectedServiceLevel", resourceCulture);
            }
        }

        public static string Sydabex_ServiceOrderCreate_RunOutOfNumbersError {
            get {
                return ResourceManager.GetString("Sydabex_ServiceOrderCreate_RunOutOfNumbersError", resourceCulture);
            }
        }

        public static string Sydabex_ServiceOrderItem_ItemCanBeChangedByVendorOnly {
            get {
                return ResourceManager.GetString("Sydabex_ServiceOrderItem_ItemCanBeChangedByVendorOnly", resourceCulture);
            }
        }

        public static string Sydabex_ServiceOrder_CreateNewAsset {
            get {
                return ResourceManager.GetString("Sydabex_ServiceOrder_CreateNewAsset", resourceCulture);
            }
        }

        public static string Sydabex_ServiceOrder_Does_Not_Contain_Items {
            get {
                return ResourceManager.GetString("Sydabex_ServiceOrder_Does_Not_Contain_Items", resourceCulture);
            }
        }

        public static string Sydabex_ServiceOrder_ServiceOrderItemNotFound {
            get {
                return ResourceManager.GetString("Sydabex_ServiceOrder_ServiceOrderItemNotFound", resourceCulture);
            }
        }

        public static string Sydabex_ServiceOrder_Text {
            get {
                return ResourceManager.GetString("Sydabex_ServiceOrder_Text", resourceCulture);
            }
        }

        public static string Sydabex_Standard_SelectUomFromList {
            get {
                return ResourceManager.GetString("Sydabex_Standard_SelectUomFromList", resourceCulture);
            }
        }

        public static string Sydabex_SyncNow {
            get {
                return ResourceManager.GetString("Sydabex_SyncNow", resourceCulture);
            }
        }

        public static string Sydabex_Sync_Orders_Hint {
            get {
                return ResourceManager.GetString("Sydabex_Sync_Orders_Hint", resourceCulture);
            }
        }

        public static string Sydabex_Synchronization {
            get {
                return ResourceManager.GetString("Sydabex_Synchronization", resourceCulture);
            }
        }

        public static string Sydabex_Tool_AssetTag {
            get {
                return ResourceManager.GetString("Sydabex_Tool_AssetTag", resourceCulture);
            }
        }

        public static string Sydabex_Tool_LastCalibrationDateShort {
            get {
                return ResourceManager.GetString("Sydabex_Tool_LastCalibrationDateShort", resourceCulture);
            }
        }

        public static string Sydabex_Tool_NextCalibrationDateShort {
            get {
                return ResourceManager.GetString("Sydabex_Tool_NextCalibrationDateShort", resourceCulture);
            }
        }

        public static string Sydabex_Tool_SelectPrimaryTool {
            get {
                return ResourceManager.GetString("Sydabex_Tool_SelectPrimaryTool", resourceCulture);
            }
        }

        public static string Sydabex_UpdateNeededBeforeProceeding {
            get {
                return ResourceManager.GetString("Sydabex_UpdateNeededBeforeProceeding", resourceCulture);
            }
        }

        public static string Sydabex_UpdateNow {
            get {
                return ResourceManager.GetString("Sydabex_UpdateNow", resourceCulture);
            }
        }

        public static string Sydabex_ValueIsNotValid {
            get {
                return ResourceManager.GetString("Sydabex_ValueIsNotValid", resourceCulture);
            }
        }

        public static string Synchronization_CancelConfirmation {
            get {
                return ResourceManager.GetString("Synchronization_CancelConfirmation", resourceCulture);
            }
        }

        public static string Synchronization_CopyErrorLog {
            get {
                return ResourceManager.GetString("Synchronization_CopyErrorLog", resourceCulture);
            }
        }

        public static string Synchronization_DataCollision_Title {
            get {
                return ResourceManager.GetString("Synchronization_DataCollision_Title", resourceCulture);
            }
        }

        public static string Synchronization_DownloadDone {
            get {
                return ResourceManager.GetString("Synchronization_DownloadDone", resourceCulture);
            }
        }

        public static string Synchronization_DownloadProgress {
            get {
                return ResourceManager.GetString("Synchronization_DownloadProgress", resourceCulture);
            }
        }

        public static string Synchronization_ErrorOccure_PartialSyncMessage {
            get {
                return ResourceManager.GetString("Synchronization_ErrorOccure_PartialSyncMessage", resourceCulture);
            }
        }

        public static string Synchronization_ErrorOccurred_FullSyncMessage {
            get {
                return ResourceManager.GetString("Synchronization_ErrorOccurred_FullSyncMessage", resourceCulture);
            }
        }

        public static string Synchronization_FullDownload {
            get {
                return ResourceManager.GetString("Synchronization_FullDownload", resourceCulture);
            }
        }

        public static string Synchronization_FullSynchronizationAttempt {
            get {
                return ResourceManager.GetString("Synchronization_FullSynchronizationAttempt", resourceCulture);
            }
        }

        public static string Synchronization_PartialSynchronizationAttempt {
            get {
                return ResourceManager.GetString("Synchronization_PartialSynchronizationAttempt", resourceCulture);
            }
        }

        public static string Synchronization_PartialSynchronizationLogMessage {
            get {
                return ResourceManager.GetString("Synchronization_PartialSynchronizationLogMessage", resourceCulture);
            }
        }

        public static string Synchronization_SaveToLocalStorageProgress {
            get {
                return ResourceManager.GetString("Synchronization_SaveToLocalStorageProgress", resourceCulture);
            }
        }

        public static string Synchronization_ScheduleSynchronization {
            get {
                return ResourceManager.GetString("Synchronization_ScheduleSynchronization", resourceCulture);
            }
        }

        public static string Synchronization_ScheduleSynchronizationAt {
            get {
                return ResourceManager.GetString("Synchronization_ScheduleSynchronizationAt", resourceCulture);
            }
        }

        public static string Synchronization_ScheduleSynchronizationOn {
            get {
                return ResourceManager.GetString("Synchronization_ScheduleSynchronizationOn", resourceCulture);
            }
        }

        public static string Synchronization_ServerIsBusy {
            get {
                return ResourceManager.GetString("Synchronization_ServerIsBusy", resourceCulture);
            }
        }

        public static string Synchronization_Successful {
            get {
                return ResourceManager.GetString("Synchronization_Successful", resourceCulture);
            }
        }

        public static string Synchronization_SyncSessions {
            get {
                return ResourceManager.GetString("Synchronization_SyncSessions", resourceCulture);
            }
        }

        public static string Synchronization_SynchronizationIsBroken {
            get {
                return ResourceManager.GetString("Synchronization_SynchronizationIsBroken", resourceCulture);
            }
        }

        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }

        public static string Tools_MultipleToolIsOutdate {
            get {
                return ResourceManager.GetString("Tools_MultipleToolIsOutdate", resourceCulture);
            }
        }

        public static string Tools_NextServiceDate_Clarification {
            get {
                return ResourceManager.GetString("Tools_NextServiceDate_Clarification", resourceCulture);
            }
        }

        public static string Tools_ResetAutomaticToolSelection_Confirmation {
            get {
                return ResourceManager.GetString("Tools_ResetAutomaticToolSelection_Confirmation", resourceCulture);
            }
        }

        public static string Tools_ToolIsOutdate {
            get {
                return ResourceManager.GetString("Tools_ToolIsOutdate", resourceCulture);
            }
        }
    }
}
