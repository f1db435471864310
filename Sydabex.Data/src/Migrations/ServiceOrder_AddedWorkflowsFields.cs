using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20220120155954_ServiceOrder_AddedWorkflowsFields")]
    public partial class ServiceOrder_AddedWorkflowsFields : Migration
    {
        /// <summary>
        /// Every column added here is either nullable or has a default, because SQLite only adds a
        /// NOT NULL column to an existing table when a non-null default is given.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing order items read false here; SQLite stores the bool as INTEGER 0 or 1.
            migrationBuilder.AddColumn<bool>(
                name: "IsServiceAgreementPricing",
                table: "ServiceOrderItem",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "PONumber",
                table: "ServiceOrderItem",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "PONumberOverride",
                table: "ServiceOrderItem",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // These are plain integer columns with no foreign key declared, so the database does
            // not check that the referenced pricing or agreement item exists.
            migrationBuilder.AddColumn<int>(
                name: "SelectedServicePricingId",
                table: "ServiceOrderItem",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ServiceAgreementItemId",
                table: "ServiceOrderItem",
                type: "INTEGER",
                nullable: true);

            // Existing orders start with NULL in both workflow columns.
            migrationBuilder.AddColumn<int>(
                name: "RequestWorkflowId",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WorkflowId",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_ServiceAgreementId",
                table: "ServiceOrderItem",
                column: "ServiceAgreementId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_MasterAgreementId",
                table: "ServiceOrder",
                column: "MasterAgreementId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_MasterTemplateId",
                table: "ServiceOrder",
                column: "MasterTemplateId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_SubmittedById",
                table: "ServiceOrder",
                column: "SubmittedById");
        }
    }
}
