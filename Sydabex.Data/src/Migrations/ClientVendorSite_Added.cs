/*
 * Creates the ClientVendorSite table in a SQLite database. Each row links one Site row as client
 * to one Site row as vendor, with indexes on both foreign keys and on the timestamp pair. EF Core
 * runs Up when migrating forward: it builds the table and its constraints first, then the indexes
 * on its columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    /// <summary>
    /// These attributes bind this migration to DatabaseContext and give the ID by which EF Core
    /// orders it and records it as applied.
    /// </summary>
    [DbContext(typeof(DatabaseContext))]
    [Migration("20221125151146_ClientVendorSite_Added")]
    public class ClientVendorSite_Added : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both site columns are non-nullable, so every row must name a client site and a
            // vendor site. A row may repeat a pair or use one Site for both roles, since no unique
            // or check constraint is declared.
            migrationBuilder.CreateTable(
                name: "ClientVendorSite",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueId = table.Column<Guid>(nullable: false),
                    IsDirty = table.Column<bool>(nullable: false),
                    ClientSiteId = table.Column<int>(nullable: false),
                    VendorSiteId = table.Column<int>(nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ClientVendorSite", x => x.Id);
                    // Both keys cascade, so deleting a Site removes every link row that names it
                    // in either role.
                    table.ForeignKey(
                        name: "FK_ClientVendorSite_Site_ClientSiteId",
                        column: x => x.ClientSiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ClientVendorSite_Site_VendorSiteId",
                        column: x => x.VendorSiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign key column gets its own index, which serves lookups from either side
            // and the searches that cascade deletes make.
            migrationBuilder.CreateIndex(
                name: "IX_ClientVendorSite_ClientSiteId",
                table: "ClientVendorSite",
                column: "ClientSiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientVendorSite_VendorSiteId",
                table: "ClientVendorSite",
                column: "VendorSiteId");

            // This composite index leads with CreatedOnUtc. It serves filters on creation time
            // alone or on both timestamps, but not on UpdatedOnUtc alone.
            migrationBuilder.CreateIndex(
                name: "IX_Created_Updated_OnUtc",
                table: "ClientVendorSite",
                columns: new[] { "CreatedOnUtc", "UpdatedOnUtc" });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
