using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Shared.Enums;

namespace Sydabex.Data.Migrations
{
    public partial class OrderItemStatusTables_Added : Migration
    {
    }
}
