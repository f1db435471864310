using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Sydabex.Data.Persistence.Context;

#nullable disable
namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190201000000_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Creates the initial schema: every table of the first model with its keys and indexes.
        /// The keys that link Address, State, Country, Company and Employee are added after the
        /// tables, as Down removes them before its drops.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id is declared INTEGER and is the primary key, so SQLite makes it an alias of the
            // rowid. The Sqlite:Autoincrement annotation adds AUTOINCREMENT: ids keep increasing
            // and the id of a deleted row is never reused, at the cost of a row per table in
            // sqlite_sequence. SQLite can go up to 9223372036854775807, but the model reads Id as
            // a C# int, so ids above 2147483647 would not fit. Every table below repeats Id,
            // IsDirty and UniqueId. UniqueId is a Guid stored as a 16-byte BLOB and no index
            // covers it on any table, so a lookup by it scans the table and the database accepts
            // duplicates. In raw SQL, the text form of a Guid never equals the stored bytes.
            // Boolean columns hold INTEGER 0 or 1; being non-null with no default, they must be
            // given on every insert.
            migrationBuilder.CreateTable(
                name: "Attribute",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    // PK_Attribute names the rowid alias. Deleting an Attribute cascades through
                    // ProductAttribute, AssetAttribute and ToolAttribute, so every value attached
                    // to a product, asset or tool for that attribute goes with it.
                    table.PrimaryKey("PK_Attribute", x => x.Id);
                });

            // ParentCategoryId is required but has no foreign key. The database accepts any
            // integer there, including ids that match no row, and does not check the hierarchy for
            // loops. Name is required; its 400 limit is not enforced by SQLite, and its index is
            // not unique, so two categories can share a name. Deleting a category cascades to
            // ServiceGroup through RootCategoryId, to ServiceType, ProductPartCompatability and
            // ServiceParameterOverride, and clears Product.CategoryId.
            migrationBuilder.CreateTable(
                name: "Category",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CategoryType = table.Column<int>(type: "INTEGER", nullable: false),
                    Deleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 400, nullable: false),
                    ParentCategoryId = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Category", x => x.Id);
                });

            // CompanyId has no foreign key, so deleting a Company leaves its classifications and
            // their areas. Deleting a Classification cascades to Area and from there to AssetArea.
            migrationBuilder.CreateTable(
                name: "Classification",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClassificationName = table.Column<string>(type: "TEXT", nullable: true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Classification", x => x.Id);
                });

            // Client has no foreign keys, and no table in this schema references it. The ClientId
            // columns of ClientServiceLevelParameter, ClientServicePricing and ReportPreference
            // reference ClientVendor, and ServiceContract.ClientId has no key. ClientCompanyId and
            // VendorCompanyId here are plain integers, so deleting a company leaves these rows.
            migrationBuilder.CreateTable(
                name: "Client",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClientCompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    NeedSynchronize = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    VendorCompanyId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Client", x => x.Id);
                });

            // Country has no index or uniqueness on its ISO codes, so two rows can share a code.
            // SQLite does not enforce the lengths of 2 and 3.
            migrationBuilder.CreateTable(
                name: "Country",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    ThreeLetterIsoCode = table.Column<string>(type: "TEXT", maxLength: 3, nullable: true),
                    TwoLetterIsoCode = table.Column<string>(type: "TEXT", maxLength: 2, nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Country", x => x.Id);
                });

            // Currency is the parent of four Cascade keys: ClientVendor, Company, ServicePricing
            // and ServiceOrder. With foreign key enforcement on, deleting one Currency row deletes
            // every company priced in it. Through Company's own Cascade keys that reaches its
            // departments, employees, sites, service groups, schedules, report definitions and
            // pricing, and through Employee every service order those employees created. Only
            // delete a currency still in use if all of that is meant to go. SQLite does not
            // enforce the lengths of 11 for Culture and 5 for IsoSymbol.
            migrationBuilder.CreateTable(
                name: "Currency",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Culture = table.Column<string>(type: "TEXT", maxLength: 11, nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsoSymbol = table.Column<string>(type: "TEXT", maxLength: 5, nullable: true),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Currency", x => x.Id);
                });

            // EntityId has no foreign key, so a row here outlives the entity it names. EntityName
            // is indexed but not unique, so the same entity can be recorded more than once. SQLite
            // does not enforce the 200 limit.
            migrationBuilder.CreateTable(
                name: "DeletedEntityLookup",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EntityId = table.Column<int>(type: "INTEGER", nullable: false),
                    EntityName = table.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DeletedEntityLookup", x => x.Id);
                });

            // CompanyId is nullable and has no key. Deleting a Manufacturer clears
            // Product.ManufacturerId but deletes every ProductPartCompatability row that names it,
            // because those two keys take different actions.
            migrationBuilder.CreateTable(
                name: "Manufacturer",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 400, nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Manufacturer", x => x.Id);
                });

            // Deleting a ServiceCategory cascades to its ServiceGroups and from there to their
            // levels, options, types and measurements.
            migrationBuilder.CreateTable(
                name: "ServiceCategory",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CategoryName = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceCategory", x => x.Id);
                });

            // ServiceContract has no foreign keys of its own; ClientId and ProviderSiteId are
            // plain integers. DataVersion is an ordinary nullable BLOB that SQLite never fills or
            // changes by itself, so any value comes from the application; the same holds for every
            // DataVersion column below. InterestRate and the discounts are decimals stored as
            // TEXT. Deleting a contract only clears ServiceOrder.ServiceContractId.
            migrationBuilder.CreateTable(
                name: "ServiceContract",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AutoRenew = table.Column<bool>(type: "INTEGER", nullable: false),
                    BeginDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    CarrierAccount = table.Column<string>(type: "TEXT", nullable: true),
                    ClientId = table.Column<int>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    ElectronicCheck = table.Column<string>(type: "TEXT", nullable: true),
                    EndDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    GracePeriod = table.Column<int>(type: "INTEGER", nullable: false),
                    InterestRate = table.Column<decimal>(type: "TEXT", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocalPickup = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsTaxExempt = table.Column<bool>(type: "INTEGER", nullable: false),
                    POBalance = table.Column<decimal>(type: "TEXT", nullable: true),
                    PONumber = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    PartsDiscount = table.Column<decimal>(type: "TEXT", nullable: true),
                    PaymentOption = table.Column<int>(type: "INTEGER", nullable: false),
                    ProviderSiteId = table.Column<int>(type: "INTEGER", nullable: false),
                    RenewalInterval = table.Column<string>(type: "TEXT", nullable: true),
                    RepairsDiscount = table.Column<decimal>(type: "TEXT", nullable: true),
                    ServiceDiscount = table.Column<decimal>(type: "TEXT", nullable: true),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    Title = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceContract", x => x.Id);
                });

            // SyncSettings has no foreign keys and no unique index over CompanyId, EmployeeId and
            // TableName, so the database accepts several rows for the same table and employee.
            // LastSyncOnUtc is required TEXT and orders correctly only while every value has the
            // same format.
            migrationBuilder.CreateTable(
                name: "SyncSettings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastSyncOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    TableName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SyncSettings", x => x.Id);
                });

            // CompanyId and EmployeeId have no key, so a user row survives deletion of its company
            // or employee. No index covers Username, so a lookup by it scans the table and the
            // database accepts two rows with the same name.
            migrationBuilder.CreateTable(
                name: "User",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Password = table.Column<string>(type: "TEXT", nullable: true),
                    SynchronizationConfigured = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizationRequired = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    Username = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_User", x => x.Id);
                });

            // WorkCompany holds CompanyId and EmployeeId without keys or an index, so deleting
            // either leaves its rows, and duplicate pairs are accepted.
            migrationBuilder.CreateTable(
                name: "WorkCompany",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizationConfigured = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WorkCompany", x => x.Id);
                });

            // Deleting a ToolType cascades to Parameter, to Technique through MeasuredQuantityId,
            // to Tool, ServiceMeasurement, MeasurementSet and UncertaintyComponent, and clears
            // EnvironmentFactor.ToolTypeId. Parameter cascades on into Specification, ToolRange,
            // MeasurementPoint and UncertaintyBudget, so one delete can clear much of the
            // measurement data.
            migrationBuilder.CreateTable(
                name: "ToolType",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    ToolTypeName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ToolType", x => x.Id);
                    // This key gives no onDelete, so it is created as NO ACTION. With foreign key
                    // enforcement on, deleting a Category fails while any ToolType still points at
                    // it, unless the same statement removes or repoints those rows. Every other
                    // key into Category either cascades or sets NULL, so this key alone can block
                    // removing a category. CategoryId is nullable, so a tool type may have no
                    // category.
                    table.ForeignKey(
                        name: "FK_ToolType_Category_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "Category",
                        principalColumn: "Id");
                });

            // ClassificationId is required and cascades. Nothing makes AreaName unique within a
            // classification.
            migrationBuilder.CreateTable(
                name: "Area",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClassificationId = table.Column<int>(type: "INTEGER", nullable: false),
                    AreaName = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Area", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Area_Classification_ClassificationId",
                        column: x => x.ClassificationId,
                        principalTable: "Classification",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Name is required; SQLite does not enforce the limit of 100 on it or on Abbreviation.
            // Deleting a Country deletes its states, and with them Address.StateProvinceId is
            // cleared.
            migrationBuilder.CreateTable(
                name: "State",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CountryId = table.Column<int>(type: "INTEGER", nullable: false),
                    Abbreviation = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_State", x => x.Id);
                    table.ForeignKey(
                        name: "FK_State_Country_CountryId",
                        column: x => x.CountryId,
                        principalTable: "Country",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Asset has a Cascade key into Product, so deleting a product deletes every asset of
            // it. From each asset that goes on to its tools, ranges and service records, and to
            // the service order items built on those records. CategoryId and ManufacturerId are
            // nullable because their keys set NULL when the category or manufacturer goes.
            // ParentGroupedProductId and ProductTypeId have no foreign key. SQLite does not
            // enforce the 450 limit on Name.
            migrationBuilder.CreateTable(
                name: "Product",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    ManufacturerId = table.Column<int>(type: "INTEGER", nullable: true),
                    FullDescription = table.Column<string>(type: "TEXT", nullable: true),
                    HasImage = table.Column<bool>(type: "INTEGER", nullable: false),
                    HasManual = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDiscontinued = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsGeneric = table.Column<bool>(type: "INTEGER", nullable: false),
                    ManufacturerPartNumber = table.Column<string>(type: "TEXT", maxLength: 400, nullable: true),
                    ModifiedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", maxLength: 450, nullable: false),
                    ParentGroupedProductId = table.Column<int>(type: "INTEGER", nullable: true),
                    ProductTypeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ShortDescription = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Product", x => x.Id);
                    // SetNull needs a nullable column, which CategoryId is. Deleting a category
                    // keeps its products uncategorised.
                    table.ForeignKey(
                        name: "FK_Product_Category_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "Category",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting a Manufacturer keeps its products with ManufacturerId NULL; the
                    // compatibility rows naming it are deleted instead.
                    table.ForeignKey(
                        name: "FK_Product_Manufacturer_ManufacturerId",
                        column: x => x.ManufacturerId,
                        principalTable: "Manufacturer",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // BaseParameterId is nullable and has no foreign key, so it can name a parameter that
            // no longer exists. The conversion factors are decimals stored as TEXT. Deleting a
            // Parameter cascades to Specification, ServiceMeasurement through DefaultParameterId,
            // UncertaintyBudget, UncertaintyComponent through InfluenceUnitsId,
            // CertificationCapability, ToolRange and MeasurementPoint. It clears
            // MeasurementSet.DefaultParameterId and EmployeeToolSelection.ParameterId.
            migrationBuilder.CreateTable(
                name: "Parameter",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ToolTypeId = table.Column<int>(type: "INTEGER", nullable: false),
                    Abbreviation = table.Column<string>(type: "TEXT", nullable: true),
                    Aliases = table.Column<string>(type: "TEXT", nullable: true),
                    BaseParameterId = table.Column<int>(type: "INTEGER", nullable: true),
                    ConversionFormula = table.Column<int>(type: "INTEGER", nullable: false),
                    ConversionLogScaleFactor = table.Column<decimal>(type: "TEXT", nullable: true),
                    ConversionOffset = table.Column<decimal>(type: "TEXT", nullable: true),
                    ConversionScaleFactor = table.Column<decimal>(type: "TEXT", nullable: true),
                    DisplayFormat = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Key = table.Column<string>(type: "TEXT", nullable: true),
                    ParameterName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UnitOfMeasure = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Parameter", x => x.Id);
                    // ToolTypeId is required and cascades, so a parameter cannot outlive its tool
                    // type.
                    table.ForeignKey(
                        name: "FK_Parameter_ToolType_ToolTypeId",
                        column: x => x.ToolTypeId,
                        principalTable: "ToolType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both keys set NULL. Deleting a Country first cascades to its States, and each of
            // those deletions clears StateProvinceId; CountryId is cleared directly. An address in
            // that country ends with both columns NULL and its text fields intact. Deleting only a
            // State leaves CountryId set. Every key into Address, from ClientVendor, Company, Site
            // and ServiceOrder, sets NULL, so removing an address never removes the rows that used
            // it.
            migrationBuilder.CreateTable(
                name: "Address",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CountryId = table.Column<int>(type: "INTEGER", nullable: true),
                    StateProvinceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Address1 = table.Column<string>(type: "TEXT", nullable: true),
                    Address2 = table.Column<string>(type: "TEXT", nullable: true),
                    City = table.Column<string>(type: "TEXT", nullable: true),
                    Company = table.Column<string>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    Email = table.Column<string>(type: "TEXT", nullable: true),
                    FaxNumber = table.Column<string>(type: "TEXT", nullable: true),
                    FirstName = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastName = table.Column<string>(type: "TEXT", nullable: true),
                    PhoneNumber = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    ZipPostalCode = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Address", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Address_Country_CountryId",
                        column: x => x.CountryId,
                        principalTable: "Country",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_Address_State_StateProvinceId",
                        column: x => x.StateProvinceId,
                        principalTable: "State",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Both keys are required and cascade, and the pair is unique, so a product has at most
            // one value per attribute. Value is free text.
            migrationBuilder.CreateTable(
                name: "ProductAttribute",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AttributeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ProductId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    Value = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductAttribute", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ProductAttribute_Attribute_AttributeId",
                        column: x => x.AttributeId,
                        principalTable: "Attribute",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ProductAttribute_Product_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Product",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Only ProductId and SiteId are required, and both cascade: the Product key is here,
            // the Site key is added at the end of Up. AssetPoolId, CustodianId, DepartmentId,
            // EnvironmentId and StationId get SetNull keys at the end of Up. CreatedByCompanyId,
            // CreatedById, ParentAssetId and StandardId have no key, and the database does not
            // keep ChildrenCount in step with ParentAssetId. PurchaseCost, DepreciationBasis and
            // SalvageValue are decimals stored as TEXT. SQLite does not enforce the string limits.
            migrationBuilder.CreateTable(
                name: "Asset",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetPoolId = table.Column<int>(type: "INTEGER", nullable: true),
                    CustodianId = table.Column<int>(type: "INTEGER", nullable: true),
                    DepartmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    EnvironmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    ProductId = table.Column<int>(type: "INTEGER", nullable: false),
                    SiteId = table.Column<int>(type: "INTEGER", nullable: false),
                    StationId = table.Column<int>(type: "INTEGER", nullable: true),
                    ActivationDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    AssetDescription = table.Column<string>(type: "TEXT", maxLength: 450, nullable: true),
                    AssetMaker = table.Column<string>(type: "TEXT", maxLength: 450, nullable: true),
                    AssetName = table.Column<string>(type: "TEXT", maxLength: 450, nullable: true),
                    AssetTag = table.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
                    AssetUser = table.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
                    Barcode = table.Column<string>(type: "TEXT", nullable: true),
                    ChildrenCount = table.Column<int>(type: "INTEGER", nullable: false),
                    Class = table.Column<string>(type: "TEXT", nullable: true),
                    Condition = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedByCompanyId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedById = table.Column<int>(type: "INTEGER", nullable: true),
                    Criticality = table.Column<string>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DepreciationBasis = table.Column<decimal>(type: "TEXT", nullable: true),
                    DepreciationMethod = table.Column<int>(type: "INTEGER", nullable: false),
                    DocumentNumber = table.Column<string>(type: "TEXT", nullable: true),
                    DocumentSection = table.Column<string>(type: "TEXT", nullable: true),
                    HasImage = table.Column<bool>(type: "INTEGER", nullable: false),
                    ImagePath = table.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    LegacyIdentifier = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    LifeSpanMonths = table.Column<int>(type: "INTEGER", nullable: true),
                    Location = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Notes = table.Column<string>(type: "TEXT", nullable: true),
                    ParentAssetId = table.Column<int>(type: "INTEGER", nullable: true),
                    PurchaseCost = table.Column<decimal>(type: "TEXT", nullable: true),
                    PurchaseDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    RecordType = table.Column<int>(type: "INTEGER", nullable: false),
                    RetirmentDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    RetirmentReason = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    SalvageValue = table.Column<decimal>(type: "TEXT", nullable: true),
                    SerialNumber = table.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
                    StandardId = table.Column<int>(type: "INTEGER", nullable: true),
                    SuppressWarrantyAlert = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Asset", x => x.Id);
                    // Deleting a Product deletes its assets and, through their own keys, their
                    // tools, service records and links.
                    table.ForeignKey(
                        name: "FK_Asset_Product_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Product",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Nothing makes AreaId and AssetId unique together here, unlike the attribute links,
            // so the same asset can be linked to an area twice.
            migrationBuilder.CreateTable(
                name: "AssetArea",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AreaId = table.Column<int>(type: "INTEGER", nullable: false),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetArea", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AssetArea_Area_AreaId",
                        column: x => x.AreaId,
                        principalTable: "Area",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AssetArea_Asset_AssetId",
                        column: x => x.AssetId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The pair AssetId, AttributeId is unique, so an asset has one value per attribute.
            migrationBuilder.CreateTable(
                name: "AssetAttribute",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: false),
                    AttributeId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    Value = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetAttribute", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AssetAttribute_Asset_AssetId",
                        column: x => x.AssetId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AssetAttribute_Attribute_AttributeId",
                        column: x => x.AttributeId,
                        principalTable: "Attribute",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AssetServiceRecord copies the asset's name, tag, user and serial number, and those
            // copies do not follow later changes to the Asset row. ForwardSegmentId and
            // ServiceScheduleSegmentId have no key. The charges are decimals stored as TEXT.
            // Deleting a record cascades to every ServiceOrderItem built on it and on into its
            // measurements.
            migrationBuilder.CreateTable(
                name: "AssetServiceRecord",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: false),
                    AsFoundResult = table.Column<int>(type: "INTEGER", nullable: false),
                    AsLeftResult = table.Column<int>(type: "INTEGER", nullable: false),
                    AssetDescription = table.Column<string>(type: "TEXT", nullable: true),
                    AssetName = table.Column<string>(type: "TEXT", nullable: true),
                    AssetTag = table.Column<string>(type: "TEXT", maxLength: 250, nullable: true),
                    AssetTagChange = table.Column<string>(type: "TEXT", maxLength: 250, nullable: true),
                    AssetUser = table.Column<string>(type: "TEXT", maxLength: 250, nullable: true),
                    AssetUserChange = table.Column<string>(type: "TEXT", maxLength: 250, nullable: true),
                    CertificateNumber = table.Column<string>(type: "TEXT", nullable: true),
                    CustomOrderNumber = table.Column<string>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DueDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ForwardNextService = table.Column<bool>(type: "INTEGER", nullable: false),
                    ForwardSegmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    NextServiceDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    NextServiceLevel = table.Column<string>(type: "TEXT", nullable: true),
                    NextServiceLevelCode = table.Column<string>(type: "TEXT", nullable: true),
                    OrderItemNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    PartsCharge = table.Column<decimal>(type: "TEXT", nullable: true),
                    PartsChargeBeforeDiscount = table.Column<decimal>(type: "TEXT", nullable: true),
                    ProviderCompany = table.Column<string>(type: "TEXT", maxLength: 50, nullable: true),
                    ProviderPhone = table.Column<string>(type: "TEXT", maxLength: 50, nullable: true),
                    ProviderTechnician = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    RepairsCharge = table.Column<decimal>(type: "TEXT", nullable: true),
                    ResultStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    ScheduleName = table.Column<string>(type: "TEXT", nullable: true),
                    SegmentName = table.Column<string>(type: "TEXT", nullable: true),
                    SerialNumber = table.Column<string>(type: "TEXT", maxLength: 250, nullable: true),
                    SerialNumberChange = table.Column<string>(type: "TEXT", maxLength: 250, nullable: true),
                    ServiceCharge = table.Column<decimal>(type: "TEXT", nullable: true),
                    ServiceDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ServiceLevel = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    ServiceLevelCode = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceNotes = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceOrderNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceScheduleSegmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetServiceRecord", x => x.Id);
                    // Deleting an Asset deletes its service history and, through
                    // ServiceOrderItem's Cascade key, the order items for it. The orders
                    // themselves stay.
                    table.ForeignKey(
                        name: "FK_AssetServiceRecord_Asset_AssetId",
                        column: x => x.AssetId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ClientVendorId and VendorSiteId have no key, so deleting either leaves these rows.
            // Only the Asset key cascades.
            migrationBuilder.CreateTable(
                name: "AssetVendor",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: false),
                    ClientVendorId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    VendorSiteId = table.Column<int>(type: "INTEGER", nullable: false),
                    VendorTag = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetVendor", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AssetVendor_Asset_AssetId",
                        column: x => x.AssetId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AssetPool's keys to Company and the three Sop columns are added at the end of Up.
            // Deleting a pool clears Asset.AssetPoolId.
            migrationBuilder.CreateTable(
                name: "AssetPool",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CheckinSopId = table.Column<int>(type: "INTEGER", nullable: true),
                    CheckoutSopId = table.Column<int>(type: "INTEGER", nullable: true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    SopId = table.Column<int>(type: "INTEGER", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetPool", x => x.Id);
                });

            // AssetId is required but has neither a foreign key nor an index. Deleting an Asset
            // leaves these rows in place, and a lookup by asset scans the table. The
            // ServiceSchedule key is added at the end of Up and cascades. InitialSegmentId has no
            // key.
            migrationBuilder.CreateTable(
                name: "AssetServiceSchedule",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceScheduleId = table.Column<int>(type: "INTEGER", nullable: false),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    InitialSegmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    InitialServiceDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetServiceSchedule", x => x.Id);
                });

            // Nothing makes the pair AssetId, StandardId unique. The Standard key is added at the
            // end of Up and cascades.
            migrationBuilder.CreateTable(
                name: "AssetStandard",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: false),
                    StandardId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetStandard", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AssetStandard_Asset_AssetId",
                        column: x => x.AssetId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The three dates are required TEXT, and the database does not check their order.
            // ExpirationDate is indexed, and that index orders by time only while every value has
            // the same format. The Company key is added at the end of Up; deleting a certification
            // cascades to its capabilities.
            migrationBuilder.CreateTable(
                name: "Certification",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    CertificateNumber = table.Column<string>(type: "TEXT", nullable: true),
                    CertificateUrl = table.Column<string>(type: "TEXT", nullable: true),
                    CertificationAuthority = table.Column<string>(type: "TEXT", nullable: true),
                    CertificationDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CertificationName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    CertificationStandard = table.Column<string>(type: "TEXT", nullable: true),
                    ExpirationDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    InitialDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsForAllSites = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsPubliclyVisible = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Certification", x => x.Id);
                });

            // Gain, Offset, RangeMin and RangeMax are REAL doubles, so their indexes compare
            // numerically. The row cascades from three parents: Certification, Parameter and,
            // through the key added at the end of Up, Technique.
            migrationBuilder.CreateTable(
                name: "CertificationCapability",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CertificationId = table.Column<int>(type: "INTEGER", nullable: false),
                    ParameterId = table.Column<int>(type: "INTEGER", nullable: false),
                    TechniqueId = table.Column<int>(type: "INTEGER", nullable: false),
                    Gain = table.Column<double>(type: "REAL", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Offset = table.Column<double>(type: "REAL", nullable: true),
                    RangeMax = table.Column<double>(type: "REAL", nullable: true),
                    RangeMin = table.Column<double>(type: "REAL", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CertificationCapability", x => x.Id);
                    table.ForeignKey(
                        name: "FK_CertificationCapability_Certification_CertificationId",
                        column: x => x.CertificationId,
                        principalTable: "Certification",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CertificationCapability_Parameter_ParameterId",
                        column: x => x.ParameterId,
                        principalTable: "Parameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // All three keys are added at the end of Up and all cascade; ClientId points at
            // ClientVendor. Deleting a row clears
            // ServiceParameterOverride.ClientServiceLevelParameterId.
            migrationBuilder.CreateTable(
                name: "ClientServiceLevelParameter",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClientId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceLevelId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceParameterId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    SelectedValue = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ClientServiceLevelParameter", x => x.Id);
                });

            // Both keys are added at the end of Up and cascade. Nothing makes the pair unique, so
            // a client can hold the same pricing twice.
            migrationBuilder.CreateTable(
                name: "ClientServicePricing",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClientId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServicePricingId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ClientServicePricing", x => x.Id);
                });

            // ClientVendor holds four address keys that set NULL and a Currency key that cascades.
            // Its two Company keys cascade and are added at the end of Up, so deleting either
            // company deletes the row. The Employee and Site keys added at the end are NO ACTION.
            // ClientAccountNumber is a required integer, while only ClientAccountNumberText is
            // indexed. SQLite does not enforce the length of 6 on the sticker colours.
            migrationBuilder.CreateTable(
                name: "ClientVendor",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClientBillingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    ClientCompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    ClientShippingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    CurrencyId = table.Column<int>(type: "INTEGER", nullable: false),
                    VendorBillingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    VendorCompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    VendorShippingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    AccountStickerColor = table.Column<string>(type: "TEXT", maxLength: 6, nullable: true),
                    AccountStickerNote = table.Column<string>(type: "TEXT", nullable: true),
                    AssetsStickerColor = table.Column<string>(type: "TEXT", maxLength: 6, nullable: true),
                    AssetsStickerNote = table.Column<string>(type: "TEXT", nullable: true),
                    ClientAccountNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    ClientAccountNumberText = table.Column<string>(type: "TEXT", nullable: true),
                    ClientCategory = table.Column<string>(type: "TEXT", nullable: true),
                    ClientClassId = table.Column<int>(type: "INTEGER", nullable: true),
                    ClientInvoicing = table.Column<string>(type: "TEXT", nullable: true),
                    ClientStanding = table.Column<string>(type: "TEXT", nullable: true),
                    ClientStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    CustomClientName = table.Column<string>(type: "TEXT", nullable: true),
                    CustomVendorName = table.Column<string>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    OrdersStickerColor = table.Column<string>(type: "TEXT", maxLength: 6, nullable: true),
                    OrdersStickerNote = table.Column<string>(type: "TEXT", nullable: true),
                    SiteId = table.Column<int>(type: "INTEGER", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    VendorLastInvitationDateUtc = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ClientVendor", x => x.Id);
                    // Client and vendor billing and shipping addresses are four separate SetNull
                    // keys, so deleting one Address clears whichever of the four columns used it
                    // and leaves the rest.
                    table.ForeignKey(
                        name: "FK_ClientVendor_Address_ClientBillingAddressId",
                        column: x => x.ClientBillingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ClientVendor_Address_ClientShippingAddressId",
                        column: x => x.ClientShippingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ClientVendor_Address_VendorBillingAddressId",
                        column: x => x.VendorBillingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ClientVendor_Address_VendorShippingAddressId",
                        column: x => x.VendorShippingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ClientVendor_Currency_CurrencyId",
                        column: x => x.CurrencyId,
                        principalTable: "Currency",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deleting a Company cascades to its departments, employees, sites, pools,
            // certifications, offline order numbers, parts, report definitions and variables,
            // service charges, groups, work statuses, pricing, schedules, Sop types, standard
            // groups, techniques and uncertainty budgets. It also cascades to every ClientVendor
            // row where it is client or vendor. The delete still fails if a site, Sop,
            // ClientVendor or company outside those cascades names one of its employees, because
            // those keys into Employee are NO ACTION. BillingSameAsShipping is a nullable bool, so
            // it has three states. Classification, Manufacturer, SyncSettings, User and
            // WorkCompany hold a CompanyId without a key and are not affected.
            migrationBuilder.CreateTable(
                name: "Company",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BillingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    CurrencyId = table.Column<int>(type: "INTEGER", nullable: false),
                    ShippingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    AlternativeNames = table.Column<string>(type: "TEXT", nullable: true),
                    BillingSameAsShipping = table.Column<bool>(type: "INTEGER", nullable: true),
                    CompanyName = table.Column<string>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DefaultServiceRequestHandlerId = table.Column<int>(type: "INTEGER", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    DisclaimerText = table.Column<string>(type: "TEXT", nullable: true),
                    DomainName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: true),
                    GracePeriod = table.Column<int>(type: "INTEGER", nullable: false),
                    HideDocumentManager = table.Column<bool>(type: "INTEGER", nullable: false),
                    HideInvoicesCollections = table.Column<bool>(type: "INTEGER", nullable: false),
                    HidePricingToClients = table.Column<bool>(type: "INTEGER", nullable: false),
                    HideProducts = table.Column<bool>(type: "INTEGER", nullable: false),
                    HideWorkItems = table.Column<bool>(type: "INTEGER", nullable: false),
                    IncludeSydabexSpecifications = table.Column<bool>(type: "INTEGER", nullable: false),
                    InterestRate = table.Column<decimal>(type: "TEXT", nullable: false),
                    IsAutoGenerateOrders = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsBrandManufacturer = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsInternalProvider = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLifeScience = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsMerchantSupplier = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsServiceProvider = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsSponsored = table.Column<bool>(type: "INTEGER", nullable: false),
                    Logo = table.Column<byte[]>(type: "BLOB", nullable: true),
                    MainTitle = table.Column<string>(type: "TEXT", nullable: true),
                    PrivacyPolicyDocumentNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Reputation = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceTermsDocumentNumber = table.Column<string>(type: "TEXT", nullable: true),
                    TermsOfUseDocumentNumber = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UseNewToolSelectionRule = table.Column<bool>(type: "INTEGER", nullable: false),
                    UseNewUncertaintyBudget = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Company", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Company_Address_BillingAddressId",
                        column: x => x.BillingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_Company_Address_ShippingAddressId",
                        column: x => x.ShippingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // This key cascades, so deleting a currency deletes every company that uses
                    // it.
                    table.ForeignKey(
                        name: "FK_Company_Currency_CurrencyId",
                        column: x => x.CurrencyId,
                        principalTable: "Currency",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Department cascades from Company. Its children differ: EmployeeDepartment and
            // ServiceOrderAssignment cascade, while ServiceOrder.OwnerDepartmentId and
            // Asset.DepartmentId set NULL. ServiceScheduleSegment.DepartmentId has no key.
            migrationBuilder.CreateTable(
                name: "Department",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    AcceptsServiceOrders = table.Column<bool>(type: "INTEGER", nullable: false),
                    Desctiption = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Department", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Department_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deleting an Employee cascades to EmployeeDepartment, EmployeeToolSelection,
            // ServiceOrderAssignment and every ServiceOrder it created, with everything under
            // those orders. Its other references are only cleared: Asset.CustodianId,
            // MeasurementBatch.CommencedById, Measurement.UpdatedById,
            // ServiceOrderItem.CompletedById and UpdatedById, and twelve ServiceOrder columns.
            // Four NO ACTION keys block the delete instead: Company.EmployeeId, Site.EmployeeId,
            // Sop.EmployeeId and ClientVendor.EmployeeId. StationId and CustomerId have no key.
            migrationBuilder.CreateTable(
                name: "Employee",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    Alias = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    ClientSignature = table.Column<byte[]>(type: "BLOB", nullable: true),
                    CustomerEmail = table.Column<string>(type: "TEXT", nullable: true),
                    CustomerFirstName = table.Column<string>(type: "TEXT", nullable: true),
                    CustomerId = table.Column<int>(type: "INTEGER", nullable: false),
                    CustomerLastName = table.Column<string>(type: "TEXT", nullable: true),
                    CustomerPhone = table.Column<string>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    ImageUrl = table.Column<string>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocked = table.Column<bool>(type: "INTEGER", nullable: false),
                    OfficePhone = table.Column<string>(type: "TEXT", nullable: true),
                    StationId = table.Column<int>(type: "INTEGER", nullable: true),
                    SubscriptionEmail = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    SubscriptionPhone = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Title = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    VendorSignature = table.Column<byte[]>(type: "BLOB", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Employee", x => x.Id);
                    // CompanyId is required and cascades, so an employee cannot outlive its
                    // company.
                    table.ForeignKey(
                        name: "FK_Employee_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Nothing makes OrderNumber unique, even per company, so the database accepts the same
            // number twice.
            migrationBuilder.CreateTable(
                name: "OfflineOrderNumber",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    OrderNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OfflineOrderNumber", x => x.Id);
                    table.ForeignKey(
                        name: "FK_OfflineOrderNumber_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // CompanyId and ProductId are both required and unique as a pair, so a company has at
            // most one part row per product. UnitSalePrice is a decimal stored as TEXT.
            migrationBuilder.CreateTable(
                name: "ProductPart",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    ProductId = table.Column<int>(type: "INTEGER", nullable: false),
                    DisplayName = table.Column<string>(type: "TEXT", nullable: true),
                    DisplayPartNumber = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    QuantityOnHand = table.Column<int>(type: "INTEGER", nullable: false),
                    SupplierInformation = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UnitSalePrice = table.Column<decimal>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductPart", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ProductPart_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ProductPart_Product_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Product",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deleting a ReportDefinition cascades to ReportVariant and ReportVariableValue. It
            // only clears ReportPreference.ReportDefinitionId, ServiceOrder's invoice and
            // packing-list definitions, and ServiceOrderItem's certificate and label definitions.
            // The page sizes and margins are nullable integers with no range check.
            migrationBuilder.CreateTable(
                name: "ReportDefinition",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    ExportFormat = table.Column<int>(type: "INTEGER", nullable: false),
                    HorizontalCount = table.Column<int>(type: "INTEGER", nullable: true),
                    HorizontalSpacing = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    PageBottomMargin = table.Column<int>(type: "INTEGER", nullable: true),
                    PageHeight = table.Column<int>(type: "INTEGER", nullable: true),
                    PageLeftMargin = table.Column<int>(type: "INTEGER", nullable: true),
                    PageRightMargin = table.Column<int>(type: "INTEGER", nullable: true),
                    PageTopMargin = table.Column<int>(type: "INTEGER", nullable: true),
                    PageWidth = table.Column<int>(type: "INTEGER", nullable: true),
                    ReportHeight = table.Column<int>(type: "INTEGER", nullable: true),
                    ReportName = table.Column<string>(type: "TEXT", nullable: true),
                    ReportSection = table.Column<string>(type: "TEXT", maxLength: 50, nullable: true),
                    ReportType = table.Column<int>(type: "INTEGER", nullable: false),
                    ReportVisibility = table.Column<int>(type: "INTEGER", nullable: false),
                    ReportWidth = table.Column<int>(type: "INTEGER", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    VerticalCount = table.Column<int>(type: "INTEGER", nullable: true),
                    VerticalSpacing = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportDefinition", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ReportDefinition_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deleting a ReportVariable cascades to its values.
            migrationBuilder.CreateTable(
                name: "ReportVariable",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    VariableName = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportVariable", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ReportVariable_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQLite does not enforce the limits of 2000 on Description and 100 on Name. Name is
            // indexed but not unique. Deleting a charge cascades to its prices.
            migrationBuilder.CreateTable(
                name: "ServiceCharge",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", maxLength: 2000, nullable: true),
                    EstimatedUnits = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UnitName = table.Column<string>(type: "TEXT", maxLength: 50, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceCharge", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceCharge_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ServiceGroup has three required Cascade parents: the root Category, the Company and
            // the ServiceCategory. Deleting any one of them deletes the group with its levels,
            // options, types and measurements. IsDeleted is a flag and never removes the row.
            migrationBuilder.CreateTable(
                name: "ServiceGroup",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    RootCategoryId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceCategoryId = table.Column<int>(type: "INTEGER", nullable: false),
                    AllowClientSelectSpecifications = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowVendorSelectParts = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowVendorSelectSpecifications = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    EmergencyAssistance = table.Column<bool>(type: "INTEGER", nullable: false),
                    EnableOneTimeService = table.Column<bool>(type: "INTEGER", nullable: false),
                    InHouseService = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    OnSiteService = table.Column<bool>(type: "INTEGER", nullable: false),
                    ServiceGroupName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    Visibility = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceGroup", x => x.Id);
                    // RootCategoryId cascades, so deleting the category deletes every service
                    // group rooted there.
                    table.ForeignKey(
                        name: "FK_ServiceGroup_Category_RootCategoryId",
                        column: x => x.RootCategoryId,
                        principalTable: "Category",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceGroup_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceGroup_ServiceCategory_ServiceCategoryId",
                        column: x => x.ServiceCategoryId,
                        principalTable: "ServiceCategory",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Nothing makes CompanyId and WorkStatus unique together, so a company can hold the
            // same status twice.
            migrationBuilder.CreateTable(
                name: "ServiceOrderWorkStatus",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    CustomWorkStatus = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    WorkStatus = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderWorkStatus", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceOrderWorkStatus_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // No rule limits a company to one row with IsDefault set, and the database does not
            // check that ActivationDate comes before ExpirationDate. The discount percentages are
            // decimals stored as TEXT. Deleting a pricing cascades to ClientServicePricing,
            // ServiceChargePrice and ServiceTaskPrice.
            migrationBuilder.CreateTable(
                name: "ServicePricing",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    CurrencyId = table.Column<int>(type: "INTEGER", nullable: false),
                    ActivationDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ExpirationDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsAnnual = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDefault = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    PartsDiscountPercent = table.Column<decimal>(type: "TEXT", nullable: true),
                    PricingName = table.Column<string>(type: "TEXT", nullable: true),
                    RepairDiscountPercent = table.Column<decimal>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServicePricing", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServicePricing_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServicePricing_Currency_CurrencyId",
                        column: x => x.CurrencyId,
                        principalTable: "Currency",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ClientVendorId has no key. Deleting a schedule cascades to its segments and, through
            // the key added at the end of Up, to AssetServiceSchedule.
            migrationBuilder.CreateTable(
                name: "ServiceSchedule",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    ClientVendorId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    ScheduleName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceSchedule", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceSchedule_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ParentSopTypeId has no foreign key, unlike Sop.BaseSopId, so it can name a type that
            // no longer exists.
            migrationBuilder.CreateTable(
                name: "SopType",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    ParentSopTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    Title = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SopType", x => x.Id);
                    table.ForeignKey(
                        name: "FK_SopType_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deleting a StandardGroup cascades to its standards and from there to their
            // specifications and their product and asset links.
            migrationBuilder.CreateTable(
                name: "StandardGroup",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    GroupName = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StandardGroup", x => x.Id);
                    table.ForeignKey(
                        name: "FK_StandardGroup_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // MeasuredQuantityId points at ToolType, not at a table of that name. Deleting a
            // Technique cascades to CertificationCapability and clears
            // ServiceMeasurement.TechniqueId, UncertaintyBudget.TechniqueId and
            // MeasurementSet.TechniqueId.
            migrationBuilder.CreateTable(
                name: "Technique",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    MeasuredQuantityId = table.Column<int>(type: "INTEGER", nullable: false),
                    DocumentNumber = table.Column<string>(type: "TEXT", nullable: true),
                    DocumentSection = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    TechniqueDescription = table.Column<string>(type: "TEXT", nullable: true),
                    TechniqueName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Technique", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Technique_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This key cascades, so deleting a ToolType deletes every technique that
                    // measures it.
                    table.ForeignKey(
                        name: "FK_Technique_ToolType_MeasuredQuantityId",
                        column: x => x.MeasuredQuantityId,
                        principalTable: "ToolType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both keys cascade. Nothing makes the pair unique, so an employee can be in the same
            // department twice, with different positions or the same one.
            migrationBuilder.CreateTable(
                name: "EmployeeDepartment",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DepartmentId = table.Column<int>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Position = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EmployeeDepartment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_EmployeeDepartment_Department_DepartmentId",
                        column: x => x.DepartmentId,
                        principalTable: "Department",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_EmployeeDepartment_Employee_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SiteName is required and indexed but not unique, and SQLite does not enforce its 200
            // limit. TimeZoneOffsetMinutes is required and independent of TimeZoneId; the database
            // does not keep the two in step. Deleting a site cascades to Environment, Asset and,
            // through those, much more. It only clears UncertaintyBudget.SiteId and the two
            // ServiceOrder site columns. The delete is blocked while a ClientVendor row names the
            // site, because that key is NO ACTION.
            migrationBuilder.CreateTable(
                name: "Site",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BillingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    ShippingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    BillingInherited = table.Column<bool>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: true),
                    FederalNumber = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsInventoryStorage = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsProduction = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsScienceFacility = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsServiceCenter = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShippingInherited = table.Column<bool>(type: "INTEGER", nullable: false),
                    SiteName = table.Column<string>(type: "TEXT", maxLength: 200, nullable: false),
                    TimeZoneId = table.Column<string>(type: "TEXT", nullable: true),
                    TimeZoneOffsetMinutes = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Site", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Site_Address_BillingAddressId",
                        column: x => x.BillingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_Site_Address_ShippingAddressId",
                        column: x => x.ShippingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_Site_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Site.EmployeeId has no onDelete, so it is NO ACTION. An employee named here
                    // cannot be deleted while the site keeps the reference, unless the same
                    // statement removes the site as well. The billing and shipping address keys,
                    // by contrast, only clear their column when the address goes.
                    table.ForeignKey(
                        name: "FK_Site_Employee_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "Employee",
                        principalColumn: "Id");
                });

            // CategoryId and ProductPartId are required and cascade. ManufacturerId is nullable
            // but cascades too, while ProductId sets NULL.
            migrationBuilder.CreateTable(
                name: "ProductPartCompatability",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: false),
                    ManufacturerId = table.Column<int>(type: "INTEGER", nullable: true),
                    ProductId = table.Column<int>(type: "INTEGER", nullable: true),
                    ProductPartId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductPartCompatability", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ProductPartCompatability_Category_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "Category",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Unlike Product.ManufacturerId, this key cascades, so removing a manufacturer
                    // deletes these rows rather than keeping them without one.
                    table.ForeignKey(
                        name: "FK_ProductPartCompatability_Manufacturer_ManufacturerId",
                        column: x => x.ManufacturerId,
                        principalTable: "Manufacturer",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // ProductId sets NULL, so removing a product keeps the compatibility row with
                    // only category, manufacturer and part.
                    table.ForeignKey(
                        name: "FK_ProductPartCompatability_Product_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Product",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ProductPartCompatability_ProductPart_ProductPartId",
                        column: x => x.ProductPartId,
                        principalTable: "ProductPart",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // RdlcTemplate is stored as an opaque BLOB. Deleting a ReportDefinition deletes its
            // variants.
            migrationBuilder.CreateTable(
                name: "ReportVariant",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClientVendorId = table.Column<int>(type: "INTEGER", nullable: true),
                    ReportDefinitionId = table.Column<int>(type: "INTEGER", nullable: false),
                    Condition = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    RdlcFileName = table.Column<string>(type: "TEXT", nullable: true),
                    RdlcTemplate = table.Column<byte[]>(type: "BLOB", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportVariant", x => x.Id);
                    // Deleting a ClientVendor keeps its variants with ClientVendorId NULL instead
                    // of removing them.
                    table.ForeignKey(
                        name: "FK_ReportVariant_ClientVendor_ClientVendorId",
                        column: x => x.ClientVendorId,
                        principalTable: "ClientVendor",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ReportVariant_ReportDefinition_ReportDefinitionId",
                        column: x => x.ReportDefinitionId,
                        principalTable: "ReportDefinition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Nothing makes ReportDefinitionId and ReportVariableId unique together, so one
            // definition can hold two values for the same variable.
            migrationBuilder.CreateTable(
                name: "ReportVariableValue",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ReportDefinitionId = table.Column<int>(type: "INTEGER", nullable: false),
                    ReportVariableId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    VariableValue = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportVariableValue", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ReportVariableValue_ReportDefinition_ReportDefinitionId",
                        column: x => x.ReportDefinitionId,
                        principalTable: "ReportDefinition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ReportVariableValue_ReportVariable_ReportVariableId",
                        column: x => x.ReportVariableId,
                        principalTable: "ReportVariable",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Name is required; SQLite does not enforce its 200 limit or the 5 on
            // ServiceLevelCode. Deleting a level cascades to ServiceTask, ServiceLevelParameter
            // and ClientServiceLevelParameter, and clears ReportPreference.ServiceLevelId.
            migrationBuilder.CreateTable(
                name: "ServiceLevel",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    Annotation = table.Column<string>(type: "TEXT", nullable: true),
                    ChecklistPassFail = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    DocumentNumber = table.Column<string>(type: "TEXT", nullable: true),
                    DocumentSection = table.Column<string>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 200, nullable: false),
                    ServiceLevelCode = table.Column<string>(type: "TEXT", maxLength: 5, nullable: true),
                    SystemMode = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceLevel", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceLevel_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deleting a ServiceOption cascades to ServiceScheduleOption, ServiceOptionField and
            // ServiceOptionParameter, but only clears ServiceTask.ServiceOptionId.
            migrationBuilder.CreateTable(
                name: "ServiceOption",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    HideFromChecklist = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    PriceByAttribute = table.Column<bool>(type: "INTEGER", nullable: false),
                    PriceByCategory = table.Column<bool>(type: "INTEGER", nullable: false),
                    PriceByChannel = table.Column<bool>(type: "INTEGER", nullable: false),
                    SystemMode = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOption", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceOption_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ServiceType has two required Cascade parents, Category and ServiceGroup, so removing
            // either deletes it. ServiceTaskPrice.ServiceTypeId is only cleared.
            migrationBuilder.CreateTable(
                name: "ServiceType",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceType", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceType_Category_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "Category",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceType_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // FixedCharge and PerUnitCharge use the type name "money", which SQLite does not know.
            // A type name containing none of INT, CHAR, CLOB, TEXT, BLOB, REAL, FLOA or DOUB gets
            // NUMERIC affinity. So, unlike the decimals stored as TEXT elsewhere, a value here
            // that reads as a number is stored as an integer or a double. Only the first 15
            // significant digits are kept, and trailing zeros are lost: "12.50" reads back as
            // 12.5.
            migrationBuilder.CreateTable(
                name: "ServiceChargePrice",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceChargeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServicePricingId = table.Column<int>(type: "INTEGER", nullable: false),
                    FixedCharge = table.Column<decimal>(type: "money", nullable: false),
                    FreeUnits = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    PerUnitCharge = table.Column<decimal>(type: "money", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceChargePrice", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceChargePrice_ServiceCharge_ServiceChargeId",
                        column: x => x.ServiceChargeId,
                        principalTable: "ServiceCharge",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceChargePrice_ServicePricing_ServicePricingId",
                        column: x => x.ServicePricingId,
                        principalTable: "ServicePricing",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Only ServiceScheduleId has a foreign key. ClientVendorId, DepartmentId,
            // DepartmentEmployeeId, ServiceGroupId, ServiceLevelId, the standard group ids and the
            // OnFail and On segment ids are plain integers that can name missing rows. Orders
            // pointing here block the segment's deletion; schedule options cascade from it.
            migrationBuilder.CreateTable(
                name: "ServiceScheduleSegment",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceScheduleId = table.Column<int>(type: "INTEGER", nullable: false),
                    AdvanceRecallPeriod = table.Column<int>(type: "INTEGER", nullable: false),
                    AsFoundStandardGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    AsLeftStandardGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    ClientVendorId = table.Column<int>(type: "INTEGER", nullable: true),
                    DaysAfterDue = table.Column<int>(type: "INTEGER", nullable: false),
                    DaysBeforeDue = table.Column<int>(type: "INTEGER", nullable: false),
                    DepartmentEmployeeId = table.Column<int>(type: "INTEGER", nullable: true),
                    DepartmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: true),
                    DocumentNumber = table.Column<string>(type: "TEXT", nullable: true),
                    DocumentSection = table.Column<string>(type: "TEXT", nullable: true),
                    IntervalCycle = table.Column<int>(type: "INTEGER", nullable: false),
                    IntervalLength = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    LockedByVendor = table.Column<bool>(type: "INTEGER", nullable: false),
                    OnDay = table.Column<int>(type: "INTEGER", nullable: false),
                    OnFailSegmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    OnMonth = table.Column<int>(type: "INTEGER", nullable: false),
                    OnSegmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    OnWeekDays = table.Column<int>(type: "INTEGER", nullable: false),
                    PastDueGracePeriod = table.Column<int>(type: "INTEGER", nullable: false),
                    SegmentName = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceInterval = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceLevelId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceNotes = table.Column<string>(type: "TEXT", nullable: true),
                    TaskNotes = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UsePeriodInReports = table.Column<int>(type: "INTEGER", nullable: false),
                    WeekdayOfMonth = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceScheduleSegment", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceScheduleSegment_ServiceSchedule_ServiceScheduleId",
                        column: x => x.ServiceScheduleId,
                        principalTable: "ServiceSchedule",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Sop has three keys with three different actions: Employee NO ACTION, base Sop
            // SetNull, SopType Cascade. EffectiveDate is required. SQLite does not enforce the
            // 1024 limits on the notes.
            migrationBuilder.CreateTable(
                name: "Sop",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BaseSopId = table.Column<int>(type: "INTEGER", nullable: true),
                    SopTypeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ApproverNotes = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    AttachmentName = table.Column<string>(type: "TEXT", nullable: true),
                    Author = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Code = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Details = table.Column<string>(type: "TEXT", nullable: true),
                    EffectiveDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    ReviewerNotes = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    Revision = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    RevisionCount = table.Column<int>(type: "INTEGER", nullable: false),
                    RevisionNotes = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    Title = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Sop", x => x.Id);
                    // Sop.EmployeeId is NO ACTION, so an employee named on a Sop cannot be deleted
                    // on its own. Deleting the owning Company still succeeds for Sops of that
                    // company, because they go in the same statement through SopType.
                    table.ForeignKey(
                        name: "FK_Sop_Employee_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "Employee",
                        principalColumn: "Id");
                    // BaseSopId refers back to Sop itself. With SetNull, deleting a base Sop keeps
                    // the Sops derived from it and clears their BaseSopId. The database does not
                    // prevent a chain or a loop of BaseSopId values.
                    table.ForeignKey(
                        name: "FK_Sop_Sop_BaseSopId",
                        column: x => x.BaseSopId,
                        principalTable: "Sop",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting a SopType deletes its Sops. That delete fails if any of those Sops
                    // is still an AssetPool's SopId, because that key is NO ACTION. Used as
                    // CheckinSopId or CheckoutSopId, a Sop is only cleared from the pool.
                    table.ForeignKey(
                        name: "FK_Sop_SopType_SopTypeId",
                        column: x => x.SopTypeId,
                        principalTable: "SopType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deleting a Standard cascades to ProductStandard, Specification and AssetStandard.
            migrationBuilder.CreateTable(
                name: "Standard",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    StandardGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    ApplyFit = table.Column<bool>(type: "INTEGER", nullable: false),
                    ApplyForce = table.Column<bool>(type: "INTEGER", nullable: false),
                    AssetRelated = table.Column<bool>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    StandardSubtitle = table.Column<string>(type: "TEXT", nullable: true),
                    StandardTitle = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Standard", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Standard_StandardGroup_StandardGroupId",
                        column: x => x.StandardGroupId,
                        principalTable: "StandardGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ServiceMeasurement has four parents. DefaultParameterId, ServiceGroupId and
            // ToolTypeId are required and cascade; TechniqueId is nullable and sets NULL. A
            // ToolType delete reaches these rows twice, directly and through Parameter. Deleting a
            // row cascades to ServiceMeasurementField and ServiceParameter. SQLite does not
            // enforce the limit of 1000 on CustomFieldsDescription.
            migrationBuilder.CreateTable(
                name: "ServiceMeasurement",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DefaultParameterId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    TechniqueId = table.Column<int>(type: "INTEGER", nullable: true),
                    ToolTypeId = table.Column<int>(type: "INTEGER", nullable: false),
                    AcceptableCvVariesByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    AcceptableErrorVariesByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    AcceptableTarVariesByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    AcceptableTurVariesByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    AcclimationTime = table.Column<int>(type: "INTEGER", nullable: true),
                    AcclimationTimeVaryByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    AdditionalPointsVaryByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    AdjustmentThresholdVariesByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowManualPassFail = table.Column<bool>(type: "INTEGER", nullable: false),
                    AttributeName = table.Column<string>(type: "TEXT", nullable: true),
                    AttributeType = table.Column<int>(type: "INTEGER", nullable: false),
                    BackgroundColor = table.Column<string>(type: "TEXT", maxLength: 50, nullable: true),
                    ConversionLogic = table.Column<int>(type: "INTEGER", nullable: true),
                    CustomFieldsDescription = table.Column<string>(type: "TEXT", maxLength: 1000, nullable: true),
                    DecimalPlacesLogic = table.Column<int>(type: "INTEGER", nullable: false),
                    DecimalPlacesValue = table.Column<string>(type: "TEXT", nullable: true),
                    DeltaInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayAmbiguousPassFail = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayCmc = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayCv = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayDelta = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMax = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMean = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMeasurementError = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMin = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMu = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    DisplayPassFailSelector = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayRange = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplaySd = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayTar = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayTol = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayTur = table.Column<bool>(type: "INTEGER", nullable: false),
                    EnvironmentMask = table.Column<int>(type: "INTEGER", nullable: false),
                    GuardBandLogic = table.Column<int>(type: "INTEGER", nullable: false),
                    IsAccredited = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsAsFound = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsAsLeft = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualEntryProhibited = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsPrimaryToolEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsReagentEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsSecondaryToolEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    MaxInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    MeanInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    MeasurementName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    MeasurementPointCount = table.Column<int>(type: "INTEGER", nullable: true),
                    MeasurementPointsNames = table.Column<string>(type: "TEXT", nullable: true),
                    MinInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    MultiChannelLogic = table.Column<int>(type: "INTEGER", nullable: false),
                    MultiChannelOptionsVaryByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    OotSignificanceByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    ParameterMask = table.Column<int>(type: "INTEGER", nullable: false),
                    PointsVaryByAttribute = table.Column<bool>(type: "INTEGER", nullable: false),
                    PointsVaryByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    RangeInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    ReadingCount = table.Column<int>(type: "INTEGER", nullable: true),
                    ReadingEntryLogic = table.Column<int>(type: "INTEGER", nullable: false),
                    ReadingsVaryByServiceLevel = table.Column<bool>(type: "INTEGER", nullable: false),
                    RequireAdjustment = table.Column<bool>(type: "INTEGER", nullable: false),
                    SdInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    SignificantFigures = table.Column<int>(type: "INTEGER", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UseExpectedValue = table.Column<bool>(type: "INTEGER", nullable: false),
                    UseGuardBand = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceMeasurement", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceMeasurement_Parameter_DefaultParameterId",
                        column: x => x.DefaultParameterId,
                        principalTable: "Parameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceMeasurement_ServiceGroup_ServiceGroupId",
                        column: x => x.ServiceGroupId,
                        principalTable: "ServiceGroup",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Technique keeps the measurement with TechniqueId NULL.
                    table.ForeignKey(
                        name: "FK_ServiceMeasurement_Technique_TechniqueId",
                        column: x => x.TechniqueId,
                        principalTable: "Technique",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceMeasurement_ToolType_ToolTypeId",
                        column: x => x.ToolTypeId,
                        principalTable: "ToolType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // EnvironmentId here is a Guid column of its own, separate from Id. The columns named
            // EnvironmentId in Asset, Station and EnvironmentFactor are integers that reference
            // Id, not this Guid. Deleting a Site cascades to its environments, then to their
            // stations and factors, and clears Asset.EnvironmentId.
            migrationBuilder.CreateTable(
                name: "Environment",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SiteId = table.Column<int>(type: "INTEGER", nullable: false),
                    EnvironmentId = table.Column<Guid>(type: "BLOB", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    RoomNumber = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Environment", x => x.Id);
                    // SiteId is required and cascades, so environments go with their site.
                    table.ForeignKey(
                        name: "FK_Environment_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Confidence is declared decimal(18,12) and CoverageFactor decimal(18,4), but SQLite
            // enforces neither precision nor scale; the names only give the columns NUMERIC
            // affinity. A value that reads as a number is stored as a double, and only its first
            // 15 significant digits survive. For example, 123456.789012345678 (18 digits) comes
            // back as 123456.789012346. Deleting the Company or the Parameter removes the budget;
            // deleting the Site or the Technique only clears that column.
            migrationBuilder.CreateTable(
                name: "UncertaintyBudget",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: false),
                    ParameterId = table.Column<int>(type: "INTEGER", nullable: false),
                    SiteId = table.Column<int>(type: "INTEGER", nullable: true),
                    TechniqueId = table.Column<int>(type: "INTEGER", nullable: true),
                    ActivationDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    BudgetName = table.Column<string>(type: "TEXT", nullable: true),
                    Comments = table.Column<string>(type: "TEXT", nullable: true),
                    Confidence = table.Column<decimal>(type: "decimal(18,12)", nullable: true),
                    CoverageFactor = table.Column<decimal>(type: "decimal(18,4)", nullable: true),
                    CoverageFactorDistribution = table.Column<int>(type: "INTEGER", nullable: false),
                    DegreesOfFreedom = table.Column<int>(type: "INTEGER", nullable: false),
                    ExpirationDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    SignificantDigits = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UncertaintyBudget", x => x.Id);
                    table.ForeignKey(
                        name: "FK_UncertaintyBudget_Company_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Company",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UncertaintyBudget_Parameter_ParameterId",
                        column: x => x.ParameterId,
                        principalTable: "Parameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UncertaintyBudget_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_UncertaintyBudget_Technique_TechniqueId",
                        column: x => x.TechniqueId,
                        principalTable: "Technique",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // All three columns are nullable and all three keys set NULL, so a preference can end
            // with no client, no definition and no level. ClientId points at ClientVendor.
            migrationBuilder.CreateTable(
                name: "ReportPreference",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ClientId = table.Column<int>(type: "INTEGER", nullable: true),
                    ReportDefinitionId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceLevelId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReportPreference", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ReportPreference_ClientVendor_ClientId",
                        column: x => x.ClientId,
                        principalTable: "ClientVendor",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ReportPreference_ReportDefinition_ReportDefinitionId",
                        column: x => x.ReportDefinitionId,
                        principalTable: "ReportDefinition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ReportPreference_ServiceLevel_ServiceLevelId",
                        column: x => x.ServiceLevelId,
                        principalTable: "ServiceLevel",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // ServiceLevelId is required and cascades; ServiceOptionId is nullable and sets NULL.
            // Deleting a task cascades to ServiceTaskPrice and clears
            // ServiceOrderItemTask.ServiceTaskId.
            migrationBuilder.CreateTable(
                name: "ServiceTask",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceLevelId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceOptionId = table.Column<int>(type: "INTEGER", nullable: true),
                    Availability = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    ServiceCode = table.Column<string>(type: "TEXT", nullable: true),
                    TextValue = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceTask", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceTask_ServiceLevel_ServiceLevelId",
                        column: x => x.ServiceLevelId,
                        principalTable: "ServiceLevel",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a ServiceOption keeps its tasks with ServiceOptionId NULL.
                    table.ForeignKey(
                        name: "FK_ServiceTask_ServiceOption_ServiceOptionId",
                        column: x => x.ServiceOptionId,
                        principalTable: "ServiceOption",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // ServiceOrder stores money in two forms. GrandTotal, PaidAmount, RemainingBalance,
            // LateFee, ShippingFee, the part, repair and service totals and the credits are
            // decimals stored as TEXT. Raw SQL compares and sorts those as text, so '10.50' sorts
            // before '9.50'. EffectiveTaxRate decimal(10,6), PartsDiscountTotal and TaxAmount
            // decimal(12,4) get NUMERIC affinity instead and compare as numbers. SQL that sums or
            // compares across both groups must turn the TEXT ones into numbers first. Guid is a
            // non-null column separate from UniqueId, and neither is indexed. ParentOrderId has no
            // foreign key, so it can name an order that no longer exists.
            migrationBuilder.CreateTable(
                name: "ServiceOrder",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AcceptedById = table.Column<int>(type: "INTEGER", nullable: true),
                    ApprovedById = table.Column<int>(type: "INTEGER", nullable: true),
                    BillingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    CancelledById = table.Column<int>(type: "INTEGER", nullable: true),
                    ClientSiteId = table.Column<int>(type: "INTEGER", nullable: true),
                    CompletedById = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedById = table.Column<int>(type: "INTEGER", nullable: false),
                    CurrencyId = table.Column<int>(type: "INTEGER", nullable: false),
                    DeliveredById = table.Column<int>(type: "INTEGER", nullable: true),
                    InvoicedById = table.Column<int>(type: "INTEGER", nullable: true),
                    OwnerDepartmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    OwnerId = table.Column<int>(type: "INTEGER", nullable: true),
                    PaidById = table.Column<int>(type: "INTEGER", nullable: true),
                    ProviderInvoiceDefinitionId = table.Column<int>(type: "INTEGER", nullable: true),
                    ProviderPackingListDefinitionId = table.Column<int>(type: "INTEGER", nullable: true),
                    QualityControlById = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceContractId = table.Column<int>(type: "INTEGER", nullable: true),
                    ShippedById = table.Column<int>(type: "INTEGER", nullable: true),
                    ShippingAddressId = table.Column<int>(type: "INTEGER", nullable: true),
                    SignOffById = table.Column<int>(type: "INTEGER", nullable: true),
                    VendorId = table.Column<int>(type: "INTEGER", nullable: true),
                    VendorSignOffById = table.Column<int>(type: "INTEGER", nullable: true),
                    VendorSiteId = table.Column<int>(type: "INTEGER", nullable: true),
                    AcceptedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    AccountNumber = table.Column<string>(type: "TEXT", nullable: true),
                    ApprovedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    BusinessFromTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    BusinessToTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    CancelledOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ClientSignature = table.Column<byte[]>(type: "BLOB", nullable: true),
                    ClientSignedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    CompletedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CustomOrderNumber = table.Column<string>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DeadlineDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    DeliveredOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    DesiredDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    DiscountWithoutOptions = table.Column<bool>(type: "INTEGER", nullable: false),
                    EffectiveTaxRate = table.Column<decimal>(type: "decimal(10,6)", nullable: true),
                    GrandTotal = table.Column<decimal>(type: "TEXT", nullable: true),
                    Guid = table.Column<Guid>(type: "BLOB", nullable: false),
                    Instructions = table.Column<string>(type: "TEXT", nullable: true),
                    Internal = table.Column<bool>(type: "INTEGER", nullable: false),
                    InvoicedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    CustomerTaxExcempt = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastUpdatedBy = table.Column<string>(type: "TEXT", nullable: true),
                    LastUpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LateFee = table.Column<decimal>(type: "TEXT", nullable: true),
                    LateFeeBackup = table.Column<decimal>(type: "TEXT", nullable: true),
                    LateFeeOverride = table.Column<bool>(type: "INTEGER", nullable: false),
                    LegacyOrderNumber = table.Column<string>(type: "TEXT", nullable: true),
                    OrderStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    PONumber = table.Column<string>(type: "TEXT", nullable: true),
                    PaidAmount = table.Column<decimal>(type: "TEXT", nullable: true),
                    PaidOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ParentOrderId = table.Column<int>(type: "INTEGER", nullable: true),
                    PartsDiscountTotal = table.Column<decimal>(type: "decimal(12,4)", nullable: false),
                    PartsTotal = table.Column<decimal>(type: "TEXT", nullable: true),
                    PartsTotalBeforeDiscount = table.Column<decimal>(type: "TEXT", nullable: true),
                    PaymentOption = table.Column<int>(type: "INTEGER", nullable: false),
                    PaymentStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    PrepaidCredit = table.Column<decimal>(type: "TEXT", nullable: true),
                    PrintPartReparis = table.Column<bool>(type: "INTEGER", nullable: false),
                    PrintSeparateMeasurement = table.Column<bool>(type: "INTEGER", nullable: false),
                    PrintServiceComment = table.Column<bool>(type: "INTEGER", nullable: false),
                    ProcessDateOption = table.Column<int>(type: "INTEGER", nullable: false),
                    QualityControlOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    RemainingBalance = table.Column<decimal>(type: "TEXT", nullable: true),
                    RepairsTotal = table.Column<decimal>(type: "TEXT", nullable: true),
                    ReturnAccount = table.Column<string>(type: "TEXT", nullable: true),
                    SecondaryPo = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceDiscount = table.Column<decimal>(type: "TEXT", nullable: true),
                    ServiceNotes = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceOrderNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    ServicePrivateComments = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceScheduleSegmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceTotal = table.Column<decimal>(type: "TEXT", nullable: true),
                    ShipmentStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    ShippedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ShippingFee = table.Column<decimal>(type: "TEXT", nullable: true),
                    ShippingFeeBackup = table.Column<decimal>(type: "TEXT", nullable: true),
                    ShippingFeeOverride = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShippingMethod = table.Column<string>(type: "TEXT", nullable: true),
                    ShippingOption = table.Column<int>(type: "INTEGER", nullable: false),
                    SignOffOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    SiteAccessNotes = table.Column<string>(type: "TEXT", nullable: true),
                    SubmitedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    TaxAmount = table.Column<decimal>(type: "decimal(12,4)", nullable: true),
                    TaxOnPreDiscountPrice = table.Column<bool>(type: "INTEGER", nullable: false),
                    TrackingNumber = table.Column<string>(type: "TEXT", nullable: true),
                    TradeInCredit = table.Column<decimal>(type: "TEXT", nullable: true),
                    TravelCharge = table.Column<decimal>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    VendorSignOffOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    VendorSignature = table.Column<byte[]>(type: "BLOB", nullable: true),
                    VendorSignedOn = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrder", x => x.Id);
                    // Both address keys set NULL, so an order keeps its other data when a billing
                    // or shipping address is deleted.
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Address_BillingAddressId",
                        column: x => x.BillingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Address_ShippingAddressId",
                        column: x => x.ShippingAddressId,
                        principalTable: "Address",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // VendorId points at ClientVendor, not at Company, and sets NULL when that row
                    // goes.
                    table.ForeignKey(
                        name: "FK_ServiceOrder_ClientVendor_VendorId",
                        column: x => x.VendorId,
                        principalTable: "ClientVendor",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // CurrencyId is required and cascades, so deleting a currency deletes every
                    // order in it.
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Currency_CurrencyId",
                        column: x => x.CurrencyId,
                        principalTable: "Currency",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Department clears OwnerDepartmentId but keeps the order.
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Department_OwnerDepartmentId",
                        column: x => x.OwnerDepartmentId,
                        principalTable: "Department",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_AcceptedById",
                        column: x => x.AcceptedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_ApprovedById",
                        column: x => x.ApprovedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_CancelledById",
                        column: x => x.CancelledById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_CompletedById",
                        column: x => x.CompletedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // CreatedById is the only employee key on ServiceOrder that cascades; the
                    // other twelve set their column to NULL. Deleting the employee who created an
                    // order therefore deletes the order, and through the order's own Cascade keys
                    // its items, tasks, assignments and parts. Deleting an employee who only
                    // approved, shipped or signed an order just clears that column. CreatedById is
                    // non-null, so a SetNull action could not be applied to it.
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_CreatedById",
                        column: x => x.CreatedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_DeliveredById",
                        column: x => x.DeliveredById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_InvoicedById",
                        column: x => x.InvoicedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_OwnerId",
                        column: x => x.OwnerId,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_PaidById",
                        column: x => x.PaidById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_QualityControlById",
                        column: x => x.QualityControlById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_ShippedById",
                        column: x => x.ShippedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_SignOffById",
                        column: x => x.SignOffById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Employee_VendorSignOffById",
                        column: x => x.VendorSignOffById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // The two report definition keys set NULL, so deleting a definition leaves
                    // orders without an invoice or packing-list layout.
                    table.ForeignKey(
                        name: "FK_ServiceOrder_ReportDefinition_ProviderInvoiceDefinitionId",
                        column: x => x.ProviderInvoiceDefinitionId,
                        principalTable: "ReportDefinition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_ReportDefinition_ProviderPackingListDefinitionId",
                        column: x => x.ProviderPackingListDefinitionId,
                        principalTable: "ReportDefinition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting a ServiceContract clears ServiceContractId and keeps the order.
                    table.ForeignKey(
                        name: "FK_ServiceOrder_ServiceContract_ServiceContractId",
                        column: x => x.ServiceContractId,
                        principalTable: "ServiceContract",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // This key has no onDelete, so it is NO ACTION, and a ServiceScheduleSegment
                    // still named by an order cannot be deleted. Segments cascade from
                    // ServiceSchedule, so deleting a schedule also fails while any order points at
                    // one of its segments. The column is nullable, so an order need not come from
                    // a schedule.
                    table.ForeignKey(
                        name: "FK_ServiceOrder_ServiceScheduleSegment_ServiceScheduleSegmentId",
                        column: x => x.ServiceScheduleSegmentId,
                        principalTable: "ServiceScheduleSegment",
                        principalColumn: "Id");
                    // Both site keys set NULL, so deleting a site keeps orders placed for it or by
                    // it.
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Site_ClientSiteId",
                        column: x => x.ClientSiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrder_Site_VendorSiteId",
                        column: x => x.VendorSiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Both keys cascade. Nothing makes the pair unique, so a segment can hold the same
            // option twice.
            migrationBuilder.CreateTable(
                name: "ServiceScheduleOption",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOptionId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceScheduleSegmentId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceScheduleOption", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceScheduleOption_ServiceOption_ServiceOptionId",
                        column: x => x.ServiceOptionId,
                        principalTable: "ServiceOption",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceScheduleOption_ServiceScheduleSegment_ServiceScheduleSegmentId",
                        column: x => x.ServiceScheduleSegmentId,
                        principalTable: "ServiceScheduleSegment",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both keys cascade. Nothing makes ProductId and StandardId unique together.
            migrationBuilder.CreateTable(
                name: "ProductStandard",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ProductId = table.Column<int>(type: "INTEGER", nullable: false),
                    StandardId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductStandard", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ProductStandard_Product_ProductId",
                        column: x => x.ProductId,
                        principalTable: "Product",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ProductStandard_Standard_StandardId",
                        column: x => x.StandardId,
                        principalTable: "Standard",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Maximum, Minimum, Precision, RangeMin, RangeMax and Resolution are declared
            // decimal(18,6), which gives NUMERIC affinity. Values are stored as integers or
            // doubles with at most 15 significant digits. The database does not check Minimum
            // against Maximum or RangeMin against RangeMax.
            migrationBuilder.CreateTable(
                name: "Specification",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ParameterId = table.Column<int>(type: "INTEGER", nullable: false),
                    StandardId = table.Column<int>(type: "INTEGER", nullable: false),
                    AsPercentOfRange = table.Column<bool>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    FunctionName = table.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Maximum = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    Minimum = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    Precision = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    PrecisionType = table.Column<int>(type: "INTEGER", nullable: false),
                    RangeMax = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    RangeMin = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    Resolution = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ResolutionCount = table.Column<int>(type: "INTEGER", nullable: false),
                    SpecificationName = table.Column<string>(type: "TEXT", nullable: true),
                    ToleranceType = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Specification", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Specification_Parameter_ParameterId",
                        column: x => x.ParameterId,
                        principalTable: "Parameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Specification_Standard_StandardId",
                        column: x => x.StandardId,
                        principalTable: "Standard",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ServiceMeasurementId is required and cascades. ValidValues and DefaultValue are free
            // text. SQLite does not enforce the 100 limits on DefaultValue and Name.
            migrationBuilder.CreateTable(
                name: "ServiceMeasurementField",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceMeasurementId = table.Column<int>(type: "INTEGER", nullable: false),
                    DefaultValue = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    FieldId = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsRequired = table.Column<bool>(type: "INTEGER", nullable: false),
                    LineBreakAfter = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    ValidValues = table.Column<string>(type: "TEXT", nullable: true),
                    Visibility = table.Column<int>(type: "INTEGER", nullable: false),
                    Width = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceMeasurementField", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceMeasurementField_ServiceMeasurement_ServiceMeasurementId",
                        column: x => x.ServiceMeasurementId,
                        principalTable: "ServiceMeasurement",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deleting a ServiceParameter cascades to ServiceLevelParameter,
            // ServiceOptionParameter and ClientServiceLevelParameter.
            migrationBuilder.CreateTable(
                name: "ServiceParameter",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceMeasurementId = table.Column<int>(type: "INTEGER", nullable: false),
                    DefaultValue = table.Column<string>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    ParameterType = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceParameter", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceParameter_ServiceMeasurement_ServiceMeasurementId",
                        column: x => x.ServiceMeasurementId,
                        principalTable: "ServiceMeasurement",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // EnvironmentId is required and cascades. Deleting a station clears Asset.StationId
            // and EnvironmentFactor.StationId.
            migrationBuilder.CreateTable(
                name: "Station",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EnvironmentId = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    StationName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Station", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Station_Environment_EnvironmentId",
                        column: x => x.EnvironmentId,
                        principalTable: "Environment",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AssetId and ToolTypeId are required and cascade; UncertaintyBudgetId is nullable and
            // sets NULL. Multiplier is a required decimal stored as TEXT. Deleting a tool cascades
            // to ToolAttribute, ToolRange and EmployeeToolSelection, and ToolRange on to
            // ToolErrorCorrection. MeasurementTool rows that copied the tool are left as they
            // were.
            migrationBuilder.CreateTable(
                name: "Tool",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: false),
                    ToolTypeId = table.Column<int>(type: "INTEGER", nullable: false),
                    UncertaintyBudgetId = table.Column<int>(type: "INTEGER", nullable: true),
                    BaudRate = table.Column<int>(type: "INTEGER", nullable: false),
                    CalibratedBy = table.Column<string>(type: "TEXT", nullable: true),
                    CertificateNumber = table.Column<string>(type: "TEXT", nullable: true),
                    ChannelCount = table.Column<int>(type: "INTEGER", nullable: false),
                    ComPort = table.Column<string>(type: "TEXT", nullable: true),
                    DataBits = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    Handshake = table.Column<int>(type: "INTEGER", nullable: false),
                    InputRegex = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsPreventManualDataEntry = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastServiceDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Multiplier = table.Column<decimal>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    NextServiceDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    OperationMode = table.Column<int>(type: "INTEGER", nullable: false),
                    Parity = table.Column<int>(type: "INTEGER", nullable: false),
                    Precision = table.Column<int>(type: "INTEGER", nullable: false),
                    StopBits = table.Column<int>(type: "INTEGER", nullable: false),
                    StopToken = table.Column<string>(type: "TEXT", nullable: true),
                    ToolRole = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Tool", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Tool_Asset_AssetId",
                        column: x => x.AssetId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Tool_ToolType_ToolTypeId",
                        column: x => x.ToolTypeId,
                        principalTable: "ToolType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an UncertaintyBudget keeps the tool with UncertaintyBudgetId NULL.
                    table.ForeignKey(
                        name: "FK_Tool_UncertaintyBudget_UncertaintyBudgetId",
                        column: x => x.UncertaintyBudgetId,
                        principalTable: "UncertaintyBudget",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // InfluenceQuantityId and InfluenceUnitsId are nullable but cascade. Deleting the
            // ToolType or Parameter they name deletes the component and its values instead of
            // clearing the column. UncertaintyBudgetId is required and cascades. Confidence,
            // Divisor and SensitivityCoefficient are required REAL doubles.
            migrationBuilder.CreateTable(
                name: "UncertaintyComponent",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    InfluenceQuantityId = table.Column<int>(type: "INTEGER", nullable: true),
                    InfluenceUnitsId = table.Column<int>(type: "INTEGER", nullable: true),
                    UncertaintyBudgetId = table.Column<int>(type: "INTEGER", nullable: false),
                    ComponentComments = table.Column<string>(type: "TEXT", nullable: true),
                    ComponentName = table.Column<string>(type: "TEXT", nullable: true),
                    Confidence = table.Column<double>(type: "REAL", nullable: false),
                    DegreesOfFreedom = table.Column<int>(type: "INTEGER", nullable: false),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    Divisor = table.Column<double>(type: "REAL", nullable: false),
                    EvaluationType = table.Column<int>(type: "INTEGER", nullable: false),
                    InfluenceList = table.Column<string>(type: "TEXT", nullable: true),
                    InfluenceQuantitySource = table.Column<int>(type: "INTEGER", nullable: true),
                    InfluenceQuantitySourceName = table.Column<string>(type: "TEXT", nullable: true),
                    InfluenceType = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsInfluenceQuantityKnown = table.Column<bool>(type: "INTEGER", nullable: false),
                    MeasuredValueType = table.Column<int>(type: "INTEGER", nullable: false),
                    ParameterName = table.Column<string>(type: "TEXT", nullable: true),
                    ParameterPointName = table.Column<string>(type: "TEXT", nullable: true),
                    ParameterSource = table.Column<int>(type: "INTEGER", nullable: true),
                    ProbabilityDistribution = table.Column<int>(type: "INTEGER", nullable: false),
                    SensitivityCoefficient = table.Column<double>(type: "REAL", nullable: false),
                    UncertaintyBasedOnParameter = table.Column<bool>(type: "INTEGER", nullable: false),
                    UncertaintyRepresentation = table.Column<int>(type: "INTEGER", nullable: false),
                    UncertaintyVaryOnInfluenceQuantity = table.Column<bool>(type: "INTEGER", nullable: false),
                    UncertaintyVaryOnMeasuredValue = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UseParameterFromPoint = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UncertaintyComponent", x => x.Id);
                    // InfluenceUnitsId points at Parameter and cascades, so a parameter used as
                    // influence units takes the component with it.
                    table.ForeignKey(
                        name: "FK_UncertaintyComponent_Parameter_InfluenceUnitsId",
                        column: x => x.InfluenceUnitsId,
                        principalTable: "Parameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UncertaintyComponent_ToolType_InfluenceQuantityId",
                        column: x => x.InfluenceQuantityId,
                        principalTable: "ToolType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_UncertaintyComponent_UncertaintyBudget_UncertaintyBudgetId",
                        column: x => x.UncertaintyBudgetId,
                        principalTable: "UncertaintyBudget",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ServicePricingId and ServiceTaskId are required and cascade; ServiceTypeId is
            // nullable and sets NULL. Price is a decimal stored as TEXT.
            migrationBuilder.CreateTable(
                name: "ServiceTaskPrice",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServicePricingId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceTaskId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    AttributeName = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsHourly = table.Column<bool>(type: "INTEGER", nullable: false),
                    Price = table.Column<decimal>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceTaskPrice", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceTaskPrice_ServicePricing_ServicePricingId",
                        column: x => x.ServicePricingId,
                        principalTable: "ServicePricing",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceTaskPrice_ServiceTask_ServiceTaskId",
                        column: x => x.ServiceTaskId,
                        principalTable: "ServiceTask",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a ServiceType keeps the price row with ServiceTypeId NULL.
                    table.ForeignKey(
                        name: "FK_ServiceTaskPrice_ServiceType_ServiceTypeId",
                        column: x => x.ServiceTypeId,
                        principalTable: "ServiceType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // EmployeeId and ServiceOrderId are required and cascade; DepartmentId is nullable but
            // cascades too.
            migrationBuilder.CreateTable(
                name: "ServiceOrderAssignment",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DepartmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceOrderId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderAssignment", x => x.Id);
                    // This key cascades, so deleting a Department deletes its assignments, while
                    // ServiceOrder.OwnerDepartmentId and Asset.DepartmentId are only cleared.
                    // DepartmentId is nullable, so an assignment can carry no department.
                    table.ForeignKey(
                        name: "FK_ServiceOrderAssignment_Department_DepartmentId",
                        column: x => x.DepartmentId,
                        principalTable: "Department",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceOrderAssignment_Employee_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceOrderAssignment_ServiceOrder_ServiceOrderId",
                        column: x => x.ServiceOrderId,
                        principalTable: "ServiceOrder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AssetServiceRecordId and ServiceOrderId are required and cascade. The two report
            // definition ids and the two employee ids set NULL. OriginalOrderItemId is NO ACTION.
            // AsFoundStandardGroupId, AsLeftStandardGroupId, CheckedById, ReceivedById and
            // ServiceGroupId are plain integers with no key. The totals are decimals stored as
            // TEXT. IsDeleted is a flag that never removes the row.
            migrationBuilder.CreateTable(
                name: "ServiceOrderItem",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetServiceRecordId = table.Column<int>(type: "INTEGER", nullable: false),
                    CertificateProviderReportDefinitionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CompletedById = table.Column<int>(type: "INTEGER", nullable: true),
                    LabelProviderReportDefinitionId = table.Column<int>(type: "INTEGER", nullable: true),
                    OriginalOrderItemId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceOrderId = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedById = table.Column<int>(type: "INTEGER", nullable: true),
                    AsFoundCheck = table.Column<int>(type: "INTEGER", nullable: true),
                    AsFoundResult = table.Column<int>(type: "INTEGER", nullable: true),
                    AsFoundStandardGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    AsLeftCheck = table.Column<int>(type: "INTEGER", nullable: true),
                    AsLeftResult = table.Column<int>(type: "INTEGER", nullable: true),
                    AsLeftStandardGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    ChannelCount = table.Column<int>(type: "INTEGER", nullable: true),
                    CheckedById = table.Column<int>(type: "INTEGER", nullable: true),
                    CheckedByName = table.Column<string>(type: "TEXT", nullable: true),
                    CheckedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ClientNotes = table.Column<string>(type: "TEXT", nullable: true),
                    CompletedByName = table.Column<string>(type: "TEXT", nullable: true),
                    CompletedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    CustomWorkStatus = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DocumentNumber = table.Column<string>(type: "TEXT", nullable: true),
                    DocumentNumberValues = table.Column<string>(type: "TEXT", nullable: true),
                    DocumentSection = table.Column<string>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLimited = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    NextServiceDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    NextServiceLevel = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    NextServiceLevelCode = table.Column<string>(type: "TEXT", maxLength: 5, nullable: true),
                    OrderItemNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    OverridePartsTotal = table.Column<bool>(type: "INTEGER", nullable: false),
                    OverrideRepairsTotal = table.Column<bool>(type: "INTEGER", nullable: false),
                    OverrideServiceTotal = table.Column<bool>(type: "INTEGER", nullable: false),
                    PartsTotal = table.Column<decimal>(type: "TEXT", nullable: true),
                    PartsTotalBeforeDiscount = table.Column<decimal>(type: "TEXT", nullable: true),
                    PrivateComments = table.Column<string>(type: "TEXT", nullable: true),
                    ReceivedById = table.Column<int>(type: "INTEGER", nullable: true),
                    ReceivedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    RepairsTotal = table.Column<decimal>(type: "TEXT", nullable: true),
                    ResultStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceComments = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ServiceGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceLevel = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceLevelCode = table.Column<string>(type: "TEXT", maxLength: 5, nullable: true),
                    ServiceName = table.Column<string>(type: "TEXT", nullable: true),
                    ServiceTotal = table.Column<decimal>(type: "TEXT", nullable: true),
                    ServiceType = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UpdatedBy = table.Column<string>(type: "TEXT", nullable: true),
                    WorkStatus = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderItem", x => x.Id);
                    // Every item needs a service record, and deleting that record deletes the item
                    // with its measurements, tasks and tool snapshots.
                    table.ForeignKey(
                        name: "FK_ServiceOrderItem_AssetServiceRecord_AssetServiceRecordId",
                        column: x => x.AssetServiceRecordId,
                        principalTable: "AssetServiceRecord",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItem_Employee_CompletedById",
                        column: x => x.CompletedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItem_Employee_UpdatedById",
                        column: x => x.UpdatedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItem_ReportDefinition_CertificateProviderReportDefinitionId",
                        column: x => x.CertificateProviderReportDefinitionId,
                        principalTable: "ReportDefinition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItem_ReportDefinition_LabelProviderReportDefinitionId",
                        column: x => x.LabelProviderReportDefinitionId,
                        principalTable: "ReportDefinition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItem_ServiceOrder_ServiceOrderId",
                        column: x => x.ServiceOrderId,
                        principalTable: "ServiceOrder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The self-reference has no onDelete, so it is NO ACTION. An item that another
                    // item names as its OriginalOrderItemId cannot be deleted unless that other
                    // item goes in the same statement. Deleting a ServiceOrder cascades only to
                    // its own items, so it fails while an item of a different order names one of
                    // them as its original.
                    table.ForeignKey(
                        name: "FK_ServiceOrderItem_ServiceOrderItem_OriginalOrderItemId",
                        column: x => x.OriginalOrderItemId,
                        principalTable: "ServiceOrderItem",
                        principalColumn: "Id");
                });

            // TimeSpent is required and declared decimal(18,10), so it has NUMERIC affinity and
            // keeps at most 15 significant digits. Price is a decimal stored as TEXT. The database
            // does not check StartTime against FinishTime.
            migrationBuilder.CreateTable(
                name: "ServiceOrderTask",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOrderId = table.Column<int>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    FinishTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsHourly = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    Price = table.Column<decimal>(type: "TEXT", nullable: true),
                    StartTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    TaskDetails = table.Column<string>(type: "TEXT", nullable: true),
                    TaskName = table.Column<string>(type: "TEXT", nullable: true),
                    TaskOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    TimeSpent = table.Column<decimal>(type: "decimal(18,10)", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderTask", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceOrderTask_ServiceOrder_ServiceOrderId",
                        column: x => x.ServiceOrderId,
                        principalTable: "ServiceOrder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ServiceMeasurementFieldId, ServiceOptionId and CustomFieldBatchType are all
            // required, so the unique index over them is enforced in full.
            migrationBuilder.CreateTable(
                name: "ServiceOptionField",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceMeasurementFieldId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceOptionId = table.Column<int>(type: "INTEGER", nullable: false),
                    CustomFieldBatchType = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    SelectedValue = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOptionField", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceOptionField_ServiceMeasurementField_ServiceMeasurementFieldId",
                        column: x => x.ServiceMeasurementFieldId,
                        principalTable: "ServiceMeasurementField",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceOptionField_ServiceOption_ServiceOptionId",
                        column: x => x.ServiceOptionId,
                        principalTable: "ServiceOption",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both keys cascade. Nothing makes the pair unique, so one level can hold two values
            // for the same parameter.
            migrationBuilder.CreateTable(
                name: "ServiceLevelParameter",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceLevelId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceParameterId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    SelectedValue = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceLevelParameter", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceLevelParameter_ServiceLevel_ServiceLevelId",
                        column: x => x.ServiceLevelId,
                        principalTable: "ServiceLevel",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceLevelParameter_ServiceParameter_ServiceParameterId",
                        column: x => x.ServiceParameterId,
                        principalTable: "ServiceParameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both keys cascade. Nothing makes the pair unique.
            migrationBuilder.CreateTable(
                name: "ServiceOptionParameter",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOptionId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceParameterId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    SelectedValue = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOptionParameter", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceOptionParameter_ServiceOption_ServiceOptionId",
                        column: x => x.ServiceOptionId,
                        principalTable: "ServiceOption",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceOptionParameter_ServiceParameter_ServiceParameterId",
                        column: x => x.ServiceParameterId,
                        principalTable: "ServiceParameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // FactorValue, ValidRangeMin and ValidRangeMax are declared decimal(12,5), giving
            // NUMERIC affinity, while WarningRangeMin and WarningRangeMax are decimals stored as
            // TEXT. When SQL compares the two kinds, SQLite applies NUMERIC affinity to the TEXT
            // side. EnvironmentId is required and cascades; StationId and ToolTypeId are nullable
            // and set NULL. FactorId has no key.
            migrationBuilder.CreateTable(
                name: "EnvironmentFactor",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EnvironmentId = table.Column<int>(type: "INTEGER", nullable: false),
                    StationId = table.Column<int>(type: "INTEGER", nullable: true),
                    ToolTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExpirationDays = table.Column<int>(type: "INTEGER", nullable: true),
                    ExpirationHours = table.Column<int>(type: "INTEGER", nullable: true),
                    ExpirationMinutes = table.Column<int>(type: "INTEGER", nullable: true),
                    FactorId = table.Column<int>(type: "INTEGER", nullable: false),
                    FactorName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    FactorUom = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    FactorValue = table.Column<decimal>(type: "decimal(12,5)", nullable: true),
                    IsCalculated = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    ToolCalibrationDue = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ToolName = table.Column<string>(type: "TEXT", nullable: true),
                    ToolSerialNumber = table.Column<string>(type: "TEXT", nullable: true),
                    ToolTag = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ValidRangeMax = table.Column<decimal>(type: "decimal(12,5)", nullable: true),
                    ValidRangeMin = table.Column<decimal>(type: "decimal(12,5)", nullable: true),
                    ValidUom = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    WarningRangeMax = table.Column<decimal>(type: "TEXT", nullable: true),
                    WarningRangeMin = table.Column<decimal>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EnvironmentFactor", x => x.Id);
                    table.ForeignKey(
                        name: "FK_EnvironmentFactor_Environment_EnvironmentId",
                        column: x => x.EnvironmentId,
                        principalTable: "Environment",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Station moves its factors to environment level with StationId
                    // NULL, where the unique index no longer separates them.
                    table.ForeignKey(
                        name: "FK_EnvironmentFactor_Station_StationId",
                        column: x => x.StationId,
                        principalTable: "Station",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_EnvironmentFactor_ToolType_ToolTypeId",
                        column: x => x.ToolTypeId,
                        principalTable: "ToolType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // EmployeeId and ToolId are required and cascade; AssetId, ParameterId and
            // ServiceOrderId are nullable and set NULL. SelectionScope is indexed.
            migrationBuilder.CreateTable(
                name: "EmployeeToolSelection",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AssetId = table.Column<int>(type: "INTEGER", nullable: true),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ParameterId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceOrderId = table.Column<int>(type: "INTEGER", nullable: true),
                    ToolId = table.Column<int>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsAuxiliaryTool = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsPrimaryTool = table.Column<bool>(type: "INTEGER", nullable: false),
                    SelectionDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    SelectionScope = table.Column<int>(type: "INTEGER", nullable: false),
                    SessionToken = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EmployeeToolSelection", x => x.Id);
                    // Deleting the Asset keeps the selection with AssetId NULL; deleting the Tool
                    // removes it.
                    table.ForeignKey(
                        name: "FK_EmployeeToolSelection_Asset_AssetId",
                        column: x => x.AssetId,
                        principalTable: "Asset",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_EmployeeToolSelection_Employee_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_EmployeeToolSelection_Parameter_ParameterId",
                        column: x => x.ParameterId,
                        principalTable: "Parameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting a ServiceOrder keeps the selection with ServiceOrderId NULL.
                    table.ForeignKey(
                        name: "FK_EmployeeToolSelection_ServiceOrder_ServiceOrderId",
                        column: x => x.ServiceOrderId,
                        principalTable: "ServiceOrder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_EmployeeToolSelection_Tool_ToolId",
                        column: x => x.ToolId,
                        principalTable: "Tool",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both keys cascade, and the pair is unique, so a tool has one value per attribute.
            migrationBuilder.CreateTable(
                name: "ToolAttribute",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AttributeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ToolId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    Value = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ToolAttribute", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ToolAttribute_Attribute_AttributeId",
                        column: x => x.AttributeId,
                        principalTable: "Attribute",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ToolAttribute_Tool_ToolId",
                        column: x => x.ToolId,
                        principalTable: "Tool",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Precision, the range, tolerance, Resolution and Uncertainty columns are declared
            // decimal(18,6), giving NUMERIC affinity and at most 15 significant digits. Deleting a
            // range cascades to ToolErrorCorrection and clears MeasurementPoint.ToolRangeId.
            migrationBuilder.CreateTable(
                name: "ToolRange",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ParameterId = table.Column<int>(type: "INTEGER", nullable: false),
                    ToolId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsSelectable = table.Column<bool>(type: "INTEGER", nullable: false),
                    Precision = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    PrecisionType = table.Column<int>(type: "INTEGER", nullable: false),
                    RangeMax = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    RangeMin = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    RangeSubtitle = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    RangeTitle = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Resolution = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ResolutionCount = table.Column<int>(type: "INTEGER", nullable: false),
                    ToleranceMax = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ToleranceMin = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ToleranceType = table.Column<int>(type: "INTEGER", nullable: false),
                    TransformationType = table.Column<int>(type: "INTEGER", nullable: false),
                    Uncertainty = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UseToolErrorCorrection = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ToolRange", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ToolRange_Parameter_ParameterId",
                        column: x => x.ParameterId,
                        principalTable: "Parameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ToolRange_Tool_ToolId",
                        column: x => x.ToolId,
                        principalTable: "Tool",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // UncertaintyComponentId is nullable but cascades, so a value with no component is
            // never reached by a delete. UnitsId and InfluenceUnitsId here have no key, unlike
            // UncertaintyComponent.InfluenceUnitsId. The numeric columns are REAL doubles.
            migrationBuilder.CreateTable(
                name: "UncertaintyValue",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UncertaintyComponentId = table.Column<int>(type: "INTEGER", nullable: true),
                    Gain = table.Column<double>(type: "REAL", nullable: true),
                    InfluenceMax = table.Column<double>(type: "REAL", nullable: true),
                    InfluenceMin = table.Column<double>(type: "REAL", nullable: true),
                    InfluenceType = table.Column<int>(type: "INTEGER", nullable: true),
                    InfluenceTypeName = table.Column<string>(type: "TEXT", nullable: true),
                    InfluenceUnitsId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Offset = table.Column<double>(type: "REAL", nullable: true),
                    ParameterName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    RangeMax = table.Column<double>(type: "REAL", nullable: true),
                    RangeMin = table.Column<double>(type: "REAL", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UnitsId = table.Column<int>(type: "INTEGER", nullable: true),
                    Value = table.Column<double>(type: "REAL", nullable: true),
                    ValueRange = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UncertaintyValue", x => x.Id);
                    table.ForeignKey(
                        name: "FK_UncertaintyValue_UncertaintyComponent_UncertaintyComponentId",
                        column: x => x.UncertaintyComponentId,
                        principalTable: "UncertaintyComponent",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Price is declared decimal(18,2), giving NUMERIC affinity. The unique pair
            // ServiceTaskPriceId, AttributeValue compares case-sensitively. AttributeValue is
            // nullable, so several rows with no value may share a price row.
            migrationBuilder.CreateTable(
                name: "ServiceTaskPriceAttribute",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceTaskPriceId = table.Column<int>(type: "INTEGER", nullable: false),
                    AttributeValue = table.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Price = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceTaskPriceAttribute", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceTaskPriceAttribute_ServiceTaskPrice_ServiceTaskPriceId",
                        column: x => x.ServiceTaskPriceId,
                        principalTable: "ServiceTaskPrice",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ServiceOrderItemId is required and cascades; CommencedById sets NULL. StandardId has
            // no key, and StandardGroup, StandardTitle and StandardSubtitle are copies that do not
            // follow later changes to the standard.
            migrationBuilder.CreateTable(
                name: "MeasurementBatch",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CommencedById = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceOrderItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    BatchResult = table.Column<int>(type: "INTEGER", nullable: false),
                    BatchType = table.Column<int>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    StandardGroup = table.Column<string>(type: "TEXT", nullable: true),
                    StandardId = table.Column<int>(type: "INTEGER", nullable: true),
                    StandardSubtitle = table.Column<string>(type: "TEXT", nullable: true),
                    StandardTitle = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeasurementBatch", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeasurementBatch_Employee_CommencedById",
                        column: x => x.CommencedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_MeasurementBatch_ServiceOrderItem_ServiceOrderItemId",
                        column: x => x.ServiceOrderItemId,
                        principalTable: "ServiceOrderItem",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ServiceOrderItemId is required and cascades. Deleting a condition cascades to its
            // factors and clears Measurement.MeasurementConditionId.
            migrationBuilder.CreateTable(
                name: "MeasurementCondition",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOrderItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsSandbox = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastModifiedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeasurementCondition", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeasurementCondition_ServiceOrderItem_ServiceOrderItemId",
                        column: x => x.ServiceOrderItemId,
                        principalTable: "ServiceOrderItem",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ToolId is indexed but has no foreign key, and the row copies the tool's name, serial
            // number, manufacturer, location and service dates. Deleting a Tool leaves these rows
            // and their copied details untouched. Only the ServiceOrderItem key cascades.
            migrationBuilder.CreateTable(
                name: "MeasurementTool",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOrderItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    AssetTag = table.Column<string>(type: "TEXT", nullable: true),
                    AssetUser = table.Column<string>(type: "TEXT", nullable: true),
                    CalibratedBy = table.Column<string>(type: "TEXT", nullable: true),
                    CertificateNumber = table.Column<string>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsAuxiliary = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastServiceDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Manufacturer = table.Column<string>(type: "TEXT", nullable: true),
                    NextServiceDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    SerialNumber = table.Column<string>(type: "TEXT", nullable: true),
                    ToolDescription = table.Column<string>(type: "TEXT", nullable: true),
                    ToolId = table.Column<int>(type: "INTEGER", nullable: true),
                    ToolLocation = table.Column<string>(type: "TEXT", nullable: true),
                    ToolName = table.Column<string>(type: "TEXT", nullable: true),
                    ToolRoom = table.Column<string>(type: "TEXT", nullable: true),
                    ToolSite = table.Column<string>(type: "TEXT", nullable: true),
                    ToolStation = table.Column<string>(type: "TEXT", nullable: true),
                    ToolTypeName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeasurementTool", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeasurementTool_ServiceOrderItem_ServiceOrderItemId",
                        column: x => x.ServiceOrderItemId,
                        principalTable: "ServiceOrderItem",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Price is declared decimal(12,2) and is required, and Discount decimal(5,2). Both get
            // NUMERIC affinity, while DeliveryCharge and TimeSpentInMinutes are decimals stored as
            // TEXT.
            migrationBuilder.CreateTable(
                name: "ServiceOrderItemPart",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOrderId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceOrderItemId = table.Column<int>(type: "INTEGER", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DeliveryCharge = table.Column<decimal>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    Discount = table.Column<decimal>(type: "decimal(5,2)", nullable: true),
                    FreeQuantity = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsHourlyPricing = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsTaxable = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Price = table.Column<decimal>(type: "decimal(12,2)", nullable: false),
                    Quantity = table.Column<int>(type: "INTEGER", nullable: true),
                    TimeSpentInMinutes = table.Column<decimal>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UnitName = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderItemPart", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemPart_ServiceOrder_ServiceOrderId",
                        column: x => x.ServiceOrderId,
                        principalTable: "ServiceOrder",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // ServiceOrderItemPart has two keys: the ServiceOrder key cascades, the
                    // ServiceOrderItem key sets NULL. Deleting an item keeps its parts on the
                    // order with no item; deleting the order removes them.
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemPart_ServiceOrderItem_ServiceOrderItemId",
                        column: x => x.ServiceOrderItemId,
                        principalTable: "ServiceOrderItem",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // ChecklistPassFail is a nullable bool, so it has three states. ServiceOrderItemId is
            // required and cascades; ServiceTaskId is nullable and sets NULL. Price, ServiceCharge
            // and TimeSpent are decimals stored as TEXT.
            migrationBuilder.CreateTable(
                name: "ServiceOrderItemTask",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOrderItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    ServiceTaskId = table.Column<int>(type: "INTEGER", nullable: true),
                    AsFoundDetails = table.Column<string>(type: "TEXT", nullable: true),
                    AsLeftDetails = table.Column<string>(type: "TEXT", nullable: true),
                    Availability = table.Column<int>(type: "INTEGER", nullable: false),
                    ChecklistPassFail = table.Column<bool>(type: "INTEGER", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    HideFromChecklist = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsHourly = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    Override = table.Column<bool>(type: "INTEGER", nullable: false),
                    Price = table.Column<decimal>(type: "TEXT", nullable: true),
                    ServiceCharge = table.Column<decimal>(type: "TEXT", nullable: true),
                    TaskName = table.Column<string>(type: "TEXT", nullable: true),
                    TextValue = table.Column<string>(type: "TEXT", nullable: true),
                    TimeSpent = table.Column<decimal>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UpdatedBy = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderItemTask", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemTask_ServiceOrderItem_ServiceOrderItemId",
                        column: x => x.ServiceOrderItemId,
                        principalTable: "ServiceOrderItem",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemTask_ServiceTask_ServiceTaskId",
                        column: x => x.ServiceTaskId,
                        principalTable: "ServiceTask",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // CategoryId is required and cascades. The two parameter ids are nullable and set
            // NULL. SQLite does not enforce the limit of 10 on Value.
            migrationBuilder.CreateTable(
                name: "ServiceParameterOverride",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: false),
                    ClientServiceLevelParameterId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceLevelParameterId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 10, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceParameterOverride", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceParameterOverride_Category_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "Category",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_ServiceParameterOverride_ClientServiceLevelParameter_ClientServiceLevelParameterId",
                        column: x => x.ClientServiceLevelParameterId,
                        principalTable: "ClientServiceLevelParameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_ServiceParameterOverride_ServiceLevelParameter_ServiceLevelParameterId",
                        column: x => x.ServiceLevelParameterId,
                        principalTable: "ServiceLevelParameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Input and Output are required REAL doubles, and Deviation is a required decimal
            // stored as TEXT. Nothing makes ToolRangeId and Input unique together, so a range can
            // hold two corrections for the same input.
            migrationBuilder.CreateTable(
                name: "ToolErrorCorrection",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ToolRangeId = table.Column<int>(type: "INTEGER", nullable: false),
                    Deviation = table.Column<decimal>(type: "TEXT", nullable: false),
                    Input = table.Column<double>(type: "REAL", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    Output = table.Column<double>(type: "REAL", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ToolErrorCorrection", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ToolErrorCorrection_ToolRange_ToolRangeId",
                        column: x => x.ToolRangeId,
                        principalTable: "ToolRange",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // MeasurementBatchId and ToolTypeId are required and cascade; DefaultParameterId and
            // TechniqueId are nullable and set NULL. FileContainerId has no key. The acceptance
            // limits are decimals stored as TEXT. Deleting a set cascades to MeasurementField and
            // MeasurementPoint.
            migrationBuilder.CreateTable(
                name: "MeasurementSet",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DefaultParameterId = table.Column<int>(type: "INTEGER", nullable: true),
                    MeasurementBatchId = table.Column<int>(type: "INTEGER", nullable: false),
                    TechniqueId = table.Column<int>(type: "INTEGER", nullable: true),
                    ToolTypeId = table.Column<int>(type: "INTEGER", nullable: false),
                    AcceptableCv = table.Column<decimal>(type: "TEXT", nullable: true),
                    AcceptableError = table.Column<decimal>(type: "TEXT", nullable: true),
                    AcceptableMax = table.Column<decimal>(type: "TEXT", nullable: true),
                    AcceptableMin = table.Column<decimal>(type: "TEXT", nullable: true),
                    AcceptableTar = table.Column<decimal>(type: "TEXT", nullable: true),
                    AcceptableTur = table.Column<decimal>(type: "TEXT", nullable: true),
                    AcclimationTime = table.Column<int>(type: "INTEGER", nullable: true),
                    AdjustmentThreshold = table.Column<decimal>(type: "TEXT", nullable: true),
                    AllowCustomFieldPassFail = table.Column<bool>(type: "INTEGER", nullable: false),
                    AllowManualPassFail = table.Column<bool>(type: "INTEGER", nullable: false),
                    Color = table.Column<string>(type: "TEXT", nullable: true),
                    ConversionLogic = table.Column<int>(type: "INTEGER", nullable: true),
                    CustomFieldResult = table.Column<int>(type: "INTEGER", nullable: false),
                    CustomFieldsDescription = table.Column<string>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DecimalPlaces = table.Column<int>(type: "INTEGER", nullable: true),
                    DecimalPlacesLogic = table.Column<int>(type: "INTEGER", nullable: false),
                    DecimalPlacesValue = table.Column<string>(type: "TEXT", nullable: true),
                    DeltaInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayAmbiguousPassFail = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayCmc = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayCv = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayDelta = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMax = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMean = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMeasurementError = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMin = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayMu = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    DisplayRange = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplaySd = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayTar = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayTol = table.Column<bool>(type: "INTEGER", nullable: false),
                    DisplayTur = table.Column<bool>(type: "INTEGER", nullable: false),
                    EnvironmentMask = table.Column<int>(type: "INTEGER", nullable: false),
                    FileContainerId = table.Column<int>(type: "INTEGER", nullable: true),
                    GuardBandLogic = table.Column<int>(type: "INTEGER", nullable: true),
                    IsAccredited = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualEntryProhibited = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsPrimaryToolEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsReagentEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsSecondaryToolEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    MeanInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    MeasurementName = table.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
                    RangeInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    ReadingEntryLogic = table.Column<int>(type: "INTEGER", nullable: false),
                    RequireAdjustment = table.Column<bool>(type: "INTEGER", nullable: false),
                    SdInSpec = table.Column<bool>(type: "INTEGER", nullable: false),
                    SignificantFigures = table.Column<int>(type: "INTEGER", nullable: true),
                    SignificantOot = table.Column<decimal>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UseExpectedValue = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeasurementSet", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeasurementSet_MeasurementBatch_MeasurementBatchId",
                        column: x => x.MeasurementBatchId,
                        principalTable: "MeasurementBatch",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Unlike ServiceMeasurement, where the same parameter key cascades, deleting
                    // the Parameter here keeps the set with DefaultParameterId NULL.
                    table.ForeignKey(
                        name: "FK_MeasurementSet_Parameter_DefaultParameterId",
                        column: x => x.DefaultParameterId,
                        principalTable: "Parameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_MeasurementSet_Technique_TechniqueId",
                        column: x => x.TechniqueId,
                        principalTable: "Technique",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_MeasurementSet_ToolType_ToolTypeId",
                        column: x => x.ToolTypeId,
                        principalTable: "ToolType",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // MeasurementConditionId and FactorId are both required, so the unique index over them
            // is enforced in full: one row per factor per condition. FactorValue and the valid
            // range are declared decimal(12,5), giving NUMERIC affinity.
            migrationBuilder.CreateTable(
                name: "MeasurementConditionFactor",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    MeasurementConditionId = table.Column<int>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    FactorId = table.Column<int>(type: "INTEGER", nullable: false),
                    FactorName = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    FactorUom = table.Column<string>(type: "TEXT", maxLength: 20, nullable: true),
                    FactorValue = table.Column<decimal>(type: "decimal(12,5)", nullable: true),
                    IsCalculated = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastModifiedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ValidRangeMax = table.Column<decimal>(type: "decimal(12,5)", nullable: true),
                    ValidRangeMin = table.Column<decimal>(type: "decimal(12,5)", nullable: true),
                    ValidUom = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeasurementConditionFactor", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeasurementConditionFactor_MeasurementCondition_MeasurementConditionId",
                        column: x => x.MeasurementConditionId,
                        principalTable: "MeasurementCondition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Name is required; SQLite does not enforce its limit of 150. ServiceOrderItemTaskId
            // cascades.
            migrationBuilder.CreateTable(
                name: "ServiceOrderItemField",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceOrderItemTaskId = table.Column<int>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 150, nullable: false),
                    Template = table.Column<string>(type: "TEXT", nullable: true),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    Value = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceOrderItemField", x => x.Id);
                    table.ForeignKey(
                        name: "FK_ServiceOrderItemField_ServiceOrderItemTask_ServiceOrderItemTaskId",
                        column: x => x.ServiceOrderItemTaskId,
                        principalTable: "ServiceOrderItemTask",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // MeasurementSetId is required and cascades. SQLite does not enforce the limit of 200
            // on ValidValues.
            migrationBuilder.CreateTable(
                name: "MeasurementField",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    MeasurementSetId = table.Column<int>(type: "INTEGER", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DefaultValue = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    FieldId = table.Column<string>(type: "TEXT", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsRequired = table.Column<bool>(type: "INTEGER", nullable: false),
                    LineBreakAfter = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 100, nullable: true),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    ValidValues = table.Column<string>(type: "TEXT", maxLength: 200, nullable: true),
                    Value = table.Column<string>(type: "TEXT", nullable: true),
                    Visibility = table.Column<int>(type: "INTEGER", nullable: false),
                    Width = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeasurementField", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeasurementField_MeasurementSet_MeasurementSetId",
                        column: x => x.MeasurementSetId,
                        principalTable: "MeasurementSet",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // MeasurementSetId and ParameterId are required and cascade. ToolRangeId and
            // UncertaintyBudgetId are nullable and set NULL. Columns declared decimal(18,6) have
            // NUMERIC affinity, while BaseValue, ConversionMultiplier, TestValue, ToolResolution
            // and ToolUncertainty are decimals stored as TEXT.
            migrationBuilder.CreateTable(
                name: "MeasurementPoint",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    MeasurementSetId = table.Column<int>(type: "INTEGER", nullable: false),
                    ParameterId = table.Column<int>(type: "INTEGER", nullable: false),
                    ToolRangeId = table.Column<int>(type: "INTEGER", nullable: true),
                    UncertaintyBudgetId = table.Column<int>(type: "INTEGER", nullable: true),
                    BaseValue = table.Column<decimal>(type: "TEXT", nullable: true),
                    ChannelCount = table.Column<int>(type: "INTEGER", nullable: false),
                    ChannelsType = table.Column<int>(type: "INTEGER", nullable: false),
                    ConversionMultiplier = table.Column<decimal>(type: "TEXT", nullable: true),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DisplayFormat = table.Column<string>(type: "TEXT", nullable: true),
                    DisplayOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    ExpectedValue = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    HideFromCertificate = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsForeign = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsToolRangesAvailable = table.Column<bool>(type: "INTEGER", nullable: false),
                    MeasurementNotTakenReason = table.Column<string>(type: "TEXT", nullable: true),
                    MeasurementNotTakenResult = table.Column<int>(type: "INTEGER", nullable: true),
                    MuParameters = table.Column<string>(type: "TEXT", nullable: true),
                    Nominal = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ParameterName = table.Column<string>(type: "TEXT", nullable: true),
                    Precision = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    PrecisionType = table.Column<int>(type: "INTEGER", nullable: false),
                    RangeMax = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    RangeMin = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    Readings = table.Column<int>(type: "INTEGER", nullable: false),
                    Resolution = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ResolutionCount = table.Column<int>(type: "INTEGER", nullable: false),
                    SpecificationName = table.Column<string>(type: "TEXT", nullable: true),
                    TestValue = table.Column<decimal>(type: "TEXT", nullable: true),
                    ToleranceMaximum = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ToleranceMinimum = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ToleranceType = table.Column<int>(type: "INTEGER", nullable: false),
                    ToolRangeMax = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ToolRangeMin = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ToolRangeSelected = table.Column<bool>(type: "INTEGER", nullable: false),
                    ToolResolution = table.Column<decimal>(type: "TEXT", nullable: true),
                    ToolResolutionCount = table.Column<int>(type: "INTEGER", nullable: false),
                    ToolToleranceMax = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ToolToleranceMin = table.Column<decimal>(type: "decimal(18,6)", nullable: true),
                    ToolToleranceType = table.Column<int>(type: "INTEGER", nullable: false),
                    ToolUncertainty = table.Column<decimal>(type: "TEXT", nullable: true),
                    TransformationType = table.Column<int>(type: "INTEGER", nullable: false),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UnitOfMeasure = table.Column<string>(type: "TEXT", nullable: true),
                    UseErrorCorrection = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MeasurementPoint", x => x.Id);
                    table.ForeignKey(
                        name: "FK_MeasurementPoint_MeasurementSet_MeasurementSetId",
                        column: x => x.MeasurementSetId,
                        principalTable: "MeasurementSet",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MeasurementPoint_Parameter_ParameterId",
                        column: x => x.ParameterId,
                        principalTable: "Parameter",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a ToolRange keeps the point with ToolRangeId NULL.
                    table.ForeignKey(
                        name: "FK_MeasurementPoint_ToolRange_ToolRangeId",
                        column: x => x.ToolRangeId,
                        principalTable: "ToolRange",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_MeasurementPoint_UncertaintyBudget_UncertaintyBudgetId",
                        column: x => x.UncertaintyBudgetId,
                        principalTable: "UncertaintyBudget",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Measurement sits under ServiceOrderItem by several Cascade routes: its own
            // ServiceOrderItemId key, MeasurementBatch, and MeasurementBatch to MeasurementSet to
            // MeasurementPoint. Deleting an item reaches the same measurement more than once, and
            // SQLite accepts these overlapping cascade paths. MeasurementToolId and
            // MeasurementAdditionalToolId both point at MeasurementTool and set NULL, so a
            // measurement outlives the tool row it used. The statistics are REAL doubles, and the
            // database does not parse the free text in Values.
            migrationBuilder.CreateTable(
                name: "Measurement",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    MeasurementAdditionalToolId = table.Column<int>(type: "INTEGER", nullable: true),
                    MeasurementBatchId = table.Column<int>(type: "INTEGER", nullable: false),
                    MeasurementConditionId = table.Column<int>(type: "INTEGER", nullable: true),
                    MeasurementPointId = table.Column<int>(type: "INTEGER", nullable: false),
                    MeasurementToolId = table.Column<int>(type: "INTEGER", nullable: true),
                    ServiceOrderItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedById = table.Column<int>(type: "INTEGER", nullable: true),
                    CMC = table.Column<double>(type: "REAL", nullable: true),
                    CV = table.Column<double>(type: "REAL", nullable: true),
                    CalculatedUncertanty = table.Column<double>(type: "REAL", nullable: true),
                    Channel = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    DataVersion = table.Column<byte[]>(type: "BLOB", nullable: true),
                    Delta = table.Column<double>(type: "REAL", nullable: true),
                    DisplayUncertainty = table.Column<string>(type: "TEXT", nullable: true),
                    Error = table.Column<double>(type: "REAL", nullable: true),
                    IsDirty = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLocallyAdded = table.Column<bool>(type: "INTEGER", nullable: false),
                    LabMU = table.Column<double>(type: "REAL", nullable: true),
                    MU = table.Column<double>(type: "REAL", nullable: true),
                    MaxValue = table.Column<double>(type: "REAL", nullable: true),
                    Mean = table.Column<double>(type: "REAL", nullable: true),
                    MinValue = table.Column<double>(type: "REAL", nullable: true),
                    Range = table.Column<double>(type: "REAL", nullable: true),
                    Result = table.Column<int>(type: "INTEGER", nullable: false),
                    SD = table.Column<double>(type: "REAL", nullable: true),
                    TAR = table.Column<double>(type: "REAL", nullable: true),
                    TUR = table.Column<double>(type: "REAL", nullable: true),
                    UniqueId = table.Column<Guid>(type: "BLOB", nullable: false),
                    UpdatedBy = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "TEXT", nullable: true),
                    UpdatedOnUtc = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Values = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Measurement", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Measurement_Employee_UpdatedById",
                        column: x => x.UpdatedById,
                        principalTable: "Employee",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_Measurement_MeasurementBatch_MeasurementBatchId",
                        column: x => x.MeasurementBatchId,
                        principalTable: "MeasurementBatch",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Measurement_MeasurementCondition_MeasurementConditionId",
                        column: x => x.MeasurementConditionId,
                        principalTable: "MeasurementCondition",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // MeasurementPointId is required and cascades, so deleting a point deletes its
                    // measurements.
                    table.ForeignKey(
                        name: "FK_Measurement_MeasurementPoint_MeasurementPointId",
                        column: x => x.MeasurementPointId,
                        principalTable: "MeasurementPoint",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Both tool columns point at MeasurementTool, so one tool row can be the
                    // primary tool of some measurements and the additional tool of others.
                    // Deleting it clears whichever column used it.
                    table.ForeignKey(
                        name: "FK_Measurement_MeasurementTool_MeasurementAdditionalToolId",
                        column: x => x.MeasurementAdditionalToolId,
                        principalTable: "MeasurementTool",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_Measurement_MeasurementTool_MeasurementToolId",
                        column: x => x.MeasurementToolId,
                        principalTable: "MeasurementTool",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_Measurement_ServiceOrderItem_ServiceOrderItemId",
                        column: x => x.ServiceOrderItemId,
                        principalTable: "ServiceOrderItem",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_Address_CountryId",
                table: "Address",
                column: "CountryId");

            migrationBuilder.CreateIndex(
                name: "IX_Address_StateProvinceId",
                table: "Address",
                column: "StateProvinceId");

            migrationBuilder.CreateIndex(
                name: "IX_Area_ClassificationId",
                table: "Area",
                column: "ClassificationId");

            // Indexes on TEXT columns use the binary collation. They serve exact-case equality and
            // range queries. SQLite's LIKE is case-insensitive for ASCII by default, so LIKE
            // 'abc%' cannot use a binary index unless case-sensitive LIKE is switched on, and a
            // pattern that starts with % never can.
            migrationBuilder.CreateIndex(
                name: "IX_Asset_AssetDescription",
                table: "Asset",
                column: "AssetDescription");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_AssetName",
                table: "Asset",
                column: "AssetName");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_AssetPoolId",
                table: "Asset",
                column: "AssetPoolId");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_AssetTag",
                table: "Asset",
                column: "AssetTag");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_AssetUser",
                table: "Asset",
                column: "AssetUser");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_Condition",
                table: "Asset",
                column: "Condition");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_Criticality",
                table: "Asset",
                column: "Criticality");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_CustodianId",
                table: "Asset",
                column: "CustodianId");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_DepartmentId",
                table: "Asset",
                column: "DepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_EnvironmentId",
                table: "Asset",
                column: "EnvironmentId");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_LegacyIdentifier",
                table: "Asset",
                column: "LegacyIdentifier");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_ProductId",
                table: "Asset",
                column: "ProductId");

            // PurchaseDate is TEXT, so this index orders by time only while every value has the
            // same fixed-width format.
            migrationBuilder.CreateIndex(
                name: "IX_Asset_PurchaseDate",
                table: "Asset",
                column: "PurchaseDate");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_RetirmentDate",
                table: "Asset",
                column: "RetirmentDate");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_SerialNumber",
                table: "Asset",
                column: "SerialNumber");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_SiteId",
                table: "Asset",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Asset_StationId",
                table: "Asset",
                column: "StationId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetArea_AreaId",
                table: "AssetArea",
                column: "AreaId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetArea_AssetId",
                table: "AssetArea",
                column: "AssetId");

            // AssetId leads, so this unique index also serves lookups by asset, and only
            // AttributeId needs its own index.
            migrationBuilder.CreateIndex(
                name: "IX_AssetAttribute_AssetId_AttributeId",
                table: "AssetAttribute",
                columns: new[] { "AssetId", "AttributeId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AssetAttribute_AttributeId",
                table: "AssetAttribute",
                column: "AttributeId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetPool_CheckinSopId",
                table: "AssetPool",
                column: "CheckinSopId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetPool_CheckoutSopId",
                table: "AssetPool",
                column: "CheckoutSopId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetPool_CompanyId",
                table: "AssetPool",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetPool_SopId",
                table: "AssetPool",
                column: "SopId");

            migrationBuilder.CreateIndex(
                name: "IX_Asr_AsFoundResult",
                table: "AssetServiceRecord",
                column: "AsFoundResult");

            migrationBuilder.CreateIndex(
                name: "IX_Asr_AsLeftResult",
                table: "AssetServiceRecord",
                column: "AsLeftResult");

            migrationBuilder.CreateIndex(
                name: "IX_AssetServiceRecord_AssetId",
                table: "AssetServiceRecord",
                column: "AssetId");

            // IX_NextServiceDate has no table prefix. SQLite index names share one namespace per
            // database, so no other table can have an index of this name. The same holds for
            // IX_Asr_AsFoundResult, IX_BatchType, IX_IsSandbox, IX_ToolId, IX_Input,
            // IX_ParameterName, IX_MeasurementName and the other short names below.
            // NextServiceDate is TEXT, so index order follows time order only while every value
            // has the same fixed-width format.
            migrationBuilder.CreateIndex(
                name: "IX_NextServiceDate",
                table: "AssetServiceRecord",
                column: "NextServiceDate");

            migrationBuilder.CreateIndex(
                name: "IX_AssetServiceSchedule_ServiceScheduleId",
                table: "AssetServiceSchedule",
                column: "ServiceScheduleId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetStandard_AssetId",
                table: "AssetStandard",
                column: "AssetId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetStandard_StandardId",
                table: "AssetStandard",
                column: "StandardId");

            migrationBuilder.CreateIndex(
                name: "IX_AssetVendor_AssetId",
                table: "AssetVendor",
                column: "AssetId");

            // Attribute names are unique under the binary collation, so two names that differ only
            // in letter case are both accepted. Name is nullable and NULLs never collide, so more
            // than one unnamed attribute is allowed.
            migrationBuilder.CreateIndex(
                name: "IX_Attribute_Name",
                table: "Attribute",
                column: "Name",
                unique: true);

            // This Category index is not unique, so it speeds lookups by name without stopping
            // duplicates.
            migrationBuilder.CreateIndex(
                name: "IX_Category_Name",
                table: "Category",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_Certification_CompanyId",
                table: "Certification",
                column: "CompanyId");

            // ExpirationDate is required TEXT. A range query over this index gives time order only
            // while all values share one format.
            migrationBuilder.CreateIndex(
                name: "IX_Certification_ExpirationDate",
                table: "Certification",
                column: "ExpirationDate");

            migrationBuilder.CreateIndex(
                name: "IX_Certification_IsPubliclyVisible",
                table: "Certification",
                column: "IsPubliclyVisible");

            migrationBuilder.CreateIndex(
                name: "IX_CertificationCapability_CertificationId",
                table: "CertificationCapability",
                column: "CertificationId");

            migrationBuilder.CreateIndex(
                name: "IX_CertificationCapability_ParameterId",
                table: "CertificationCapability",
                column: "ParameterId");

            // RangeMin and RangeMax are REAL, so these indexes compare numerically.
            migrationBuilder.CreateIndex(
                name: "IX_CertificationCapability_RangeMax",
                table: "CertificationCapability",
                column: "RangeMax");

            migrationBuilder.CreateIndex(
                name: "IX_CertificationCapability_RangeMin",
                table: "CertificationCapability",
                column: "RangeMin");

            migrationBuilder.CreateIndex(
                name: "IX_CertificationCapability_TechniqueId",
                table: "CertificationCapability",
                column: "TechniqueId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientServiceLevelParameter_ClientId",
                table: "ClientServiceLevelParameter",
                column: "ClientId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientServiceLevelParameter_ServiceLevelId",
                table: "ClientServiceLevelParameter",
                column: "ServiceLevelId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientServiceLevelParameter_ServiceParameterId",
                table: "ClientServiceLevelParameter",
                column: "ServiceParameterId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientServicePricing_ClientId",
                table: "ClientServicePricing",
                column: "ClientId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientServicePricing_ServicePricingId",
                table: "ClientServicePricing",
                column: "ServicePricingId");

            // Only the text form of the account number is indexed; a lookup by the integer
            // ClientAccountNumber scans the table.
            migrationBuilder.CreateIndex(
                name: "IX_ClientVendor_ClientAccountNumberText",
                table: "ClientVendor",
                column: "ClientAccountNumberText");

            migrationBuilder.CreateIndex(
                name: "IX_ClientVendor_ClientBillingAddressId",
                table: "ClientVendor",
                column: "ClientBillingAddressId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientVendor_ClientShippingAddressId",
                table: "ClientVendor",
                column: "ClientShippingAddressId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientVendor_CurrencyId",
                table: "ClientVendor",
                column: "CurrencyId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientVendor_EmployeeId",
                table: "ClientVendor",
                column: "EmployeeId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientVendor_SiteId",
                table: "ClientVendor",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientVendor_VendorBillingAddressId",
                table: "ClientVendor",
                column: "VendorBillingAddressId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientVendor_VendorCompanyId",
                table: "ClientVendor",
                column: "VendorCompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ClientVendor_VendorShippingAddressId",
                table: "ClientVendor",
                column: "VendorShippingAddressId");

            // (ClientCompanyId, VendorCompanyId) is an ordered pair, so company 3 as client of
            // company 8 and company 8 as client of company 3 are two separate rows. The database
            // does not stop a company from pairing with itself. ClientCompanyId leads, so this
            // index also serves lookups by client; VendorCompanyId has its own index.
            migrationBuilder.CreateIndex(
                name: "IX_UniqueClientVendor",
                table: "ClientVendor",
                columns: new[] { "ClientCompanyId", "VendorCompanyId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Company_BillingAddressId",
                table: "Company",
                column: "BillingAddressId");

            migrationBuilder.CreateIndex(
                name: "IX_Company_CurrencyId",
                table: "Company",
                column: "CurrencyId");

            // DomainName is unique but nullable, so any number of companies may have no domain.
            // Comparison uses SQLite's default binary collation, so two names that differ only in
            // letter case both pass. SQLite does not enforce the 100-character limit.
            migrationBuilder.CreateIndex(
                name: "IX_Company_DomainName",
                table: "Company",
                column: "DomainName",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Company_EmployeeId",
                table: "Company",
                column: "EmployeeId");

            migrationBuilder.CreateIndex(
                name: "IX_Company_ShippingAddressId",
                table: "Company",
                column: "ShippingAddressId");

            // IsoSymbol is indexed but not unique, so two currencies can share a symbol.
            migrationBuilder.CreateIndex(
                name: "IX_Currency_IsoSymbol",
                table: "Currency",
                column: "IsoSymbol");

            migrationBuilder.CreateIndex(
                name: "IX_DeletedEntityLookup_EntityName",
                table: "DeletedEntityLookup",
                column: "EntityName");

            migrationBuilder.CreateIndex(
                name: "IX_Department_CompanyId",
                table: "Department",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_Employee_CompanyId",
                table: "Employee",
                column: "CompanyId");

            // IsDeleted leads, so this index serves filters on IsDeleted alone or on both columns,
            // but not on IsLocked alone.
            migrationBuilder.CreateIndex(
                name: "IX_Employee_IsDeleted_IsLocked",
                table: "Employee",
                columns: new[] { "IsDeleted", "IsLocked" });

            // SubscriptionPhone leads, so this index serves lookups by phone or by phone and email
            // together, but not by email alone.
            migrationBuilder.CreateIndex(
                name: "IX_Employee_SubscriptionPhone_SubscriptionEmail",
                table: "Employee",
                columns: new[] { "SubscriptionPhone", "SubscriptionEmail" });

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeDepartment_DepartmentId",
                table: "EmployeeDepartment",
                column: "DepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeDepartment_EmployeeId",
                table: "EmployeeDepartment",
                column: "EmployeeId");

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeToolSelection_AssetId",
                table: "EmployeeToolSelection",
                column: "AssetId");

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeToolSelection_EmployeeId",
                table: "EmployeeToolSelection",
                column: "EmployeeId");

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeToolSelection_ParameterId",
                table: "EmployeeToolSelection",
                column: "ParameterId");

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeToolSelection_SelectionScope",
                table: "EmployeeToolSelection",
                column: "SelectionScope");

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeToolSelection_ServiceOrderId",
                table: "EmployeeToolSelection",
                column: "ServiceOrderId");

            // The key includes IsPrimaryTool, so an employee can hold one primary and one
            // non-primary selection of the same tool for the same parameter. ParameterId is
            // nullable and NULLs never collide, so selections without a parameter are never
            // duplicates. Deleting a Parameter sets ParameterId to NULL and can leave identical
            // rows behind. ToolId leads, so this index also serves lookups by tool; EmployeeId and
            // ParameterId have their own indexes.
            migrationBuilder.CreateIndex(
                name: "IX_EmployeeToolSelection_ToolId_EmployeeId_ParameterId_IsPrimaryTool",
                table: "EmployeeToolSelection",
                columns: new[] { "ToolId", "EmployeeId", "ParameterId", "IsPrimaryTool" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Environment_SiteId",
                table: "Environment",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_EnvironmentFactor_StationId",
                table: "EnvironmentFactor",
                column: "StationId");

            migrationBuilder.CreateIndex(
                name: "IX_EnvironmentFactor_ToolTypeId",
                table: "EnvironmentFactor",
                column: "ToolTypeId");

            // The unique index spans EnvironmentId, StationId and FactorId, but StationId is
            // nullable and SQLite treats NULLs as distinct in a unique index. Rows with no station
            // never collide: two rows (environment 5, NULL, factor 3) are both accepted. Deleting
            // a Station sets StationId to NULL in its rows. After station 7 is deleted, (5, 7, 3)
            // becomes (5, NULL, 3) and sits next to an existing (5, NULL, 3). EnvironmentId leads,
            // so this index also serves lookups by environment.
            migrationBuilder.CreateIndex(
                name: "IX_UniqueMultipleColumns",
                table: "EnvironmentFactor",
                columns: new[] { "EnvironmentId", "StationId", "FactorId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Manufacturer_Name",
                table: "Manufacturer",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_Measurement_Channel",
                table: "Measurement",
                column: "Channel");

            migrationBuilder.CreateIndex(
                name: "IX_Measurement_MeasurementAdditionalToolId",
                table: "Measurement",
                column: "MeasurementAdditionalToolId");

            migrationBuilder.CreateIndex(
                name: "IX_Measurement_MeasurementBatchId",
                table: "Measurement",
                column: "MeasurementBatchId");

            migrationBuilder.CreateIndex(
                name: "IX_Measurement_MeasurementConditionId",
                table: "Measurement",
                column: "MeasurementConditionId");

            migrationBuilder.CreateIndex(
                name: "IX_Measurement_MeasurementPointId",
                table: "Measurement",
                column: "MeasurementPointId");

            migrationBuilder.CreateIndex(
                name: "IX_Measurement_MeasurementToolId",
                table: "Measurement",
                column: "MeasurementToolId");

            migrationBuilder.CreateIndex(
                name: "IX_Measurement_ServiceOrderItemId",
                table: "Measurement",
                column: "ServiceOrderItemId");

            migrationBuilder.CreateIndex(
                name: "IX_Measurement_UpdatedById",
                table: "Measurement",
                column: "UpdatedById");

            migrationBuilder.CreateIndex(
                name: "IX_BatchType",
                table: "MeasurementBatch",
                column: "BatchType");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementBatch_CommencedById",
                table: "MeasurementBatch",
                column: "CommencedById");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementBatch_ServiceOrderItemId",
                table: "MeasurementBatch",
                column: "ServiceOrderItemId");

            migrationBuilder.CreateIndex(
                name: "IX_IsSandbox",
                table: "MeasurementCondition",
                column: "IsSandbox");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementCondition_ServiceOrderItemId",
                table: "MeasurementCondition",
                column: "ServiceOrderItemId");

            // MeasurementConditionId leads, so this unique index also serves lookups by condition.
            migrationBuilder.CreateIndex(
                name: "IX_FactorIdConditionId",
                table: "MeasurementConditionFactor",
                columns: new[] { "MeasurementConditionId", "FactorId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementField_MeasurementSetId",
                table: "MeasurementField",
                column: "MeasurementSetId");

            migrationBuilder.CreateIndex(
                name: "IX_HideFromCertificate",
                table: "MeasurementPoint",
                column: "HideFromCertificate");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementNotTakenResult",
                table: "MeasurementPoint",
                column: "MeasurementNotTakenReason");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementPoint_MeasurementSetId",
                table: "MeasurementPoint",
                column: "MeasurementSetId");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementPoint_ParameterId",
                table: "MeasurementPoint",
                column: "ParameterId");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementPoint_ToolRangeId",
                table: "MeasurementPoint",
                column: "ToolRangeId");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementPoint_UncertaintyBudgetId",
                table: "MeasurementPoint",
                column: "UncertaintyBudgetId");

            migrationBuilder.CreateIndex(
                name: "IX_DecimalPlacesLogic",
                table: "MeasurementSet",
                column: "DecimalPlacesLogic");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementName",
                table: "MeasurementSet",
                column: "MeasurementName");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementSet_DefaultParameterId",
                table: "MeasurementSet",
                column: "DefaultParameterId");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementSet_MeasurementBatchId",
                table: "MeasurementSet",
                column: "MeasurementBatchId");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementSet_TechniqueId",
                table: "MeasurementSet",
                column: "TechniqueId");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementSet_ToolTypeId",
                table: "MeasurementSet",
                column: "ToolTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_MeasurementTool_ServiceOrderItemId",
                table: "MeasurementTool",
                column: "ServiceOrderItemId");

            migrationBuilder.CreateIndex(
                name: "IX_ToolId",
                table: "MeasurementTool",
                column: "ToolId");

            migrationBuilder.CreateIndex(
                name: "IX_OfflineOrderNumber_CompanyId",
                table: "OfflineOrderNumber",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_Parameter_ToolTypeId",
                table: "Parameter",
                column: "ToolTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Product_CategoryId",
                table: "Product",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_Product_ManufacturerId",
                table: "Product",
                column: "ManufacturerId");

            migrationBuilder.CreateIndex(
                name: "IX_Product_Name",
                table: "Product",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_ProductAttribute_AttributeId",
                table: "ProductAttribute",
                column: "AttributeId");

            // ProductId leads, so this unique index also serves lookups by product, and only
            // AttributeId has its own index.
            migrationBuilder.CreateIndex(
                name: "IX_ProductAttribute_ProductId_AttributeId",
                table: "ProductAttribute",
                columns: new[] { "ProductId", "AttributeId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ProductPart_ProductId",
                table: "ProductPart",
                column: "ProductId");

            // CompanyId leads, so this unique index also covers lookups by company, and only
            // ProductId needs a separate index.
            migrationBuilder.CreateIndex(
                name: "IX_UniqueProductCompany",
                table: "ProductPart",
                columns: new[] { "CompanyId", "ProductId" },
                unique: true);

            // ManufacturerId and ProductId are nullable, and SQLite treats NULLs as distinct, so
            // uniqueness holds only when all four columns have values. Deleting a Product sets
            // ProductId to NULL on its compatibility rows instead of removing them. Afterwards a
            // part can have two rows with the same category and manufacturer and no product.
            // ProductPartId leads, so no separate index on it is needed.
            migrationBuilder.CreateIndex(
                name: "IX_ProductPartCompatability",
                table: "ProductPartCompatability",
                columns: new[] { "ProductPartId", "CategoryId", "ManufacturerId", "ProductId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ProductPartCompatability_CategoryId",
                table: "ProductPartCompatability",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_ProductPartCompatability_ManufacturerId",
                table: "ProductPartCompatability",
                column: "ManufacturerId");

            migrationBuilder.CreateIndex(
                name: "IX_ProductPartCompatability_ProductId",
                table: "ProductPartCompatability",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_ProductStandard_ProductId",
                table: "ProductStandard",
                column: "ProductId");

            migrationBuilder.CreateIndex(
                name: "IX_ProductStandard_StandardId",
                table: "ProductStandard",
                column: "StandardId");

            migrationBuilder.CreateIndex(
                name: "IX_ReportDefinition_CompanyId",
                table: "ReportDefinition",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ReportPreference_ClientId",
                table: "ReportPreference",
                column: "ClientId");

            migrationBuilder.CreateIndex(
                name: "IX_ReportPreference_ReportDefinitionId",
                table: "ReportPreference",
                column: "ReportDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ReportPreference_ServiceLevelId",
                table: "ReportPreference",
                column: "ServiceLevelId");

            migrationBuilder.CreateIndex(
                name: "IX_ReportVariable_CompanyId",
                table: "ReportVariable",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ReportVariableValue_ReportDefinitionId",
                table: "ReportVariableValue",
                column: "ReportDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ReportVariableValue_ReportVariableId",
                table: "ReportVariableValue",
                column: "ReportVariableId");

            migrationBuilder.CreateIndex(
                name: "IX_ReportVariant_ClientVendorId",
                table: "ReportVariant",
                column: "ClientVendorId");

            migrationBuilder.CreateIndex(
                name: "IX_ReportVariant_ReportDefinitionId",
                table: "ReportVariant",
                column: "ReportDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceCharge_CompanyId",
                table: "ServiceCharge",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceCharge_Name",
                table: "ServiceCharge",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceChargePrice_ServicePricingId",
                table: "ServiceChargePrice",
                column: "ServicePricingId");

            // ServiceChargeId leads, so this unique index also serves lookups by charge;
            // ServicePricingId has its own index.
            migrationBuilder.CreateIndex(
                name: "IX_UniqueServiceChargePricing",
                table: "ServiceChargePrice",
                columns: new[] { "ServiceChargeId", "ServicePricingId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroup_CompanyId",
                table: "ServiceGroup",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroup_RootCategoryId",
                table: "ServiceGroup",
                column: "RootCategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroup_ServiceCategoryId",
                table: "ServiceGroup",
                column: "ServiceCategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroup_ServiceGroupName",
                table: "ServiceGroup",
                column: "ServiceGroupName");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroup_Visibility",
                table: "ServiceGroup",
                column: "Visibility");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceLevel_ServiceGroupId",
                table: "ServiceLevel",
                column: "ServiceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceLevelParameter_ServiceLevelId",
                table: "ServiceLevelParameter",
                column: "ServiceLevelId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceLevelParameter_ServiceParameterId",
                table: "ServiceLevelParameter",
                column: "ServiceParameterId");

            // IsAsFound leads, so this index serves filters on IsAsFound alone or on both flags,
            // but not on IsAsLeft alone.
            migrationBuilder.CreateIndex(
                name: "IX_AsFoundAsLeft",
                table: "ServiceMeasurement",
                columns: new[] { "IsAsFound", "IsAsLeft" });

            migrationBuilder.CreateIndex(
                name: "IX_ServiceMeasurement_DefaultParameterId",
                table: "ServiceMeasurement",
                column: "DefaultParameterId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceMeasurement_ServiceGroupId",
                table: "ServiceMeasurement",
                column: "ServiceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceMeasurement_TechniqueId",
                table: "ServiceMeasurement",
                column: "TechniqueId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceMeasurement_ToolTypeId",
                table: "ServiceMeasurement",
                column: "ToolTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceMeasurementField_ServiceMeasurementId",
                table: "ServiceMeasurementField",
                column: "ServiceMeasurementId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOption_PriceByAttribute",
                table: "ServiceOption",
                column: "PriceByAttribute");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOption_ServiceGroupId",
                table: "ServiceOption",
                column: "ServiceGroupId");

            // ServiceMeasurementFieldId leads, so lookups by field use this index; ServiceOptionId
            // has its own.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceOptionField_ServiceMeasurementFieldId_ServiceOptionId_CustomFieldBatchType",
                table: "ServiceOptionField",
                columns: new[] { "ServiceMeasurementFieldId", "ServiceOptionId", "CustomFieldBatchType" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOptionField_ServiceOptionId",
                table: "ServiceOptionField",
                column: "ServiceOptionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOptionParameter_ServiceOptionId",
                table: "ServiceOptionParameter",
                column: "ServiceOptionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOptionParameter_ServiceParameterId",
                table: "ServiceOptionParameter",
                column: "ServiceParameterId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_AcceptedById",
                table: "ServiceOrder",
                column: "AcceptedById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ApprovedById",
                table: "ServiceOrder",
                column: "ApprovedById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_BillingAddressId",
                table: "ServiceOrder",
                column: "BillingAddressId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_CancelledById",
                table: "ServiceOrder",
                column: "CancelledById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ClientSiteId",
                table: "ServiceOrder",
                column: "ClientSiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_CompletedById",
                table: "ServiceOrder",
                column: "CompletedById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_CreatedById",
                table: "ServiceOrder",
                column: "CreatedById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_CurrencyId",
                table: "ServiceOrder",
                column: "CurrencyId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_DeliveredById",
                table: "ServiceOrder",
                column: "DeliveredById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_Internal",
                table: "ServiceOrder",
                column: "Internal");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_InvoicedById",
                table: "ServiceOrder",
                column: "InvoicedById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_OrderStatus",
                table: "ServiceOrder",
                column: "OrderStatus");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_OwnerDepartmentId",
                table: "ServiceOrder",
                column: "OwnerDepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_OwnerId",
                table: "ServiceOrder",
                column: "OwnerId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_PaidById",
                table: "ServiceOrder",
                column: "PaidById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_PaymentStatus",
                table: "ServiceOrder",
                column: "PaymentStatus");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ProviderInvoiceDefinitionId",
                table: "ServiceOrder",
                column: "ProviderInvoiceDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ProviderPackingListDefinitionId",
                table: "ServiceOrder",
                column: "ProviderPackingListDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_QualityControlById",
                table: "ServiceOrder",
                column: "QualityControlById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ServiceContractId",
                table: "ServiceOrder",
                column: "ServiceContractId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ServiceScheduleSegmentId",
                table: "ServiceOrder",
                column: "ServiceScheduleSegmentId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ShipmentStatus",
                table: "ServiceOrder",
                column: "ShipmentStatus");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ShippedById",
                table: "ServiceOrder",
                column: "ShippedById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ShippingAddressId",
                table: "ServiceOrder",
                column: "ShippingAddressId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_ShippingOption",
                table: "ServiceOrder",
                column: "ShippingOption");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_SignOffById",
                table: "ServiceOrder",
                column: "SignOffById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_VendorId",
                table: "ServiceOrder",
                column: "VendorId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_VendorSignOffById",
                table: "ServiceOrder",
                column: "VendorSignOffById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrder_VendorSiteId",
                table: "ServiceOrder",
                column: "VendorSiteId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderAssignment_DepartmentId",
                table: "ServiceOrderAssignment",
                column: "DepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderAssignment_EmployeeId",
                table: "ServiceOrderAssignment",
                column: "EmployeeId");

            // DepartmentId is nullable, and NULLs never collide in a SQLite unique index. So the
            // same employee can be assigned to the same order more than once when no department is
            // given; with a department, the triple is unique. ServiceOrderId leads, so this index
            // also serves lookups by order.
            migrationBuilder.CreateIndex(
                name: "IX_UniqueAssignment",
                table: "ServiceOrderAssignment",
                columns: new[] { "ServiceOrderId", "EmployeeId", "DepartmentId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_AssetServiceRecordId",
                table: "ServiceOrderItem",
                column: "AssetServiceRecordId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_CertificateProviderReportDefinitionId",
                table: "ServiceOrderItem",
                column: "CertificateProviderReportDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_CompletedById",
                table: "ServiceOrderItem",
                column: "CompletedById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_IsDeleted",
                table: "ServiceOrderItem",
                column: "IsDeleted");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_LabelProviderReportDefinitionId",
                table: "ServiceOrderItem",
                column: "LabelProviderReportDefinitionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_OriginalOrderItemId",
                table: "ServiceOrderItem",
                column: "OriginalOrderItemId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_ServiceOrderId",
                table: "ServiceOrderItem",
                column: "ServiceOrderId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_UpdatedById",
                table: "ServiceOrderItem",
                column: "UpdatedById");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItem_WorkStatus",
                table: "ServiceOrderItem",
                column: "WorkStatus");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemField_ServiceOrderItemTaskId",
                table: "ServiceOrderItemField",
                column: "ServiceOrderItemTaskId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemPart_ServiceOrderId",
                table: "ServiceOrderItemPart",
                column: "ServiceOrderId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemPart_ServiceOrderItemId",
                table: "ServiceOrderItemPart",
                column: "ServiceOrderItemId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemTask_ServiceOrderItemId",
                table: "ServiceOrderItemTask",
                column: "ServiceOrderItemId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderItemTask_ServiceTaskId",
                table: "ServiceOrderItemTask",
                column: "ServiceTaskId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderTask_ServiceOrderId",
                table: "ServiceOrderTask",
                column: "ServiceOrderId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceOrderWorkStatus_CompanyId",
                table: "ServiceOrderWorkStatus",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceParameter_ServiceMeasurementId",
                table: "ServiceParameter",
                column: "ServiceMeasurementId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceParameterOverride_CategoryId",
                table: "ServiceParameterOverride",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceParameterOverride_ClientServiceLevelParameterId",
                table: "ServiceParameterOverride",
                column: "ClientServiceLevelParameterId");

            // ServiceLevelParameterId and ClientServiceLevelParameterId are both nullable and both
            // set to NULL when their parent row is deleted. Under SQLite's rule that NULLs are
            // distinct, a row with either one NULL never collides. Uniqueness is enforced only
            // when both columns are set.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceParameterOverride_ServiceLevelParameterId_ClientServiceLevelParameterId_CategoryId",
                table: "ServiceParameterOverride",
                columns: new[] { "ServiceLevelParameterId", "ClientServiceLevelParameterId", "CategoryId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ServicePricing_CompanyId",
                table: "ServicePricing",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ServicePricing_CurrencyId",
                table: "ServicePricing",
                column: "CurrencyId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceSchedule_CompanyId",
                table: "ServiceSchedule",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceScheduleOption_ServiceOptionId",
                table: "ServiceScheduleOption",
                column: "ServiceOptionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceScheduleOption_ServiceScheduleSegmentId",
                table: "ServiceScheduleOption",
                column: "ServiceScheduleSegmentId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceScheduleSegment_ServiceScheduleId",
                table: "ServiceScheduleSegment",
                column: "ServiceScheduleId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceTask_ServiceLevelId",
                table: "ServiceTask",
                column: "ServiceLevelId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceTask_ServiceOptionId",
                table: "ServiceTask",
                column: "ServiceOptionId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceTaskPrice_ServicePricingId",
                table: "ServiceTaskPrice",
                column: "ServicePricingId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceTaskPrice_ServiceTaskId",
                table: "ServiceTaskPrice",
                column: "ServiceTaskId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceTaskPrice_ServiceTypeId",
                table: "ServiceTaskPrice",
                column: "ServiceTypeId");

            // ServiceTaskPriceId leads, so this index also serves lookups by price row.
            migrationBuilder.CreateIndex(
                name: "IX_UniqueTaskPriceAttribute",
                table: "ServiceTaskPriceAttribute",
                columns: new[] { "ServiceTaskPriceId", "AttributeValue" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_ServiceType_CategoryId",
                table: "ServiceType",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceType_ServiceGroupId",
                table: "ServiceType",
                column: "ServiceGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_Site_BillingAddressId",
                table: "Site",
                column: "BillingAddressId");

            migrationBuilder.CreateIndex(
                name: "IX_Site_CompanyId",
                table: "Site",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_Site_EmployeeId",
                table: "Site",
                column: "EmployeeId");

            migrationBuilder.CreateIndex(
                name: "IX_Site_ShippingAddressId",
                table: "Site",
                column: "ShippingAddressId");

            migrationBuilder.CreateIndex(
                name: "IX_Site_SiteName",
                table: "Site",
                column: "SiteName");

            migrationBuilder.CreateIndex(
                name: "IX_Sop_BaseSopId",
                table: "Sop",
                column: "BaseSopId");

            migrationBuilder.CreateIndex(
                name: "IX_Sop_EmployeeId",
                table: "Sop",
                column: "EmployeeId");

            migrationBuilder.CreateIndex(
                name: "IX_Sop_SopTypeId",
                table: "Sop",
                column: "SopTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_SopType_CompanyId",
                table: "SopType",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_Specification_ParameterId",
                table: "Specification",
                column: "ParameterId");

            migrationBuilder.CreateIndex(
                name: "IX_Specification_StandardId",
                table: "Specification",
                column: "StandardId");

            migrationBuilder.CreateIndex(
                name: "IX_Standard_StandardGroupId",
                table: "Standard",
                column: "StandardGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_StandardGroup_CompanyId",
                table: "StandardGroup",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_State_CountryId",
                table: "State",
                column: "CountryId");

            migrationBuilder.CreateIndex(
                name: "IX_Station_EnvironmentId",
                table: "Station",
                column: "EnvironmentId");

            migrationBuilder.CreateIndex(
                name: "IX_Technique_CompanyId",
                table: "Technique",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_Technique_MeasuredQuantityId",
                table: "Technique",
                column: "MeasuredQuantityId");

            migrationBuilder.CreateIndex(
                name: "IX_Tool_AssetId",
                table: "Tool",
                column: "AssetId");

            migrationBuilder.CreateIndex(
                name: "IX_Tool_ToolTypeId",
                table: "Tool",
                column: "ToolTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_Tool_UncertaintyBudgetId",
                table: "Tool",
                column: "UncertaintyBudgetId");

            migrationBuilder.CreateIndex(
                name: "IX_ToolAttribute_AttributeId",
                table: "ToolAttribute",
                column: "AttributeId");

            // ToolId leads, so this unique index also serves lookups by tool; AttributeId has its
            // own index.
            migrationBuilder.CreateIndex(
                name: "IX_ToolAttribute_ToolId_AttributeId",
                table: "ToolAttribute",
                columns: new[] { "ToolId", "AttributeId" },
                unique: true);

            // Input is REAL, so this index orders corrections numerically across all ranges, not
            // within one range.
            migrationBuilder.CreateIndex(
                name: "IX_Input",
                table: "ToolErrorCorrection",
                column: "Input");

            migrationBuilder.CreateIndex(
                name: "IX_ToolErrorCorrection_ToolRangeId",
                table: "ToolErrorCorrection",
                column: "ToolRangeId");

            migrationBuilder.CreateIndex(
                name: "IX_ToolRange_ParameterId",
                table: "ToolRange",
                column: "ParameterId");

            migrationBuilder.CreateIndex(
                name: "IX_ToolRange_ToolId",
                table: "ToolRange",
                column: "ToolId");

            migrationBuilder.CreateIndex(
                name: "IX_ToolType_CategoryId",
                table: "ToolType",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_UncertaintyBudget_CompanyId",
                table: "UncertaintyBudget",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_UncertaintyBudget_ParameterId",
                table: "UncertaintyBudget",
                column: "ParameterId");

            migrationBuilder.CreateIndex(
                name: "IX_UncertaintyBudget_SiteId",
                table: "UncertaintyBudget",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_UncertaintyBudget_TechniqueId",
                table: "UncertaintyBudget",
                column: "TechniqueId");

            migrationBuilder.CreateIndex(
                name: "IX_UncertaintyComponent_InfluenceQuantityId",
                table: "UncertaintyComponent",
                column: "InfluenceQuantityId");

            migrationBuilder.CreateIndex(
                name: "IX_UncertaintyComponent_InfluenceUnitsId",
                table: "UncertaintyComponent",
                column: "InfluenceUnitsId");

            migrationBuilder.CreateIndex(
                name: "IX_UncertaintyComponent_UncertaintyBudgetId",
                table: "UncertaintyComponent",
                column: "UncertaintyBudgetId");

            migrationBuilder.CreateIndex(
                name: "IX_UncertaintyRepresentation",
                table: "UncertaintyComponent",
                column: "UncertaintyRepresentation");

            // ParameterName is TEXT under the binary collation, so lookups through this index are
            // case-sensitive. SQLite does not enforce its limit of 100.
            migrationBuilder.CreateIndex(
                name: "IX_ParameterName",
                table: "UncertaintyValue",
                column: "ParameterName");

            migrationBuilder.CreateIndex(
                name: "IX_UncertaintyValue_UncertaintyComponentId",
                table: "UncertaintyValue",
                column: "UncertaintyComponentId");

            // The keys from here on are added to tables that already exist, because each points at
            // a table created after the one that holds it. Asset is created before AssetPool,
            // Department, Employee, Environment, Site and Station, and Company before Employee,
            // which itself references Company. SQLite's ALTER TABLE has no form that adds a
            // foreign key, so each of these calls needs the provider to rebuild the table. Of
            // Asset's six keys added here, only the Site key cascades: deleting a site deletes its
            // assets. Deleting a pool, department, custodian, environment or station only clears
            // that column.
            migrationBuilder.AddForeignKey(
                name: "FK_Asset_AssetPool_AssetPoolId",
                table: "Asset",
                column: "AssetPoolId",
                principalTable: "AssetPool",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_Asset_Department_DepartmentId",
                table: "Asset",
                column: "DepartmentId",
                principalTable: "Department",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_Asset_Employee_CustodianId",
                table: "Asset",
                column: "CustodianId",
                principalTable: "Employee",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_Asset_Environment_EnvironmentId",
                table: "Asset",
                column: "EnvironmentId",
                principalTable: "Environment",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            // This is the only one of Asset's late keys that cascades, so deleting a site removes
            // its assets.
            migrationBuilder.AddForeignKey(
                name: "FK_Asset_Site_SiteId",
                table: "Asset",
                column: "SiteId",
                principalTable: "Site",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_Asset_Station_StationId",
                table: "Asset",
                column: "StationId",
                principalTable: "Station",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            // Deleting the company deletes its pools, which clears Asset.AssetPoolId wherever
            // those pools were used.
            migrationBuilder.AddForeignKey(
                name: "FK_AssetPool_Company_CompanyId",
                table: "AssetPool",
                column: "CompanyId",
                principalTable: "Company",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Deleting the check-in Sop only clears this column.
            migrationBuilder.AddForeignKey(
                name: "FK_AssetPool_Sop_CheckinSopId",
                table: "AssetPool",
                column: "CheckinSopId",
                principalTable: "Sop",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_AssetPool_Sop_CheckoutSopId",
                table: "AssetPool",
                column: "CheckoutSopId",
                principalTable: "Sop",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            // Unlike the check-in and check-out keys, this key has no onDelete and is NO ACTION. A
            // Sop in use as a pool's SopId cannot be deleted, while a Sop used only for check-in
            // or check-out is just cleared from the pool.
            migrationBuilder.AddForeignKey(
                name: "FK_AssetPool_Sop_SopId",
                table: "AssetPool",
                column: "SopId",
                principalTable: "Sop",
                principalColumn: "Id");

            // Deleting a ServiceSchedule deletes these links, though the assets themselves are
            // untouched.
            migrationBuilder.AddForeignKey(
                name: "FK_AssetServiceSchedule_ServiceSchedule_ServiceScheduleId",
                table: "AssetServiceSchedule",
                column: "ServiceScheduleId",
                principalTable: "ServiceSchedule",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_AssetStandard_Standard_StandardId",
                table: "AssetStandard",
                column: "StandardId",
                principalTable: "Standard",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_Certification_Company_CompanyId",
                table: "Certification",
                column: "CompanyId",
                principalTable: "Company",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Deleting a Technique deletes its certification capabilities.
            migrationBuilder.AddForeignKey(
                name: "FK_CertificationCapability_Technique_TechniqueId",
                table: "CertificationCapability",
                column: "TechniqueId",
                principalTable: "Technique",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // ClientId points at ClientVendor and cascades, so deleting the client-vendor pair
            // removes its service level overrides.
            migrationBuilder.AddForeignKey(
                name: "FK_ClientServiceLevelParameter_ClientVendor_ClientId",
                table: "ClientServiceLevelParameter",
                column: "ClientId",
                principalTable: "ClientVendor",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_ClientServiceLevelParameter_ServiceLevel_ServiceLevelId",
                table: "ClientServiceLevelParameter",
                column: "ServiceLevelId",
                principalTable: "ServiceLevel",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_ClientServiceLevelParameter_ServiceParameter_ServiceParameterId",
                table: "ClientServiceLevelParameter",
                column: "ServiceParameterId",
                principalTable: "ServiceParameter",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_ClientServicePricing_ClientVendor_ClientId",
                table: "ClientServicePricing",
                column: "ClientId",
                principalTable: "ClientVendor",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_ClientServicePricing_ServicePricing_ServicePricingId",
                table: "ClientServicePricing",
                column: "ServicePricingId",
                principalTable: "ServicePricing",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Deleting the client company removes this ClientVendor row and everything that
            // cascades from it.
            migrationBuilder.AddForeignKey(
                name: "FK_ClientVendor_Company_ClientCompanyId",
                table: "ClientVendor",
                column: "ClientCompanyId",
                principalTable: "Company",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // The vendor key cascades as well, so either company's deletion removes the pair.
            migrationBuilder.AddForeignKey(
                name: "FK_ClientVendor_Company_VendorCompanyId",
                table: "ClientVendor",
                column: "VendorCompanyId",
                principalTable: "Company",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // No onDelete, so this is NO ACTION and an employee named here cannot be deleted
            // alone.
            migrationBuilder.AddForeignKey(
                name: "FK_ClientVendor_Employee_EmployeeId",
                table: "ClientVendor",
                column: "EmployeeId",
                principalTable: "Employee",
                principalColumn: "Id");

            // No onDelete, so this is NO ACTION and a site named here cannot be deleted while the
            // row keeps it.
            migrationBuilder.AddForeignKey(
                name: "FK_ClientVendor_Site_SiteId",
                table: "ClientVendor",
                column: "SiteId",
                principalTable: "Site",
                principalColumn: "Id");

            // Company and Employee refer to each other. Employee.CompanyId is required and
            // cascades; Company.EmployeeId is optional and NO ACTION. Employee is created after
            // Company, so this key can only be added once both tables exist. An employee named
            // here cannot be deleted alone, but deleting the company removes both rows in one
            // statement, which satisfies the key.
            migrationBuilder.AddForeignKey(
                name: "FK_Company_Employee_EmployeeId",
                table: "Company",
                column: "EmployeeId",
                principalTable: "Employee",
                principalColumn: "Id");
        }


        /// <summary>
        /// Reverses the initial schema by removing every table it created. Tables that hold foreign
        /// keys are dropped before the tables they reference, so no drop ever leaves a key pointing
        /// at a missing table. When a table is added to or removed from the schema, its drop must
        /// go before the drops of every table it references.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // These four keys link Address, State, Country, Company and Employee, and those tables
            // are dropped last. Dropping the links first means the order of those final table
            // drops no longer matters for these keys. Without this, a table such as Country could
            // not be dropped while Address or State still referenced it.
            migrationBuilder.DropForeignKey(
                name: "FK_Address_Country_CountryId",
                table: "Address");

            // State refers to Country, but State is dropped after Country. That order only works
            // because this key is removed first.
            migrationBuilder.DropForeignKey(
                name: "FK_State_Country_CountryId",
                table: "State");

            // Address refers to State, but Address is dropped after State, so this key has to be
            // removed before State is dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_Address_State_StateProvinceId",
                table: "Address");

            // Company refers to Employee, but Employee is dropped before Company. Keeping the key
            // until then would block the Employee drop.
            migrationBuilder.DropForeignKey(
                name: "FK_Company_Employee_EmployeeId",
                table: "Company");

            // This first group holds tables that no other table in this schema depends on, so
            // their order within the group does not matter.
            migrationBuilder.DropTable(
                name: "AssetArea");

            migrationBuilder.DropTable(
                name: "AssetAttribute");

            migrationBuilder.DropTable(
                name: "AssetServiceSchedule");

            migrationBuilder.DropTable(
                name: "AssetStandard");

            migrationBuilder.DropTable(
                name: "AssetVendor");

            migrationBuilder.DropTable(
                name: "CertificationCapability");

            migrationBuilder.DropTable(
                name: "Client");

            migrationBuilder.DropTable(
                name: "ClientServicePricing");

            migrationBuilder.DropTable(
                name: "DeletedEntityLookup");

            migrationBuilder.DropTable(
                name: "EmployeeDepartment");

            // EmployeeToolSelection references Tool, Asset, ServiceOrder, Parameter and Employee,
            // all dropped later.
            migrationBuilder.DropTable(
                name: "EmployeeToolSelection");

            migrationBuilder.DropTable(
                name: "EnvironmentFactor");

            // Measurement references MeasurementTool twice and also MeasurementPoint,
            // MeasurementCondition, MeasurementBatch, ServiceOrderItem and Employee, all of which
            // are dropped later.
            migrationBuilder.DropTable(
                name: "Measurement");

            migrationBuilder.DropTable(
                name: "MeasurementConditionFactor");

            migrationBuilder.DropTable(
                name: "MeasurementField");

            migrationBuilder.DropTable(
                name: "OfflineOrderNumber");

            migrationBuilder.DropTable(
                name: "ProductAttribute");

            migrationBuilder.DropTable(
                name: "ProductPartCompatability");

            migrationBuilder.DropTable(
                name: "ProductStandard");

            migrationBuilder.DropTable(
                name: "ReportPreference");

            migrationBuilder.DropTable(
                name: "ReportVariableValue");

            migrationBuilder.DropTable(
                name: "ReportVariant");

            migrationBuilder.DropTable(
                name: "ServiceChargePrice");

            migrationBuilder.DropTable(
                name: "ServiceOptionField");

            migrationBuilder.DropTable(
                name: "ServiceOptionParameter");

            migrationBuilder.DropTable(
                name: "ServiceOrderAssignment");

            migrationBuilder.DropTable(
                name: "ServiceOrderItemField");

            migrationBuilder.DropTable(
                name: "ServiceOrderItemPart");

            migrationBuilder.DropTable(
                name: "ServiceOrderTask");

            migrationBuilder.DropTable(
                name: "ServiceOrderWorkStatus");

            migrationBuilder.DropTable(
                name: "ServiceParameterOverride");

            migrationBuilder.DropTable(
                name: "ServiceScheduleOption");

            migrationBuilder.DropTable(
                name: "ServiceTaskPriceAttribute");

            migrationBuilder.DropTable(
                name: "Specification");

            migrationBuilder.DropTable(
                name: "SyncSettings");

            migrationBuilder.DropTable(
                name: "ToolAttribute");

            migrationBuilder.DropTable(
                name: "ToolErrorCorrection");

            migrationBuilder.DropTable(
                name: "UncertaintyValue");

            migrationBuilder.DropTable(
                name: "User");

            migrationBuilder.DropTable(
                name: "WorkCompany");

            // From here on, each table is a parent of one or more tables already dropped above.
            // Moving any of these drops earlier could fail if a remaining child still references
            // it.
            migrationBuilder.DropTable(
                name: "Area");

            // With foreign keys enforced, SQLite's DROP TABLE first deletes the table's rows as a
            // DELETE would, so dropping a parent whose rows are still referenced runs that key's
            // action or fails on a NO ACTION key. Certification follows CertificationCapability
            // and precedes Company.
            migrationBuilder.DropTable(
                name: "Certification");

            // MeasurementTool follows Measurement, which referenced it by two keys, and precedes
            // ServiceOrderItem.
            migrationBuilder.DropTable(
                name: "MeasurementTool");

            // MeasurementPoint follows Measurement and precedes MeasurementSet, Parameter,
            // ToolRange and UncertaintyBudget, which it references.
            migrationBuilder.DropTable(
                name: "MeasurementPoint");

            // MeasurementCondition follows Measurement and MeasurementConditionFactor.
            migrationBuilder.DropTable(
                name: "MeasurementCondition");

            // ProductPart follows ProductPartCompatability and precedes Product and Company.
            migrationBuilder.DropTable(
                name: "ProductPart");

            // ReportVariable follows ReportVariableValue.
            migrationBuilder.DropTable(
                name: "ReportVariable");

            // ServiceCharge follows ServiceChargePrice.
            migrationBuilder.DropTable(
                name: "ServiceCharge");

            // ServiceMeasurementField follows ServiceOptionField and precedes ServiceMeasurement.
            migrationBuilder.DropTable(
                name: "ServiceMeasurementField");

            // ServiceOrderItemTask follows ServiceOrderItemField and precedes ServiceOrderItem and
            // ServiceTask.
            migrationBuilder.DropTable(
                name: "ServiceOrderItemTask");

            // ClientServiceLevelParameter goes before ServiceLevelParameter and ServiceLevel,
            // keeping the child-before-parent order.
            migrationBuilder.DropTable(
                name: "ClientServiceLevelParameter");

            // ServiceLevelParameter follows ServiceParameterOverride and precedes ServiceParameter
            // and ServiceLevel.
            migrationBuilder.DropTable(
                name: "ServiceLevelParameter");

            // ServiceTaskPrice follows ServiceTaskPriceAttribute and precedes ServicePricing,
            // ServiceTask and ServiceType.
            migrationBuilder.DropTable(
                name: "ServiceTaskPrice");

            // Standard follows ProductStandard, Specification and AssetStandard, and precedes
            // StandardGroup.
            migrationBuilder.DropTable(
                name: "Standard");

            // Attribute follows AssetAttribute, ProductAttribute and ToolAttribute.
            migrationBuilder.DropTable(
                name: "Attribute");

            // UncertaintyComponent follows UncertaintyValue and precedes UncertaintyBudget,
            // Parameter and ToolType.
            migrationBuilder.DropTable(
                name: "UncertaintyComponent");

            // Classification follows Area.
            migrationBuilder.DropTable(
                name: "Classification");

            // MeasurementSet follows MeasurementField and MeasurementPoint and precedes
            // MeasurementBatch.
            migrationBuilder.DropTable(
                name: "MeasurementSet");

            // ToolRange follows ToolErrorCorrection and MeasurementPoint and precedes Tool and
            // Parameter.
            migrationBuilder.DropTable(
                name: "ToolRange");

            // ServiceParameter follows the three parameter link tables and precedes
            // ServiceMeasurement.
            migrationBuilder.DropTable(
                name: "ServiceParameter");

            // ServicePricing follows ClientServicePricing, ServiceChargePrice and
            // ServiceTaskPrice.
            migrationBuilder.DropTable(
                name: "ServicePricing");

            // ServiceTask follows ServiceTaskPrice and ServiceOrderItemTask and precedes
            // ServiceLevel and ServiceOption.
            migrationBuilder.DropTable(
                name: "ServiceTask");

            // ServiceType follows ServiceTaskPrice and precedes ServiceGroup and Category.
            migrationBuilder.DropTable(
                name: "ServiceType");

            // StandardGroup follows Standard.
            migrationBuilder.DropTable(
                name: "StandardGroup");

            // MeasurementBatch and Tool come after the measurement, tool-range and uncertainty
            // tables that were dropped earlier.
            migrationBuilder.DropTable(
                name: "MeasurementBatch");

            // Tool follows ToolAttribute, ToolRange and EmployeeToolSelection and precedes
            // UncertaintyBudget, Asset and ToolType.
            migrationBuilder.DropTable(
                name: "Tool");

            // ServiceMeasurement follows ServiceMeasurementField and ServiceParameter and precedes
            // ServiceGroup, Parameter, Technique and ToolType.
            migrationBuilder.DropTable(
                name: "ServiceMeasurement");

            // ServiceLevel follows ServiceTask, ServiceLevelParameter, ClientServiceLevelParameter
            // and ReportPreference.
            migrationBuilder.DropTable(
                name: "ServiceLevel");

            // ServiceOption follows ServiceTask, ServiceScheduleOption and the option field and
            // parameter tables.
            migrationBuilder.DropTable(
                name: "ServiceOption");

            // ServiceOrderItem follows every table that hangs off an item and precedes
            // AssetServiceRecord and ServiceOrder.
            migrationBuilder.DropTable(
                name: "ServiceOrderItem");

            // UncertaintyBudget follows Tool, UncertaintyComponent and MeasurementPoint and
            // precedes Parameter and Technique.
            migrationBuilder.DropTable(
                name: "UncertaintyBudget");

            // ServiceGroup follows ServiceLevel, ServiceOption, ServiceType and ServiceMeasurement
            // and precedes ServiceCategory and Category.
            migrationBuilder.DropTable(
                name: "ServiceGroup");

            // AssetServiceRecord and ServiceOrder follow the service order item, task and
            // assignment tables that were dropped above.
            migrationBuilder.DropTable(
                name: "AssetServiceRecord");

            // ServiceOrder precedes ReportDefinition, ServiceContract, ServiceScheduleSegment,
            // ClientVendor and Department, which it references.
            migrationBuilder.DropTable(
                name: "ServiceOrder");

            // Parameter follows every table that references it and precedes ToolType.
            migrationBuilder.DropTable(
                name: "Parameter");

            // Technique follows ServiceMeasurement, UncertaintyBudget, MeasurementSet and
            // CertificationCapability and precedes ToolType.
            migrationBuilder.DropTable(
                name: "Technique");

            // ServiceCategory follows ServiceGroup.
            migrationBuilder.DropTable(
                name: "ServiceCategory");

            // Asset is dropped only after every Asset* link table and AssetServiceRecord are gone.
            migrationBuilder.DropTable(
                name: "Asset");

            // ReportDefinition follows ReportVariant, ReportVariableValue, ReportPreference,
            // ServiceOrder and ServiceOrderItem.
            migrationBuilder.DropTable(
                name: "ReportDefinition");

            // ServiceContract follows ServiceOrder.
            migrationBuilder.DropTable(
                name: "ServiceContract");

            // ServiceScheduleSegment follows ServiceOrder and ServiceScheduleOption and precedes
            // ServiceSchedule.
            migrationBuilder.DropTable(
                name: "ServiceScheduleSegment");

            // ClientVendor follows ReportVariant, ReportPreference, ServiceOrder and both client
            // pricing and parameter tables.
            migrationBuilder.DropTable(
                name: "ClientVendor");

            // ToolType follows Parameter, Technique, Tool, ServiceMeasurement, MeasurementSet,
            // UncertaintyComponent and EnvironmentFactor and precedes Category.
            migrationBuilder.DropTable(
                name: "ToolType");

            // AssetPool follows Asset and precedes Sop.
            migrationBuilder.DropTable(
                name: "AssetPool");

            // Department follows EmployeeDepartment, ServiceOrder, ServiceOrderAssignment and
            // Asset.
            migrationBuilder.DropTable(
                name: "Department");

            // Product follows Asset and the product link tables and precedes Category and
            // Manufacturer.
            migrationBuilder.DropTable(
                name: "Product");

            // Station follows Asset and EnvironmentFactor and precedes Environment.
            migrationBuilder.DropTable(
                name: "Station");

            // ServiceSchedule follows ServiceScheduleSegment and AssetServiceSchedule.
            migrationBuilder.DropTable(
                name: "ServiceSchedule");

            // Sop follows AssetPool and precedes SopType.
            migrationBuilder.DropTable(
                name: "Sop");

            // Category follows ToolType, Product, ServiceGroup, ServiceType,
            // ProductPartCompatability and ServiceParameterOverride.
            migrationBuilder.DropTable(
                name: "Category");

            // Manufacturer follows Product and ProductPartCompatability.
            migrationBuilder.DropTable(
                name: "Manufacturer");

            // Environment follows Station, EnvironmentFactor and Asset and precedes Site.
            migrationBuilder.DropTable(
                name: "Environment");

            // SopType follows Sop.
            migrationBuilder.DropTable(
                name: "SopType");

            // The drops from Site onward are the five tables whose links were removed at the top,
            // plus Currency. With those keys gone, their relative order is not constrained by
            // them.
            migrationBuilder.DropTable(
                name: "Site");

            // Country can go before State only because FK_State_Country_CountryId was dropped
            // first.
            migrationBuilder.DropTable(
                name: "Country");

            // State can go before Address only because FK_Address_State_StateProvinceId was
            // dropped first.
            migrationBuilder.DropTable(
                name: "State");

            // Employee follows Site and ClientVendor, and can precede Company because
            // FK_Company_Employee_EmployeeId is already gone.
            migrationBuilder.DropTable(
                name: "Employee");

            // Company follows Employee and every other table that held a CompanyId key.
            migrationBuilder.DropTable(
                name: "Company");

            // Address follows Company, Site, ClientVendor and ServiceOrder, all of which
            // referenced it.
            migrationBuilder.DropTable(
                name: "Address");

            // Currency is dropped last, after every table listed above has been removed.
            migrationBuilder.DropTable(
                name: "Currency");
        }
    }
}
