using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable
namespace Sydabex.Data.Migrations
{
    public partial class InitialCreate : Migration
    {

        /// <summary>
        /// Reverses the initial schema by removing every table it created. Tables that hold foreign
        /// keys are dropped before the tables they reference, so no drop ever leaves a key pointing
        /// at a missing table. When a table is added to or removed from the schema, its drop must
        /// go before the drops of every table it references.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // These four keys link Address, State, Country, Company and Employee, and those tables
            // are dropped last. Dropping the links first means the order of those final table
            // drops no longer matters for these keys. Without this, a table such as Country could
            // not be dropped while Address or State still referenced it.
            migrationBuilder.DropForeignKey(
                name: "FK_Address_Country_CountryId",
                table: "Address");

            // State refers to Country, but State is dropped after Country. That order only works
            // because this key is removed first.
            migrationBuilder.DropForeignKey(
                name: "FK_State_Country_CountryId",
                table: "State");

            // Address refers to State, but Address is dropped after State, so this key has to be
            // removed before State is dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_Address_State_StateProvinceId",
                table: "Address");

            // Company refers to Employee, but Employee is dropped before Company. Keeping the key
            // until then would block the Employee drop.
            migrationBuilder.DropForeignKey(
                name: "FK_Company_Employee_EmployeeId",
                table: "Company");

            // This first group holds tables that no other table in this schema depends on, so
            // their order within the group does not matter.
            migrationBuilder.DropTable(
                name: "AssetArea");

            migrationBuilder.DropTable(
                name: "AssetAttribute");

            migrationBuilder.DropTable(
                name: "AssetServiceSchedule");

            migrationBuilder.DropTable(
                name: "AssetStandard");

            migrationBuilder.DropTable(
                name: "AssetVendor");

            migrationBuilder.DropTable(
                name: "CertificationCapability");

            migrationBuilder.DropTable(
                name: "Client");

            migrationBuilder.DropTable(
                name: "ClientServicePricing");

            migrationBuilder.DropTable(
                name: "DeletedEntityLookup");

            migrationBuilder.DropTable(
                name: "EmployeeDepartment");

            migrationBuilder.DropTable(
                name: "EmployeeToolSelection");

            migrationBuilder.DropTable(
                name: "EnvironmentFactor");

            migrationBuilder.DropTable(
                name: "Measurement");

            migrationBuilder.DropTable(
                name: "MeasurementConditionFactor");

            migrationBuilder.DropTable(
                name: "MeasurementField");

            migrationBuilder.DropTable(
                name: "OfflineOrderNumber");

            migrationBuilder.DropTable(
                name: "ProductAttribute");

            migrationBuilder.DropTable(
                name: "ProductPartCompatability");

            migrationBuilder.DropTable(
                name: "ProductStandard");

            migrationBuilder.DropTable(
                name: "ReportPreference");

            migrationBuilder.DropTable(
                name: "ReportVariableValue");

            migrationBuilder.DropTable(
                name: "ReportVariant");

            migrationBuilder.DropTable(
                name: "ServiceChargePrice");

            migrationBuilder.DropTable(
                name: "ServiceOptionField");

            migrationBuilder.DropTable(
                name: "ServiceOptionParameter");

            migrationBuilder.DropTable(
                name: "ServiceOrderAssignment");

            migrationBuilder.DropTable(
                name: "ServiceOrderItemField");

            migrationBuilder.DropTable(
                name: "ServiceOrderItemPart");

            migrationBuilder.DropTable(
                name: "ServiceOrderTask");

            migrationBuilder.DropTable(
                name: "ServiceOrderWorkStatus");

            migrationBuilder.DropTable(
                name: "ServiceParameterOverride");

            migrationBuilder.DropTable(
                name: "ServiceScheduleOption");

            migrationBuilder.DropTable(
                name: "ServiceTaskPriceAttribute");

            migrationBuilder.DropTable(
                name: "Specification");

            migrationBuilder.DropTable(
                name: "SyncSettings");

            migrationBuilder.DropTable(
                name: "ToolAttribute");

            migrationBuilder.DropTable(
                name: "ToolErrorCorrection");

            migrationBuilder.DropTable(
                name: "UncertaintyValue");

            migrationBuilder.DropTable(
                name: "User");

            migrationBuilder.DropTable(
                name: "WorkCompany");

            // From here on, each table is a parent of one or more tables already dropped above.
            // Moving any of these drops earlier could fail if a remaining child still references
            // it.
            migrationBuilder.DropTable(
                name: "Area");

            migrationBuilder.DropTable(
                name: "Certification");

