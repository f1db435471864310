/*
 * Adds service agreements to a SQLite schema through an Entity Framework Core migration. First it
 * adds three nullable integer link columns to the existing ServiceSchedule and ServiceOrderItem
 * tables. It then creates a three-level chain: ServiceAgreement, ServiceAgreementItem and
 * ServiceAgreementOption, with each level holding a non-null foreign key to the level above. The
 * tables must be created in that order, because each foreign key names a table that has to exist
 * already. Indexes come last and cover every foreign key column and the new ServiceSchedule link.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Sydabex.Data.Persistence.Context;

    [DbContext(typeof(DatabaseContext))]
    [Migration("20210811143434_ServiceAgreements_Added")]
    public partial class ServiceAgreements_Added : Migration
    {
        /// <summary>
        /// Down is empty, so rolling back this migration leaves any service agreement schema in
        /// place.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Steps run in order: add columns, create the parent table before its children, then build
        /// indexes on columns and tables that now exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so every existing ServiceSchedule row gets null. This
            // migration declares no foreign key for it, so the database does not check its values
            // against ServiceAgreementItem.
            migrationBuilder.AddColumn<int>(
                name: "ServiceAgreementItemId",
                table: "ServiceSchedule",
                type: "INTEGER",
                nullable: true);

            // Like ServiceAgreementItemId above, these two ServiceOrderItem columns are nullable
            // and have no constraint here. Existing order items therefore stay valid with null in
            // both.
            migrationBuilder.AddColumn<int>(
                name: "ServiceAgreementId",
                table: "ServiceOrderItem",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ServicePricingId",
                table: "ServiceOrderItem",
                type: "INTEGER",
                nullable: true);

            // SQLite stores DateTime as TEXT, Guid as BLOB and bool as INTEGER 0 or 1. SQLite does
            // not enforce the TEXT length, so maxLength 100 on PoNumber is not checked by the
            // database.
            migrationBuilder.CreateTable(
                name: "ServiceAgreement",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AgreementType = table.Column<int>(type: "INTEGER", nullable: false),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    EffectiveDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ExpirationDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ClientVendorId = table.Column<int>(type: "INTEGER", nullable: false),
                    PoNumber = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    ServiceContractId = table.Column<int>(type: "INTEGER", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Id is an AUTOINCREMENT key, so ids of deleted agreements are not handed out
                    // again.
                    table.PrimaryKey("PK_ServiceAgreement", x => x.Id);
                    // Cascade runs down the chain. Deleting a ClientVendor removes its agreements,
                    // then their items through the key at 109, then those items' options through
                    // the key at 149.
                    table.ForeignKey(
                        name: "FK_ServiceAgreement_ClientVendor_ClientVendorId",
                        column: x => x.ClientVendorId,
                        principalTable: "ClientVendor",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // SetNull needs ServiceContractId to be nullable, and it is. Deleting a
                    // contract keeps the agreement but clears its link.
                    table.ForeignKey(
                        name: "FK_ServiceAgreement_ServiceContract_ServiceContractId",
                        column: x => x.ServiceContractId,
                        principalTable: "ServiceContract",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // "Money" is not a native SQLite type; by SQLite's affinity rules it gets NUMERIC
            // affinity. The three price columns are nullable, while HourlyPrice is a non-null
            // flag, not an amount.
            migrationBuilder.CreateTable(
                name: "ServiceAgreementItem",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceAgreementId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceLevelId = table.Column<int>(type: "INTEGER", nullable: true),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: true),
                    ProductId = table.Column<int>(type: "INTEGER", nullable: true),
                    SalePrice = table.Column<decimal>(type: "Money", nullable: true),
                    ListPrice = table.Column<decimal>(type: "Money", nullable: true),
                    ContractPrice = table.Column<decimal>(type: "Money", nullable: true),
                    HourlyPrice = table.Column<bool>(type: "INTEGER", nullable: false),
                    NumberOfUnits = table.Column<int>(type: "INTEGER", nullable: true),
                    ServicePricingId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Only ServiceAgreementId is required; every other reference on an item is
                    // optional.
                    table.PrimaryKey("PK_ServiceAgreementItem", x => x.Id);
                    // Each optional reference (Asset, Product, ServiceGroup, ServiceLevel,
                    // ServicePricing) uses SetNull. Deleting one of those rows only clears the
                    // column, and the item survives.
                    table.ForeignKey(
                        name: "FK_ServiceAgreementItem_Asset_AssetId",
                        column: x => x.AssetId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceAgreementItem_Product_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Product",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // The one cascading key on items. An item cannot outlive its agreement, and
                    // ServiceAgreement must exist before this table is created.
                    table.ForeignKey(
                        name: "FK_ServiceAgreementItem_ServiceAgreement_ServiceAgreementId",
                        column: x => x.ServiceAgreementId,
                        principalTable: "ServiceAgreement",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceAgreementItem_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceAgreementItem_ServiceLevel_ServiceLevelId",
                        column: x => x.ServiceLevelId,
                        principalTable: "ServiceLevel",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceAgreementItem_ServicePricing_ServicePricingId",
                        column: x => x.ServicePricingId,
                        principalTable: "ServicePricing",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Each option row joins one agreement item to one ServiceOption. Both keys are
            // non-null, and nothing here stops the same pair from being inserted twice.
            migrationBuilder.CreateTable(
                name: "ServiceAgreementOption",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceAgreementItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceOptionId = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceAgreementOption", x => x.Id);
                    // Removing an agreement item removes its option rows.
                    table.ForeignKey(
                        name: "FK_ServiceAgreementOption_ServiceAgreementItem_ServiceAgreementItemId",
                        column: x => x.ServiceAgreementItemId,
                        principalTable: "ServiceAgreementItem",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This key also cascades, so deleting a ServiceOption deletes every agreement
                    // option row that uses it, across all agreements.
                    table.ForeignKey(
                        name: "FK_ServiceAgreementOption_ServiceOption_ServiceOptionId",
                        column: x => x.ServiceOptionId,
                        principalTable: "ServiceOption",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This must come after the AddColumn at 23, since the index needs
            // ServiceSchedule.ServiceAgreementItemId to exist.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceSchedule_ServiceAgreementItemId",
                table: "ServiceSchedule",
                column: "ServiceAgreementItemId");

            // SQLite does not index child key columns on its own. Without these indexes, each
            // cascade or set-null from a parent delete would scan the whole child table.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreement_ClientVendorId",
                table: "ServiceAgreement",
                column: "ClientVendorId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreement_ServiceContractId",
                table: "ServiceAgreement",
                column: "ServiceContractId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreementItem_AssetId",
                table: "ServiceAgreementItem",
                column: "AssetId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreementItem_ProductId",
                table: "ServiceAgreementItem",
                column: "ProductId");

            // This index serves the cascade from ServiceAgreement and any lookup of items by
            // agreement.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreementItem_ServiceAgreementId",
                table: "ServiceAgreementItem",
                column: "ServiceAgreementId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreementItem_ServiceGroupId",
                table: "ServiceAgreementItem",
                column: "ServiceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreementItem_ServiceLevelId",
                table: "ServiceAgreementItem",
                column: "ServiceLevelId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreementItem_ServicePricingId",
                table: "ServiceAgreementItem",
                column: "ServicePricingId");

            // This index speeds up the cascade from ServiceAgreementItem, which the chain reaches
            // when a ClientVendor or an agreement is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreementOption_ServiceAgreementItemId",
                table: "ServiceAgreementOption",
                column: "ServiceAgreementItemId");

            // This index lets a ServiceOption delete find its cascaded option rows without a full
            // scan.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceAgreementOption_ServiceOptionId",
                table: "ServiceAgreementOption",
                column: "ServiceOptionId");
        }
    }
}
