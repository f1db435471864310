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
    }
}
