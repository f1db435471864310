using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200622163112_MeasurementPoint_Add")]
    public partial class MeasurementPoint_Add : Migration
    {
        public MeasurementPoint_Add()
        {
        }
    }
}
