namespace Sydabex.Mobile.LocalResources {
    using System;
    
    
    /// <summary>
    ///   Una clase de recurso fuertemente tipado, para buscar las cadenas traducidas, etc.
    /// </summary>
    // StronglyTypedResourceBuilder generó automáticamente esta clase
    // a través de una herramienta como ResGen o Visual Studio.
    // Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    // con la opción /str o recompile su proyecto de VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResource() {
        }
        
        /// <summary>
        ///   Devuelve la instancia de ResourceManager almacenada en caché utilizada por esta clase.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sydabex.Mobile.LocalResources.AppResource", typeof(AppResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Reemplaza la propiedad CurrentUICulture del subproceso actual para todas las
        ///   búsquedas de recursos mediante esta clase de recurso fuertemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Cancelar.
        /// </summary>
        public static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Copiar.
        /// </summary>
        public static string Common_Copy {
            get {
                return ResourceManager.GetString("Common_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a N/A.
        /// </summary>
        public static string Common_NA {
            get {
                return ResourceManager.GetString("Common_NA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fail.
        /// </summary>
        public static string MeasurementBatchResult_Fail {
            get {
                return ResourceManager.GetString("MeasurementBatchResult_Fail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fail (ambiguous).
        /// </summary>
        public static string MeasurementBatchResult_FailAmbiguous {
            get {
                return ResourceManager.GetString("MeasurementBatchResult_FailAmbiguous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Fail (significant risk of false rejection).
        /// </summary>
        public static string MeasurementBatchResult_FailSignificant {
            get {
                return ResourceManager.GetString("MeasurementBatchResult_FailSignificant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Pass.
        /// </summary>
        public static string MeasurementBatchResult_Pass {
            get {
                return ResourceManager.GetString("MeasurementBatchResult_Pass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Pass with adjustment.
        /// </summary>
        public static string MeasurementBatchResult_PassAdjustment {
            get {
                return ResourceManager.GetString("MeasurementBatchResult_PassAdjustment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Pass (ambiguous).
        /// </summary>
        public static string MeasurementBatchResult_PassAmbiguous {
            get {
                return ResourceManager.GetString("MeasurementBatchResult_PassAmbiguous", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Assets.
        /// </summary>
        public static string Sydabex_Assets {
            get {
                return ResourceManager.GetString("Sydabex_Assets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Change login.
        /// </summary>
        public static string Sydabex_Change_Login {
            get {
                return ResourceManager.GetString("Sydabex_Change_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a W/Details.
        /// </summary>
        public static string Sydabex_Checklist_WorkDetails {
            get {
                return ResourceManager.GetString("Sydabex_Checklist_WorkDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Client orders.
        /// </summary>
        public static string Sydabex_Client_Orders {
            get {
                return ResourceManager.GetString("Sydabex_Client_Orders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Click on logo.
        /// </summary>
        public static string Sydabex_GoTo_Orders_Hint {
            get {
                return ResourceManager.GetString("Sydabex_GoTo_Orders_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Go To Service Orders.
        /// </summary>
        public static string Sydabex_GoTo_Service_Orders {
            get {
                return ResourceManager.GetString("Sydabex_GoTo_Service_Orders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Internal orders.
        /// </summary>
        public static string Sydabex_Internal_Orders {
            get {
                return ResourceManager.GetString("Sydabex_Internal_Orders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Login.
        /// </summary>
        public static string Sydabex_Login {
            get {
                return ResourceManager.GetString("Sydabex_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Logistics.
        /// </summary>
        public static string Sydabex_Logistics {
            get {
                return ResourceManager.GetString("Sydabex_Logistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a AsFound.
        /// </summary>
        public static string Sydabex_Measurement_AsFound {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_AsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a AsFoundData.
        /// </summary>
        public static string Sydabex_Measurement_AsFound_Data {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_AsFound_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a AsLeft.
        /// </summary>
        public static string Sydabex_Measurement_AsLeft {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_AsLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a AsLeftData.
        /// </summary>
        public static string Sydabex_Measurement_AsLeft_Data {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_AsLeft_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Charges.
        /// </summary>
        public static string Sydabex_Measurement_Charges {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Charges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Checklist.
        /// </summary>
        public static string Sydabex_Measurement_Checklist {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Checklist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a CMC.
        /// </summary>
        public static string Sydabex_Measurement_CMC {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CMC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Copy data.
        /// </summary>
        public static string Sydabex_Measurement_CopyAsFound_CopyData_Option {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CopyAsFound_CopyData_Option", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Copy custom fields.
        /// </summary>
        public static string Sydabex_Measurement_CopyAsFound_CustomFileds_Option {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CopyAsFound_CustomFileds_Option", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Copy specification.
        /// </summary>
        public static string Sydabex_Measurement_CopyAsFound_Specification_Option {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CopyAsFound_Specification_Option", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a All data will be deleted. Are you sure you want continue?.
        /// </summary>
        public static string Sydabex_Measurement_CopyFromAsFound_ConfirmationMessage {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CopyFromAsFound_ConfirmationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a CV.
        /// </summary>
        public static string Sydabex_Measurement_CV {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a CV(%).
        /// </summary>
        public static string Sydabex_Measurement_CVPercent {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_CVPercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Error.
        /// </summary>
        public static string Sydabex_Measurement_Error {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Expected Value.
        /// </summary>
        public static string Sydabex_Measurement_ExpectedValue {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_ExpectedValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Labels/Reports.
        /// </summary>
        public static string Sydabex_Measurement_Labels_Reports {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Labels_Reports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Max. Value.
        /// </summary>
        public static string Sydabex_Measurement_MaxValue {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_MaxValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Mean .
        /// </summary>
        public static string Sydabex_Measurement_Mean {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Mean", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Measured Value.
        /// </summary>
        public static string Sydabex_Measurement_MeasuredValue {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_MeasuredValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Min. Value.
        /// </summary>
        public static string Sydabex_Measurement_MinValue {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_MinValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a MU.
        /// </summary>
        public static string Sydabex_Measurement_MU {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_MU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Parts/Labor.
        /// </summary>
        public static string Sydabex_Measurement_Parts_Labor {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Parts_Labor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Precision.
        /// </summary>
        public static string Sydabex_Measurement_Precision {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Precision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Specification.
        /// </summary>
        public static string Sydabex_Measurement_Specification {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Specification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a StdDev.
        /// </summary>
        public static string Sydabex_Measurement_StdDev {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_StdDev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a TAR.
        /// </summary>
        public static string Sydabex_Measurement_TAR {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_TAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Tolerance.
        /// </summary>
        public static string Sydabex_Measurement_Tolerance {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_Tolerance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a TUR.
        /// </summary>
        public static string Sydabex_Measurement_TUR {
            get {
                return ResourceManager.GetString("Sydabex_Measurement_TUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Order Items.
        /// </summary>
        public static string Sydabex_Order_Items {
            get {
                return ResourceManager.GetString("Sydabex_Order_Items", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Order list.
        /// </summary>
        public static string Sydabex_Order_List {
            get {
                return ResourceManager.GetString("Sydabex_Order_List", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Order Menu.
        /// </summary>
        public static string Sydabex_Order_Menu {
            get {
                return ResourceManager.GetString("Sydabex_Order_Menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Orders Menu.
        /// </summary>
        public static string Sydabex_Orders_Menu {
            get {
                return ResourceManager.GetString("Sydabex_Orders_Menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Select.
        /// </summary>
        public static string Sydabex_Select {
            get {
                return ResourceManager.GetString("Sydabex_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Service Orders.
        /// </summary>
        public static string Sydabex_ServiceOrders {
            get {
                return ResourceManager.GetString("Sydabex_ServiceOrders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Settings.
        /// </summary>
        public static string Sydabex_Settings {
            get {
                return ResourceManager.GetString("Sydabex_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Sync orders.
        /// </summary>
        public static string Sydabex_Sync_Orders {
            get {
                return ResourceManager.GetString("Sydabex_Sync_Orders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Type a Work Order to sync.
        /// </summary>
        public static string Sydabex_Sync_Orders_Hint {
            get {
                return ResourceManager.GetString("Sydabex_Sync_Orders_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Sync Orders from server to local.
        /// </summary>
        public static string Sydabex_Sync_Orders_Title {
            get {
                return ResourceManager.GetString("Sydabex_Sync_Orders_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Search master agreement assets.
        /// </summary>
        public static string AssetSearch_AgreementAssets {
            get {
                return ResourceManager.GetString("AssetSearch_AgreementAssets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Add task.
        /// </summary>
        public static string OrderItems_AddTask {
            get {
                return ResourceManager.GetString("OrderItems_AddTask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Hide items assigned to others.
        /// </summary>
        public static string OrderItems_HideAssignedToOthers {
            get {
                return ResourceManager.GetString("OrderItems_HideAssignedToOthers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Hide completed items.
        /// </summary>
        public static string OrderItems_HideCompleted {
            get {
                return ResourceManager.GetString("OrderItems_HideCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Private comment.
        /// </summary>
        public static string OrderItems_PrivateComment {
            get {
                return ResourceManager.GetString("OrderItems_PrivateComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Search assets.
        /// </summary>
        public static string OrderItems_SearchAssets {
            get {
                return ResourceManager.GetString("OrderItems_SearchAssets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Charge date.
        /// </summary>
        public static string OrderPart_ChargeDate {
            get {
                return ResourceManager.GetString("OrderPart_ChargeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Delivery charge.
        /// </summary>
        public static string OrderPart_DeliveryCharge {
            get {
                return ResourceManager.GetString("OrderPart_DeliveryCharge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Taxable.
        /// </summary>
        public static string OrderPart_Taxable {
            get {
                return ResourceManager.GetString("OrderPart_Taxable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Client orders.
        /// </summary>
        public static string OrdersList_ClientOrders {
            get {
                return ResourceManager.GetString("OrdersList_ClientOrders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a New order.
        /// </summary>
        public static string OrdersList_NewOrder {
            get {
                return ResourceManager.GetString("OrdersList_NewOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Search order number.
        /// </summary>
        public static string OrdersList_SearchOrderNumber {
            get {
                return ResourceManager.GetString("OrdersList_SearchOrderNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Commence work.
        /// </summary>
        public static string MeasurementForm_CommenceWork {
            get {
                return ResourceManager.GetString("MeasurementForm_CommenceWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Compact form.
        /// </summary>
        public static string MeasurementForm_Compact {
            get {
                return ResourceManager.GetString("MeasurementForm_Compact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Copy from As Found.
        /// </summary>
        public static string MeasurementForm_CopyFromAsFound {
            get {
                return ResourceManager.GetString("MeasurementForm_CopyFromAsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Data only.
        /// </summary>
        public static string MeasurementForm_DataOnly {
            get {
                return ResourceManager.GetString("MeasurementForm_DataOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Last service data.
        /// </summary>
        public static string MeasurementForm_OverlayLastService {
            get {
                return ResourceManager.GetString("MeasurementForm_OverlayLastService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Not taken, can't be fixed.
        /// </summary>
        public static string MeasurementNotTaken_CantBeFixed {
            get {
                return ResourceManager.GetString("MeasurementNotTaken_CantBeFixed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Hide from certificate.
        /// </summary>
        public static string MeasurementNotTaken_HideFromCertificate {
            get {
                return ResourceManager.GetString("MeasurementNotTaken_HideFromCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Measurements incomplete.
        /// </summary>
        public static string MeasurementNotTaken_Incomplete {
            get {
                return ResourceManager.GetString("MeasurementNotTaken_Incomplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Limited.
        /// </summary>
        public static string MeasurementNotTaken_Limited {
            get {
                return ResourceManager.GetString("MeasurementNotTaken_Limited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Not limited.
        /// </summary>
        public static string MeasurementNotTaken_NotLimited {
            get {
                return ResourceManager.GetString("MeasurementNotTaken_NotLimited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Retake measurement.
        /// </summary>
        public static string MeasurementNotTaken_Retake {
            get {
                return ResourceManager.GetString("MeasurementNotTaken_Retake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Measurement not taken.
        /// </summary>
        public static string MeasurementNotTaken_Title {
            get {
                return ResourceManager.GetString("MeasurementNotTaken_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Asset ({0}).
        /// </summary>
        public static string Specifications_Filter_Asset {
            get {
                return ResourceManager.GetString("Specifications_Filter_Asset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Generic for category ({0}).
        /// </summary>
        public static string Specifications_Filter_GenericCategory {
            get {
                return ResourceManager.GetString("Specifications_Filter_GenericCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Generic for product type ({0}).
        /// </summary>
        public static string Specifications_Filter_GenericProductType {
            get {
                return ResourceManager.GetString("Specifications_Filter_GenericProductType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Previously used ({0}).
        /// </summary>
        public static string Specifications_Filter_PreviouslyUsed {
            get {
                return ResourceManager.GetString("Specifications_Filter_PreviouslyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Product ({0}).
        /// </summary>
        public static string Specifications_Filter_Product {
            get {
                return ResourceManager.GetString("Specifications_Filter_Product", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Group.
        /// </summary>
        public static string Specifications_Group {
            get {
                return ResourceManager.GetString("Specifications_Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Source.
        /// </summary>
        public static string Specifications_Source {
            get {
                return ResourceManager.GetString("Specifications_Source", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Specs.
        /// </summary>
        public static string Specifications_Specs {
            get {
                return ResourceManager.GetString("Specifications_Specs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Subtitle.
        /// </summary>
        public static string Specifications_Subtitle {
            get {
                return ResourceManager.GetString("Specifications_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Title.
        /// </summary>
        public static string Specifications_Title {
            get {
                return ResourceManager.GetString("Specifications_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Compliance.
        /// </summary>
        public static string Tools_Compliance {
            get {
                return ResourceManager.GetString("Tools_Compliance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a All ({0}).
        /// </summary>
        public static string Tools_Filter_All {
            get {
                return ResourceManager.GetString("Tools_Filter_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Enter reagent.
        /// </summary>
        public static string Tools_Filter_EnterReagent {
            get {
                return ResourceManager.GetString("Tools_Filter_EnterReagent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Find tool.
        /// </summary>
        public static string Tools_Filter_FindTool {
            get {
                return ResourceManager.GetString("Tools_Filter_FindTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Groups ({0}).
        /// </summary>
        public static string Tools_Filter_Groups {
            get {
                return ResourceManager.GetString("Tools_Filter_Groups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a My tools ({0}).
        /// </summary>
        public static string Tools_Filter_My {
            get {
                return ResourceManager.GetString("Tools_Filter_My", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Previously used ({0}).
        /// </summary>
        public static string Tools_Filter_PreviouslyUsed {
            get {
                return ResourceManager.GetString("Tools_Filter_PreviouslyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Find asset.
        /// </summary>
        public static string Tools_FindAsset {
            get {
                return ResourceManager.GetString("Tools_FindAsset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Last service date.
        /// </summary>
        public static string Tools_LastServiceDate {
            get {
                return ResourceManager.GetString("Tools_LastServiceDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Manufacturer.
        /// </summary>
        public static string Tools_Manufacturer {
            get {
                return ResourceManager.GetString("Tools_Manufacturer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Multiple.
        /// </summary>
        public static string Tools_MultipleSelect {
            get {
                return ResourceManager.GetString("Tools_MultipleSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Tool name.
        /// </summary>
        public static string Tools_Name {
            get {
                return ResourceManager.GetString("Tools_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Next service date.
        /// </summary>
        public static string Tools_NextServiceDate {
            get {
                return ResourceManager.GetString("Tools_NextServiceDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Select all.
        /// </summary>
        public static string Tools_SelectAll {
            get {
                return ResourceManager.GetString("Tools_SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Site.
        /// </summary>
        public static string Tools_Site {
            get {
                return ResourceManager.GetString("Tools_Site", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Unassign tool.
        /// </summary>
        public static string Tools_Unassign {
            get {
                return ResourceManager.GetString("Tools_Unassign", resourceCulture);
            }
        }
    }
}
