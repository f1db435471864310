/*
 * Entity Framework Core migration for SQLite, bound to DatabaseContext, that rebuilds the
 * AssetSystemComponent table. It drops the table, which discards any rows it held. It then
 * recreates the table with two links to Asset, a service-together flag, UTC timestamps and sync
 * columns. Finally it indexes both foreign key columns.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Migrations.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200724084725_AssetSystemComponent_Changed")]
    public partial class AssetSystemComponent_Changed : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The table from MergedMigration_20200713 has none of the entity's columns but the ids,
            // so it is created again in the entity's shape.
            migrationBuilder.DropTable(name: "AssetSystemComponent");

            // SQLite has no native bool, DateTime or Guid, so bools are stored as INTEGER,
            // timestamps as TEXT, and the Guid and version bytes as BLOB; Id autoincrements.
            migrationBuilder.CreateTable(
                name: "AssetSystemComponent",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetSystemId = table.Column<int>(type: "INTEGER", nullable: false),
                    AssetComponentId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsServiceTogether = table.Column<bool>(type: "INTEGER", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetSystemComponent", x => x.Id);
                    // Both foreign keys reference Asset.Id with cascade, so deleting an Asset
                    // removes every row where it appears as either the component or the system.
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

            // Each foreign key column gets its own index, so lookups from either side of the link
            // can use an index.
            migrationBuilder.CreateIndex(name: "IX_AssetSystemComponent_AssetComponentId", table: "AssetSystemComponent", column: "AssetComponentId");
            migrationBuilder.CreateIndex(name: "IX_AssetSystemComponent_AssetSystemId", table: "AssetSystemComponent", column: "AssetSystemId");
        }
    }
}
