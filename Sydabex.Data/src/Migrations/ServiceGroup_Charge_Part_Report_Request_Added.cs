#pragma warning disable 1591

using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Sydabex.Data.Persistence.Context.DatabaseContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20200902074127_ServiceGroup_Charge_Part_Report_Request_Added")]
    public partial class ServiceGroup_Charge_Part_Report_Request_Added : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// All four tables belong to a ServiceGroup, and their rows cascade away when the group is
        /// deleted.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The decimal columns are stored as TEXT, so SQL comparisons and ORDER BY work on
            // strings. For example, '10' sorts before '9'. Numeric ordering has to happen after
            // the values are loaded.
            migrationBuilder.CreateTable(
                name: "ServiceGroupCharge",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceChargeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    Quantity = table.Column<decimal>(type: "TEXT", nullable: false),
                    ChargeCombination = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceGroupCharge", x => x.Id);
                    // Deleting a ServiceCharge deletes every ServiceGroupCharge that uses it.
                    table.ForeignKey(
                        name: "FK_ServiceGroupCharge_ServiceCharge_ServiceChargeId",
                        column: x => x.ServiceChargeId,
                        principalTable: "ServiceCharge",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceGroupCharge_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // precision 18 and scale 4 describe the model only. SQLite does not enforce them on a
            // TEXT column, so longer values are stored as given.
            migrationBuilder.CreateTable(
                name: "ServiceGroupPart",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    ProductId = table.Column<int>(type: "INTEGER", nullable: false),
                    Quantity = table.Column<decimal>(type: "TEXT", precision: 18, scale: 4, nullable: false),
                    IsItemCharge = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceGroupPart", x => x.Id);
                    // Deleting a Product deletes the group parts that use it, not just the
                    // reference.
                    table.ForeignKey(
                        name: "FK_ServiceGroupPart_Product_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Product",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceGroupPart_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A report link is deleted when its Company, its ReportDefinition, or its ServiceGroup
            // is deleted, whichever comes first.
            migrationBuilder.CreateTable(
                name: "ServiceGroupReport",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    ReportDefinitionId = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceGroupReport", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceGroupReport_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceGroupReport_ReportDefinition_ReportDefinitionId",
                        column: x => x.ReportDefinitionId,
                        principalTable: "ReportDefinition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceGroupReport_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // TaskOrder has no unique constraint, so two requests in the same group may share an
            // order value. TimeSpent and Price are TEXT-stored decimals like Quantity above.
            migrationBuilder.CreateTable(
                name: "ServiceGroupRequest",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    TaskDescription = table.Column<string>(type: "TEXT", nullable: true),
                    TimeSpent = table.Column<decimal>(type: "TEXT", nullable: false),
                    Price = table.Column<decimal>(type: "TEXT", nullable: false),
                    IsHourly = table.Column<bool>(type: "INTEGER", nullable: false),
                    TaskOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceGroupRequest", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceGroupRequest_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign-key column is indexed so that cascade deletes from the parent tables do
            // not scan the child table.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroupCharge_ServiceChargeId",
                table: "ServiceGroupCharge",
                column: "ServiceChargeId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroupCharge_ServiceGroupId",
                table: "ServiceGroupCharge",
                column: "ServiceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroupPart_ProductId",
                table: "ServiceGroupPart",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroupPart_ServiceGroupId",
                table: "ServiceGroupPart",
                column: "ServiceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroupReport_CompanyId",
                table: "ServiceGroupReport",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroupReport_ReportDefinitionId",
                table: "ServiceGroupReport",
                column: "ReportDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroupReport_ServiceGroupId",
                table: "ServiceGroupReport",
                column: "ServiceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroupRequest_ServiceGroupId",
                table: "ServiceGroupRequest",
                column: "ServiceGroupId");
        }
    }
}

#pragma warning restore 1591
