using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(Persistence.Context.DatabaseContext))]
    [Migration("20200804100620_MergedMigration_20200804")]
    public partial class MergedMigration_20200804 : Migration
    {
        /// <summary>
        /// Adds new columns to existing tables, six new tables and the indexes on their foreign
        /// keys. Every column added to an existing table is either nullable or has a default,
        /// because SQLite refuses to add a NOT NULL column without a non-null default.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get DateTime.MinValue with an unspecified kind rather than a real
            // creation time. Code that sorts or filters on CreatedOnUtc sees all of them as the
            // oldest records and cannot order them among themselves. The CreatedOnUtc columns
            // added below all use the same default.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "ServiceOrderTask",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "ServiceOrderItemTask",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "ServiceOrderItemPart",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // Nullable with no default, so existing parts get NULL. No foreign key or index is
            // declared for it, so the database does not check that a value names a product.
            migrationBuilder.AddColumn<int>(
                name: "ProductId",
                table: "ServiceOrderItemPart",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "ServiceOrderItem",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // Nullable like ProductId, and also without a foreign key or index, so existing
            // service levels start with NULL and any integer is accepted.
            migrationBuilder.AddColumn<int>(
                name: "StandardId",
                table: "ServiceLevel",
                type: "INTEGER",
                nullable: true);

            // SQLite has no boolean type, so the bool is stored as INTEGER 0 or 1. The false
            // default writes 0 into every existing service group, and the flags below work the
            // same way. An existing group therefore starts with all of them off, including both
            // IsInternal and IsExternal.
            migrationBuilder.AddColumn<bool>(
                name: "ApplyAsMaster",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Existing groups get NULL here.
            migrationBuilder.AddColumn<string>(
                name: "CustomAsFoundAsLeftNotes",
                table: "ServiceGroup",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "HideAsFoundAsLeftNotes",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsAllSites",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsExternal",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsInternal",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsLocalPickup",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsOrderTemplate",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsOutsourced",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsServiceTemplate",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsShipToVendor",
                table: "ServiceGroup",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Every existing report definition gets 0 for this flag.
            migrationBuilder.AddColumn<bool>(
                name: "DisallowManualGeneration",
                table: "ReportDefinition",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The SQLite provider keeps decimal as TEXT, which preserves the digits exactly.
            // Comparisons and sorting that SQLite evaluates itself are textual, so "10.5" sorts
            // before "9". Existing products get 0, which cannot be told apart from a price set to
            // zero on purpose.
            migrationBuilder.AddColumn<decimal>(
                name: "Price",
                table: "Product",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            // Weight uses the same TEXT storage and 0 default as Price.
            migrationBuilder.AddColumn<decimal>(
                name: "Weight",
                table: "Product",
                type: "TEXT",
                nullable: false,
                defaultValue: 0m);

            // The measurement tables get CreatedOnUtc the same way as the service order tables
            // above, so their existing rows also share the MinValue timestamp.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "MeasurementTool",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "MeasurementSet",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "MeasurementPoint",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "MeasurementField",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "MeasurementConditionFactor",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "MeasurementCondition",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedOnUtc",
                table: "MeasurementBatch",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // The Sqlite:Autoincrement annotation emits AUTOINCREMENT, so an Id is never reused,
            // even after the highest row is deleted. The Guid is stored as a BLOB. AssetId and
            // EmployeeId are plain integers with no foreign key or index, so rows stay when the
            // asset or employee they name is deleted.
            migrationBuilder.CreateTable(
                name: "AssetEmployee",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetEmployee", x => x.Id);
                });

            // The two cascades mean that deleting a category or a company deletes its aliases.
            migrationBuilder.CreateTable(
                name: "CategoryAlias",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: false),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    Alias = table.Column<string>(type: "TEXT", nullable: true),
                    IsHidden = table.Column<bool>(type: "INTEGER", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CategoryAlias", x => x.Id);
                    table.ForeignKey(
                        name: "FK_CategoryAlias_Category_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "Category",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CategoryAlias_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deleting either the category or the service schedule removes the link row. Only Id
            // is keyed, so the same category and schedule pair can be stored more than once.
            migrationBuilder.CreateTable(
                name: "ScheduleCategory",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceScheduleId = table.Column<int>(type: "INTEGER", nullable: false),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ScheduleCategory", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ScheduleCategory_Category_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "Category",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ScheduleCategory_ServiceSchedule_ServiceScheduleId",
                        column: x => x.ServiceScheduleId,
                        principalTable: "ServiceSchedule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "ServiceOrderNote",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOrderId = table.Column<int>(type: "INTEGER", nullable: false),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: false),
                    OwnerId = table.Column<int>(type: "INTEGER", nullable: true),
                    Owner = table.Column<string>(type: "TEXT", nullable: true),
                    ShortMessage = table.Column<string>(type: "TEXT", nullable: true),
                    Message = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceOrderNoteType = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderNote", x => x.Id);
                    // OwnerId is nullable and is set to NULL when the employee is deleted, so the
                    // note outlives its owner. The Owner text column is not touched by that and
                    // keeps what it held.
                    table.ForeignKey(
                        name: "FK_ServiceOrderNote_Employee_OwnerId",
                        column: x => x.OwnerId,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting a service order deletes all of its notes.
                    table.ForeignKey(
                        name: "FK_ServiceOrderNote_ServiceOrder_ServiceOrderId",
                        column: x => x.ServiceOrderId,
                        principalTable: "ServiceOrder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links a service pricing to a site, with cascades from both sides. No unique
            // constraint covers the pair, so duplicate links are possible.
            migrationBuilder.CreateTable(
                name: "ServicePricingSite",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServicePricingId = table.Column<int>(type: "INTEGER", nullable: false),
                    SiteId = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServicePricingSite", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServicePricingSite_ServicePricing_ServicePricingId",
                        column: x => x.ServicePricingId,
                        principalTable: "ServicePricing",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServicePricingSite_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike the other new tables, this one has no timestamp columns. Deleting the service
            // group or the site deletes the link.
            migrationBuilder.CreateTable(
                name: "ServiceTemplateSite",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    SiteId = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceTemplateSite", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceTemplateSite_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceTemplateSite_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // One index per foreign key column. These serve lookups by parent and the child-row
            // checks SQLite runs when a parent row is deleted or its key changes. SQLite index
            // names are unique across the whole database, which is why each name carries its
            // table.
            migrationBuilder.CreateIndex(
                name: "IX_CategoryAlias_CategoryId",
                table: "CategoryAlias",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_CategoryAlias_CompanyId",
                table: "CategoryAlias",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ScheduleCategory_CategoryId",
                table: "ScheduleCategory",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_ScheduleCategory_ServiceScheduleId",
                table: "ScheduleCategory",
                column: "ServiceScheduleId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderNote_OwnerId",
                table: "ServiceOrderNote",
                column: "OwnerId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderNote_ServiceOrderId",
                table: "ServiceOrderNote",
                column: "ServiceOrderId");

            migrationBuilder.CreateIndex(
                name: "IX_ServicePricingSite_ServicePricingId",
                table: "ServicePricingSite",
                column: "ServicePricingId");

            migrationBuilder.CreateIndex(
                name: "IX_ServicePricingSite_SiteId",
                table: "ServicePricingSite",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceTemplateSite_ServiceGroupId",
                table: "ServiceTemplateSite",
                column: "ServiceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceTemplateSite_SiteId",
                table: "ServiceTemplateSite",
                column: "SiteId");
        }
    }
}
