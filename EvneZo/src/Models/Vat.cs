/*
 * Describes a VAT rate with its rate history, plus VatValue, a flat row carrying code, tax and
 * exemption fields in one record. Vat shows its rate from the first VatHistory entry in the
 * sequence's own order, with no sorting by date. VatHistory keeps its exemption code and details
 * in step with the TaxExemption assigned to it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace EvneZo.Models;

public sealed class Vat : MVVM.NotifyPropertyChanged
{
    private CountryRegion region;

    public int Id { get; set; }

    public int DeviceId { get; set; }

    public string Code { get; set; }

    public string Description { get; set; }

    public int CountryId { get; set; }

    public int RegionId { get; set; }

    public int OrganizationId { get; set; }

    public bool IsActive { get; set; }

    public IEnumerable<VatHistory> VatHistory { get; set; }

    /// <summary>
    /// Setting Region also sets RegionId, to 0 when Region is null; setting RegionId directly
    /// leaves Region unchanged.
    /// </summary>
    public CountryRegion Region
    {
        get => region;
        set
        {
            SetProperty(ref region, value);
            RegionId = region?.Id ?? 0;
        }
    }

    /// <summary>
    /// Excluded from Newtonsoft serialization because it is computed; with no history it returns
    /// Description, otherwise code "X" with a first entry of 23 gives "X: 23.00%", digits formatted
    /// in the current culture.
    /// </summary>
    [JsonIgnore]
    public string ShortDesc
    {
        get
        {
            if (VatHistory == null || !VatHistory.Any()) return Description;
            return $"{Code}: {VatHistory.First().Tax:N2}%";
        }
    }

    public override string ToString()
    {
        if (VatHistory == null || !VatHistory.Any()) return Code + " - " + Description;
        return string.Format("{0}: {1:N2}% - {2}", Code, VatHistory.First().Tax, Description);
    }
}

public sealed class VatHistory : MVVM.NotifyPropertyChanged
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public decimal Tax { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    public int VatId { get; set; }

    private string exemptionDetails;
    public string ExemptionDetails 
    { 
        get => exemptionDetails;
        set => SetProperty(ref exemptionDetails, value); }

    private string exemptionCode;
    public string ExemptionCode
    {
        get => exemptionCode;
        set => SetProperty(ref exemptionCode, value);
    }

    private TaxExemption taxExemption;
    public TaxExemption TaxExemption
    {
        get => taxExemption;
        // After the field is stored, an exemption with Id above 0 copies its BillingDetail and
        // Code into the two exemption fields; null, or an Id of 0 or below, clears both to null.
        set
        {
            SetProperty(ref taxExemption, value);
            if (taxExemption != null && taxExemption.Id > 0)
            {
                ExemptionDetails = taxExemption.BillingDetail;
                ExemptionCode = taxExemption.Code;
            }
            else
            {
                ExemptionDetails = null;
                ExemptionCode = null;
            }
        }
    }
}

public sealed class VatValue
{
    public int Id { get; set; }

    public int VatId { get; set; }

    public int CountryId { get; set; }

    public int RegionId { get; set; }

    public decimal Tax { get; set; }

    public string Code { get; set; }

    public string Description { get; set; }

    public string ExemptionDetails { get; set; }

    public string ExemptionCode { get; set; }
}
