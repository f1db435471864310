/*
 * Rebuilds the SQLite table UncertaintyComponent around a fixed column list, keeping its rows and
 * their Id values, and in reverse adds five parameter-related columns back. Up runs one raw SQL
 * script. It copies the rows into a scratch table, drops the table and recreates it with its
 * foreign keys, copies the listed columns back, drops the scratch table and recreates the indexes.
 * Any old column the new definition does not list is discarded along with its data. Down only adds
 * empty columns, so values removed by Up do not come back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20200312080803_UncertaintyComponent_DropColumns")]
    public partial class UncertaintyComponent_DropColumns : Migration
    {
        /// <summary>
        /// The steps must run in this order. CREATE TABLE AS SELECT copies data but no constraints,
        /// so the real table is redefined afterwards and filled from the copy. The scratch table is
        /// dropped only after that copy. Dropping the original table also removes its indexes,
        /// which is why all four are created again at the end.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"PRAGMA foreign_keys = 0;

CREATE TABLE sqlitestudio_temp_table AS SELECT *
                                          FROM UncertaintyComponent;

DROP TABLE UncertaintyComponent;

CREATE TABLE UncertaintyComponent (
    UniqueId                           BLOB    NOT NULL,
    Id                                 INTEGER NOT NULL
                                               CONSTRAINT PK_UncertaintyComponent PRIMARY KEY AUTOINCREMENT,
    IsDirty                            INTEGER NOT NULL,
    UncertaintyBudgetId                INTEGER NOT NULL,
    ComponentName                      TEXT,
    ComponentComments                  TEXT,
    SensitivityCoefficient             REAL    NOT NULL,
    UncertaintyRepresentation          INTEGER NOT NULL,
    ProbabilityDistribution            INTEGER NOT NULL,
    EvaluationType                     INTEGER NOT NULL,
    DegreesOfFreedom                   INTEGER NOT NULL,
    DisplayOrder                       INTEGER NOT NULL,
    UncertaintyVaryOnMeasuredValue     INTEGER NOT NULL,
    MeasuredValueType                  INTEGER NOT NULL,
    UncertaintyVaryOnInfluenceQuantity INTEGER NOT NULL,
    InfluenceType                      INTEGER,
    InfluenceQuantityId                INTEGER,
    InfluenceUnitsId                   INTEGER,
    InfluenceList                      TEXT,
    IsInfluenceQuantityKnown           INTEGER NOT NULL,
    InfluenceQuantitySource            INTEGER,
    InfluenceQuantitySourceName        TEXT,
    Divisor                            REAL    NOT NULL,
    Confidence                         REAL    NOT NULL,
    EvaluationFormula                  TEXT,
    ExclusionCondition                 TEXT,
    CONSTRAINT FK_UncertaintyComponent_ToolType_InfluenceQuantityId FOREIGN KEY (
        InfluenceQuantityId
    )
    REFERENCES ToolType (Id) ON DELETE CASCADE,
    CONSTRAINT FK_UncertaintyComponent_Parameter_InfluenceUnitsId FOREIGN KEY (
        InfluenceUnitsId
    )
    REFERENCES Parameter (Id) ON DELETE CASCADE,
    CONSTRAINT FK_UncertaintyComponent_UncertaintyBudget_UncertaintyBudgetId FOREIGN KEY (
        UncertaintyBudgetId
    )
    REFERENCES UncertaintyBudget (Id) ON DELETE CASCADE
);

INSERT INTO UncertaintyComponent (
                                     UniqueId,
                                     Id,
                                     IsDirty,
                                     UncertaintyBudgetId,
                                     ComponentName,
                                     ComponentComments,
                                     SensitivityCoefficient,
                                     UncertaintyRepresentation,
                                     ProbabilityDistribution,
                                     EvaluationType,
                                     DegreesOfFreedom,
                                     DisplayOrder,
                                     UncertaintyVaryOnMeasuredValue,
                                     MeasuredValueType,
                                     UncertaintyVaryOnInfluenceQuantity,
                                     InfluenceType,
                                     InfluenceQuantityId,
                                     InfluenceUnitsId,
                                     InfluenceList,
                                     IsInfluenceQuantityKnown,
                                     InfluenceQuantitySource,
                                     InfluenceQuantitySourceName,
                                     Divisor,
                                     Confidence,
                                     EvaluationFormula,
                                     ExclusionCondition
                                 )
                                 SELECT UniqueId,
                                        Id,
                                        IsDirty,
                                        UncertaintyBudgetId,
                                        ComponentName,
                                        ComponentComments,
                                        SensitivityCoefficient,
                                        UncertaintyRepresentation,
                                        ProbabilityDistribution,
                                        EvaluationType,
                                        DegreesOfFreedom,
                                        DisplayOrder,
                                        UncertaintyVaryOnMeasuredValue,
                                        MeasuredValueType,
                                        UncertaintyVaryOnInfluenceQuantity,
                                        InfluenceType,
                                        InfluenceQuantityId,
                                        InfluenceUnitsId,
                                        InfluenceList,
                                        IsInfluenceQuantityKnown,
                                        InfluenceQuantitySource,
                                        InfluenceQuantitySourceName,
                                        Divisor,
                                        Confidence,
                                        EvaluationFormula,
                                        ExclusionCondition
                                   FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_UncertaintyComponent_InfluenceQuantityId ON UncertaintyComponent (
    ""InfluenceQuantityId""
);

            CREATE INDEX IX_UncertaintyComponent_InfluenceUnitsId ON UncertaintyComponent(
                ""InfluenceUnitsId""
            );

            CREATE INDEX IX_UncertaintyComponent_UncertaintyBudgetId ON UncertaintyComponent(
                ""UncertaintyBudgetId""
            );

            CREATE INDEX IX_UncertaintyRepresentation ON UncertaintyComponent(
                ""UncertaintyRepresentation""
            );

            PRAGMA foreign_keys = 1;
            ", true);
        }

        /// <summary>
        /// Down restores only the column definitions, not their earlier values. The nullable
        /// columns come back as NULL in every existing row, and the two flags come back as false.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This column is nullable, so existing rows get NULL and need no default.
            migrationBuilder.AddColumn<string>(
                name: "ParameterName",
                table: "UncertaintyComponent",
                nullable: true);

            // Like ParameterName, this is added as a nullable text column, so existing rows hold
            // NULL.
            migrationBuilder.AddColumn<string>(
                name: "ParameterPointName",
                table: "UncertaintyComponent",
                nullable: true);

            // This column is added as a nullable integer, so rows that existed before Down have no
            // value in it.
            migrationBuilder.AddColumn<int>(
                name: "ParameterSource",
                table: "UncertaintyComponent",
                nullable: true);

            // SQLite rejects adding a NOT NULL column without a non-NULL default, so defaultValue
            // false is needed here. It also becomes the value for every existing row.
            migrationBuilder.AddColumn<bool>(
                name: "UncertaintyBasedOnParameter",
                table: "UncertaintyComponent",
                nullable: false,
                defaultValue: false);

            // The same NOT NULL rule applies, so existing rows read false until they are updated.
            migrationBuilder.AddColumn<bool>(
                name: "UseParameterFromPoint",
                table: "UncertaintyComponent",
                nullable: false,
                defaultValue: false);
        }
    }
}
