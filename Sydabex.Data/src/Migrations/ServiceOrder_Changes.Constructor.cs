/*
 * Supplies the ServiceOrder_Changes migration with an empty public parameterless constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Sydabex.Data.Migrations
{
    public partial class ServiceOrder_Changes : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        public ServiceOrder_Changes() { }
    }
}
