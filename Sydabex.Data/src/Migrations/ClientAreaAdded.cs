/*
 * Creates the SQLite table ClientArea, where each row links one Area row to one ClientVendor row
 * and carries timestamps, a Guid and a dirty flag. It then indexes both link columns. The Area and
 * ClientVendor tables must already exist when Up runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20211020120000_ClientAreaAdded")]
    public partial class ClientAreaAdded : Migration {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite has no native date, Guid or boolean types, so DateTime is stored as TEXT,
            // Guid as BLOB and bool as INTEGER; the Autoincrement annotation lets the database
            // generate Id.
            migrationBuilder.CreateTable(
                name: "ClientArea",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AreaId = table.Column<int>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ClientArea", x => x.Id);
                    // Deleting an Area row also deletes every ClientArea row that refers to it.
                    table.ForeignKey(
                        name: "FK_ClientArea_Area_AreaId",
                        column: x => x.AreaId,
                        principalTable: "Area",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // ClientId refers to ClientVendor rows, and deleting one of those cascades
                    // here as well.
                    table.ForeignKey(
                        name: "FK_ClientArea_ClientVendor_ClientId",
                        column: x => x.ClientId,
                        principalTable: "ClientVendor",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign key column gets its own index, which speeds lookups by area or by
            // client and the cascading deletes.
            migrationBuilder.CreateIndex(
                name: "IX_ClientArea_AreaId",
                table: "ClientArea",
                column: "AreaId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientArea_ClientId",
                table: "ClientArea",
                column: "ClientId");
        }
    }
}
