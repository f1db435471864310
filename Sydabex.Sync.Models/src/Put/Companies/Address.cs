/*
 * Carries one address as settable properties on a sealed PutBase subclass with no logic of its
 * own. CountryId and StateProvinceId are nullable ints, so an absent region stays null rather than
 * 0.
 */
namespace Sydabex.Sync.Models.Put.Companies;

public sealed class Address : PutBase
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string Company { get; set; }
    public int? CountryId { get; set; }
    public int? StateProvinceId { get; set; }
    public string City { get; set; }
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string ZipPostalCode { get; set; }
    public string PhoneNumber { get; set; }
    public string FaxNumber { get; set; }
    public string SearchKeywords { get; set; }
}
