/*
 * Adds schema to a SQLite database through EF Core: a status table, two tables that pair one
 * status with another, and tables that attach attributes and employees to a status, then a rebuilt
 * status history table. Up runs its operations in the order they are added: parent tables come
 * before the tables whose foreign keys point at them, then an index on each foreign-key column,
 * then the history table is dropped and created again. Every table created here carries the same
 * four bookkeeping columns, UpdatedOnUtc, CreatedOnUtc, UniqueId and IsDirty. The column types
 * follow the SQLite provider's storage, with booleans as INTEGER, DateTime as TEXT and Guid as
 * BLOB.
 */
using Sydabex.Data.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200720000000_OrderItemStatusTables_Added")]
    public partial class OrderItemStatusTables_Added : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
           
        }

        /// <summary>
        /// EF Core runs Up once when this migration is applied, then records the migration id from
        /// the attribute above so it is not run again. Operations execute in sequence, so
        /// ServiceOrderItemStatus must be created first, since the four tables after it declare
        /// foreign keys into it.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Central status table. CompanyId and StatusType are plain integer columns with no
            // foreign key declared here. ServiceGroupId and ServiceLevelId are nullable, so a
            // status may have neither, either or both. The two Is flags are booleans stored as 0
            // or 1.
            migrationBuilder.CreateTable(
                name: "ServiceOrderItemStatus",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    StatusType = table.Column<int>(type: "INTEGER", nullable: false),
                    StatusTitle = table.Column<string>(type: "TEXT", nullable: true),
                    IsReenterPassword = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsProvideExplanation = table.Column<bool>(type: "INTEGER", nullable: false),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceLevelId = table.Column<int>(type: "INTEGER", nullable: true),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Id uses SQLite AUTOINCREMENT, so the id of a deleted row is never handed out
                    // again to a new one.
                    table.PrimaryKey("PK_ServiceOrderItemStatus", x => x.Id);
                    // ServiceGroupId is nullable, so deleting a ServiceGroup row sets this column
                    // to null and keeps the status row.
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemStatus_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Same rule for ServiceLevel: the status remains, with ServiceLevelId cleared
                    // to null, when its level is deleted.
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemStatus_ServiceLevel_ServiceLevelId",
                        column: x => x.ServiceLevelId,
                        principalTable: "ServiceLevel",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Each row pairs one status, CurrentStatusId, with another, NextAfterCurrentStatusId,
            // and both point into ServiceOrderItemStatus. Only Id is unique, so the same pair can
            // be stored twice, and nothing here stops both columns holding the same status id.
            migrationBuilder.CreateTable(
                name: "CurrentNextServiceOrderItemStatus",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CurrentStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    NextAfterCurrentStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CurrentNextServiceOrderItemStatus", x => x.Id);
                    // Both foreign keys target ServiceOrderItemStatus.Id, which is why this table
                    // can only be created after the status table above.
                    table.ForeignKey(
                        name: "FK_CurrentNextServiceOrderItemStatus_ServiceOrderItemStatus_CurrentStatusId",
                        column: x => x.CurrentStatusId,
                        principalTable: "ServiceOrderItemStatus",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_CurrentNextServiceOrderItemStatus_ServiceOrderItemStatus_NextAfterCurrentStatusId",
                        column: x => x.NextAfterCurrentStatusId,
                        principalTable: "ServiceOrderItemStatus",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Works like the table above but keyed on a prior status: each row pairs PriorStatusId
            // with NextAfterPriorStatusId, both status ids, again with no uniqueness rule on the
            // pair.
            migrationBuilder.CreateTable(
                name: "PriorNextServiceOrderItemStatus",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PriorStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    NextAfterPriorStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PriorNextServiceOrderItemStatus", x => x.Id);
                    // The constraints are declared next-then-prior, the reverse of the column
                    // order; the order of these declarations does not change how the keys behave.
                    table.ForeignKey(
                        name: "FK_PriorNextServiceOrderItemStatus_ServiceOrderItemStatus_NextAfterPriorStatusId",
                        column: x => x.NextAfterPriorStatusId,
                        principalTable: "ServiceOrderItemStatus",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_PriorNextServiceOrderItemStatus_ServiceOrderItemStatus_PriorStatusId",
                        column: x => x.PriorStatusId,
                        principalTable: "ServiceOrderItemStatus",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Attribute rows belonging to one status: a text name and value, plus AttributeSource
            // and CompareRule stored as plain integers. ServiceOrderItemStatusId is required, so
            // every attribute must belong to a status.
            migrationBuilder.CreateTable(
                name: "ServiceOrderItemStatusAttribute",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOrderItemStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    AttributeName = table.Column<string>(type: "TEXT", nullable: true),
                    AttributeSource = table.Column<int>(type: "INTEGER", nullable: false),
                    AttributeValue = table.Column<string>(type: "TEXT", nullable: true),
                    CompareRule = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderItemStatusAttribute", x => x.Id);
                    // Cascade: deleting a status deletes all of its attribute rows in the same
                    // statement.
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemStatusAttribute_ServiceOrderItemStatus_ServiceOrderItemStatusId",
                        column: x => x.ServiceOrderItemStatusId,
                        principalTable: "ServiceOrderItemStatus",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Link table between statuses and employees, one row per pairing. Only Id is unique,
            // so the same status and employee can be paired more than once.
            migrationBuilder.CreateTable(
                name: "ServiceOrderItemStatusEmployee",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOrderItemStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderItemStatusEmployee", x => x.Id);
                    // Both keys cascade. Deleting an employee removes that employee's links to
                    // statuses, and deleting a status removes its links to employees. Deleting a
                    // link row leaves both parents untouched.
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemStatusEmployee_Employee_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemStatusEmployee_ServiceOrderItemStatus_ServiceOrderItemStatusId",
                        column: x => x.ServiceOrderItemStatusId,
                        principalTable: "ServiceOrderItemStatus",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQLite does not index foreign-key columns by itself, so each foreign key declared
            // above gets an index here. Without them, lookups by these columns, and the delete
            // actions run when a parent row is removed, would scan the whole child table.
            migrationBuilder.CreateIndex(
                name: "IX_CurrentNextServiceOrderItemStatus_CurrentStatusId",
                table: "CurrentNextServiceOrderItemStatus",
                column: "CurrentStatusId");

            migrationBuilder.CreateIndex(
                name: "IX_CurrentNextServiceOrderItemStatus_NextAfterCurrentStatusId",
                table: "CurrentNextServiceOrderItemStatus",
                column: "NextAfterCurrentStatusId");

            migrationBuilder.CreateIndex(
                name: "IX_PriorNextServiceOrderItemStatus_NextAfterPriorStatusId",
                table: "PriorNextServiceOrderItemStatus",
                column: "NextAfterPriorStatusId");

            migrationBuilder.CreateIndex(
                name: "IX_PriorNextServiceOrderItemStatus_PriorStatusId",
                table: "PriorNextServiceOrderItemStatus",
                column: "PriorStatusId");

            // When a group or level is deleted, these indexes let SQLite find the statuses whose
            // column must be set to null.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemStatus_ServiceGroupId",
                table: "ServiceOrderItemStatus",
                column: "ServiceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemStatus_ServiceLevelId",
                table: "ServiceOrderItemStatus",
                column: "ServiceLevelId");

            // Serves both loading one status's attributes and the cascade delete when that status
            // is removed.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemStatusAttribute_ServiceOrderItemStatusId",
                table: "ServiceOrderItemStatusAttribute",
                column: "ServiceOrderItemStatusId");

            // Two single-column indexes rather than one composite, so lookups from the employee
            // side and from the status side are both covered.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemStatusEmployee_EmployeeId",
                table: "ServiceOrderItemStatusEmployee",
                column: "EmployeeId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemStatusEmployee_ServiceOrderItemStatusId",
                table: "ServiceOrderItemStatusEmployee",
                column: "ServiceOrderItemStatusId");

            // The status history from MergedMigration_20200713 has none of the entity's status
            // columns, so it is created again in the entity's shape.
            migrationBuilder.DropTable(name: "ServiceOrderItemStatusHistory");

            // In the rebuilt history table, the previous and selected statuses are stored as text
            // names rather than as ids. A history row therefore has no reference to
            // ServiceOrderItemStatus and stays as written when a status is deleted or renamed.
            // EmployeeId has no foreign key here, so history rows are not removed with an
            // employee. Rows held in the dropped table are not copied into this one.
            migrationBuilder.CreateTable(
                name: "ServiceOrderItemStatusHistory",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    PreviousStatusName = table.Column<string>(type: "TEXT", nullable: true),
                    SelectedStatusName = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceOrderItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    Explanation = table.Column<string>(type: "TEXT", nullable: true),
                    IsPasswordReentered = table.Column<bool>(type: "INTEGER", nullable: false),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderItemStatusHistory", x => x.Id);
                    // The only foreign key on the history table: deleting a ServiceOrderItem
                    // deletes its whole status history with it.
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemStatusHistory_ServiceOrderItem_ServiceOrderItemId",
                        column: x => x.ServiceOrderItemId,
                        principalTable: "ServiceOrderItem",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Created after the table it indexes; it supports fetching one item's history and the
            // cascade delete from ServiceOrderItem.
            migrationBuilder.CreateIndex(name: "IX_ServiceOrderItemStatusHistory_ServiceOrderItemId", table: "ServiceOrderItemStatusHistory", column: "ServiceOrderItemId");
        }
    }
}
