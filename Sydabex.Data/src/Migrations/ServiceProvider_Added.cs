/*
 * Extends the ServiceOrder table with eight new columns and creates a ServiceProvider table linked
 * to Company, as an Entity Framework Core migration that targets SQLite. The DbContext attribute
 * binds it to DatabaseContext, and the id in the Migration attribute sets its place in the order
 * in which EF applies migrations. Up runs when the database is moved forward to this migration.
 */
namespace Sydabex.Data.Migrations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    [DbContext(typeof(Sydabex.Data.Persistence.Context.DatabaseContext))]
    [Migration("20210916081311_ServiceProvider_Added")]
    public partial class ServiceProvider_Added : Migration
    {
        public ServiceProvider_Added()
        {
        }

        /// <summary>
        /// The columns are added before the new table is created, but the two steps touch different
        /// tables, so neither depends on the other. The index comes last because the table it
        /// covers must already exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable int columns need no default, so ServiceOrder rows that already exist get
            // NULL here.
            migrationBuilder.AddColumn<int>(
                name: "AutoMaintenanceTaskId",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "CopiedFromOrderId",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: true);

            // This is the only bool column added as nullable, so it can stay unset. SQLite stores
            // bools as INTEGER 0 or 1.
            migrationBuilder.AddColumn<bool>(
                name: "DecontaminatedFlag",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: true);

            // A non-nullable column needs a defaultValue so that existing ServiceOrder rows can be
            // filled. Each of them gets false, stored as 0.
            migrationBuilder.AddColumn<bool>(
                name: "InHouseService",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsLocalPickup",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsShipToVendor",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<int>(
                name: "MasterTemplateId",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "OnSiteService",
                table: "ServiceOrder",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Column types follow SQLite storage: DateTime as TEXT, Guid as BLOB, and int and bool
            // as INTEGER. The annotation lets SQLite assign Id values itself.
            migrationBuilder.CreateTable(
                name: "ServiceProvider",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ProviderName = table.Column<string>(type: "TEXT", nullable: true),
                    FirstServiceOrderNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    LastServiceOrderNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    FirstClientAccountNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    LastClientAccountNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    SyncPeriodDays = table.Column<int>(type: "INTEGER", nullable: false),
                    SynchronizationStrategy = table.Column<int>(type: "INTEGER", nullable: false),
                    WorkingDays = table.Column<int>(type: "INTEGER", nullable: false),
                    WorkingHoursStart = table.Column<int>(type: "INTEGER", nullable: false),
                    WorkingHoursEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceProvider", x => x.Id);
                    // With cascade delete, removing a Company row also deletes every
                    // ServiceProvider row whose CompanyId points to it.
                    table.ForeignKey(
                        name: "FK_ServiceProvider_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The index is non-unique, since no unique flag is set. One company may therefore have
            // several providers, and looking them up by CompanyId avoids a full table scan.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceProvider_CompanyId",
                table: "ServiceProvider",
                column: "CompanyId");
        }
    }
}
