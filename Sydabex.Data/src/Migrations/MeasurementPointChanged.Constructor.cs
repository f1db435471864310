/*
 * Declares an empty public parameterless constructor for this EF Core migration class.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sydabex.Data.Migrations
{
    public partial class MeasurementPointChanged : Migration
    {
        public MeasurementPointChanged()
        {
        }
    }
}
