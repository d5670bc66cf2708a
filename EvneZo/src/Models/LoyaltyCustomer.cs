/*
 * Loyalty card customer with contact details, points and movement history, bindable for editing.
 * The contact fields and TotalPointsString go through SetProperty of the NotifyPropertyChanged
 * base. Ids, dates, points, hashes, flags and Movements are plain auto-properties that bypass it.
 */
using EvneZo.MVVM;

namespace EvneZo.Models;

public sealed class LoyaltyCustomer : NotifyPropertyChanged
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public int OrganizationId { get; set; }

    public string CardNumber { get; set; }

    private string name;

    public string Name
    {
        get => name;
        set => SetProperty(ref name, value);
    }

    private string taxNumber;
    public string TaxNumber
    {
        get => taxNumber;
        set => SetProperty(ref taxNumber, value);
    }

    private string mobilePhone;

    public string MobilePhone
    {
        get => mobilePhone;
        set => SetProperty(ref mobilePhone, value);
    }

    private string phone;

    public string Phone
    {
        get => phone;
        set => SetProperty(ref phone, value);
    }

    private string email;

    public string Email
    {
        get => email;
        set => SetProperty(ref email, value);
    }

    private string addressDetail;

    public string AddressDetail
    {
        get => addressDetail;
        set => SetProperty(ref addressDetail, value);
    }

    private string zipCode;

    public string ZipCode
    {
        get => zipCode;
        set => SetProperty(ref zipCode, value);
    }

    private string zipCodeLocality;

    public string ZipCodeLocality
    {
        get => zipCodeLocality;
        set => SetProperty(ref zipCodeLocality, value);
    }

    public DateTime? DateOfBirth { get; set; }

    public DateTime DateOfCreation { get; set; }

    /// <summary>
    /// TotalPoints and TotalPointsString are separate values, and nothing in this class derives one
    /// from the other, so whoever sets the points must also set the text.
    /// </summary>
    public decimal TotalPoints { get; set; }

    /// <summary>
    /// Each personal field has a matching hash property; this class neither computes nor checks any
    /// of them.
    /// </summary>
    public string NameHash { get; set; }

    public string TaxNumberHash { get; set; }

    public string MobilePhoneHash { get; set; }

    public string PhoneHash { get; set; }

    public string EmailHash { get; set; }

    public string AddressDetailHash { get; set; }

    public string ZipCodeHash { get; set; }

    public string ZipCodeLocalityHash { get; set; }

    private string totalPointsString;

    public string TotalPointsString
    {
        get => totalPointsString;
        set => SetProperty(ref totalPointsString, value);
    }

    public string PointsLastMovementString { get; set; }

    /// <summary>
    /// Plain flags with no logic here; both start false.
    /// </summary>
    public bool AddMovement { get; set; }

    public bool AddNewCustomer { get; set; }

    /// <summary>
    /// Has no initializer, so it stays null until assigned; callers must check before enumerating.
    /// </summary>
    public IEnumerable<LoyaltyMovement> Movements { get; set; }
}
