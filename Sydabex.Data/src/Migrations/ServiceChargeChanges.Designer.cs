using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sydabex.Data.Persistence.Context;

namespace Sydabex.Data.Migrations
{
    [DbContext(typeof(DatabaseContext))]
    [Migration("20190814145201_ServiceChargeChanges")]
    public partial class ServiceChargeChanges : Migration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.4-servicing-10062");

            modelBuilder.Entity("Sydabex.Entities.Application.SyncSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<int>("EmployeeId");

                    b.Property<bool>("IsDirty");

                    b.Property<DateTime>("LastSyncOnUtc");

                    b.Property<string>("TableName");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.ToTable("SyncSettings");
                });

            modelBuilder.Entity("Sydabex.Entities.Application.User", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<int>("EmployeeId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Password");

                    b.Property<bool>("SynchronizationConfigured");

                    b.Property<bool>("SynchronizationRequired");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("Username");

                    b.HasKey("Id");

                    b.ToTable("User");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.Asset", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime?>("ActivationDate");

                    b.Property<string>("AssetDescription")
                        .HasMaxLength(450);

                    b.Property<string>("AssetMaker")
                        .HasMaxLength(450);

                    b.Property<string>("AssetName")
                        .HasMaxLength(450);

                    b.Property<int?>("AssetPoolId");

                    b.Property<string>("AssetTag")
                        .HasMaxLength(200);

                    b.Property<string>("AssetUser")
                        .HasMaxLength(250);

                    b.Property<string>("Barcode");

                    b.Property<int>("ChildrenCount");

                    b.Property<string>("Class");

                    b.Property<string>("Condition");

                    b.Property<int?>("CreatedByCompanyId");

                    b.Property<int?>("CreatedById");

                    b.Property<string>("Criticality");

                    b.Property<int?>("CustodianId");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int?>("DepartmentId");

                    b.Property<decimal?>("DepreciationBasis");

                    b.Property<int>("DepreciationMethod");

                    b.Property<string>("DocumentNumber");

                    b.Property<string>("DocumentSection");

                    b.Property<int?>("EnvironmentId");

                    b.Property<string>("EquipmentId")
                        .HasMaxLength(200);

                    b.Property<bool>("HasImage");

                    b.Property<string>("ImagePath")
                        .HasMaxLength(200);

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<string>("LegacyIdentifier")
                        .HasMaxLength(100);

                    b.Property<int?>("LifeSpanMonths");

                    b.Property<string>("Location")
                        .HasMaxLength(100);

                    b.Property<string>("Notes");

                    b.Property<int?>("ParentAssetId");

                    b.Property<int>("ProductId");

                    b.Property<decimal?>("PurchaseCost");

                    b.Property<DateTime?>("PurchaseDate");

                    b.Property<int>("RecordType");

                    b.Property<DateTime?>("RetirmentDate");

                    b.Property<string>("RetirmentReason")
                        .HasMaxLength(100);

                    b.Property<decimal?>("SalvageValue");

                    b.Property<string>("SerialNumber")
                        .HasMaxLength(200);

                    b.Property<int>("SiteId");

                    b.Property<int?>("StandardId");

                    b.Property<int?>("StationId");

                    b.Property<bool>("SuppressWarrantyAlert");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("AssetDescription");

                    b.HasIndex("AssetName");

                    b.HasIndex("AssetPoolId");

                    b.HasIndex("AssetTag");

                    b.HasIndex("AssetUser");

                    b.HasIndex("Condition");

                    b.HasIndex("Criticality");

                    b.HasIndex("CustodianId");

                    b.HasIndex("DepartmentId");

                    b.HasIndex("EnvironmentId");

                    b.HasIndex("EquipmentId");

                    b.HasIndex("LegacyIdentifier");

                    b.HasIndex("ProductId");

                    b.HasIndex("PurchaseDate");

                    b.HasIndex("RetirmentDate");

                    b.HasIndex("SerialNumber");

                    b.HasIndex("SiteId");

                    b.HasIndex("StationId");

                    b.ToTable("Asset");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetArea", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AreaId");

                    b.Property<int>("AssetId");

                    b.Property<bool>("IsDirty");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("AreaId");

                    b.HasIndex("AssetId");

                    b.ToTable("AssetArea");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetAttribute", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AssetId");

                    b.Property<int>("AttributeId");

                    b.Property<bool>("IsDirty");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("Value");

                    b.HasKey("Id");

                    b.HasIndex("AttributeId");

                    b.HasIndex("AssetId", "AttributeId")
                        .IsUnique();

                    b.ToTable("AssetAttribute");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetPool", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("CheckinSopId");

                    b.Property<int?>("CheckoutSopId");

                    b.Property<int>("CompanyId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name");

                    b.Property<int?>("SopId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CheckinSopId");

                    b.HasIndex("CheckoutSopId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("SopId");

                    b.ToTable("AssetPool");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetServiceRecord", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AsFoundResult");

                    b.Property<int>("AsLeftResult");

                    b.Property<string>("AssetDescription");

                    b.Property<int>("AssetId");

                    b.Property<string>("AssetName");

                    b.Property<string>("AssetTag")
                        .HasMaxLength(250);

                    b.Property<string>("AssetTagChange")
                        .HasMaxLength(250);

                    b.Property<string>("AssetUser")
                        .HasMaxLength(250);

                    b.Property<string>("AssetUserChange")
                        .HasMaxLength(250);

                    b.Property<string>("CertificateNumber");

                    b.Property<string>("CustomOrderNumber");

                    b.Property<byte[]>("DataVersion");

                    b.Property<DateTime?>("DueDate");

                    b.Property<bool>("ForwardNextService");

                    b.Property<int?>("ForwardSegmentId");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<DateTime?>("NextServiceDate");

                    b.Property<string>("NextServiceLevel");

                    b.Property<string>("NextServiceLevelCode");

                    b.Property<int?>("OrderItemNumber");

                    b.Property<decimal?>("PartsCharge");

                    b.Property<decimal?>("PartsChargeBeforeDiscount");

                    b.Property<string>("ProviderCompany")
                        .HasMaxLength(50);

                    b.Property<string>("ProviderPhone")
                        .HasMaxLength(50);

                    b.Property<string>("ProviderTechnician")
                        .HasMaxLength(100);

                    b.Property<decimal?>("RepairsCharge");

                    b.Property<int>("ResultStatus");

                    b.Property<string>("ScheduleName");

                    b.Property<string>("SegmentName");

                    b.Property<string>("SerialNumber")
                        .HasMaxLength(250);

                    b.Property<string>("SerialNumberChange")
                        .HasMaxLength(250);

                    b.Property<decimal?>("ServiceCharge");

                    b.Property<DateTime?>("ServiceDate");

                    b.Property<string>("ServiceLevel")
                        .HasMaxLength(100);

                    b.Property<string>("ServiceLevelCode");

                    b.Property<string>("ServiceNotes");

                    b.Property<int?>("ServiceOrderNumber");

                    b.Property<int?>("ServiceScheduleSegmentId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("AsFoundResult")
                        .HasName("IX_Asr_AsFoundResult");

                    b.HasIndex("AsLeftResult")
                        .HasName("IX_Asr_AsLeftResult");

                    b.HasIndex("AssetId");

                    b.HasIndex("NextServiceDate")
                        .HasName("IX_NextServiceDate");

                    b.ToTable("AssetServiceRecord");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetStandard", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AssetId");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("StandardId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("AssetId");

                    b.HasIndex("StandardId");

                    b.ToTable("AssetStandard");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetVendor", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AssetId");

                    b.Property<int>("ClientVendorId");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<Guid>("UniqueId");

                    b.Property<int>("VendorSiteId");

                    b.Property<string>("VendorTag");

                    b.HasKey("Id");

                    b.HasIndex("AssetId");

                    b.ToTable("AssetVendor");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.Sop", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ApproverNotes")
                        .HasMaxLength(1024);

                    b.Property<string>("AttachmentName");

                    b.Property<string>("Author")
                        .HasMaxLength(100);

                    b.Property<int?>("BaseSopId");

                    b.Property<string>("Code")
                        .HasMaxLength(100);

                    b.Property<string>("Details");

                    b.Property<DateTime>("EffectiveDate");

                    b.Property<int?>("EmployeeId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("ReviewerNotes")
                        .HasMaxLength(1024);

                    b.Property<string>("Revision")
                        .HasMaxLength(100);

                    b.Property<int>("RevisionCount");

                    b.Property<string>("RevisionNotes")
                        .HasMaxLength(1024);

                    b.Property<int>("SopTypeId");

                    b.Property<int>("Status");

                    b.Property<string>("Title")
                        .HasMaxLength(100);

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("BaseSopId");

                    b.HasIndex("EmployeeId");

                    b.HasIndex("SopTypeId");

                    b.ToTable("Sop");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.SopType", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<bool>("IsDirty");

                    b.Property<int?>("ParentSopTypeId");

                    b.Property<string>("Title");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("SopType");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.Tool", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AssetId");

                    b.Property<int>("BaudRate");

                    b.Property<string>("CalibratedBy");

                    b.Property<string>("CertificateNumber");

                    b.Property<int>("ChannelCount");

                    b.Property<string>("ComPort");

                    b.Property<int>("DataBits");

                    b.Property<string>("Description");

                    b.Property<int>("Handshake");

                    b.Property<string>("InputRegex");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsPreventManualDataEntry");

                    b.Property<DateTime?>("LastServiceDate");

                    b.Property<decimal>("Multiplier");

                    b.Property<string>("Name");

                    b.Property<DateTime?>("NextServiceDate");

                    b.Property<int>("OperationMode");

                    b.Property<int>("Parity");

                    b.Property<int>("Precision");

                    b.Property<int>("StopBits");

                    b.Property<string>("StopToken");

                    b.Property<int>("ToolRole");

                    b.Property<int>("ToolTypeId");

                    b.Property<int?>("UncertaintyBudgetId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("AssetId");

                    b.HasIndex("ToolTypeId");

                    b.HasIndex("UncertaintyBudgetId");

                    b.ToTable("Tool");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.ToolAttribute", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AttributeId");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ToolId");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("Value");

                    b.HasKey("Id");

                    b.HasIndex("AttributeId");

                    b.HasIndex("ToolId", "AttributeId")
                        .IsUnique();

                    b.ToTable("ToolAttribute");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.ToolErrorCorrection", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<decimal>("Deviation");

                    b.Property<double>("Input");

                    b.Property<bool>("IsDirty");

                    b.Property<double>("Output");

                    b.Property<int>("ToolRangeId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("Input")
                        .HasName("IX_Input");

                    b.HasIndex("ToolRangeId");

                    b.ToTable("ToolErrorCorrection");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.ToolPreference", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AssetAttributeName");

                    b.Property<string>("AssetAttributeValue");

                    b.Property<string>("AssetSerialNumber");

                    b.Property<string>("AssetTag");

                    b.Property<string>("AssetVendorTag");

                    b.Property<int>("AutoSelect");

                    b.Property<int?>("ClientVendorId");

                    b.Property<bool>("EmployeeToolOnly");

                    b.Property<bool>("InPreviousOrder");

                    b.Property<bool>("IsCalibrationCurrent");

                    b.Property<bool>("IsDirty");

                    b.Property<int?>("ParameterId");

                    b.Property<decimal?>("RangeMax");

                    b.Property<decimal?>("RangeMin");

                    b.Property<int?>("ServiceGroupId");

                    b.Property<int?>("ServiceLevelId");

                    b.Property<int>("ToolId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ClientVendorId");

                    b.ToTable("ToolPreference");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.ToolRange", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsSelectable");

                    b.Property<int>("ParameterId");

                    b.Property<int>("PrecisionType");

                    b.Property<decimal?>("RangeMax")
                        .HasColumnType("decimal(18,6)");

                    b.Property<decimal?>("RangeMin")
                        .HasColumnType("decimal(18,6)");

                    b.Property<string>("RangeSubtitle")
                        .HasMaxLength(100);

                    b.Property<string>("RangeTitle")
                        .HasMaxLength(100);

                    b.Property<decimal?>("Resolution")
                        .HasColumnType("decimal(18,6)");

                    b.Property<int>("ToleranceType");

                    b.Property<int>("ToolId");

                    b.Property<int>("TransformationType");

                    b.Property<decimal?>("Uncertainty")
                        .HasColumnType("decimal(18,6)");

                    b.Property<Guid>("UniqueId");

                    b.Property<bool>("UseToolErrorCorrection");

                    b.HasKey("Id");

                    b.HasIndex("ParameterId");

                    b.HasIndex("ToolId");

                    b.ToTable("ToolRange");
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.Address", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Address1");

                    b.Property<string>("Address2");

                    b.Property<string>("City");

                    b.Property<string>("Company");

                    b.Property<int?>("CountryId");

                    b.Property<byte[]>("DataVersion");

                    b.Property<string>("Email");

                    b.Property<string>("FaxNumber");

                    b.Property<string>("FirstName");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<string>("LastName");

                    b.Property<string>("PhoneNumber");

                    b.Property<int?>("StateProvinceId");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("ZipPostalCode");

                    b.HasKey("Id");

                    b.HasIndex("CountryId");

                    b.HasIndex("StateProvinceId");

                    b.ToTable("Address");
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.Category", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CategoryType");

                    b.Property<bool>("Deleted");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(400);

                    b.Property<int>("ParentCategoryId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("Name");

                    b.ToTable("Category");
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.Client", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ClientCompanyId");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("NeedSynchronize");

                    b.Property<Guid>("UniqueId");

                    b.Property<int>("VendorCompanyId");

                    b.HasKey("Id");

                    b.ToTable("Client");
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.Country", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100);

                    b.Property<string>("ThreeLetterIsoCode")
                        .HasMaxLength(3);

                    b.Property<string>("TwoLetterIsoCode")
                        .HasMaxLength(2);

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.ToTable("Country");
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.DeletedEntityLookup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("EntityId");

                    b.Property<string>("EntityName")
                        .HasMaxLength(200);

                    b.Property<bool>("IsDirty");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("EntityName");

                    b.ToTable("DeletedEntityLookup");
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.Parameter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Abbreviation");

                    b.Property<string>("Aliases");

                    b.Property<int?>("BaseParameterId");

                    b.Property<int>("ConversionFormula");

                    b.Property<decimal?>("ConversionLogScaleFactor");

                    b.Property<decimal?>("ConversionOffset");

                    b.Property<decimal?>("ConversionScaleFactor");

                    b.Property<string>("DisplayFormat");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Key");

                    b.Property<string>("ParameterName");

                    b.Property<int>("ToolTypeId");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("UnitOfMeasure");

                    b.HasKey("Id");

                    b.HasIndex("ToolTypeId");

                    b.ToTable("Parameter");
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.State", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Abbreviation")
                        .HasMaxLength(100);

                    b.Property<int>("CountryId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100);

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CountryId");

                    b.ToTable("State");
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.ToolType", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("CategoryId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("ToolTypeName");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CategoryId");

                    b.ToTable("ToolType");
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.WorkCompany", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<int>("EmployeeId");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("SynchronizationConfigured");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.ToTable("WorkCompany");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Area", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AreaName");

                    b.Property<int>("ClassificationId");

                    b.Property<bool>("IsDirty");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ClassificationId");

                    b.ToTable("Area");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Certification", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CertificateNumber");

                    b.Property<string>("CertificateUrl");

                    b.Property<string>("CertificationAuthority");

                    b.Property<DateTime>("CertificationDate");

                    b.Property<string>("CertificationName")
                        .HasMaxLength(100);

                    b.Property<string>("CertificationStandard");

                    b.Property<int>("CompanyId");

                    b.Property<DateTime>("ExpirationDate");

                    b.Property<DateTime>("InitialDate");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsForAllSites");

                    b.Property<bool>("IsPubliclyVisible");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("ExpirationDate");

                    b.HasIndex("IsPubliclyVisible");

                    b.ToTable("Certification");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.CertificationCapability", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CertificationId");

                    b.Property<double?>("Gain");

                    b.Property<bool>("IsDirty");

                    b.Property<double?>("Offset");

                    b.Property<int>("ParameterId");

                    b.Property<double?>("RangeMax");

                    b.Property<double?>("RangeMin");

                    b.Property<int>("TechniqueId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CertificationId");

                    b.HasIndex("ParameterId");

                    b.HasIndex("RangeMax");

                    b.HasIndex("RangeMin");

                    b.HasIndex("TechniqueId");

                    b.ToTable("CertificationCapability");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Classification", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ClassificationName");

                    b.Property<int>("CompanyId");

                    b.Property<bool>("IsDirty");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.ToTable("Classification");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.ClientVendor", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AccountStickerColor")
                        .HasMaxLength(6);

                    b.Property<string>("AccountStickerNote");

                    b.Property<string>("AssetsStickerColor")
                        .HasMaxLength(6);

                    b.Property<string>("AssetsStickerNote");

                    b.Property<int>("ClientAccountNumber");

                    b.Property<string>("ClientAccountNumberText");

                    b.Property<int?>("ClientBillingAddressId");

                    b.Property<string>("ClientCategory");

                    b.Property<int?>("ClientClassId");

                    b.Property<int>("ClientCompanyId");

                    b.Property<string>("ClientInvoicing");

                    b.Property<int?>("ClientShippingAddressId");

                    b.Property<string>("ClientStanding");

                    b.Property<int>("ClientStatus");

                    b.Property<int>("CurrencyId");

                    b.Property<string>("CustomClientName");

                    b.Property<string>("CustomVendorName");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int?>("EmployeeId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("OrdersStickerColor")
                        .HasMaxLength(6);

                    b.Property<string>("OrdersStickerNote");

                    b.Property<int?>("SiteId");

                    b.Property<Guid>("UniqueId");

                    b.Property<int?>("VendorBillingAddressId");

                    b.Property<int>("VendorCompanyId");

                    b.Property<DateTime?>("VendorLastInvitationDateUtc");

                    b.Property<int?>("VendorShippingAddressId");

                    b.HasKey("Id");

                    b.HasIndex("ClientAccountNumberText");

                    b.HasIndex("ClientBillingAddressId");

                    b.HasIndex("ClientShippingAddressId");

                    b.HasIndex("CurrencyId");

                    b.HasIndex("EmployeeId");

                    b.HasIndex("SiteId");

                    b.HasIndex("VendorBillingAddressId");

                    b.HasIndex("VendorCompanyId");

                    b.HasIndex("VendorShippingAddressId");

                    b.HasIndex("ClientCompanyId", "VendorCompanyId")
                        .IsUnique()
                        .HasName("IX_UniqueClientVendor");

                    b.ToTable("ClientVendor");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Company", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlternativeNames");

                    b.Property<int?>("BillingAddressId");

                    b.Property<bool?>("BillingSameAsShipping");

                    b.Property<string>("CompanyName");

                    b.Property<int>("CurrencyId");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int?>("DefaultServiceRequestHandlerId");

                    b.Property<string>("Description");

                    b.Property<string>("DisclaimerText");

                    b.Property<string>("DomainName")
                        .HasMaxLength(100);

                    b.Property<int?>("EmployeeId");

                    b.Property<int>("GracePeriod");

                    b.Property<bool>("HideDocumentManager");

                    b.Property<bool>("HideInvoicesCollections");

                    b.Property<bool>("HidePricingToClients");

                    b.Property<bool>("HideProducts");

                    b.Property<bool>("HideWorkItems");

                    b.Property<bool>("IncludeSydabexSpecifications");

                    b.Property<decimal>("InterestRate");

                    b.Property<bool>("IsAutoGenerateOrders");

                    b.Property<bool>("IsBrandManufacturer");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsInternalProvider");

                    b.Property<bool>("IsLifeScience");

                    b.Property<bool>("IsMerchantSupplier");

                    b.Property<bool>("IsServiceProvider");

                    b.Property<bool>("IsSponsored");

                    b.Property<byte[]>("Logo");

                    b.Property<string>("MainTitle");

                    b.Property<string>("PrivacyPolicyDocumentNumber");

                    b.Property<int?>("Reputation");

                    b.Property<string>("ServiceTermsDocumentNumber");

                    b.Property<int?>("ShippingAddressId");

                    b.Property<string>("TermsOfUseDocumentNumber");

                    b.Property<Guid>("UniqueId");

                    b.Property<bool>("UseNewToolSelectionRule");

                    b.Property<bool>("UseNewUncertaintyBudget");

                    b.HasKey("Id");

                    b.HasIndex("BillingAddressId");

                    b.HasIndex("CurrencyId");

                    b.HasIndex("DomainName")
                        .IsUnique();

                    b.HasIndex("EmployeeId");

                    b.HasIndex("ShippingAddressId");

                    b.ToTable("Company");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Department", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("AcceptsServiceOrders");

                    b.Property<int>("CompanyId");

                    b.Property<string>("Desctiption");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("Department");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Employee", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Alias")
                        .HasMaxLength(100);

                    b.Property<byte[]>("ClientSignature");

                    b.Property<int>("CompanyId");

                    b.Property<string>("CustomerEmail");

                    b.Property<string>("CustomerFirstName");

                    b.Property<int>("CustomerId");

                    b.Property<string>("CustomerLastName");

                    b.Property<string>("CustomerPhone");

                    b.Property<byte[]>("DataVersion");

                    b.Property<string>("ImageUrl");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocked");

                    b.Property<string>("OfficePhone");

                    b.Property<int?>("StationId");

                    b.Property<string>("SubscriptionEmail")
                        .HasMaxLength(100);

                    b.Property<string>("SubscriptionPhone")
                        .HasMaxLength(100);

                    b.Property<string>("Title")
                        .HasMaxLength(100);

                    b.Property<Guid>("UniqueId");

                    b.Property<byte[]>("VendorSignature");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("IsDeleted", "IsLocked");

                    b.HasIndex("SubscriptionPhone", "SubscriptionEmail");

                    b.ToTable("Employee");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.EmployeeDepartment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("DepartmentId");

                    b.Property<int>("EmployeeId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Position");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("DepartmentId");

                    b.HasIndex("EmployeeId");

                    b.ToTable("EmployeeDepartment");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.ServiceOrderWorkStatus", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<string>("CustomWorkStatus");

                    b.Property<bool>("IsDirty");

                    b.Property<Guid>("UniqueId");

                    b.Property<int>("WorkStatus");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ServiceOrderWorkStatus");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Technique", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<string>("DocumentNumber");

                    b.Property<string>("DocumentSection");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("MeasuredQuantityId");

                    b.Property<string>("TechniqueDescription");

                    b.Property<string>("TechniqueName");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("MeasuredQuantityId");

                    b.ToTable("Technique");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ClientServiceLevelParameter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ClientId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("SelectedValue");

                    b.Property<int>("ServiceLevelId");

                    b.Property<int>("ServiceParameterId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ClientId");

                    b.HasIndex("ServiceLevelId");

                    b.HasIndex("ServiceParameterId");

                    b.ToTable("ClientServiceLevelParameter");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ClientServicePricing", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ClientId");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ServicePricingId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ClientId");

                    b.HasIndex("ServicePricingId");

                    b.ToTable("ClientServicePricing");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportDefinition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<int>("ExportFormat");

                    b.Property<int?>("HorizontalCount");

                    b.Property<int?>("HorizontalSpacing");

                    b.Property<bool>("IsDirty");

                    b.Property<int?>("PageBottomMargin");

                    b.Property<int?>("PageHeight");

                    b.Property<int?>("PageLeftMargin");

                    b.Property<int?>("PageRightMargin");

                    b.Property<int?>("PageTopMargin");

                    b.Property<int?>("PageWidth");

                    b.Property<int?>("ReportHeight");

                    b.Property<string>("ReportName");

                    b.Property<string>("ReportSection")
                        .HasMaxLength(50);

                    b.Property<int>("ReportType");

                    b.Property<int>("ReportVisibility");

                    b.Property<int?>("ReportWidth");

                    b.Property<Guid>("UniqueId");

                    b.Property<int?>("VerticalCount");

                    b.Property<int?>("VerticalSpacing");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ReportDefinition");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportPreference", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("ClientId");

                    b.Property<bool>("IsDirty");

                    b.Property<int?>("ReportDefinitionId");

                    b.Property<int?>("ServiceLevelId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ClientId");

                    b.HasIndex("ReportDefinitionId");

                    b.HasIndex("ServiceLevelId");

                    b.ToTable("ReportPreference");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportVariable", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<bool>("IsDirty");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("VariableName");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ReportVariable");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportVariableValue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ReportDefinitionId");

                    b.Property<int>("ReportVariableId");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("VariableValue");

                    b.HasKey("Id");

                    b.HasIndex("ReportDefinitionId");

                    b.HasIndex("ReportVariableId");

                    b.ToTable("ReportVariableValue");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportVariant", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("ClientVendorId");

                    b.Property<string>("Condition");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("RdlcFileName");

                    b.Property<byte[]>("RdlcTemplate");

                    b.Property<int>("ReportDefinitionId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ClientVendorId");

                    b.HasIndex("ReportDefinitionId");

                    b.ToTable("ReportVariant");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceCategory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CategoryName");

                    b.Property<bool>("IsDirty");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.ToTable("ServiceCategory");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("AllowClientSelectSpecifications");

                    b.Property<bool>("AllowVendorSelectParts");

                    b.Property<bool>("AllowVendorSelectSpecifications");

                    b.Property<int>("CompanyId");

                    b.Property<string>("Description");

                    b.Property<bool>("EmergencyAssistance");

                    b.Property<bool>("EnableOneTimeService");

                    b.Property<bool>("InHouseService");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("OnSiteService");

                    b.Property<int>("RootCategoryId");

                    b.Property<int>("ServiceCategoryId");

                    b.Property<string>("ServiceGroupName");

                    b.Property<Guid>("UniqueId");

                    b.Property<int>("Visibility");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("RootCategoryId");

                    b.HasIndex("ServiceCategoryId");

                    b.HasIndex("ServiceGroupName");

                    b.HasIndex("Visibility");

                    b.ToTable("ServiceGroup");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceLevel", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Annotation");

                    b.Property<bool>("ChecklistPassFail");

                    b.Property<string>("Description");

                    b.Property<string>("DocumentNumber");

                    b.Property<string>("DocumentSection");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(200);

                    b.Property<int>("ServiceGroupId");

                    b.Property<string>("ServiceLevelCode")
                        .HasMaxLength(5);

                    b.Property<int>("SystemMode");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceGroupId");

                    b.ToTable("ServiceLevel");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceLevelParameter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDirty");

                    b.Property<string>("SelectedValue");

                    b.Property<int>("ServiceLevelId");

                    b.Property<int>("ServiceParameterId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceLevelId");

                    b.HasIndex("ServiceParameterId");

                    b.ToTable("ServiceLevelParameter");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceMeasurement", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("AcceptableCvVariesByServiceLevel");

                    b.Property<bool>("AcceptableErrorVariesByServiceLevel");

                    b.Property<bool>("AcceptableTarVariesByServiceLevel");

                    b.Property<bool>("AcceptableTurVariesByServiceLevel");

                    b.Property<int?>("AcclimationTime");

                    b.Property<bool>("AcclimationTimeVaryByServiceLevel");

                    b.Property<bool>("AdditionalPointsVaryByServiceLevel");

                    b.Property<bool>("AdjustmentThresholdVariesByServiceLevel");

                    b.Property<bool>("AllowManualPassFail");

                    b.Property<string>("AttributeName");

                    b.Property<int>("AttributeType");

                    b.Property<string>("BackgroundColor")
                        .HasMaxLength(50);

                    b.Property<int?>("ConversionLogic");

                    b.Property<string>("CustomFieldsDescription")
                        .HasMaxLength(1000);

                    b.Property<int>("DecimalPlacesLogic");

                    b.Property<string>("DecimalPlacesValue");

                    b.Property<int>("DefaultParameterId");

                    b.Property<bool>("DeltaInSpec");

                    b.Property<bool>("DisplayAmbiguousPassFail");

                    b.Property<bool>("DisplayCmc");

                    b.Property<bool>("DisplayCv");

                    b.Property<bool>("DisplayDelta");

                    b.Property<bool>("DisplayMax");

                    b.Property<bool>("DisplayMean");

                    b.Property<bool>("DisplayMeasurementError");

                    b.Property<bool>("DisplayMin");

                    b.Property<bool>("DisplayMu");

                    b.Property<int>("DisplayOrder");

                    b.Property<bool>("DisplayPassFailSelector");

                    b.Property<bool>("DisplayRange");

                    b.Property<bool>("DisplaySd");

                    b.Property<bool>("DisplayTar");

                    b.Property<bool>("DisplayTol");

                    b.Property<bool>("DisplayTur");

                    b.Property<int>("EnvironmentMask");

                    b.Property<int>("GuardBandLogic");

                    b.Property<bool>("IsAccredited");

                    b.Property<bool>("IsAsFound");

                    b.Property<bool>("IsAsLeft");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsManualEntryProhibited");

                    b.Property<bool>("IsPrimaryToolEnabled");

                    b.Property<bool>("IsReagentEnabled");

                    b.Property<bool>("IsSecondaryToolEnabled");

                    b.Property<bool>("MaxInSpec");

                    b.Property<bool>("MeanInSpec");

                    b.Property<string>("MeasurementName")
                        .HasMaxLength(100);

                    b.Property<int?>("MeasurementPointCount");

                    b.Property<string>("MeasurementPointsNames");

                    b.Property<bool>("MinInSpec");

                    b.Property<int>("MultiChannelLogic");

                    b.Property<bool>("MultiChannelOptionsVaryByServiceLevel");

                    b.Property<bool>("OotSignificanceByServiceLevel");

                    b.Property<int>("ParameterMask");

                    b.Property<bool>("PointsVaryByAttribute");

                    b.Property<bool>("PointsVaryByServiceLevel");

                    b.Property<bool>("RangeInSpec");

                    b.Property<int?>("ReadingCount");

                    b.Property<int>("ReadingEntryLogic");

                    b.Property<bool>("ReadingsVaryByServiceLevel");

                    b.Property<bool>("RequireAdjustment");

                    b.Property<bool>("SdInSpec");

                    b.Property<int>("ServiceGroupId");

                    b.Property<int?>("SignificantFigures");

                    b.Property<int?>("TechniqueId");

                    b.Property<int>("ToolTypeId");

                    b.Property<Guid>("UniqueId");

                    b.Property<bool>("UseExpectedValue");

                    b.Property<bool>("UseGuardBand");

                    b.HasKey("Id");

                    b.HasIndex("DefaultParameterId");

                    b.HasIndex("ServiceGroupId");

                    b.HasIndex("TechniqueId");

                    b.HasIndex("ToolTypeId");

                    b.HasIndex("IsAsFound", "IsAsLeft")
                        .HasName("IX_AsFoundAsLeft");

                    b.ToTable("ServiceMeasurement");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceMeasurementField", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("DefaultValue")
                        .HasMaxLength(100);

                    b.Property<int>("DisplayOrder");

                    b.Property<string>("FieldId");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsRequired");

                    b.Property<bool>("LineBreakAfter");

                    b.Property<string>("LinkedAttribute");

                    b.Property<string>("Name")
                        .HasMaxLength(100);

                    b.Property<int>("ServiceMeasurementId");

                    b.Property<int>("Type");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("ValidValues");

                    b.Property<int>("Visibility");

                    b.Property<int>("Width");

                    b.HasKey("Id");

                    b.HasIndex("ServiceMeasurementId");

                    b.ToTable("ServiceMeasurementField");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceOption", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Description");

                    b.Property<int>("DisplayOrder");

                    b.Property<bool>("HideFromChecklist");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name");

                    b.Property<bool>("PriceByAttribute");

                    b.Property<bool>("PriceByCategory");

                    b.Property<bool>("PriceByChannel");

                    b.Property<int>("ServiceGroupId");

                    b.Property<int>("SystemMode");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("PriceByAttribute");

                    b.HasIndex("ServiceGroupId");

                    b.ToTable("ServiceOption");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceOptionField", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CustomFieldBatchType");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("SelectedValue");

                    b.Property<int>("ServiceMeasurementFieldId");

                    b.Property<int>("ServiceOptionId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceOptionId");

                    b.HasIndex("ServiceMeasurementFieldId", "ServiceOptionId", "CustomFieldBatchType")
                        .IsUnique();

                    b.ToTable("ServiceOptionField");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceOptionParameter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDirty");

                    b.Property<string>("SelectedValue");

                    b.Property<int>("ServiceOptionId");

                    b.Property<int>("ServiceParameterId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceOptionId");

                    b.HasIndex("ServiceParameterId");

                    b.ToTable("ServiceOptionParameter");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceParameter", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("DefaultValue");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ParameterType");

                    b.Property<int>("ServiceMeasurementId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceMeasurementId");

                    b.ToTable("ServiceParameter");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceParameterOverride", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CategoryId");

                    b.Property<int?>("ClientServiceLevelParameterId");

                    b.Property<bool>("IsDirty");

                    b.Property<int?>("ServiceLevelParameterId");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("Value")
                        .HasMaxLength(10);

                    b.HasKey("Id");

                    b.HasIndex("CategoryId");

                    b.HasIndex("ClientServiceLevelParameterId");

                    b.HasIndex("ServiceLevelParameterId", "ClientServiceLevelParameterId", "CategoryId")
                        .IsUnique();

                    b.ToTable("ServiceParameterOverride");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServicePricing", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime>("ActivationDate");

                    b.Property<int>("CompanyId");

                    b.Property<int>("CurrencyId");

                    b.Property<DateTime>("ExpirationDate");

                    b.Property<bool>("IsAnnual");

                    b.Property<bool>("IsDefault");

                    b.Property<bool>("IsDirty");

                    b.Property<decimal?>("PartsDiscountPercent");

                    b.Property<string>("PricingName");

                    b.Property<decimal?>("RepairDiscountPercent");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("CurrencyId");

                    b.ToTable("ServicePricing");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceTask", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("Availability");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("ServiceCode");

                    b.Property<int>("ServiceLevelId");

                    b.Property<int?>("ServiceOptionId");

                    b.Property<string>("TextValue");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceLevelId");

                    b.HasIndex("ServiceOptionId");

                    b.ToTable("ServiceTask");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceTaskPrice", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AttributeName");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsHourly");

                    b.Property<decimal?>("Price");

                    b.Property<int>("ServicePricingId");

                    b.Property<int>("ServiceTaskId");

                    b.Property<int?>("ServiceTypeId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServicePricingId");

                    b.HasIndex("ServiceTaskId");

                    b.HasIndex("ServiceTypeId");

                    b.ToTable("ServiceTaskPrice");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceTaskPriceAttribute", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AttributeValue")
                        .HasMaxLength(200);

                    b.Property<bool>("IsDirty");

                    b.Property<decimal?>("Price")
                        .HasColumnType("decimal(18,2)");

                    b.Property<int>("ServiceTaskPriceId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceTaskPriceId", "AttributeValue")
                        .IsUnique()
                        .HasName("IX_UniqueTaskPriceAttribute");

                    b.ToTable("ServiceTaskPriceAttribute");
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceType", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CategoryId");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ServiceGroupId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CategoryId");

                    b.HasIndex("ServiceGroupId");

                    b.ToTable("ServiceType");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.EmployeeToolSelection", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("AssetId");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int>("EmployeeId");

                    b.Property<bool>("IsAuxiliaryTool");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<bool>("IsPrimaryTool");

                    b.Property<int?>("ParameterId");

                    b.Property<DateTime?>("SelectionDate");

                    b.Property<int>("SelectionScope");

                    b.Property<int?>("ServiceOrderId");

                    b.Property<string>("SessionToken");

                    b.Property<int>("ToolId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("AssetId");

                    b.HasIndex("EmployeeId");

                    b.HasIndex("ParameterId");

                    b.HasIndex("SelectionScope");

                    b.HasIndex("ServiceOrderId");

                    b.HasIndex("ToolId", "EmployeeId", "ParameterId", "IsPrimaryTool")
                        .IsUnique();

                    b.ToTable("EmployeeToolSelection");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.Measurement", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AccuracyClass")
                        .HasMaxLength(100);

                    b.Property<double?>("CMC");

                    b.Property<double?>("CV");

                    b.Property<double?>("CalculatedUncertainty")
                        .HasColumnName("CalculatedUncertanty");

                    b.Property<int?>("Channel");

                    b.Property<DateTime>("CreatedOnUtc");

                    b.Property<byte[]>("DataVersion");

                    b.Property<double?>("Delta");

                    b.Property<string>("DisplayUncertainty");

                    b.Property<double?>("Error");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<double?>("LabMU");

                    b.Property<bool>("LockUncertaintyBudget");

                    b.Property<double?>("MU");

                    b.Property<double?>("MaxValue");

                    b.Property<double?>("Mean");

                    b.Property<int?>("MeasurementAdditionalToolId");

                    b.Property<int>("MeasurementBatchId");

                    b.Property<int?>("MeasurementConditionId");

                    b.Property<int>("MeasurementPointId");

                    b.Property<int?>("MeasurementToolId");

                    b.Property<double?>("MinValue");

                    b.Property<double?>("Range");

                    b.Property<int>("Result");

                    b.Property<double?>("SD");

                    b.Property<int>("ServiceOrderItemId");

                    b.Property<double?>("TAR");

                    b.Property<double?>("TUR");

                    b.Property<int?>("UncertaintyBudgetId");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("UpdatedBy");

                    b.Property<int?>("UpdatedById");

                    b.Property<DateTime?>("UpdatedOn");

                    b.Property<DateTime>("UpdatedOnUtc");

                    b.Property<string>("Values");

                    b.HasKey("Id");

                    b.HasIndex("Channel");

                    b.HasIndex("MeasurementAdditionalToolId");

                    b.HasIndex("MeasurementBatchId");

                    b.HasIndex("MeasurementConditionId");

                    b.HasIndex("MeasurementPointId");

                    b.HasIndex("MeasurementToolId");

                    b.HasIndex("ServiceOrderItemId");

                    b.HasIndex("UncertaintyBudgetId");

                    b.HasIndex("UpdatedById");

                    b.ToTable("Measurement");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementBatch", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("BatchResult");

                    b.Property<int>("BatchType");

                    b.Property<int?>("CommencedById");

                    b.Property<byte[]>("DataVersion");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<int>("ServiceOrderItemId");

                    b.Property<string>("StandardGroup");

                    b.Property<int?>("StandardId");

                    b.Property<string>("StandardSubtitle");

                    b.Property<string>("StandardTitle");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("BatchType")
                        .HasName("IX_BatchType");

                    b.HasIndex("CommencedById");

                    b.HasIndex("ServiceOrderItemId");

                    b.ToTable("MeasurementBatch");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementCondition", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("DataVersion");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<bool>("IsSandbox");

                    b.Property<DateTime?>("LastModifiedOnUtc");

                    b.Property<int>("ServiceOrderItemId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("IsSandbox")
                        .HasName("IX_IsSandbox");

                    b.HasIndex("ServiceOrderItemId");

                    b.ToTable("MeasurementCondition");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementConditionFactor", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("DataVersion");

                    b.Property<int>("FactorId");

                    b.Property<string>("FactorName")
                        .HasMaxLength(100);

                    b.Property<string>("FactorUom")
                        .HasMaxLength(20);

                    b.Property<decimal?>("FactorValue")
                        .HasColumnType("decimal(12,5)");

                    b.Property<bool>("IsCalculated");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<DateTime?>("LastModifiedOnUtc");

                    b.Property<int>("MeasurementConditionId");

                    b.Property<Guid>("UniqueId");

                    b.Property<DateTime>("UpdatedOnUtc");

                    b.Property<decimal?>("ValidRangeMax")
                        .HasColumnType("decimal(12,5)");

                    b.Property<decimal?>("ValidRangeMin")
                        .HasColumnType("decimal(12,5)");

                    b.Property<string>("ValidUom")
                        .HasMaxLength(100);

                    b.HasKey("Id");

                    b.HasIndex("MeasurementConditionId", "FactorId")
                        .HasName("IX_FactorIdConditionId");

                    b.ToTable("MeasurementConditionFactor");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementField", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("DataVersion");

                    b.Property<string>("DefaultValue")
                        .HasMaxLength(100);

                    b.Property<int>("DisplayOrder");

                    b.Property<string>("FieldId");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<bool>("IsRequired");

                    b.Property<bool>("LineBreakAfter");

                    b.Property<string>("LinkedAttribute");

                    b.Property<int>("MeasurementSetId");

                    b.Property<string>("Name")
                        .HasMaxLength(100);

                    b.Property<string>("OriginalValue");

                    b.Property<int>("Type");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("ValidValues")
                        .HasMaxLength(200);

                    b.Property<string>("Value");

                    b.Property<int>("Visibility");

                    b.Property<int>("Width");

                    b.HasKey("Id");

                    b.HasIndex("MeasurementSetId");

                    b.ToTable("MeasurementField");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementPoint", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<decimal?>("BaseValue");

                    b.Property<int>("ChannelCount");

                    b.Property<int>("ChannelsType");

                    b.Property<decimal?>("ConversionMultiplier");

                    b.Property<byte[]>("DataVersion");

                    b.Property<string>("DisplayFormat");

                    b.Property<int>("DisplayOrder");

                    b.Property<decimal?>("ExpectedValue")
                        .HasColumnType("decimal(18,6)");

                    b.Property<bool>("HideFromCertificate");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsForeign");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<bool>("IsMultiTolerance")
                        .HasColumnName("IsMultiTolerance");

                    b.Property<bool>("IsToolRangesAvailable");

                    b.Property<string>("MeasurementNotTakenReason");

                    b.Property<int?>("MeasurementNotTakenResult");

                    b.Property<int>("MeasurementSetId");

                    b.Property<string>("MuParameters");

                    b.Property<decimal?>("Nominal")
                        .HasColumnType("decimal(18,6)");

                    b.Property<int>("ParameterId");

                    b.Property<string>("ParameterName");

                    b.Property<decimal?>("Precision");

                    b.Property<int>("PrecisionType");

                    b.Property<decimal?>("RangeMax")
                        .HasColumnType("decimal(18,6)");

                    b.Property<decimal?>("RangeMin")
                        .HasColumnType("decimal(18,6)");

                    b.Property<int>("Readings");

                    b.Property<decimal?>("Resolution")
                        .HasColumnType("decimal(18,6)");

                    b.Property<decimal>("ResolutionCount");

                    b.Property<string>("SpecificationName");

                    b.Property<decimal?>("TestValue");

                    b.Property<decimal?>("ToleranceMaximum");

                    b.Property<decimal?>("ToleranceMinimum");

                    b.Property<int>("ToleranceType");

                    b.Property<decimal?>("ToolPrecision");

                    b.Property<int?>("ToolRangeId");

                    b.Property<decimal?>("ToolRangeMax")
                        .HasColumnType("decimal(18,6)");

                    b.Property<decimal?>("ToolRangeMin")
                        .HasColumnType("decimal(18,6)");

                    b.Property<bool>("ToolRangeSelected");

                    b.Property<decimal?>("ToolResolution");

                    b.Property<decimal>("ToolResolutionCount");

                    b.Property<decimal?>("ToolToleranceMax");

                    b.Property<decimal?>("ToolToleranceMin");

                    b.Property<int>("ToolToleranceType");

                    b.Property<decimal?>("ToolUncertainty");

                    b.Property<int>("TransformationType");

                    b.Property<int?>("UncertaintyBudgetId");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("UnitOfMeasure");

                    b.Property<bool>("UseErrorCorrection");

                    b.HasKey("Id");

                    b.HasIndex("HideFromCertificate")
                        .HasName("IX_HideFromCertificate");

                    b.HasIndex("MeasurementNotTakenReason")
                        .HasName("IX_MeasurementNotTakenResult");

                    b.HasIndex("MeasurementSetId");

                    b.HasIndex("ParameterId");

                    b.HasIndex("ToolRangeId");

                    b.ToTable("MeasurementPoint");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementPointTolerance", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AccuracyClass")
                        .HasMaxLength(100);

                    b.Property<DateTime>("CreatedOnUtc");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int>("EvaluationOrder");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<decimal?>("Maximum");

                    b.Property<int>("MeasurementPointId");

                    b.Property<decimal?>("Minimum");

                    b.Property<decimal?>("Precision");

                    b.Property<decimal>("ResolutionCount");

                    b.Property<Guid>("UniqueId");

                    b.Property<DateTime>("UpdatedOnUtc");

                    b.HasKey("Id");

                    b.HasIndex("MeasurementPointId");

                    b.ToTable("MeasurementPointTolerance");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementSet", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<decimal?>("AcceptableCv");

                    b.Property<decimal?>("AcceptableError");

                    b.Property<decimal?>("AcceptableMax");

                    b.Property<decimal?>("AcceptableMin");

                    b.Property<decimal?>("AcceptableTar");

                    b.Property<decimal?>("AcceptableTur");

                    b.Property<int?>("AcclimationTime");

                    b.Property<decimal?>("AdjustmentThreshold");

                    b.Property<bool>("AllowCustomFieldPassFail");

                    b.Property<bool>("AllowManualPassFail");

                    b.Property<string>("Color");

                    b.Property<int?>("ConversionLogic");

                    b.Property<int>("CustomFieldResult");

                    b.Property<string>("CustomFieldsDescription");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int?>("DecimalPlaces");

                    b.Property<int>("DecimalPlacesLogic");

                    b.Property<string>("DecimalPlacesValue");

                    b.Property<int?>("DefaultParameterId");

                    b.Property<bool>("DeltaInSpec");

                    b.Property<bool>("DisplayAmbiguousPassFail");

                    b.Property<bool>("DisplayCmc");

                    b.Property<bool>("DisplayCv");

                    b.Property<bool>("DisplayDelta");

                    b.Property<bool>("DisplayMax");

                    b.Property<bool>("DisplayMean");

                    b.Property<bool>("DisplayMeasurementError");

                    b.Property<bool>("DisplayMin");

                    b.Property<bool>("DisplayMu");

                    b.Property<int>("DisplayOrder");

                    b.Property<bool>("DisplayRange");

                    b.Property<bool>("DisplaySd");

                    b.Property<bool>("DisplayTar");

                    b.Property<bool>("DisplayTol");

                    b.Property<bool>("DisplayTur");

                    b.Property<int>("EnvironmentMask");

                    b.Property<int?>("FileContainerId");

                    b.Property<int?>("GuardBandLogic");

                    b.Property<bool>("IsAccredited");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<bool>("IsManualEntryProhibited");

                    b.Property<bool>("IsPrimaryToolEnabled");

                    b.Property<bool>("IsReagentEnabled");

                    b.Property<bool>("IsSecondaryToolEnabled");

                    b.Property<bool>("MeanInSpec");

                    b.Property<int>("MeasurementBatchId");

                    b.Property<string>("MeasurementName")
                        .HasMaxLength(200);

                    b.Property<bool>("RangeInSpec");

                    b.Property<int>("ReadingEntryLogic");

                    b.Property<bool>("RequireAdjustment");

                    b.Property<bool>("SdInSpec");

                    b.Property<int?>("SignificantFigures");

                    b.Property<decimal?>("SignificantOot");

                    b.Property<int?>("TechniqueId");

                    b.Property<int>("ToolTypeId");

                    b.Property<Guid>("UniqueId");

                    b.Property<bool>("UseExpectedValue");

                    b.HasKey("Id");

                    b.HasIndex("DecimalPlacesLogic")
                        .HasName("IX_DecimalPlacesLogic");

                    b.HasIndex("DefaultParameterId");

                    b.HasIndex("MeasurementBatchId");

                    b.HasIndex("MeasurementName")
                        .HasName("IX_MeasurementName");

                    b.HasIndex("TechniqueId");

                    b.HasIndex("ToolTypeId");

                    b.ToTable("MeasurementSet");
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementTool", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AssetTag");

                    b.Property<string>("AssetUser");

                    b.Property<string>("CalibratedBy");

                    b.Property<string>("CertificateNumber");

                    b.Property<byte[]>("DataVersion");

                    b.Property<bool>("IsAuxiliary");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<DateTime?>("LastServiceDate");

                    b.Property<string>("Manufacturer");

                    b.Property<string>("ManufacturerPartNumber");

                    b.Property<DateTime?>("NextServiceDate");

                    b.Property<string>("SerialNumber");

                    b.Property<int>("ServiceOrderItemId");

                    b.Property<string>("ToolDescription");

                    b.Property<int?>("ToolId");

                    b.Property<string>("ToolLocation");

                    b.Property<string>("ToolName");

                    b.Property<string>("ToolRoom");

                    b.Property<string>("ToolSite");

                    b.Property<string>("ToolStation");

                    b.Property<string>("ToolTypeName");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceOrderItemId");

                    b.HasIndex("ToolId")
                        .HasName("IX_ToolId");

                    b.ToTable("MeasurementTool");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.OfflineOrderNumber", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("OrderNumber");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("OfflineOrderNumber");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceCharge", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<string>("Description")
                        .HasMaxLength(2000);

                    b.Property<decimal>("EstimatedUnits");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name")
                        .HasMaxLength(100);

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("UnitName")
                        .HasMaxLength(50);

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("Name");

                    b.ToTable("ServiceCharge");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceChargePrice", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<decimal>("FixedCharge")
                        .HasColumnType("money");

                    b.Property<int>("FreeUnits");

                    b.Property<bool>("IsDirty");

                    b.Property<decimal>("PerUnitCharge")
                        .HasColumnType("money");

                    b.Property<int>("ServiceChargeId");

                    b.Property<int>("ServicePricingId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServicePricingId");

                    b.HasIndex("ServiceChargeId", "ServicePricingId")
                        .IsUnique()
                        .HasName("IX_UniqueServiceChargePricing");

                    b.ToTable("ServiceChargePrice");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceContract", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("AutoRenew");

                    b.Property<DateTime?>("BeginDate");

                    b.Property<string>("CarrierAccount");

                    b.Property<int>("ClientId");

                    b.Property<byte[]>("DataVersion");

                    b.Property<string>("ElectronicCheck");

                    b.Property<DateTime?>("EndDate");

                    b.Property<int>("GracePeriod");

                    b.Property<decimal>("InterestRate");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocalPickup");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<bool>("IsTaxExempt");

                    b.Property<decimal?>("POBalance");

                    b.Property<string>("PONumber")
                        .HasMaxLength(100);

                    b.Property<decimal?>("PartsDiscount");

                    b.Property<int>("PaymentOption");

                    b.Property<int>("ProviderSiteId");

                    b.Property<string>("RenewalInterval");

                    b.Property<decimal?>("RepairsDiscount");

                    b.Property<decimal?>("ServiceDiscount");

                    b.Property<int>("Status");

                    b.Property<string>("Title")
                        .HasMaxLength(100);

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.ToTable("ServiceContract");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrder", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("AcceptedById");

                    b.Property<DateTime?>("AcceptedOn");

                    b.Property<string>("AccountNumber");

                    b.Property<int?>("ApprovedById");

                    b.Property<DateTime?>("ApprovedOn");

                    b.Property<int?>("BillingAddressId");

                    b.Property<DateTime?>("BusinessFromTime");

                    b.Property<DateTime?>("BusinessToTime");

                    b.Property<int?>("CancelledById");

                    b.Property<DateTime?>("CancelledOn");

                    b.Property<byte[]>("ClientSignature");

                    b.Property<DateTime?>("ClientSignedOn");

                    b.Property<int?>("ClientSiteId");

                    b.Property<int?>("CompletedById");

                    b.Property<DateTime?>("CompletedOn");

                    b.Property<int>("CreatedById");

                    b.Property<DateTime>("CreatedOn");

                    b.Property<DateTime>("CreatedOnUtc");

                    b.Property<int>("CurrencyId");

                    b.Property<string>("CustomOrderNumber");

                    b.Property<byte[]>("DataVersion");

                    b.Property<DateTime?>("DeadlineDate");

                    b.Property<int?>("DeliveredById");

                    b.Property<DateTime?>("DeliveredOn");

                    b.Property<DateTime?>("DesiredDate");

                    b.Property<bool>("DiscountWithoutOptions");

                    b.Property<decimal?>("EffectiveTaxRate")
                        .HasColumnType("decimal(10,6)");

                    b.Property<decimal?>("GrandTotal");

                    b.Property<Guid>("Guid");

                    b.Property<string>("Instructions");

                    b.Property<bool>("Internal");

                    b.Property<int?>("InvoicedById");

                    b.Property<DateTime?>("InvoicedOn");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<bool>("IsTaxExempt")
                        .HasColumnName("CustomerTaxExcempt");

                    b.Property<string>("LastUpdatedBy");

                    b.Property<DateTime>("LastUpdatedOn");

                    b.Property<decimal?>("LateFee");

                    b.Property<decimal?>("LateFeeBackup");

                    b.Property<bool>("LateFeeOverride");

                    b.Property<string>("LegacyOrderNumber");

                    b.Property<int>("OrderStatus");

                    b.Property<int?>("OwnerDepartmentId");

                    b.Property<int?>("OwnerId");

                    b.Property<string>("PONumber");

                    b.Property<decimal?>("PaidAmount");

                    b.Property<int?>("PaidById");

                    b.Property<DateTime?>("PaidOn");

                    b.Property<int?>("ParentOrderId");

                    b.Property<decimal>("PartsDiscountTotal")
                        .HasColumnType("decimal(12,4)");

                    b.Property<decimal?>("PartsTotal");

                    b.Property<decimal?>("PartsTotalBeforeDiscount");

                    b.Property<int>("PaymentOption");

                    b.Property<int>("PaymentStatus");

                    b.Property<decimal?>("PrepaidCredit");

                    b.Property<bool>("PrintPartReparis");

                    b.Property<bool>("PrintSeparateMeasurement");

                    b.Property<bool>("PrintServiceComment");

                    b.Property<int>("ProcessDateOption");

                    b.Property<int?>("ProviderInvoiceDefinitionId");

                    b.Property<int?>("ProviderPackingListDefinitionId");

                    b.Property<int?>("QualityControlById");

                    b.Property<DateTime?>("QualityControlOn");

                    b.Property<decimal?>("RemainingBalance");

                    b.Property<decimal?>("RepairsTotal");

                    b.Property<string>("ReturnAccount");

                    b.Property<string>("SecondaryPo");

                    b.Property<int?>("ServiceContractId");

                    b.Property<decimal?>("ServiceDiscount");

                    b.Property<string>("ServiceNotes");

                    b.Property<int>("ServiceOrderNumber");

                    b.Property<string>("ServicePrivateComments");

                    b.Property<int?>("ServiceScheduleSegmentId");

                    b.Property<decimal?>("ServiceTotal");

                    b.Property<int>("ShipmentStatus");

                    b.Property<int?>("ShippedById");

                    b.Property<DateTime?>("ShippedOn");

                    b.Property<int?>("ShippingAddressId");

                    b.Property<decimal?>("ShippingFee");

                    b.Property<decimal?>("ShippingFeeBackup");

                    b.Property<bool>("ShippingFeeOverride");

                    b.Property<string>("ShippingMethod");

                    b.Property<int>("ShippingOption");

                    b.Property<int?>("SignOffById");

                    b.Property<DateTime?>("SignOffOn");

                    b.Property<string>("SiteAccessNotes");

                    b.Property<DateTime?>("SubmitedOn");

                    b.Property<decimal?>("TaxAmount")
                        .HasColumnType("decimal(12,4)");

                    b.Property<bool>("TaxOnPreDiscountPrice");

                    b.Property<string>("TrackingNumber");

                    b.Property<decimal?>("TradeInCredit");

                    b.Property<decimal?>("TravelCharge");

                    b.Property<Guid>("UniqueId");

                    b.Property<int?>("VendorId");

                    b.Property<int?>("VendorSignOffById");

                    b.Property<DateTime?>("VendorSignOffOn");

                    b.Property<byte[]>("VendorSignature");

                    b.Property<DateTime?>("VendorSignedOn");

                    b.Property<int?>("VendorSiteId");

                    b.HasKey("Id");

                    b.HasIndex("AcceptedById");

                    b.HasIndex("ApprovedById");

                    b.HasIndex("BillingAddressId");

                    b.HasIndex("CancelledById");

                    b.HasIndex("ClientSiteId");

                    b.HasIndex("CompletedById");

                    b.HasIndex("CreatedById");

                    b.HasIndex("CurrencyId");

                    b.HasIndex("DeliveredById");

                    b.HasIndex("Internal");

                    b.HasIndex("InvoicedById");

                    b.HasIndex("OrderStatus");

                    b.HasIndex("OwnerDepartmentId");

                    b.HasIndex("OwnerId");

                    b.HasIndex("PaidById");

                    b.HasIndex("PaymentStatus");

                    b.HasIndex("ProviderInvoiceDefinitionId");

                    b.HasIndex("ProviderPackingListDefinitionId");

                    b.HasIndex("QualityControlById");

                    b.HasIndex("ServiceContractId");

                    b.HasIndex("ServiceScheduleSegmentId");

                    b.HasIndex("ShipmentStatus");

                    b.HasIndex("ShippedById");

                    b.HasIndex("ShippingAddressId");

                    b.HasIndex("ShippingOption");

                    b.HasIndex("SignOffById");

                    b.HasIndex("VendorId");

                    b.HasIndex("VendorSignOffById");

                    b.HasIndex("VendorSiteId");

                    b.ToTable("ServiceOrder");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderAssignment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("DepartmentId");

                    b.Property<int>("EmployeeId");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ServiceOrderId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("DepartmentId");

                    b.HasIndex("EmployeeId");

                    b.HasIndex("ServiceOrderId", "EmployeeId", "DepartmentId")
                        .IsUnique()
                        .HasName("IX_UniqueAssignment");

                    b.ToTable("ServiceOrderAssignment");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderItem", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("AsFoundCheck");

                    b.Property<int?>("AsFoundResult");

                    b.Property<int?>("AsFoundStandardGroupId");

                    b.Property<int?>("AsLeftCheck");

                    b.Property<int?>("AsLeftResult");

                    b.Property<int?>("AsLeftStandardGroupId");

                    b.Property<int>("AssetServiceRecordId");

                    b.Property<int?>("CertificateProviderReportDefinitionId");

                    b.Property<int?>("ChannelCount");

                    b.Property<int?>("CheckedById");

                    b.Property<string>("CheckedByName");

                    b.Property<DateTime?>("CheckedOn");

                    b.Property<string>("ClientNotes");

                    b.Property<int?>("CompletedById");

                    b.Property<string>("CompletedByName");

                    b.Property<DateTime?>("CompletedOn");

                    b.Property<string>("CustomWorkStatus")
                        .HasMaxLength(100);

                    b.Property<byte[]>("DataVersion");

                    b.Property<string>("DocumentNumber");

                    b.Property<string>("DocumentNumberValues");

                    b.Property<string>("DocumentSection");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLimited");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<int?>("LabelProviderReportDefinitionId");

                    b.Property<DateTime?>("NextServiceDate");

                    b.Property<string>("NextServiceLevel")
                        .HasMaxLength(100);

                    b.Property<string>("NextServiceLevelCode")
                        .HasMaxLength(5);

                    b.Property<int?>("OrderItemNumber");

                    b.Property<int?>("OriginalOrderItemId");

                    b.Property<bool>("OverridePartsTotal");

                    b.Property<bool>("OverrideRepairsTotal");

                    b.Property<bool>("OverrideServiceTotal");

                    b.Property<decimal?>("PartsTotal");

                    b.Property<decimal?>("PartsTotalBeforeDiscount");

                    b.Property<string>("PrivateComments");

                    b.Property<int?>("ReceivedById");

                    b.Property<DateTime?>("ReceivedOn");

                    b.Property<decimal?>("RepairsTotal");

                    b.Property<int>("ResultStatus");

                    b.Property<string>("ServiceComments");

                    b.Property<DateTime?>("ServiceDate");

                    b.Property<int?>("ServiceGroupId");

                    b.Property<string>("ServiceLevel");

                    b.Property<string>("ServiceLevelCode")
                        .HasMaxLength(5);

                    b.Property<string>("ServiceName");

                    b.Property<int>("ServiceOrderId");

                    b.Property<decimal?>("ServiceTotal");

                    b.Property<string>("ServiceType");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("UpdatedBy");

                    b.Property<int?>("UpdatedById");

                    b.Property<int>("WorkStatus");

                    b.HasKey("Id");

                    b.HasIndex("AssetServiceRecordId");

                    b.HasIndex("IsDeleted");

                    b.HasIndex("OriginalOrderItemId");

                    b.HasIndex("ServiceOrderId");

                    b.HasIndex("WorkStatus");

                    b.ToTable("ServiceOrderItem");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderItemField", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("DataVersion");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(150);

                    b.Property<int>("ServiceOrderItemTaskId");

                    b.Property<string>("Template");

                    b.Property<int>("Type");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("Value");

                    b.HasKey("Id");

                    b.HasIndex("ServiceOrderItemTaskId");

                    b.ToTable("ServiceOrderItemField");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderItemPart", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime?>("ChargeDate");

                    b.Property<string>("CreatedBy");

                    b.Property<int?>("CreatedById");

                    b.Property<byte[]>("DataVersion");

                    b.Property<decimal?>("DeliveryCharge");

                    b.Property<string>("Description");

                    b.Property<decimal?>("Discount")
                        .HasColumnType("decimal(5,2)");

                    b.Property<int?>("FreeQuantity");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsHourlyPricing");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<bool>("IsTaxable");

                    b.Property<string>("Name");

                    b.Property<decimal>("Price")
                        .HasColumnType("decimal(12,2)");

                    b.Property<decimal?>("Quantity");

                    b.Property<int>("ServiceOrderId");

                    b.Property<int?>("ServiceOrderItemId");

                    b.Property<decimal?>("TimeSpentInMinutes");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("UnitName");

                    b.Property<string>("UpdatedBy");

                    b.Property<int?>("UpdatedById");

                    b.HasKey("Id");

                    b.HasIndex("ServiceOrderId");

                    b.HasIndex("ServiceOrderItemId");

                    b.ToTable("ServiceOrderItemPart");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderItemTask", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AsFoundDetails");

                    b.Property<string>("AsLeftDetails");

                    b.Property<int>("Availability");

                    b.Property<bool?>("ChecklistPassFail");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int>("DisplayOrder");

                    b.Property<bool>("HideFromChecklist");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsHourly");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<bool>("Override");

                    b.Property<decimal?>("Price");

                    b.Property<decimal?>("ServiceCharge");

                    b.Property<int>("ServiceOrderItemId");

                    b.Property<int?>("ServiceTaskId");

                    b.Property<string>("TaskName");

                    b.Property<string>("TextValue");

                    b.Property<decimal?>("TimeSpent");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("UpdatedBy");

                    b.HasKey("Id");

                    b.HasIndex("ServiceOrderItemId");

                    b.HasIndex("ServiceTaskId");

                    b.ToTable("ServiceOrderItemTask");
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderTask", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<byte[]>("DataVersion");

                    b.Property<DateTime?>("FinishTime");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsHourly");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<decimal?>("Price");

                    b.Property<int>("ServiceOrderId");

                    b.Property<DateTime?>("StartTime");

                    b.Property<string>("TaskDetails");

                    b.Property<string>("TaskName");

                    b.Property<int>("TaskOrder");

                    b.Property<decimal>("TimeSpent")
                        .HasColumnType("decimal(18,10)");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceOrderId");

                    b.ToTable("ServiceOrderTask");
                });

            modelBuilder.Entity("Sydabex.Entities.Price.Currency", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Culture")
                        .HasMaxLength(11);

                    b.Property<bool>("IsDirty");

                    b.Property<string>("IsoSymbol")
                        .HasMaxLength(5);

                    b.Property<string>("Name")
                        .HasMaxLength(100);

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("IsoSymbol");

                    b.ToTable("Currency");
                });

            modelBuilder.Entity("Sydabex.Entities.Products.Attribute", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("CompanyId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("Name", "CompanyId")
                        .IsUnique();

                    b.ToTable("Attribute");
                });

            modelBuilder.Entity("Sydabex.Entities.Products.Manufacturer", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("CompanyId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(400);

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("Name");

                    b.ToTable("Manufacturer");
                });

            modelBuilder.Entity("Sydabex.Entities.Products.Product", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("CategoryId");

                    b.Property<string>("FullDescription");

                    b.Property<bool>("HasImage");

                    b.Property<bool>("HasManual");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsDiscontinued");

                    b.Property<bool>("IsGeneric");

                    b.Property<int?>("ManufacturerId");

                    b.Property<string>("ManufacturerPartNumber")
                        .HasMaxLength(400);

                    b.Property<DateTime?>("ModifiedOnUtc");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(450);

                    b.Property<int?>("ParentGroupedProductId");

                    b.Property<int>("ProductTypeId");

                    b.Property<string>("ShortDescription");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CategoryId");

                    b.HasIndex("ManufacturerId");

                    b.HasIndex("Name");

                    b.ToTable("Product");
                });

            modelBuilder.Entity("Sydabex.Entities.Products.ProductAttribute", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AttributeId");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ProductId");

                    b.Property<Guid>("UniqueId");

                    b.Property<string>("Value");

                    b.HasKey("Id");

                    b.HasIndex("AttributeId");

                    b.HasIndex("ProductId", "AttributeId")
                        .IsUnique();

                    b.ToTable("ProductAttribute");
                });

            modelBuilder.Entity("Sydabex.Entities.Products.ProductPart", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<string>("DisplayName");

                    b.Property<string>("DisplayPartNumber");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ProductId");

                    b.Property<int>("QuantityOnHand");

                    b.Property<string>("SupplierInformation");

                    b.Property<Guid>("UniqueId");

                    b.Property<decimal?>("UnitSalePrice");

                    b.HasKey("Id");

                    b.HasIndex("ProductId");

                    b.HasIndex("CompanyId", "ProductId")
                        .IsUnique()
                        .HasName("IX_UniqueProductCompany");

                    b.ToTable("ProductPart");
                });

            modelBuilder.Entity("Sydabex.Entities.Products.ProductPartCompatability", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CategoryId");

                    b.Property<bool>("IsDirty");

                    b.Property<int?>("ManufacturerId");

                    b.Property<int?>("ProductId");

                    b.Property<int>("ProductPartId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CategoryId");

                    b.HasIndex("ManufacturerId");

                    b.HasIndex("ProductId");

                    b.HasIndex("ProductPartId", "CategoryId", "ManufacturerId", "ProductId")
                        .IsUnique()
                        .HasName("IX_ProductPartCompatability");

                    b.ToTable("ProductPartCompatability");
                });

            modelBuilder.Entity("Sydabex.Entities.Schedules.AssetServiceSchedule", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AssetId");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int?>("InitialSegmentId");

                    b.Property<DateTime?>("InitialServiceDate");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ServiceScheduleId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceScheduleId");

                    b.ToTable("AssetServiceSchedule");
                });

            modelBuilder.Entity("Sydabex.Entities.Schedules.ServiceSchedule", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("ClientVendorId");

                    b.Property<int>("CompanyId");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("ScheduleName");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("ServiceSchedule");
                });

            modelBuilder.Entity("Sydabex.Entities.Schedules.ServiceScheduleOption", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ServiceOptionId");

                    b.Property<int>("ServiceScheduleSegmentId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ServiceOptionId");

                    b.HasIndex("ServiceScheduleSegmentId");

                    b.ToTable("ServiceScheduleOption");
                });

            modelBuilder.Entity("Sydabex.Entities.Schedules.ServiceScheduleSegment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AdvanceRecallPeriod");

                    b.Property<int?>("AsFoundStandardGroupId");

                    b.Property<int?>("AsLeftStandardGroupId");

                    b.Property<int?>("ClientVendorId");

                    b.Property<int>("DaysAfterDue");

                    b.Property<int>("DaysBeforeDue");

                    b.Property<int?>("DepartmentEmployeeId");

                    b.Property<int?>("DepartmentId");

                    b.Property<int?>("DisplayOrder");

                    b.Property<string>("DocumentNumber");

                    b.Property<string>("DocumentSection");

                    b.Property<int>("IntervalCycle");

                    b.Property<int>("IntervalLength");

                    b.Property<bool>("IsDeleted");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("LockedByVendor");

                    b.Property<int>("OnDay");

                    b.Property<int?>("OnFailSegmentId");

                    b.Property<int>("OnMonth");

                    b.Property<int?>("OnSegmentId");

                    b.Property<int>("OnWeekDays");

                    b.Property<int>("PastDueGracePeriod");

                    b.Property<string>("SegmentName");

                    b.Property<int?>("ServiceGroupId");

                    b.Property<int>("ServiceInterval");

                    b.Property<int?>("ServiceLevelId");

                    b.Property<string>("ServiceNotes");

                    b.Property<int>("ServiceScheduleId");

                    b.Property<string>("TaskNotes");

                    b.Property<Guid>("UniqueId");

                    b.Property<int>("UsePeriodInReports");

                    b.Property<int>("WeekdayOfMonth");

                    b.HasKey("Id");

                    b.HasIndex("ServiceScheduleId");

                    b.ToTable("ServiceScheduleSegment");
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.Environment", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<Guid>("EnvironmentId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("RoomNumber");

                    b.Property<int>("SiteId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("SiteId");

                    b.ToTable("Environment");
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.EnvironmentFactor", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("EnvironmentId");

                    b.Property<int?>("ExpirationDays");

                    b.Property<int?>("ExpirationHours");

                    b.Property<int?>("ExpirationMinutes");

                    b.Property<int>("FactorId");

                    b.Property<string>("FactorName")
                        .HasMaxLength(100);

                    b.Property<string>("FactorUom")
                        .HasMaxLength(20);

                    b.Property<decimal?>("FactorValue")
                        .HasColumnType("decimal(12,5)");

                    b.Property<bool>("IsCalculated");

                    b.Property<bool>("IsDirty");

                    b.Property<int?>("StationId");

                    b.Property<DateTime?>("ToolCalibrationDue");

                    b.Property<string>("ToolName");

                    b.Property<string>("ToolSerialNumber");

                    b.Property<string>("ToolTag");

                    b.Property<int?>("ToolTypeId");

                    b.Property<Guid>("UniqueId");

                    b.Property<DateTime>("UpdatedOnUtc");

                    b.Property<decimal?>("ValidRangeMax")
                        .HasColumnType("decimal(12,5)");

                    b.Property<decimal?>("ValidRangeMin")
                        .HasColumnType("decimal(12,5)");

                    b.Property<string>("ValidUom")
                        .HasMaxLength(100);

                    b.Property<decimal?>("WarningRangeMax");

                    b.Property<decimal?>("WarningRangeMin");

                    b.HasKey("Id");

                    b.HasIndex("StationId");

                    b.HasIndex("ToolTypeId");

                    b.HasIndex("EnvironmentId", "StationId", "FactorId")
                        .IsUnique()
                        .HasName("IX_UniqueMultipleColumns");

                    b.ToTable("EnvironmentFactor");
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.Site", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("BillingAddressId");

                    b.Property<bool>("BillingInherited");

                    b.Property<int>("CompanyId");

                    b.Property<int?>("EmployeeId");

                    b.Property<string>("FederalNumber");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsInventoryStorage");

                    b.Property<bool>("IsProduction");

                    b.Property<bool>("IsScienceFacility");

                    b.Property<bool>("IsServiceCenter");

                    b.Property<int?>("ShippingAddressId");

                    b.Property<bool>("ShippingInherited");

                    b.Property<string>("SiteName")
                        .IsRequired()
                        .HasMaxLength(200);

                    b.Property<string>("TimeZoneId");

                    b.Property<int>("TimeZoneOffsetMinutes");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("BillingAddressId");

                    b.HasIndex("CompanyId");

                    b.HasIndex("EmployeeId");

                    b.HasIndex("ShippingAddressId");

                    b.HasIndex("SiteName");

                    b.ToTable("Site");
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.Station", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Description");

                    b.Property<int>("EnvironmentId");

                    b.Property<bool>("IsDirty");

                    b.Property<string>("StationName");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("EnvironmentId");

                    b.ToTable("Station");
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.UncertaintyBudget", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime?>("ActivationDate");

                    b.Property<string>("BudgetName");

                    b.Property<string>("Comments");

                    b.Property<int>("CompanyId");

                    b.Property<decimal?>("Confidence")
                        .HasColumnType("decimal(18,12)");

                    b.Property<decimal?>("CoverageFactor")
                        .HasColumnType("decimal(18,4)");

                    b.Property<int>("CoverageFactorDistribution");

                    b.Property<int>("DegreesOfFreedom");

                    b.Property<DateTime?>("ExpirationDate");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ParameterId");

                    b.Property<int>("SignificantDigits");

                    b.Property<int?>("SiteId");

                    b.Property<int?>("TechniqueId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("ParameterId");

                    b.HasIndex("SiteId");

                    b.HasIndex("TechniqueId");

                    b.ToTable("UncertaintyBudget");
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.UncertaintyComponent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("ComponentComments");

                    b.Property<string>("ComponentName");

                    b.Property<double>("Confidence");

                    b.Property<int>("DegreesOfFreedom");

                    b.Property<int>("DisplayOrder");

                    b.Property<double>("Divisor");

                    b.Property<int>("EvaluationType");

                    b.Property<string>("InfluenceList");

                    b.Property<int?>("InfluenceQuantityId");

                    b.Property<int?>("InfluenceQuantitySource");

                    b.Property<string>("InfluenceQuantitySourceName");

                    b.Property<int?>("InfluenceType");

                    b.Property<int?>("InfluenceUnitsId");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsInfluenceQuantityKnown");

                    b.Property<int>("MeasuredValueType");

                    b.Property<string>("ParameterName");

                    b.Property<string>("ParameterPointName");

                    b.Property<int?>("ParameterSource");

                    b.Property<int>("ProbabilityDistribution");

                    b.Property<double>("SensitivityCoefficient");

                    b.Property<bool>("UncertaintyBasedOnParameter");

                    b.Property<int>("UncertaintyBudgetId");

                    b.Property<int>("UncertaintyRepresentation");

                    b.Property<bool>("UncertaintyVaryOnInfluenceQuantity");

                    b.Property<bool>("UncertaintyVaryOnMeasuredValue");

                    b.Property<Guid>("UniqueId");

                    b.Property<bool>("UseParameterFromPoint");

                    b.HasKey("Id");

                    b.HasIndex("InfluenceQuantityId");

                    b.HasIndex("InfluenceUnitsId");

                    b.HasIndex("UncertaintyBudgetId");

                    b.HasIndex("UncertaintyRepresentation")
                        .HasName("IX_UncertaintyRepresentation");

                    b.ToTable("UncertaintyComponent");
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.UncertaintyValue", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<double?>("Gain");

                    b.Property<double?>("InfluenceMax");

                    b.Property<double?>("InfluenceMin");

                    b.Property<int?>("InfluenceType");

                    b.Property<string>("InfluenceTypeName");

                    b.Property<int?>("InfluenceUnitsId");

                    b.Property<bool>("IsDirty");

                    b.Property<double?>("Offset");

                    b.Property<string>("ParameterName")
                        .HasMaxLength(100);

                    b.Property<double?>("RangeMax");

                    b.Property<double?>("RangeMin");

                    b.Property<int?>("UncertaintyComponentId");

                    b.Property<Guid>("UniqueId");

                    b.Property<int?>("UnitsId");

                    b.Property<double?>("Value");

                    b.Property<int>("ValueRange");

                    b.HasKey("Id");

                    b.HasIndex("ParameterName")
                        .HasName("IX_ParameterName");

                    b.HasIndex("UncertaintyComponentId");

                    b.ToTable("UncertaintyValue");
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.ProductStandard", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsDirty");

                    b.Property<int>("ProductId");

                    b.Property<int>("StandardId");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ProductId");

                    b.HasIndex("StandardId");

                    b.ToTable("ProductStandard");
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.Specification", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("AsPercentOfRange");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int>("DisplayOrder");

                    b.Property<string>("FunctionName")
                        .HasMaxLength(200);

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsMultiTolerance")
                        .HasColumnName("IsMultiTolerance");

                    b.Property<int>("ParameterId");

                    b.Property<int>("PrecisionType");

                    b.Property<decimal?>("RangeMax")
                        .HasColumnType("decimal(18,6)");

                    b.Property<decimal?>("RangeMin")
                        .HasColumnType("decimal(18,6)");

                    b.Property<decimal?>("Resolution")
                        .HasColumnType("decimal(18,6)");

                    b.Property<decimal>("ResolutionCount")
                        .HasColumnName("Specification_ResolutionCount");

                    b.Property<string>("SpecificationName");

                    b.Property<int>("StandardId");

                    b.Property<int>("ToleranceType");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("ParameterId");

                    b.HasIndex("StandardId");

                    b.ToTable("Specification");
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.SpecificationTolerance", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AccuracyClass")
                        .HasMaxLength(100);

                    b.Property<DateTime>("CreatedOnUtc");

                    b.Property<byte[]>("DataVersion");

                    b.Property<int>("EvaluationOrder");

                    b.Property<bool>("IsDirty");

                    b.Property<bool>("IsLocallyAdded");

                    b.Property<int>("SpecificationId");

                    b.Property<Guid>("UniqueId");

                    b.Property<DateTime>("UpdatedOnUtc");

                    b.HasKey("Id");

                    b.HasIndex("SpecificationId");

                    b.ToTable("SpecificationTolerance");
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.Standard", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("ApplyFit");

                    b.Property<bool>("ApplyForce");

                    b.Property<bool>("AssetRelated");

                    b.Property<byte[]>("DataVersion");

                    b.Property<bool>("IsDirty");

                    b.Property<int>("StandardGroupId");

                    b.Property<string>("StandardSubtitle");

                    b.Property<string>("StandardTitle");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("StandardGroupId");

                    b.ToTable("Standard");
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.StandardGroup", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("CompanyId");

                    b.Property<string>("GroupName");

                    b.Property<bool>("IsDirty");

                    b.Property<Guid>("UniqueId");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.ToTable("StandardGroup");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.Asset", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.AssetPool", "AssetPool")
                        .WithMany("Assets")
                        .HasForeignKey("AssetPoolId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "Custodian")
                        .WithMany("Assets")
                        .HasForeignKey("CustodianId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Department", "Department")
                        .WithMany("Assets")
                        .HasForeignKey("DepartmentId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Sites.Environment", "Environment")
                        .WithMany("Assets")
                        .HasForeignKey("EnvironmentId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Products.Product", "Product")
                        .WithMany()
                        .HasForeignKey("ProductId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Sites.Site", "Site")
                        .WithMany("Assets")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Sites.Station", "Station")
                        .WithMany("Assets")
                        .HasForeignKey("StationId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetArea", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Area", "Area")
                        .WithMany("AssetAreas")
                        .HasForeignKey("AreaId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Assets.Asset", "Asset")
                        .WithMany("AssetAreas")
                        .HasForeignKey("AssetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetAttribute", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.Asset", "Asset")
                        .WithMany("AssetAttributes")
                        .HasForeignKey("AssetId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Products.Attribute", "Attribute")
                        .WithMany("AssetAttributes")
                        .HasForeignKey("AttributeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetPool", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.Sop", "CheckinSop")
                        .WithMany()
                        .HasForeignKey("CheckinSopId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Assets.Sop", "CheckoutSop")
                        .WithMany()
                        .HasForeignKey("CheckoutSopId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("AssetPools")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Assets.Sop")
                        .WithMany("AssetPools")
                        .HasForeignKey("SopId");
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetServiceRecord", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.Asset", "Asset")
                        .WithMany("AssetServiceRecords")
                        .HasForeignKey("AssetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetStandard", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.Asset", "Asset")
                        .WithMany("AssetStandards")
                        .HasForeignKey("AssetId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Standards.Standard", "Standard")
                        .WithMany("AssetStandards")
                        .HasForeignKey("StandardId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.AssetVendor", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.Asset", "Asset")
                        .WithMany("AssetVendors")
                        .HasForeignKey("AssetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.Sop", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.Sop", "BaseSop")
                        .WithMany("SubSops")
                        .HasForeignKey("BaseSopId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee")
                        .WithMany("Sops")
                        .HasForeignKey("EmployeeId");

                    b.HasOne("Sydabex.Entities.Assets.SopType", "SopType")
                        .WithMany("Sops")
                        .HasForeignKey("SopTypeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.SopType", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("SopTypes")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.Tool", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.Asset", "Asset")
                        .WithMany("Tools")
                        .HasForeignKey("AssetId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.ToolType", "ToolType")
                        .WithMany("Tools")
                        .HasForeignKey("ToolTypeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Sites.UncertaintyBudget", "UncertaintyBudget")
                        .WithMany("Tools")
                        .HasForeignKey("UncertaintyBudgetId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.ToolAttribute", b =>
                {
                    b.HasOne("Sydabex.Entities.Products.Attribute", "Attribute")
                        .WithMany("ToolAttributes")
                        .HasForeignKey("AttributeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Assets.Tool", "Tool")
                        .WithMany("ToolAttributes")
                        .HasForeignKey("ToolId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.ToolErrorCorrection", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.ToolRange", "ToolRange")
                        .WithMany("ToolErrorCorrections")
                        .HasForeignKey("ToolRangeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.ToolPreference", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.ClientVendor", "ClientVendor")
                        .WithMany("ToolPreferences")
                        .HasForeignKey("ClientVendorId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Assets.ToolRange", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Parameter", "Parameter")
                        .WithMany("ToolRanges")
                        .HasForeignKey("ParameterId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Assets.Tool", "Tool")
                        .WithMany("ToolRanges")
                        .HasForeignKey("ToolId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.OwnsOne("Sydabex.Core.Lib.ValueObjects.Tolerance", "Tolerance", b1 =>
                        {
                            b1.Property<int>("ToolRangeId");

                            b1.Property<decimal?>("Maximum")
                                .HasColumnName("ToleranceMax");

                            b1.Property<decimal?>("Minimum")
                                .HasColumnName("ToleranceMin");

                            b1.Property<decimal?>("Precision")
                                .HasColumnName("Precision");

                            b1.Property<decimal>("ResolutionCount")
                                .HasColumnName("ResolutionCount");

                            b1.HasKey("ToolRangeId");

                            b1.ToTable("ToolRange");

                            b1.HasOne("Sydabex.Entities.Assets.ToolRange", null)
                                .WithOne("Tolerance")
                                .HasForeignKey("Sydabex.Core.Lib.ValueObjects.Tolerance", "ToolRangeId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.Address", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Country", "Country")
                        .WithMany()
                        .HasForeignKey("CountryId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Commons.State", "State")
                        .WithMany()
                        .HasForeignKey("StateProvinceId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.Parameter", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.ToolType", "ToolType")
                        .WithMany("Parameters")
                        .HasForeignKey("ToolTypeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.State", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Country", "Country")
                        .WithMany("States")
                        .HasForeignKey("CountryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Commons.ToolType", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Category", "Category")
                        .WithMany()
                        .HasForeignKey("CategoryId");
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Area", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Classification", "Classification")
                        .WithMany("Areas")
                        .HasForeignKey("ClassificationId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Certification", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("Certifications")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.CertificationCapability", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Certification", "Certification")
                        .WithMany("CertificationCapabilities")
                        .HasForeignKey("CertificationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.Parameter", "Parameter")
                        .WithMany("CertificationCapabilities")
                        .HasForeignKey("ParameterId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Companies.Technique", "Technique")
                        .WithMany("CertificationCapabilities")
                        .HasForeignKey("TechniqueId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.ClientVendor", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Address", "ClientBillingAddress")
                        .WithMany()
                        .HasForeignKey("ClientBillingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Company", "ClientCompany")
                        .WithMany("Vendors")
                        .HasForeignKey("ClientCompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.Address", "ClientShippingAddress")
                        .WithMany()
                        .HasForeignKey("ClientShippingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Price.Currency", "Currency")
                        .WithMany("ClientsVendors")
                        .HasForeignKey("CurrencyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Companies.Employee")
                        .WithMany("RepresentativeClientVendors")
                        .HasForeignKey("EmployeeId");

                    b.HasOne("Sydabex.Entities.Sites.Site")
                        .WithMany("RepresentativeClientVendors")
                        .HasForeignKey("SiteId");

                    b.HasOne("Sydabex.Entities.Commons.Address", "VendorBillingAddress")
                        .WithMany()
                        .HasForeignKey("VendorBillingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Company", "VendorCompany")
                        .WithMany("Clients")
                        .HasForeignKey("VendorCompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.Address", "VendorShippingAddress")
                        .WithMany()
                        .HasForeignKey("VendorShippingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Company", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Address", "BillingAddress")
                        .WithMany()
                        .HasForeignKey("BillingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Price.Currency", "Currency")
                        .WithMany("Companies")
                        .HasForeignKey("CurrencyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Companies.Employee")
                        .WithMany("Companies")
                        .HasForeignKey("EmployeeId");

                    b.HasOne("Sydabex.Entities.Commons.Address", "ShippingAddress")
                        .WithMany()
                        .HasForeignKey("ShippingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Department", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("Departments")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Employee", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("Employees")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.EmployeeDepartment", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Department", "Department")
                        .WithMany("EmployeeDepartments")
                        .HasForeignKey("DepartmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "Employee")
                        .WithMany("EmployeeDepartments")
                        .HasForeignKey("EmployeeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.ServiceOrderWorkStatus", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("ServiceOrderWorkStatuses")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Companies.Technique", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("Techniques")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.ToolType", "MeasuredQuantity")
                        .WithMany("Techniques")
                        .HasForeignKey("MeasuredQuantityId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ClientServiceLevelParameter", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.ClientVendor", "Client")
                        .WithMany("ClientServiceLevelParameters")
                        .HasForeignKey("ClientId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceLevel", "ServiceLevel")
                        .WithMany("ClientServiceLevelParameters")
                        .HasForeignKey("ServiceLevelId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceParameter", "ServiceParameter")
                        .WithMany("ClientServiceLevelParameters")
                        .HasForeignKey("ServiceParameterId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ClientServicePricing", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.ClientVendor", "Client")
                        .WithMany("ClientServicePricings")
                        .HasForeignKey("ClientId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServicePricing", "ServicePricing")
                        .WithMany("ClientServicePricings")
                        .HasForeignKey("ServicePricingId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportDefinition", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("ReportDefinitions")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportPreference", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.ClientVendor", "Client")
                        .WithMany("ReportPreferences")
                        .HasForeignKey("ClientId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Levels.ReportDefinition", "ReportDefinition")
                        .WithMany("ReportPreferences")
                        .HasForeignKey("ReportDefinitionId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Levels.ServiceLevel", "ServiceLevel")
                        .WithMany("ReportPreferences")
                        .HasForeignKey("ServiceLevelId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportVariable", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("ReportVariables")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportVariableValue", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ReportDefinition", "ReportDefinition")
                        .WithMany("ReportVariableValues")
                        .HasForeignKey("ReportDefinitionId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ReportVariable", "ReportVariable")
                        .WithMany("ReportVariableValues")
                        .HasForeignKey("ReportVariableId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ReportVariant", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.ClientVendor", "ClientVendor")
                        .WithMany("ReportVariants")
                        .HasForeignKey("ClientVendorId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Levels.ReportDefinition", "ReportDefinition")
                        .WithMany("ReportVariants")
                        .HasForeignKey("ReportDefinitionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceGroup", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("ServiceGroups")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.Category", "RootCategory")
                        .WithMany()
                        .HasForeignKey("RootCategoryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceCategory", "ServiceCategory")
                        .WithMany("ServiceGroups")
                        .HasForeignKey("ServiceCategoryId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceLevel", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceGroup", "ServiceGroup")
                        .WithMany("ServiceLevels")
                        .HasForeignKey("ServiceGroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceLevelParameter", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceLevel", "ServiceLevel")
                        .WithMany("ServiceLevelParamerers")
                        .HasForeignKey("ServiceLevelId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceParameter", "ServiceParameter")
                        .WithMany("ServiceLevelParamerers")
                        .HasForeignKey("ServiceParameterId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceMeasurement", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Parameter", "DefaultParameter")
                        .WithMany("ServiceMeasurements")
                        .HasForeignKey("DefaultParameterId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceGroup", "ServiceGroup")
                        .WithMany("ServiceMeasurements")
                        .HasForeignKey("ServiceGroupId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Companies.Technique", "Technique")
                        .WithMany("ServiceMeasurements")
                        .HasForeignKey("TechniqueId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Commons.ToolType", "ToolType")
                        .WithMany("ServiceMeasurements")
                        .HasForeignKey("ToolTypeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceMeasurementField", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceMeasurement", "ServiceMeasurement")
                        .WithMany("ServiceMeasurementFields")
                        .HasForeignKey("ServiceMeasurementId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceOption", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceGroup", "ServiceGroup")
                        .WithMany("ServiceOptions")
                        .HasForeignKey("ServiceGroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceOptionField", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceMeasurementField", "ServiceMeasurementField")
                        .WithMany("ServiceOptionFields")
                        .HasForeignKey("ServiceMeasurementFieldId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceOption", "ServiceOption")
                        .WithMany("ServiceOptionFields")
                        .HasForeignKey("ServiceOptionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceOptionParameter", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceOption", "ServiceOption")
                        .WithMany("ServiceOptionParameters")
                        .HasForeignKey("ServiceOptionId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceParameter", "ServiceParameter")
                        .WithMany("ServiceOptionParameters")
                        .HasForeignKey("ServiceParameterId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceParameter", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceMeasurement", "ServiceMeasurement")
                        .WithMany("ServiceParameters")
                        .HasForeignKey("ServiceMeasurementId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceParameterOverride", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Category", "Category")
                        .WithMany()
                        .HasForeignKey("CategoryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ClientServiceLevelParameter", "ClientServiceLevelParameter")
                        .WithMany("ServiceParameterOverrides")
                        .HasForeignKey("ClientServiceLevelParameterId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Levels.ServiceLevelParameter", "ServiceLevelParameter")
                        .WithMany("ServiceParameterOverrides")
                        .HasForeignKey("ServiceLevelParameterId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServicePricing", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("ServicePricings")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Price.Currency", "Currency")
                        .WithMany("ServicePricings")
                        .HasForeignKey("CurrencyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceTask", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceLevel", "ServiceLevel")
                        .WithMany("ServiceTasks")
                        .HasForeignKey("ServiceLevelId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceOption", "ServiceOption")
                        .WithMany("ServiceTasks")
                        .HasForeignKey("ServiceOptionId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceTaskPrice", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServicePricing", "ServicePricing")
                        .WithMany("ServiceItemPrices")
                        .HasForeignKey("ServicePricingId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceTask", "ServiceTask")
                        .WithMany("ServiceTaskPrices")
                        .HasForeignKey("ServiceTaskId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceType", "ServiceType")
                        .WithMany("ServiceItemPrices")
                        .HasForeignKey("ServiceTypeId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceTaskPriceAttribute", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceTaskPrice", "ServiceTaskPrice")
                        .WithMany()
                        .HasForeignKey("ServiceTaskPriceId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Levels.ServiceType", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Category", "Category")
                        .WithMany()
                        .HasForeignKey("CategoryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceGroup", "ServiceGroup")
                        .WithMany("ServiceTypes")
                        .HasForeignKey("ServiceGroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.EmployeeToolSelection", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.Asset", "Asset")
                        .WithMany()
                        .HasForeignKey("AssetId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "Employee")
                        .WithMany()
                        .HasForeignKey("EmployeeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.Parameter", "Parameter")
                        .WithMany()
                        .HasForeignKey("ParameterId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Orders.ServiceOrder", "ServiceOrder")
                        .WithMany()
                        .HasForeignKey("ServiceOrderId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Assets.Tool", "Tool")
                        .WithMany()
                        .HasForeignKey("ToolId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.Measurement", b =>
                {
                    b.HasOne("Sydabex.Entities.Measurements.MeasurementTool", "MeasurementAdditionalTool")
                        .WithMany()
                        .HasForeignKey("MeasurementAdditionalToolId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Measurements.MeasurementBatch", "MeasurementBatch")
                        .WithMany("Measurements")
                        .HasForeignKey("MeasurementBatchId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Measurements.MeasurementCondition", "MeasurementCondition")
                        .WithMany("Measurements")
                        .HasForeignKey("MeasurementConditionId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Measurements.MeasurementPoint", "MeasurementPoint")
                        .WithMany("Measurements")
                        .HasForeignKey("MeasurementPointId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Measurements.MeasurementTool", "MeasurementTool")
                        .WithMany("Measurements")
                        .HasForeignKey("MeasurementToolId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Orders.ServiceOrderItem", "ServiceOrderItem")
                        .WithMany("Measurements")
                        .HasForeignKey("ServiceOrderItemId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Sites.UncertaintyBudget", "UncertaintyBudget")
                        .WithMany("Measurements")
                        .HasForeignKey("UncertaintyBudgetId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "UpdatedByEmployee")
                        .WithMany("Measurements")
                        .HasForeignKey("UpdatedById")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementBatch", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Employee", "CommencedBy")
                        .WithMany("MeasurementBatches")
                        .HasForeignKey("CommencedById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Orders.ServiceOrderItem", "ServiceOrderItem")
                        .WithMany("MeasurementBatches")
                        .HasForeignKey("ServiceOrderItemId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementCondition", b =>
                {
                    b.HasOne("Sydabex.Entities.Orders.ServiceOrderItem", "ServiceOrderItem")
                        .WithMany("MeasurementConditions")
                        .HasForeignKey("ServiceOrderItemId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementConditionFactor", b =>
                {
                    b.HasOne("Sydabex.Entities.Measurements.MeasurementCondition", "MeasurementCondition")
                        .WithMany("MeasurementConditionFactors")
                        .HasForeignKey("MeasurementConditionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementField", b =>
                {
                    b.HasOne("Sydabex.Entities.Measurements.MeasurementSet", "MeasurementSet")
                        .WithMany("MeasurementFields")
                        .HasForeignKey("MeasurementSetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementPoint", b =>
                {
                    b.HasOne("Sydabex.Entities.Measurements.MeasurementSet", "MeasurementSet")
                        .WithMany("MeasurementPoints")
                        .HasForeignKey("MeasurementSetId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.Parameter", "Parameter")
                        .WithMany("MeasurementPoints")
                        .HasForeignKey("ParameterId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Assets.ToolRange", "ToolRange")
                        .WithMany("MeasurementPoints")
                        .HasForeignKey("ToolRangeId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementPointTolerance", b =>
                {
                    b.HasOne("Sydabex.Entities.Measurements.MeasurementPoint", "MeasurementPoint")
                        .WithMany("MeasurementPointTolerances")
                        .HasForeignKey("MeasurementPointId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementSet", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Parameter", "DefaultParameter")
                        .WithMany("MeasurementSets")
                        .HasForeignKey("DefaultParameterId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Measurements.MeasurementBatch", "MeasurementBatch")
                        .WithMany("MeasurementSets")
                        .HasForeignKey("MeasurementBatchId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Companies.Technique", "Technique")
                        .WithMany("MeasurementSets")
                        .HasForeignKey("TechniqueId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Commons.ToolType", "ToolType")
                        .WithMany("MeasurementSets")
                        .HasForeignKey("ToolTypeId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Measurements.MeasurementTool", b =>
                {
                    b.HasOne("Sydabex.Entities.Orders.ServiceOrderItem", "ServiceOrderItem")
                        .WithMany("MeasurementTools")
                        .HasForeignKey("ServiceOrderItemId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.OfflineOrderNumber", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("OfflineOrderNumbers")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceCharge", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("ServiceCharges")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceChargePrice", b =>
                {
                    b.HasOne("Sydabex.Entities.Orders.ServiceCharge", "ServiceCharge")
                        .WithMany("ServiceChargePrices")
                        .HasForeignKey("ServiceChargeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServicePricing", "ServicePricing")
                        .WithMany("ServiceChargePrices")
                        .HasForeignKey("ServicePricingId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrder", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Employee", "AcceptedBy")
                        .WithMany()
                        .HasForeignKey("AcceptedById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "ApprovedBy")
                        .WithMany()
                        .HasForeignKey("ApprovedById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Commons.Address", "BillingAddress")
                        .WithMany()
                        .HasForeignKey("BillingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "CancelledBy")
                        .WithMany()
                        .HasForeignKey("CancelledById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Sites.Site", "ClientSite")
                        .WithMany("ServiceOrders")
                        .HasForeignKey("ClientSiteId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "CompletedBy")
                        .WithMany()
                        .HasForeignKey("CompletedById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "CreatedBy")
                        .WithMany("ServiceOrders")
                        .HasForeignKey("CreatedById")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Price.Currency", "Currency")
                        .WithMany("ServiceOrders")
                        .HasForeignKey("CurrencyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "DeliveredBy")
                        .WithMany()
                        .HasForeignKey("DeliveredById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "InvoicedBy")
                        .WithMany()
                        .HasForeignKey("InvoicedById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Department", "OwnerDepartment")
                        .WithMany("ServiceOrders")
                        .HasForeignKey("OwnerDepartmentId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "Owner")
                        .WithMany()
                        .HasForeignKey("OwnerId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "PaidBy")
                        .WithMany()
                        .HasForeignKey("PaidById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Levels.ReportDefinition", "ProviderInvoiceDefinition")
                        .WithMany()
                        .HasForeignKey("ProviderInvoiceDefinitionId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Levels.ReportDefinition", "ProviderPackingListDefinition")
                        .WithMany("ServiceOrders")
                        .HasForeignKey("ProviderPackingListDefinitionId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "QualityControlBy")
                        .WithMany()
                        .HasForeignKey("QualityControlById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Orders.ServiceContract", "ServiceContract")
                        .WithMany("ServiceOrders")
                        .HasForeignKey("ServiceContractId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Schedules.ServiceScheduleSegment")
                        .WithMany("GeneratedOrders")
                        .HasForeignKey("ServiceScheduleSegmentId");

                    b.HasOne("Sydabex.Entities.Companies.Employee", "ShippedBy")
                        .WithMany()
                        .HasForeignKey("ShippedById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Commons.Address", "ShippingAddress")
                        .WithMany()
                        .HasForeignKey("ShippingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "SignOffBy")
                        .WithMany()
                        .HasForeignKey("SignOffById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.ClientVendor", "ClientVendor")
                        .WithMany("ServiceOrders")
                        .HasForeignKey("VendorId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "VendorSignOffBy")
                        .WithMany()
                        .HasForeignKey("VendorSignOffById")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Sites.Site", "VendorSite")
                        .WithMany()
                        .HasForeignKey("VendorSiteId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderAssignment", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Department", "Department")
                        .WithMany()
                        .HasForeignKey("DepartmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Companies.Employee", "Employee")
                        .WithMany("ServiceOrderAssignments")
                        .HasForeignKey("EmployeeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Orders.ServiceOrder", "ServiceOrder")
                        .WithMany("ServiceOrderAssignments")
                        .HasForeignKey("ServiceOrderId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderItem", b =>
                {
                    b.HasOne("Sydabex.Entities.Assets.AssetServiceRecord", "AssetServiceRecord")
                        .WithMany("ServiceOrderItems")
                        .HasForeignKey("AssetServiceRecordId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Orders.ServiceOrderItem", "OriginalOrderItem")
                        .WithMany("SubcontractorOrderItems")
                        .HasForeignKey("OriginalOrderItemId");

                    b.HasOne("Sydabex.Entities.Orders.ServiceOrder", "ServiceOrder")
                        .WithMany("ServiceOrderItems")
                        .HasForeignKey("ServiceOrderId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderItemField", b =>
                {
                    b.HasOne("Sydabex.Entities.Orders.ServiceOrderItemTask", "ServiceOrderItemTask")
                        .WithMany("ServiceOrderItemFields")
                        .HasForeignKey("ServiceOrderItemTaskId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderItemPart", b =>
                {
                    b.HasOne("Sydabex.Entities.Orders.ServiceOrder", "ServiceOrder")
                        .WithMany("ServiceOrderParts")
                        .HasForeignKey("ServiceOrderId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Orders.ServiceOrderItem", "ServiceOrderItem")
                        .WithMany("ServiceOrderItemParts")
                        .HasForeignKey("ServiceOrderItemId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderItemTask", b =>
                {
                    b.HasOne("Sydabex.Entities.Orders.ServiceOrderItem", "ServiceOrderItem")
                        .WithMany("ServiceOrderItemTasks")
                        .HasForeignKey("ServiceOrderItemId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Levels.ServiceTask", "ServiceTask")
                        .WithMany("ServiceOrderItemTasks")
                        .HasForeignKey("ServiceTaskId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Orders.ServiceOrderTask", b =>
                {
                    b.HasOne("Sydabex.Entities.Orders.ServiceOrder", "ServiceOrder")
                        .WithMany("ServiceOrderTasks")
                        .HasForeignKey("ServiceOrderId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Products.Product", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Category", "Category")
                        .WithMany()
                        .HasForeignKey("CategoryId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Products.Manufacturer", "Manufacturer")
                        .WithMany()
                        .HasForeignKey("ManufacturerId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Products.ProductAttribute", b =>
                {
                    b.HasOne("Sydabex.Entities.Products.Attribute", "Attribute")
                        .WithMany("ProductAttributes")
                        .HasForeignKey("AttributeId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Products.Product", "Product")
                        .WithMany()
                        .HasForeignKey("ProductId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Products.ProductPart", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("ProductParts")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Products.Product", "Product")
                        .WithMany()
                        .HasForeignKey("ProductId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Products.ProductPartCompatability", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Category", "Category")
                        .WithMany()
                        .HasForeignKey("CategoryId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Products.Manufacturer", "Manufacturer")
                        .WithMany()
                        .HasForeignKey("ManufacturerId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Products.Product", "Product")
                        .WithMany()
                        .HasForeignKey("ProductId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Products.ProductPart", "ProductPart")
                        .WithMany("ProductPartCompatabilities")
                        .HasForeignKey("ProductPartId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Schedules.AssetServiceSchedule", b =>
                {
                    b.HasOne("Sydabex.Entities.Schedules.ServiceSchedule", "ServiceSchedule")
                        .WithMany("AssetServiceSchedules")
                        .HasForeignKey("ServiceScheduleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Schedules.ServiceSchedule", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("ServiceSchedules")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Schedules.ServiceScheduleOption", b =>
                {
                    b.HasOne("Sydabex.Entities.Levels.ServiceOption", "ServiceOption")
                        .WithMany("ServiceScheduleOptions")
                        .HasForeignKey("ServiceOptionId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Schedules.ServiceScheduleSegment", "ServiceScheduleSegment")
                        .WithMany("ServiceScheduleOptions")
                        .HasForeignKey("ServiceScheduleSegmentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Schedules.ServiceScheduleSegment", b =>
                {
                    b.HasOne("Sydabex.Entities.Schedules.ServiceSchedule", "ServiceSchedule")
                        .WithMany("ServiceScheduleSegments")
                        .HasForeignKey("ServiceScheduleId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.Environment", b =>
                {
                    b.HasOne("Sydabex.Entities.Sites.Site", "Site")
                        .WithMany("Environments")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.EnvironmentFactor", b =>
                {
                    b.HasOne("Sydabex.Entities.Sites.Environment", "Environment")
                        .WithMany("EnvironmentFactors")
                        .HasForeignKey("EnvironmentId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Sites.Station", "Station")
                        .WithMany("EnvironmentFactors")
                        .HasForeignKey("StationId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Commons.ToolType", "ToolType")
                        .WithMany("EnvironmentFactors")
                        .HasForeignKey("ToolTypeId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.Site", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Address", "BillingAddress")
                        .WithMany()
                        .HasForeignKey("BillingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("Sites")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Companies.Employee")
                        .WithMany("RepresentativeSites")
                        .HasForeignKey("EmployeeId");

                    b.HasOne("Sydabex.Entities.Commons.Address", "ShippingAddress")
                        .WithMany()
                        .HasForeignKey("ShippingAddressId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.Station", b =>
                {
                    b.HasOne("Sydabex.Entities.Sites.Environment", "Environment")
                        .WithMany("Stations")
                        .HasForeignKey("EnvironmentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.UncertaintyBudget", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("UncertaintyBudgets")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.Parameter", "Parameter")
                        .WithMany("UncertaintyBudgets")
                        .HasForeignKey("ParameterId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Sites.Site", "Site")
                        .WithMany("UncertaintyBudgets")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("Sydabex.Entities.Companies.Technique", "Technique")
                        .WithMany("UncertaintyBudgets")
                        .HasForeignKey("TechniqueId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.UncertaintyComponent", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.ToolType", "InfluenceQuantity")
                        .WithMany("UncertaintyComponents")
                        .HasForeignKey("InfluenceQuantityId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Commons.Parameter", "InfluenceUnits")
                        .WithMany("UncertaintyComponents")
                        .HasForeignKey("InfluenceUnitsId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Sites.UncertaintyBudget", "UncertaintyBudget")
                        .WithMany("UncertaintyComponents")
                        .HasForeignKey("UncertaintyBudgetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Sites.UncertaintyValue", b =>
                {
                    b.HasOne("Sydabex.Entities.Sites.UncertaintyComponent", "UncertaintyComponent")
                        .WithMany("UncertaintyValues")
                        .HasForeignKey("UncertaintyComponentId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.ProductStandard", b =>
                {
                    b.HasOne("Sydabex.Entities.Products.Product", "Product")
                        .WithMany()
                        .HasForeignKey("ProductId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Standards.Standard", "Standard")
                        .WithMany("ProductStandards")
                        .HasForeignKey("StandardId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.Specification", b =>
                {
                    b.HasOne("Sydabex.Entities.Commons.Parameter", "Parameter")
                        .WithMany("Specifications")
                        .HasForeignKey("ParameterId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Sydabex.Entities.Standards.Standard", "Standard")
                        .WithMany("Specifications")
                        .HasForeignKey("StandardId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.OwnsOne("Sydabex.Core.Lib.ValueObjects.Tolerance", "Tolerance", b1 =>
                        {
                            b1.Property<int>("SpecificationId");

                            b1.Property<decimal?>("Maximum")
                                .HasColumnName("Maximum");

                            b1.Property<decimal?>("Minimum")
                                .HasColumnName("Minimum");

                            b1.Property<decimal?>("Precision")
                                .HasColumnName("Precision");

                            b1.Property<decimal>("ResolutionCount")
                                .HasColumnName("ResolutionCount");

                            b1.HasKey("SpecificationId");

                            b1.ToTable("Specification");

                            b1.HasOne("Sydabex.Entities.Standards.Specification", null)
                                .WithOne("Tolerance")
                                .HasForeignKey("Sydabex.Core.Lib.ValueObjects.Tolerance", "SpecificationId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.SpecificationTolerance", b =>
                {
                    b.HasOne("Sydabex.Entities.Standards.Specification", "Specification")
                        .WithMany("SpecificationTolerances")
                        .HasForeignKey("SpecificationId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.OwnsOne("Sydabex.Core.Lib.ValueObjects.Tolerance", "Tolerance", b1 =>
                        {
                            b1.Property<int>("SpecificationToleranceId");

                            b1.Property<decimal?>("Maximum")
                                .HasColumnName("Maximum");

                            b1.Property<decimal?>("Minimum")
                                .HasColumnName("Minimum");

                            b1.Property<decimal?>("Precision")
                                .HasColumnName("Precision");

                            b1.Property<decimal>("ResolutionCount")
                                .HasColumnName("ResolutionCount");

                            b1.HasKey("SpecificationToleranceId");

                            b1.ToTable("SpecificationTolerance");

                            b1.HasOne("Sydabex.Entities.Standards.SpecificationTolerance", null)
                                .WithOne("Tolerance")
                                .HasForeignKey("Sydabex.Core.Lib.ValueObjects.Tolerance", "SpecificationToleranceId")
                                .OnDelete(DeleteBehavior.Cascade);
                        });
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.Standard", b =>
                {
                    b.HasOne("Sydabex.Entities.Standards.StandardGroup", "StandardGroup")
                        .WithMany("Standards")
                        .HasForeignKey("StandardGroupId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Sydabex.Entities.Standards.StandardGroup", b =>
                {
                    b.HasOne("Sydabex.Entities.Companies.Company", "Company")
                        .WithMany("StandardGroups")
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
#pragma warning restore 612, 618
        }
    }
}
