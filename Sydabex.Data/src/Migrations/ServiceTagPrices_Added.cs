/*
 * Up creates three tables with no foreign keys declared between them: TaggedAsset,
 * ServiceOptionPrice, and TaggedAssetServiceType. The last one pairs a tagged asset with a service
 * option price through plain integer columns and carries an optional price and hourly flag. Each
 * table has an autoincrement INTEGER key, a UniqueId stored as a GUID BLOB and a required IsDirty
 * flag. Because no constraints link the tables, the database does not check that the ids stored in
 * them exist. Down drops all three.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    /// <summary>
    /// The service tags and the "using add" option prices they give, as the service tag price
    /// query of the service level change reads them.
    /// </summary>
    [DbContext(typeof(DatabaseContext))]
    [Migration("20230401000000_ServiceTagPrices_Added")]
    public partial class ServiceTagPrices_Added : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Sqlite:Autoincrement makes SQLite hand out ids that are never reused, even after the
            // row with the highest id is deleted.
            migrationBuilder.CreateTable(
                name: "TaggedAsset",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table => table.PrimaryKey("PK_TaggedAsset", x => x.Id));

            // ServiceLevelId and ServiceOptionId may be null, while ServicePricingId and
            // ServiceTaskId are required. PriceType is stored as a plain integer column.
            migrationBuilder.CreateTable(
                name: "ServiceOptionPrice",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServicePricingId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceLevelId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceOptionId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceTaskId = table.Column<int>(type: "INTEGER", nullable: false),
                    PriceType = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table => table.PrimaryKey("PK_ServiceOptionPrice", x => x.Id));

            // Price and IsHourly are nullable, so a link row may carry no price of its own. SQLite
            // stores values by type affinity and does not enforce the declared decimal(18,2)
            // precision.
            migrationBuilder.CreateTable(
                name: "TaggedAssetServiceType",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TaggedAssetId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceOptionPriceId = table.Column<int>(type: "INTEGER", nullable: false),
                    Price = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    IsHourly = table.Column<bool>(type: "INTEGER", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table => table.PrimaryKey("PK_TaggedAssetServiceType", x => x.Id));
        }

        /// <summary>
        /// Drops in reverse order of creation, the linking table first; with no foreign keys the
        /// database does not force this order.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "TaggedAssetServiceType");
            migrationBuilder.DropTable(name: "ServiceOptionPrice");
            migrationBuilder.DropTable(name: "TaggedAsset");
        }
    }
}
