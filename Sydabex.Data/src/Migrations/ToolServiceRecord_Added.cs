using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
  [DbContext(typeof(DatabaseContext))]
  [Migration("20201102103609_ToolServiceRecord_Added")]
  public partial class ToolServiceRecord_Added : Migration
  {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Creates the link table between a tool and an asset service record. Both foreign keys
            // are nullable, so a row can exist with either link unset. Id autoincrements in
            // SQLite, while UniqueId and IsDirty must be set on every insert.
            migrationBuilder.CreateTable(
                name: "ToolServiceRecord",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ToolId = table.Column<int>(type: "INTEGER", nullable: true),
                    AssetServiceRecordId = table.Column<int>(type: "INTEGER", nullable: true),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ToolServiceRecord", x => x.Id);
                    // Restrict blocks deleting an AssetServiceRecord while any row here still
                    // points to it. Clear or remove these rows first.
                    table.ForeignKey(
                        name: "FK_ToolServiceRecord_AssetServiceRecord_AssetServiceRecordId",
                        column: x => x.AssetServiceRecordId,
                        principalTable: "AssetServiceRecord",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // The same rule applies to Tool: a referenced tool cannot be deleted until its
                    // rows here are gone.
                    table.ForeignKey(
                        name: "FK_ToolServiceRecord_Tool_ToolId",
                        column: x => x.ToolId,
                        principalTable: "Tool",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Each foreign key column gets its own index, so lookups by service record or by tool
            // don't scan the table.
            migrationBuilder.CreateIndex(
                name: "IX_ToolServiceRecord_AssetServiceRecordId",
                table: "ToolServiceRecord",
                column: "AssetServiceRecordId");

            migrationBuilder.CreateIndex(
                name: "IX_ToolServiceRecord_ToolId",
                table: "ToolServiceRecord",
                column: "ToolId");
        }
    }
}
