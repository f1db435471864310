using Microsoft.EntityFrameworkCore.Migrations;

namespace Sydabex.Data.Migrations
{
    public partial class OrderItemStatusTables_Added : Migration
    {
    }
}
