using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sydabex.Data.Migrations
{
    /// <inheritdoc />
    public partial class MeasurementPointToolRange_Added : Migration
    {
    }
}
