/*
 * Up removes the four foreign keys from ServiceOrderItem, two to Employee through CompletedById
 * and UpdatedById and two to ReportDefinition through the certificate and label provider
 * definition ids. It also drops their single-column indexes. It then swaps the unique
 * IX_FactorIdConditionId on MeasurementConditionFactor for a non-unique index on the same two
 * columns. Down undoes each step, recreating the indexes before the keys and restoring uniqueness.
 * The columns themselves stay in place in both directions; only constraints and indexes change.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    /// <summary>
    /// Drops the redundant keys of ServiceOrderItem to the completing/updating employee and to the
    /// certificate and label report definitions; SQLite rebuilds the table from the target model.
    /// </summary>
    public partial class RemoveRedundantFKs : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The keys go before their indexes, the mirror of Down, which builds the indexes first
            // and then adds the keys on those columns.
            migrationBuilder.DropForeignKey(
                name: "FK_ServiceOrderItem_Employee_CompletedById",
                table: "ServiceOrderItem");

            migrationBuilder.DropForeignKey(
                name: "FK_ServiceOrderItem_Employee_UpdatedById",
                table: "ServiceOrderItem");

            migrationBuilder.DropForeignKey(
                name: "FK_ServiceOrderItem_ReportDefinition_CertificateProviderReportDefinitionId",
                table: "ServiceOrderItem");

            migrationBuilder.DropForeignKey(
                name: "FK_ServiceOrderItem_ReportDefinition_LabelProviderReportDefinitionId",
                table: "ServiceOrderItem");

            migrationBuilder.DropIndex(
                name: "IX_ServiceOrderItem_CertificateProviderReportDefinitionId",
                table: "ServiceOrderItem");

            migrationBuilder.DropIndex(
                name: "IX_ServiceOrderItem_CompletedById",
                table: "ServiceOrderItem");

            migrationBuilder.DropIndex(
                name: "IX_ServiceOrderItem_LabelProviderReportDefinitionId",
                table: "ServiceOrderItem");

            migrationBuilder.DropIndex(
                name: "IX_ServiceOrderItem_UpdatedById",
                table: "ServiceOrderItem");

            // An existing index cannot be switched from unique to non-unique, so it is dropped and
            // created again under the same name; the drop must come first because the name has to
            // be free for CreateIndex.
            migrationBuilder.DropIndex(
                name: "IX_FactorIdConditionId",
                table: "MeasurementConditionFactor");

            // Without unique, several rows may share the same condition and factor pair; if such
            // rows exist, Down's attempt to rebuild the unique index on these columns fails.
            migrationBuilder.CreateIndex(
                name: "IX_FactorIdConditionId",
                table: "MeasurementConditionFactor",
                columns: new[] { "MeasurementConditionId", "FactorId" });
        }

        /// <summary>
        /// Runs in reverse order of Up: the factor index swap first, then the four ServiceOrderItem
        /// indexes, then the foreign keys that use those columns.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_FactorIdConditionId",
                table: "MeasurementConditionFactor");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_CertificateProviderReportDefinitionId",
                table: "ServiceOrderItem",
                column: "CertificateProviderReportDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_CompletedById",
                table: "ServiceOrderItem",
                column: "CompletedById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_LabelProviderReportDefinitionId",
                table: "ServiceOrderItem",
                column: "LabelProviderReportDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_UpdatedById",
                table: "ServiceOrderItem",
                column: "UpdatedById");

            migrationBuilder.CreateIndex(
                name: "IX_FactorIdConditionId",
                table: "MeasurementConditionFactor",
                columns: new[] { "MeasurementConditionId", "FactorId" },
                unique: true);

            // With SetNull, deleting an Employee clears CompletedById or UpdatedById on the
            // service order items that point to it instead of deleting those items, so these
            // columns have to accept null.
            migrationBuilder.AddForeignKey(
                name: "FK_ServiceOrderItem_Employee_CompletedById",
                table: "ServiceOrderItem",
                column: "CompletedById",
                principalTable: "Employee",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_ServiceOrderItem_Employee_UpdatedById",
                table: "ServiceOrderItem",
                column: "UpdatedById",
                principalTable: "Employee",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            // The same rule holds for report definitions: deleting one clears the certificate or
            // label reference on the items rather than removing them.
            migrationBuilder.AddForeignKey(
                name: "FK_ServiceOrderItem_ReportDefinition_CertificateProviderReportDefinitionId",
                table: "ServiceOrderItem",
                column: "CertificateProviderReportDefinitionId",
                principalTable: "ReportDefinition",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_ServiceOrderItem_ReportDefinition_LabelProviderReportDefinitionId",
                table: "ServiceOrderItem",
                column: "LabelProviderReportDefinitionId",
                principalTable: "ReportDefinition",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);
        }
    }
}
