/*
 * Backs a popup form for registering an asset for one client company. Each bound property raises a
 * change notification when it is set. Searching fills ClientProductViews from the product service
 * using the search text, and site loading fills ClientSites for ClientCompanyId. Creation copies
 * names from the selected product and the trimmed text fields into an AddAssetDescriptor and hands
 * it to the asset service. Services are resolved on every call, and ProductId and SelectedProduct
 * are set independently, so nothing here keeps them in step.
 */
#region

using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Views.Companies;
using Sydabex.Data.Views.Products;
using Sydabex.Entities.Assets;
using Sydabex.Mobile.Extensions;
using Sydabex.Services.Descriptors.Assets;
using Sydabex.Services.Services.Assets.Interfaces;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Products.Interfaces;
using Rg.Plugins.Popup.Services;

#endregion

namespace Sydabex.Mobile.Mvvm.Models.Products
{
  /// <summary>
  /// Holds the form state for registering a client asset; IsNotValid should be checked before
  /// CreateNewAssetAsync.
  /// </summary>
  public class AssetCreatePopupModel : BaseModel
  {
    #region Fields

    /// <summary>
    /// Backs ProductSearchString despite its name.
    /// </summary>
    private string _assetSearchString;
    private ObservableCollection<ProductAssetView> _clientProductViews;
    private ObservableCollection<SiteView> _clientSites;
    private int? _assetSiteId;
    private string _assetSerialnumber;
    private string _assetTag;
    private string _assetUser;
    /// <summary>
    /// Stays separate from SelectedProduct; if left null, the new asset is created with product id
    /// 0.
    /// </summary>
    private int? _productId;
    private bool _productSelected;
    private ProductAssetView _selectedProduct;

    #endregion

    #region Properties

    /// <summary>
    /// Raises no change notification; set it before LoadClientSitesAsync, because that call queries
    /// sites by this id.
    /// </summary>
    public int ClientCompanyId { get; set; }

    public string ProductSearchString
    {
      get => _assetSearchString;
      set
      {
        _assetSearchString = value;
        OnPropertyChanged("ProductSearchString");
      }
    }

    public string AssetSerialnumber
    {
      get => _assetSerialnumber;
      set
      {
        _assetSerialnumber = value;
        OnPropertyChanged("AssetSerialnumber");
      }
    }

    public string AssetTag
    {
      get => _assetTag;
      set
      {
        _assetTag = value;
        OnPropertyChanged("AssetTag");
      }
    }

    public string AssetUser
    {
      get => _assetUser;
      set
      {
        _assetUser = value;
        OnPropertyChanged("AssetUser");
      }
    }

    public int? AssetSiteId
    {
      get => _assetSiteId;
      set
      {
        _assetSiteId = value;
        OnPropertyChanged("AssetSiteId");
      }
    }


    public ObservableCollection<ProductAssetView> ClientProductViews
    {
      get => _clientProductViews;
      set
      {
        _clientProductViews = value;
        OnPropertyChanged("ClientProductViews");
      }
    }

    public ObservableCollection<SiteView> ClientSites
    {
      get => _clientSites;
      set
      {
        _clientSites = value;
        OnPropertyChanged("ClientSites");
      }
    }

    public int? ProductId
    {
      get => _productId;
      set
      {
        _productId = value;
        OnPropertyChanged("ProductId");
      }
    }
    public bool ProductSelected
    {
      get => _productSelected;
      set
      {
        _productSelected = value;
        OnPropertyChanged("ProductSelected");
      }
    }
    /// <summary>
    /// Supplies the maker, description and name of the new asset; the product's own id is not taken
    /// from it.
    /// </summary>
    public ProductAssetView SelectedProduct
    {
      get => _selectedProduct;
      set
      {
        _selectedProduct = value;
        OnPropertyChanged("SelectedProduct");
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// The search text goes to the service exactly as typed, untrimmed and possibly null.
    /// </summary>
    public async Task SearchProductAsync()
    {
      // Replaces the whole collection, so the bound list refreshes through one ClientProductViews
      // change.
      ClientProductViews = (await DependencyResolver.Resolve<IProductService>()
        .GetProductAssetViewsAsync(ProductSearchString)).ToObservableCollection();
    }

    public async Task LoadClientSitesAsync()
    {
      ClientSites =
        (await DependencyResolver.Resolve<ISiteService>().GetSitesByCompanyIdAsync(
          ClientCompanyId)).ToObservableCollection();
      // With exactly one site it is preselected; with none or several the user must pick.
      if (ClientSites.Count == 1)
      {
        // Count is 1 here, so this finds the only site; for example, a single site with SiteId 7
        // sets AssetSiteId to 7.
        AssetSiteId = ClientSites.FirstOrDefault()?.SiteId;
      }
    }

    /// <summary>
    /// Tag and user may be null and are trimmed only when present, while the serial is always
    /// trimmed, so " AB12 " is stored as "AB12".
    /// </summary>
    public async Task<Asset> CreateNewAssetAsync()
    {
      // SelectedProduct and AssetSerialnumber are dereferenced here, so IsNotValid must have
      // returned false; a null site or product id becomes 0.
      return await DependencyResolver.Resolve<IAssetService>().CreateNewAssetAsync(new AddAssetDescriptor
      {
        SiteId = AssetSiteId ?? default,
        ProductId = ProductId ?? default,
        AssetMaker = SelectedProduct.ManufacturerName,
        AssetDescription = SelectedProduct.ParentProductName,
        AssetName = SelectedProduct.ProductName,
        SerialNumber = AssetSerialnumber.Trim(),
        AssetTag = AssetTag?.Trim(),
        AssetUser = AssetUser?.Trim()
      });
    }

    /// <summary>
    /// Only site, product and a non-blank serial number are required; ProductId is not checked.
    /// </summary>
    public bool IsNotValid()
    {
      // For example, with site 3 and a product chosen, a serial of "   " still gives true, because
      // whitespace-only counts as blank.
      return AssetSiteId == null || SelectedProduct == null || string.IsNullOrWhiteSpace(AssetSerialnumber);
    }

    #endregion
  }
}
