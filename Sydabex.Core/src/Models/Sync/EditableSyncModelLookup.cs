/*
 * Holds string constants for sync model names, grouped first under Post and Put and then by
 * business area. Every value is spelled exactly like its constant name. Many names, such as the
 * measurement and service order ones, appear under both Post and Put as separate constants, so
 * changing one value leaves the other unchanged. Because each value is const, it can be used as a
 * switch case label or an attribute argument.
 */
namespace Sydabex.Core.Models.Sync
{
    public static class EditableSyncModelLookup
    {
        /// <summary>
        /// Groups names by Agreements, Assets, Common, Companies, Measurements and ServiceOrders;
        /// Agreements and Common have no counterpart under Put.
        /// </summary>
        public static class Post
        {
            public static class Agreements
            {
                public const string ServiceAgreementItem = "ServiceAgreementItem";
            }

            /// <summary>
            /// Holds only two asset names; Put.Assets has these two and adds Asset,
            /// AssetServiceRecord and AssetSystemComponent.
            /// </summary>
            public static class Assets
            {
                public const string AssetVendor = "AssetVendor";
                public const string AssetServiceForecast = "AssetServiceForecast";
            }

            public static class Common
            {
                public const string DataReservation = "DataReservation";
            }

            /// <summary>
            /// Holds Employee, while Put.Companies holds Address; the two groups share no name.
            /// </summary>
            public static class Companies
            {
	            public const string Employee = "Employee";
            }

            public static class Measurements
            {
                public const string Measurement = "Measurement";
                public const string MeasurementBatch = "MeasurementBatch";
                public const string MeasurementCondition = "MeasurementCondition";
                public const string MeasurementConditionFactor = "MeasurementConditionFactor";
                public const string MeasurementField = "MeasurementField";
                public const string MeasurementPoint = "MeasurementPoint";
                public const string MeasurementPointTolerance = "MeasurementPointTolerance";
                public const string MeasurementSet = "MeasurementSet";
                public const string MeasurementTool = "MeasurementTool";
                public const string MeasurementPointToolRange = "MeasurementPointToolRange";
            }

            /// <summary>
            /// Called ServiceOrders here but Orders under Put. AssetServiceRecord sits here but
            /// under Assets in Put, and AssetServiceSchedule exists only here.
            /// </summary>
            public static class ServiceOrders
            {
                public const string AssetServiceRecord = "AssetServiceRecord";
                public const string AssetServiceSchedule = "AssetServiceSchedule";
                public const string ServiceOrder = "ServiceOrder";
                public const string ServiceOrderItem = "ServiceOrderItem";
                public const string ServiceOrderItemPart = "ServiceOrderItemPart";
                public const string ServiceOrderItemTask = "ServiceOrderItemTask";
                public const string ServiceOrderTask = "ServiceOrderTask";
            }
        }

        /// <summary>
        /// Groups names by Assets, Companies, Measurements, Orders and Schedule; Schedule has no
        /// counterpart under Post.
        /// </summary>
        public static class Put
        {
            public static class Assets
            {
                public const string Asset = "Asset";
                public const string AssetServiceRecord = "AssetServiceRecord";
                public const string AssetVendor = "AssetVendor";
                public const string AssetSystemComponent = "AssetSystemComponent";
                public const string AssetServiceForecast = "AssetServiceForecast";
            }


            public static class Companies
            {
                public const string Address = "Address";
            }

            /// <summary>
            /// Repeats all ten Post.Measurements names and adds EmployeeToolSelection as its one
            /// extra entry.
            /// </summary>
            public static class Measurements
            {
                public const string EmployeeToolSelection = "EmployeeToolSelection";
                public const string Measurement = "Measurement";
                public const string MeasurementBatch = "MeasurementBatch";
                public const string MeasurementCondition = "MeasurementCondition";
                public const string MeasurementConditionFactor = "MeasurementConditionFactor";
                public const string MeasurementField = "MeasurementField";
                public const string MeasurementPoint = "MeasurementPoint";
                public const string MeasurementPointTolerance = "MeasurementPointTolerance";
                public const string MeasurementSet = "MeasurementSet";
                public const string MeasurementTool = "MeasurementTool";
                public const string MeasurementPointToolRange = "MeasurementPointToolRange";
            }

            /// <summary>
            /// Shares five service order names with Post.ServiceOrders. ServiceContract,
            /// ServiceOrderItemField, ServiceOrderItemStatusHistory and ServiceOrderNote appear
            /// only here.
            /// </summary>
            public static class Orders
            {
                public const string ServiceContract = "ServiceContract";
                public const string ServiceOrder = "ServiceOrder";
                public const string ServiceOrderItem = "ServiceOrderItem";
                public const string ServiceOrderItemPart = "ServiceOrderItemPart";
                public const string ServiceOrderItemTask = "ServiceOrderItemTask";
                public const string ServiceOrderTask = "ServiceOrderTask";
                public const string ServiceOrderItemField = "ServiceOrderItemField";
                public const string ServiceOrderItemStatusHistory = "ServiceOrderItemStatusHistory";
                public const string ServiceOrderNote = "ServiceOrderNote";
            }

            public static class Schedule
            {
                public const string ScheduleCategory = "ScheduleCategory";
            }
        }

    }
}
