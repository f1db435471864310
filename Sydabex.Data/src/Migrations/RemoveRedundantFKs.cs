/*
 * Schema migration that removes the users_id link to tblusers from tbltransaction and
 * tbltransactiondetail. Up drops the foreign key, then the index, then the column for each table.
 * Down rebuilds the same pieces in reverse order: first the columns, then the indexes, then the
 * foreign keys.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    public partial class RemoveRedundantFKs : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The constraint and index both depend on users_id, so they are removed before the
            // column itself.
            migrationBuilder.DropForeignKey(
                name: "fk_tbltransaction_tblusers_users_id",
                table: "tbltransaction");

            migrationBuilder.DropIndex(
                name: "ix_tbltransaction_users_id",
                table: "tbltransaction");

            // Dropping the column discards every stored user id, and Down cannot bring those
            // values back.
            migrationBuilder.DropColumn(
                name: "users_id",
                table: "tbltransaction");

            migrationBuilder.DropForeignKey(
                name: "fk_tbltransactiondetail_tblusers_users_id",
                table: "tbltransactiondetail");

            migrationBuilder.DropIndex(
                name: "ix_tbltransactiondetail_users_id",
                table: "tbltransactiondetail");

            migrationBuilder.DropColumn(
                name: "users_id",
                table: "tbltransactiondetail");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column is recreated as nullable because existing rows have no user id to
            // restore, so they come back as NULL.
            migrationBuilder.AddColumn<int>(
                name: "users_id",
                table: "tbltransaction",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "users_id",
                table: "tbltransactiondetail",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "ix_tbltransaction_users_id",
                table: "tbltransaction",
                column: "users_id");

            migrationBuilder.CreateIndex(
                name: "ix_tbltransactiondetail_users_id",
                table: "tbltransactiondetail",
                column: "users_id");

            // Foreign keys come last, once the columns they use exist. Restrict blocks deleting a
            // tblusers row that is still referenced, while NULL rows satisfy the constraint.
            migrationBuilder.AddForeignKey(
                name: "fk_tbltransaction_tblusers_users_id",
                table: "tbltransaction",
                column: "users_id",
                principalTable: "tblusers",
                principalColumn: "id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "fk_tbltransactiondetail_tblusers_users_id",
                table: "tbltransactiondetail",
                column: "users_id",
                principalTable: "tblusers",
                principalColumn: "id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