            migrationBuilder.DropTable(
                name: "MeasurementTool");

            migrationBuilder.DropTable(
                name: "MeasurementPoint");

            migrationBuilder.DropTable(
                name: "MeasurementCondition");

            migrationBuilder.DropTable(
                name: "ProductPart");

            migrationBuilder.DropTable(
                name: "ReportVariable");

            migrationBuilder.DropTable(
                name: "ServiceCharge");

            migrationBuilder.DropTable(
                name: "ServiceMeasurementField");

            migrationBuilder.DropTable(
                name: "ServiceOrderItemTask");

            // ClientServiceLevelParameter goes before ServiceLevelParameter and ServiceLevel,
            // keeping the child-before-parent order.
            migrationBuilder.DropTable(
                name: "ClientServiceLevelParameter");

            migrationBuilder.DropTable(
                name: "ServiceLevelParameter");

            migrationBuilder.DropTable(
                name: "ServiceTaskPrice");

            migrationBuilder.DropTable(
                name: "Standard");

            migrationBuilder.DropTable(
                name: "Attribute");

            migrationBuilder.DropTable(
                name: "UncertaintyComponent");

            migrationBuilder.DropTable(
                name: "Classification");

            migrationBuilder.DropTable(
                name: "MeasurementSet");

            migrationBuilder.DropTable(
                name: "ToolRange");

            migrationBuilder.DropTable(
                name: "ServiceParameter");

            migrationBuilder.DropTable(
                name: "ServicePricing");

            migrationBuilder.DropTable(
                name: "ServiceTask");

            migrationBuilder.DropTable(
                name: "ServiceType");

            migrationBuilder.DropTable(
                name: "StandardGroup");

            // MeasurementBatch and Tool come after the measurement, tool-range and uncertainty
            // tables that were dropped earlier.
            migrationBuilder.DropTable(
                name: "MeasurementBatch");

            migrationBuilder.DropTable(
                name: "Tool");

            migrationBuilder.DropTable(
                name: "ServiceMeasurement");

            migrationBuilder.DropTable(
                name: "ServiceLevel");

            migrationBuilder.DropTable(
                name: "ServiceOption");

            migrationBuilder.DropTable(
                name: "ServiceOrderItem");

            migrationBuilder.DropTable(
                name: "UncertaintyBudget");

            migrationBuilder.DropTable(
                name: "ServiceGroup");

            // AssetServiceRecord and ServiceOrder follow the service order item, task and
            // assignment tables that were dropped above.
            migrationBuilder.DropTable(
                name: "AssetServiceRecord");

            migrationBuilder.DropTable(
                name: "ServiceOrder");

            migrationBuilder.DropTable(
                name: "Parameter");

            migrationBuilder.DropTable(
                name: "Technique");

            migrationBuilder.DropTable(
                name: "ServiceCategory");

            // Asset is dropped only after every Asset* link table and AssetServiceRecord are gone.
            migrationBuilder.DropTable(
                name: "Asset");

            migrationBuilder.DropTable(
                name: "ReportDefinition");

            migrationBuilder.DropTable(
                name: "ServiceContract");

            migrationBuilder.DropTable(
                name: "ServiceScheduleSegment");

            migrationBuilder.DropTable(
                name: "ClientVendor");

            migrationBuilder.DropTable(
                name: "ToolType");

            migrationBuilder.DropTable(
                name: "AssetPool");

            migrationBuilder.DropTable(
                name: "Department");

            migrationBuilder.DropTable(
                name: "Product");

            migrationBuilder.DropTable(
                name: "Station");

            migrationBuilder.DropTable(
                name: "ServiceSchedule");

            migrationBuilder.DropTable(
                name: "Sop");

            migrationBuilder.DropTable(
                name: "Category");

            migrationBuilder.DropTable(
                name: "Manufacturer");

            migrationBuilder.DropTable(
                name: "Environment");

            migrationBuilder.DropTable(
                name: "SopType");

            // The drops from Site onward are the five tables whose links were removed at the top,
            // plus Currency. With those keys gone, their relative order is not constrained by
            // them.
            migrationBuilder.DropTable(
                name: "Site");

            migrationBuilder.DropTable(
                name: "Country");

            migrationBuilder.DropTable(
                name: "State");

            migrationBuilder.DropTable(
                name: "Employee");

            migrationBuilder.DropTable(
                name: "Company");

            migrationBuilder.DropTable(
                name: "Address");

            // Currency is dropped last, after every table listed above has been removed.
            migrationBuilder.DropTable(
                name: "Currency");
        }
    }
}
