/*
 * Holds the result of a VAT number lookup: number, country, validity flag and raw Response, with
 * Name and Address the only members routed through SetProperty.
 */
namespace EvneZo.Models;

public sealed class ViesData : MVVM.NotifyPropertyChanged
{
    public string VatNumber { get; set; }

    public string CountryCode { get; set; }

    public int CountryId { get; set; }

    public bool Valid { get; set; }

    private string name;
    public string Name
    {
        get => name;
        set => SetProperty(ref name, value);
    }

    private string address;
    public string Address
    {
        get => address;
        set => SetProperty(ref address, value);
    }
    
    public string Response { get; set; }
}
