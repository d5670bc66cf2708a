/*
 * Keeps a billing document's extra data as a JSON string, such as electronic billing info,
 * currency and payments. Parse turns the string into an object. Each Add overload parses the
 * string, replaces one property and serializes the result again. Any blank string is treated as an
 * empty object.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace EvneZo.Models;

public sealed class BillingDocumentExtraProperties {
  /// <summary>
  /// Built on the first Parse call and reused by later calls.
  /// </summary>
  private static JsonSerializerOptions jsonSerializerOptions;

  public EletronicBillingInfo EletronicBilling { get; set; }
  public BaseEntity Covenant { get; set; }
  public DocumentCurrency Currency { get; set; }
  public IEnumerable<PaymentMechanism> Payments { get; set; }

  /// <summary>
  /// The factor from EUR to the document's second currency; null without a second currency.
  /// </summary>
  public decimal? GetSignal() => Currency?.ExchangeRate;

  public static string Stringify(BillingDocumentExtraProperties extraProperties) {
    return JsonSerializer.Serialize(extraProperties);
  }

  public static string Add(string json, DocumentCurrency currency) {
    // A blank input yields a new object, so every other property starts null. Otherwise the
    // existing values are kept and only Currency is replaced.
    var extraProperties = Parse(json) ?? new BillingDocumentExtraProperties();
    extraProperties.Currency = currency;
    return Stringify(extraProperties);
  }

  public static string Add(string json, EletronicBillingInfo eletronicBilling) {
    // Works the same way as the currency overload, but replaces only EletronicBilling.
    var extraProperties = Parse(json) ?? new BillingDocumentExtraProperties();
    extraProperties.EletronicBilling = eletronicBilling;
    return Stringify(extraProperties);
  }

  public static BillingDocumentExtraProperties Parse(string extraProperties) {
    // Blank input returns null instead of throwing, and Add then falls back to a new instance.
    if (string.IsNullOrWhiteSpace(extraProperties)) return null;
    jsonSerializerOptions ??= new JsonSerializerOptions() { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault };
    return JsonSerializer.Deserialize<BillingDocumentExtraProperties>(extraProperties, jsonSerializerOptions);
  }
}
