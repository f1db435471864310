using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Migrations.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190822110822_UncertaintyComponent_Changes")]
    public partial class UncertaintyComponent_Changes : Migration
    {
        /// <summary>
        /// Applies the rebuild as three raw SQL steps rather than builder operations, so the column
        /// list in the script must match the model by hand.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Runs outside the migration transaction because SQLite ignores changes to
            // foreign_keys while a transaction is open. With enforcement on, dropping the table
            // below would do an implicit delete of its rows, which could cascade into, or be
            // blocked by, any table that references it.
            migrationBuilder.Sql("PRAGMA foreign_keys = 0;", suppressTransaction: true);

            // CREATE TABLE AS SELECT copies only the data, not keys, constraints or indexes. That
            // is why the new table declares the primary key and the three cascading foreign keys
            // again, and why the indexes are rebuilt at the end. The INSERT names its columns, so
            // column order does not matter. Id is copied explicitly, so existing keys are kept and
            // the AUTOINCREMENT counter carries on from the highest copied Id. EvaluationFormula
            // and ExclusionCondition are left out of the INSERT, so every existing row gets NULL
            // in both. The doubled quotes inside this verbatim string become single double quotes
            // in the SQL. Dropping the old table also drops its indexes, so all four are created
            // again after the copy.
            migrationBuilder.Sql(@"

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
    UncertaintyBasedOnParameter        INTEGER NOT NULL,
    ParameterSource                    INTEGER,
    ParameterName                      TEXT,
    UseParameterFromPoint              INTEGER NOT NULL,
    ParameterPointName                 TEXT,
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
                                     UncertaintyBasedOnParameter,
                                     ParameterSource,
                                     ParameterName,
                                     UseParameterFromPoint,
                                     ParameterPointName,
                                     IsInfluenceQuantityKnown,
                                     InfluenceQuantitySource,
                                     InfluenceQuantitySourceName,
                                     Divisor,
                                     Confidence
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
                                        UncertaintyBasedOnParameter,
                                        ParameterSource,
                                        ParameterName,
                                        UseParameterFromPoint,
                                        ParameterPointName,
                                        IsInfluenceQuantityKnown,
                                        InfluenceQuantitySource,
                                        InfluenceQuantitySourceName,
                                        Divisor,
                                        Confidence
                                   FROM sqlitestudio_temp_table;

DROP TABLE sqlitestudio_temp_table;

CREATE INDEX IX_UncertaintyComponent_InfluenceQuantityId ON UncertaintyComponent (
    ""InfluenceQuantityId""
);

CREATE INDEX IX_UncertaintyComponent_InfluenceUnitsId ON UncertaintyComponent (
    ""InfluenceUnitsId""
);

CREATE INDEX IX_UncertaintyComponent_UncertaintyBudgetId ON UncertaintyComponent (
    ""UncertaintyBudgetId""
);

CREATE INDEX IX_UncertaintyRepresentation ON UncertaintyComponent (
    ""UncertaintyRepresentation""
);

");

            // Turns enforcement back on, again outside a transaction. SQLite does not recheck the
            // existing rows at this point, so rows copied while enforcement was off are not
            // validated against ToolType, Parameter or UncertaintyBudget.
            migrationBuilder.Sql("PRAGMA foreign_keys = 1;", suppressTransaction: true);
        }

        /// <summary>
        /// Reverses Up by removing only the two added columns. It does not rebuild the table, so
        /// the constraints and indexes stay as Up left them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any formula text stored after Up ran is lost when this column is dropped.
            migrationBuilder.DropColumn("EvaluationFormula", "UncertaintyComponent");
            // Removes the second added column in the same way, together with the exclusion
            // conditions it holds.
            migrationBuilder.DropColumn("ExclusionCondition", "UncertaintyComponent");
        }
    }
}
