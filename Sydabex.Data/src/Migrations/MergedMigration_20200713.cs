/*
 * Applies one Entity Framework Core schema step to the database behind DatabaseContext. It adds
 * two nullable text columns to ServiceOrder, then creates two tables with autoincrement keys and
 * foreign keys into the Asset and ServiceOrderItem tables, then indexes those foreign-key columns.
 * The steps run in the order written, so each table exists before any index is built on it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200713171353_MergedMigration_20200713")]
    public partial class MergedMigration_20200713 : Migration
    {
        /// <summary>
        /// The migrations runner calls this when applying the migration, and the attributes above
        /// tie it to DatabaseContext and supply the identifier recorded in the migrations history
        /// table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so rows already in ServiceOrder receive null and no default
            // value is needed.
            migrationBuilder.AddColumn<string>(
                name: "ReturnShippingServiceName",
                table: "ServiceOrder",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ShippingServiceName",
                table: "ServiceOrder",
                nullable: true);

            // Each row links two Asset rows: AssetSystemId and AssetComponentId both point at
            // Asset.Id, and IsMainComponent marks the link. The Sqlite:Autoincrement annotation
            // makes Id an AUTOINCREMENT key on SQLite, so ids of deleted rows are not handed out
            // again.
            migrationBuilder.CreateTable(
                name: "AssetSystemComponent",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueID = table.Column<System.Guid>(nullable: false),
                    IsDeleted = table.Column<bool>(nullable: false),
                    AssetComponentId = table.Column<int>(nullable: false),
                    AssetSystemId = table.Column<int>(nullable: false),
                    IsMainComponent = table.Column<bool>(nullable: false),
                    CreationDate = table.Column<System.DateTime>(nullable: false),
                    LastUpdate = table.Column<System.DateTime>(nullable: false),
                    RowVersion = table.Column<byte[]>(nullable: true),
                    Synchronized = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetSystemComponent", x => x.Id);
                    // Both foreign keys cascade, so deleting an Asset row removes every link row
                    // that names it, whether it is the system or the component.
                    table.ForeignKey(
                        name: "FK_AssetSystemComponent_Asset_AssetComponentId",
                        column: x => x.AssetComponentId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AssetSystemComponent_Asset_AssetSystemId",
                        column: x => x.AssetSystemId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row keeps a before-and-after pair for Status, stored as nullable text, and for
            // SubStatus, stored as a non-null integer. A row also carries optional Comments and
            // belongs to one ServiceOrderItem through ServiceOrderItemId.
            migrationBuilder.CreateTable(
                name: "ServiceOrderItemStatusHistory",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueID = table.Column<System.Guid>(nullable: false),
                    IsDeleted = table.Column<bool>(nullable: false),
                    OldStatus = table.Column<string>(nullable: true),
                    NewStatus = table.Column<string>(nullable: true),
                    OldSubStatus = table.Column<int>(nullable: false),
                    NewSubStatus = table.Column<int>(nullable: false),
                    Comments = table.Column<string>(nullable: true),
                    DateModified = table.Column<bool>(nullable: false),
                    CreatorId = table.Column<System.DateTime>(nullable: false),
                    CreationDate = table.Column<System.DateTime>(nullable: false),
                    LastUpdate = table.Column<System.DateTime>(nullable: false),
                    RowVersion = table.Column<byte[]>(nullable: true),
                    ServiceOrderItemId = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderItemStatusHistory", x => x.Id);
                    // The cascade makes the database remove a ServiceOrderItem's history rows
                    // together with the item.
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemStatusHistory_ServiceOrderItem_ServiceOrderItemId",
                        column: x => x.ServiceOrderItemId,
                        principalTable: "ServiceOrderItem",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQLite does not index foreign-key columns on its own, so these indexes speed lookups
            // and cascade deletes by parent id. None of them is unique, so many rows may share one
            // parent.
            migrationBuilder.CreateIndex(
                name: "IX_AssetSystemComponent_AssetComponentId",
                table: "AssetSystemComponent",
                column: "AssetComponentId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetSystemComponent_AssetSystemId",
                table: "AssetSystemComponent",
                column: "AssetSystemId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemStatusHistory_ServiceOrderItemId",
                table: "ServiceOrderItemStatusHistory",
                column: "ServiceOrderItemId");
        }
    }
}
