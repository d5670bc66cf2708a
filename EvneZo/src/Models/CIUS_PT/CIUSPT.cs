/*
 * Maps a billing document header, with its organization, customer, lines and tax summary, onto UBL
 * invoice or credit note objects and writes them as XML. FillInvoice and FillCreditNote each build
 * the whole object graph in one initializer. Both call shared helpers for the notes, the supplier
 * contact, the attached document references, address splitting and per-line mapping. Callers pass
 * the returned object to CreateXmlFile, which serializes it by its runtime type. Address text
 * longer than maxAddressLength is split across a street field and an additional street field by
 * two helpers that must keep the same source and cut point. When the header says prices include
 * tax, line prices are converted to net of VAT and rounded to six decimals before line totals are
 * computed.
 */
using EvneZo.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace EvneZo.Models.CIUS_PT
{
    /// <summary>
    /// Builds UBL invoice and credit note objects from a billing document and writes them as XML.
    /// Amounts use invariant culture so the decimal separator is always a dot.
    /// </summary>
    public sealed class CIUSPT
    {
        /// <summary>
        /// Cut point shared by GetAddressStreetName and GetAddressAdicionalStreetName; changing it
        /// moves the boundary for both fields together, so the two parts still join back into the
        /// full text.
        /// </summary>
        private static readonly int maxAddressLength = 200;
        /// <summary>
        /// Builds the header notes in a fixed order: description, optional cabimento tag, then the
        /// three certification tags that carry the program number and the document hash. Blank
        /// entries, such as a missing description or cabimento, are dropped, so the array holds
        /// three to five items.
        /// </summary>
        private static string[] GenerateNotes(string description, string cabimento, string hash)
        {
            // The certification tags hold fixed text, so they are never blank and always survive
            // the filter. A null hash still yields them, because C# concatenation treats null as
            // an empty string, leaving the hash sections empty.
            return (from n in
                        new string[]
                        {
                description,
                string.IsNullOrWhiteSpace(cabimento) ? null : "#ADDITIONALPROPERTY#CABIMENTO#" + cabimento + "#",
                "#NUMBER@ATCERTIFIEDPROGRAM#2340#",
                "#DESCRIPTION@ATCERTIFIEDPROGRAM#" + hash+ "-Processado por programa certificado n.2340/AT#",
                "#HASHCODE@ATCERTIFIEDPROGRAM#" + hash + "#",

                        }
                    where !string.IsNullOrWhiteSpace(n)
                    select n).ToArray();
        }

        /// <summary>
        /// Serializes any document type to a UTF-8, indented XML file, overwriting fileName. A
        /// blank file name or a null document does nothing, without an error.
        /// </summary>
        public static void CreateXmlFile<T>(T document, string fileName)
        {
            // Returning before XmlWriter.Create means no file is created or truncated when the
            // name is blank.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            // When T is a value type this comparison is always false, so only reference-type
            // documents can skip writing here.
            if (document == null)
            {
                return;
            }

            // ConformanceLevel.Document makes the writer require a single root element and emit an
            // XML declaration. Indent only changes layout, not content.
            var settings = new XmlWriterSettings()
            {
                Encoding = System.Text.Encoding.UTF8,
                Indent = true,
                ConformanceLevel = ConformanceLevel.Document,
            };


            // Registering these prefixes makes the serializer write cbc/cac and the other UBL
            // prefixes instead of generated ones; any namespace used by the types but not listed
            // gets an automatic prefix.
            var nameSpace = new XmlSerializerNamespaces();
            nameSpace.Add("cbc", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
            nameSpace.Add("cac", "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2");
            nameSpace.Add("ebc", "urn:oasis:names:specification:ubl:schema:xsd:BasicComponents-2");
            nameSpace.Add("eac", "urn:oasis:names:specification:ubl:schema:xsd:AggregateComponents-2");
            nameSpace.Add("ccts-cct", "urn:un:unece:uncefact:data:specification:CoreComponentTypeSchemaModule:2");

            // XmlWriter.Create opens and overwrites the file at this point. The using block closes
            // it even if Serialize throws, but any content already written stays in the file.
            using (var output = XmlWriter.Create(fileName, settings))
            {
                // The serializer is built from the runtime type, so a derived document type writes
                // its own members.
                var serializer = new XmlSerializer(document.GetType());
                // Passing the namespace table is what applies the cbc/cac/ebc/eac/ccts-cct
                // prefixes to the output.
                serializer.Serialize(output, document, nameSpace);
                output.Flush();
            }
        }

        /// <summary>
        /// Returns null when the billing number, organization, lines or customer are missing.
        /// EletronicBillingInfo and the address chains (Address.ZipCode.District, County, Country)
        /// are not checked and must be set, or a NullReferenceException is thrown.
        /// </summary>
        public static InvoiceType FillInvoice(DocumentHeader header, string attach)
        {
            // The null-conditional makes a null header fail the first test and return null instead
            // of throwing. Only these four references are checked before the initializer
            // dereferences deeper members.
            if (header?.BillingNumber == null ||
                header.Organization == null ||
                header.DocumentLines == null ||
                header.Customer == null)
            {
                return null;
            }

            // Everything is built in a single object initializer, so a missing nested value
            // (EletronicBillingInfo, an address, a zip code chain) throws before anything is
            // returned. LineExtensionAmount and TaxExclusiveAmount both come from AffectedValue,
            // and TaxInclusiveAmount comes from Total. PayableAmount is Total minus PrePaidAmount,
            // e.g. Total 123.00 and PrePaidAmount 23.00 give "100.00". Allowance, charge and
            // rounding totals are fixed at "0.00"; line discounts are carried on each line
            // instead. The supplier country is always "PT". The customer's address country and
            // tax-id prefix use the same Coalesce over CustomerCountry and "PT", so they match:
            // CustomerCountry "ES" with tax number "B123" gives "ESB123". The delivery address
            // takes its country from the customer's zip code Country.Code and its city from the
            // County name, while the postal address uses the District name.
            var xml = new InvoiceType()
            {
                ID = new ID()
                {
                    Value = header.GetSaftID()
                },

                IssueDate = header.DocumentDate.ToString("yyyy-MM-dd"),
                DueDate = header.EletronicBillingInfo.DueDate?.ToString("yyyy-MM-dd"),
                DocumentCurrencyCode = new CodeTextType
                {
                    ListID = "ISO4217",
                    Value = "EUR"
                },
                AccountingCost = header.EletronicBillingInfo.Compromisso,
                InvoiceTypeCode = new CodeTextType
                {
                    ListID = "UNCL1001",
                    Value = header.TypeId.ToString()
                },
                Note = GenerateNotes(header.DocumentDescription, header.EletronicBillingInfo.Cabimento, header.GetHashStringCode()),
                ProjectReference = string.IsNullOrWhiteSpace(header.EletronicBillingInfo.ProjectReference) ? null : new CodeType
                {
                    ID = new ID
                    {
                        Value = header.EletronicBillingInfo.ProjectReference
                    }
                },
                AccountingSupplierParty = new SupplierPartyType
                {
                    Party = new PartySupplierType
                    {
                        PartyName = new PartyNameType
                        {
                            Name = header.Organization.Name
                        },
                        PostalAddress = new AddressType
                        {
                            StreetName = GetAddressStreetName(header.Organization.Address),
                            AdditionalStreetName = GetAddressAdicionalStreetName(header.Organization.Address),
                            CityName = header.Organization.Address.ZipCode.District.Name,
                            PostalZone = header.Organization.Address.ZipCode.Code + "-" + header.Organization.Address.ZipCode.ZipCodeExtension,
                            CountrySubentity = header.Organization.Address.ZipCode.ZipCodeDesignation,
                            Country = new CountryType
                            {
                                IdentificationCode = new CodeTextType
                                {
                                    ListID = "ISO3166-1:Alpha2",
                                    Value = "PT"
                                }
                            }
                        },
                        PartyTaxScheme = new PartyTaxSchemeType
                        {
                            CompanyID = "PT" + header.Organization.TaxID,
                            TaxScheme = new CodeType
                            {
                                ID = new ID()
                                {
                                    Value = "VAT"
                                }
                            }
                        },
                        PartyLegalEntity = new PartyLegalEntityType
                        {
                            RegistrationName = header.Organization.Name
                        },
                        Contact = GetContactType(header.Organization.Contact)
                    }
                },

                AccountingCustomerParty = new ASSupplierType
                {
                    Party = new ASPartySupplierType
                    {
                        PostalAddress = new AddressType
                        {
                            StreetName = GetAddressStreetName(header.Customer.Address),
                            AdditionalStreetName = GetAddressAdicionalStreetName(header.Customer.Address),
                            CityName = header.Customer.Address.ZipCode.District.Name,
                            PostalZone = header.Customer.Address.ZipCode.Code + "-" + header.Customer.Address.ZipCode.ZipCodeExtension,
                            CountrySubentity = header.Customer.Address.ZipCode.ZipCodeDesignation,
                            Country = new CountryType
                            {
                                IdentificationCode = new CodeTextType
                                {
                                    ListID = "ISO3166-1:Alpha2",
                                    Value = StringExtensions.Coalesce(new[] { header.CustomerCountry, "PT" })
                                }
                            }
                        },
                        PartyTaxScheme = new PartyTaxSchemeType
                        {
                            CompanyID = StringExtensions.Coalesce(new[] { header.CustomerCountry, "PT" }) + header.Customer.TaxRegistrationNumber,
                            TaxScheme = new CodeType
                            {
                                ID = new ID()
                                {
                                    Value = "VAT"
                                }
                            }
                        },
                        PartyLegalEntity = new PartyLegalEntityType
                        {
                            RegistrationName = header.Customer.Name
                        }
                    }
                },
                OrderReference = string.IsNullOrWhiteSpace(header.EletronicBillingInfo.OrderReference) ? null : new DocumentReferenceType { ID = new ID { Value = header.EletronicBillingInfo.OrderReference } },
                ContractDocumentReference = string.IsNullOrWhiteSpace(header.EletronicBillingInfo.ContractReference) ? null : new DocumentReferenceType { ID = new ID { Value = header.EletronicBillingInfo.ContractReference } },
                AdditionalDocumentReference = GetAdditionalDocumentReference(header, attach),
                Delivery = new DeliveryType
                {
                    DeliveryLocation = new LocationType()
                    {
                        Address = new AddressType
                        {
                            StreetName = GetAddressStreetName(header.Customer.Address),

                            AdditionalStreetName = GetAddressAdicionalStreetName(header.Customer.Address),

                            PostalZone = header.Customer.Address.ZipCode.Code + "-" + header.Customer.Address.ZipCode.ZipCodeExtension,

                            CityName = header.Customer.Address.ZipCode.County.Name,

                            Country = new CountryType
                            {
                                IdentificationCode = new CodeTextType
                                {
                                    ListID = "ISO3166-1:Alpha2",
                                    Value = header.Customer.Address.ZipCode.Country.Code,
                                }
                            }
                        }
                    }
                },
                InvoicePeriod = new PeriodType
                {
                    StartDate = header.DocumentDate.ToString("yyyy-MM-dd"),
                    EndDate = header.DocumentDate.ToString("yyyy-MM-dd"),
                    Description = $"{header.DocumentDate:F}"
                },
                LegalMonetaryTotal = new MonetaryTotalType
                {
                    LineExtensionAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.AffectedValue.ToString("0.00",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    TaxExclusiveAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.AffectedValue.ToString("0.00",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    TaxInclusiveAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.Total.ToString("0.00",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    AllowanceTotalAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = "0.00"
                    },
                    ChargeTotalAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = "0.00"
                    },
                    PayableRoundingAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = "0.00"
                    },
                    PrepaidAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.EletronicBillingInfo.PrePaidAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                    },
                    PayableAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = (header.Total - header.EletronicBillingInfo.PrePaidAmount).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                    }
                },
                TaxTotal = new TaxTotalType
                {
                    TaxAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.VATValue.ToString("0.00",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    TaxSubtotal = header.GetTaxSummaryWithExemptionCodes().Select(t =>
                       GetInvoiceTax(t)).ToArray()
                },

                InvoiceLine = header.DocumentLines.Select(l =>
                 GetInvoiceLine(header, l)).ToArray()
            };

            // The returned object is not written anywhere yet; CreateXmlFile does that.
            return xml;
        }

        /// <summary>
        /// A null contact gives a null Contact on the supplier party. Telephone is the Coalesce of
        /// the fixed phone and the mobile phone, in that order. A blank email becomes null rather
        /// than an empty string.
        /// </summary>
        private static ContactType GetContactType(Contact contact)
        {
            if (contact == null)
            {
                return null;
            }

            // Only telephone and email are mapped; other contact members are not copied.
            return new ContactType
            {
                Telephone = StringExtensions.Coalesce(new[] { contact.Telephone, contact.MobilePhone }),
                ElectronicMail = string.IsNullOrWhiteSpace(contact.Email) ? null : contact.Email
            };
        }
        /// <summary>
        /// The first reference is always the ATCUD with the AT QR code text, UTF-8 and Base64
        /// encoded, named after the SAF-T id. A second PDF reference is added only when attach is
        /// not blank.
        /// </summary>
        private static DocumentReferenceType[] GetAdditionalDocumentReference(DocumentHeader header, string attach)
        {
            var list = new List<DocumentReferenceType>()
            {
                {
                        new DocumentReferenceType
                        {
                            // ATCUD reference with scheme "ANG". The QR text is turned into UTF-8
                            // bytes and then Base64, e.g. "A:1" becomes bytes 41 3A 31 and then
                            // "QTox". A null ATQrCode makes Encoding.GetBytes throw
                            // ArgumentNullException, so the header must provide it.
                            ID = new ID
                            {
                                SchemeID = "ANG",
                                Value = header.GetATCUD()
                            },
                            Attachment = new AttachmentType
                            {
                                EmbeddedDocumentBinaryObject = new BinaryObjectType
                                {
                                    MimeCode = "text/plain",
                                    Filename = header.GetSaftID(),
                                    Value = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(header.ATQrCode))
                                }

                            }
                        }
                }
            };

            // attach is written as given, so it must already be Base64 PDF content.
            if (!string.IsNullOrWhiteSpace(attach))
            {
                // Scheme "AIM" carries the SAF-T id again. The file name is always "fatura.pdf",
                // whatever document type is being built.
                list.Add(
                    new DocumentReferenceType
                    {
                        ID = new ID
                        {
                            SchemeID = "AIM",
                            Value = header.GetSaftID()
                        },
                        Attachment = new AttachmentType
                        {
                            EmbeddedDocumentBinaryObject = new BinaryObjectType
                            {
                                MimeCode = "application/pdf",
                                Filename = "fatura.pdf",
                                Value = attach
                            }
                        }
                    }
                    );
            }
            // The array holds either one or two references, with the ATCUD reference always at
            // index 0.
            return list.ToArray();
        }
        /// <summary>
        /// Maps one tax summary row to a UBL subtotal. TaxCode is written as the category percent
        /// with two decimals, e.g. 23 gives "23.00". The exemption code and reason are copied as
        /// given, null included. FillCreditNote repeats this mapping inline, so a change here has
        /// to be repeated there.
        /// </summary>
        private static TaxSubtotalType GetInvoiceTax(TaxSummary t)
        {
            return new TaxSubtotalType
            {
                TaxableAmount = new AmountType
                {
                    CurrencyID = "EUR",

                    Value = t.TaxBase.ToString("0.00",
                            System.Globalization.CultureInfo.InvariantCulture)
                },
                TaxAmount = new AmountType
                {
                    CurrencyID = "EUR",

                    Value = t.TaxAmount.ToString("0.00",
                            System.Globalization.CultureInfo.InvariantCulture)
                },
                TaxCategory = new TaxCategoryType
                {
                    ID = new ID()
                    {
                        Value = t.VatCode
                    },

                    Percent = t.TaxCode.ToString(
                            "0.00",
                            System.Globalization.CultureInfo.InvariantCulture),

                    TaxExemptionReasonCode = t.ExemptionCode,

                    TaxExemptionReason = t.ExemptionReason,

                    TaxScheme = new CodeType
                    {
                        ID = new ID()
                        {
                            Value = "VAT"
                        }
                    }
                }
            };
        }
        /// <summary>
        /// Builds one invoice line. The net unit price is computed once and reused for both
        /// PriceAmount and LineExtensionAmount, so the two stay consistent.
        /// </summary>
        private static InvoiceLineType GetInvoiceLine(DocumentHeader header, DocumentLine l)
        {
            decimal unitPrice = l.UnitPrice;
            // IsTaxIncluded is a header-level flag, so every line of the document is treated the
            // same way. Each line is divided by its own VATPercentage; a 0% line keeps its price
            // unchanged.
            if (header.IsTaxIncluded)
            {
                // Converts a tax-inclusive price to net by dividing by (1 + rate/100), so the
                // price and line amount are always emitted without VAT. Example: 12.30 at 23%
                // gives 12.30 / 1.23 = 10.00.
                unitPrice = unitPrice / (1 + l.VATPercentage * 0.01m);
            }
            // Rounds to six decimals to match the "0.000000" PriceAmount format below, so the
            // written price and the value used in LineExtensionAmount agree.
            unitPrice = AccountRounding.Round(unitPrice, 6);
            // The discount is taken net of tax as well, using the same IsTaxIncluded flag, so it
            // can be subtracted from the net line amount.
            var discountAmount = l.GetDiscountAmountNoTax(header.IsTaxIncluded);

            // The line id joins Id and DeviceId with a dot, e.g. Id 3 and DeviceId 7 give "3.7".
            // The Note removes only Environment.NewLine sequences, so other line-break forms stay
            // in the text. LineExtensionAmount is quantity times the rounded net price minus the
            // net discount: 2 × 10.000000 − 1.50 gives "18.50". The AllowanceCharge is present
            // only when l.Discount is non-zero, and its amount is the same net discount subtracted
            // above. The tax percent uses two decimals, e.g. 23 gives "23.00".
            var line = new InvoiceLineType
            {
                ID = new ID
                {
                    Value = $"{l.Id}.{l.DeviceId}"
                },

                Note = l.Description?.Replace(Environment.NewLine, ""),

                InvoicedQuantity = new AmountType
                {
                    UnitCode = "C62",
                    Value = l.Quantity.ToString(
                            "0.00",
                            System.Globalization.CultureInfo.InvariantCulture)
                },
                LineExtensionAmount = new AmountType
                {
                    CurrencyID = "EUR",
                    Value = ((l.Quantity * unitPrice) - discountAmount).ToString(
                            "0.00",
                            System.Globalization.CultureInfo.InvariantCulture)
                },

                Price = new PriceType
                {
                    PriceAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = unitPrice.ToString("0.000000",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    BaseQuantity = new AmountType
                    {
                        UnitCode = "C62",
                        Value = "1.00"
                    }
                },

                AllowanceCharge = l.Discount == 0 ? null : new AllowanceCharge
                {
                    AllowanceChargeReason = "Desconto",

                    ChargeIndicator = false,

                    Amount = new AmountType
                    {
                        CurrencyID = "EUR",

                        Value = discountAmount.ToString("0.00",
                                System.Globalization.CultureInfo.InvariantCulture)
                    }
                },
                Item = new ItemType
                {
                    Description = l.ProductName,

                    Name = l.ProductName,

                    SellersItemIdentification = new CodeType
                    {
                        ID = new ID
                        {
                            Value = l.ProductCode
                        }
                    },
                    ClassifiedTaxCategory = new TaxCategoryType
                    {
                        ID = new ID()
                        {
                            Value = l.VatCode
                        },

                        Percent = l.VATPercentage.ToString("0.00",
                             System.Globalization.CultureInfo.InvariantCulture),
                        TaxExemptionReasonCode = l.VatExceptionCode,

                        TaxExemptionReason = l.VatExceptionReason,

                        TaxScheme = new CodeType
                        {
                            ID = new ID
                            {
                                Value = "VAT"
                            }
                        }
                    }
                }
            };
            // Callers collect one of these per document line, in DocumentLines order.
            return line;
        }

        /// <summary>
        /// Street name, falling back to the zip code's detail address, cut to the first 200
        /// characters. Example: a 250-character street returns characters 0 to 199. Returns null
        /// when both are blank or the address is null.
        /// </summary>
        private static string GetAddressStreetName(Address address)
        {
            // Whitespace-only street names count as blank, so the zip code's detail address is
            // used instead. A null address or a null zip code falls through to null via the
            // null-conditionals.
            if (!string.IsNullOrWhiteSpace(address?.StreetName))
            {
                // The cut happens before newline removal, so the result can be shorter than 200
                // when the first part contains newlines.
                return address.StreetName.Substring(0, Math.Min(maxAddressLength,address.StreetName.Length)).Replace(Environment.NewLine, "");
            }
            else if (!string.IsNullOrWhiteSpace(address?.ZipCode?.DetailAddress))
            {
                // Reached only when StreetName is blank; the same 200-character cut and newline
                // removal apply to DetailAddress.
                return address.ZipCode.DetailAddress.Substring(0, Math.Min(maxAddressLength,address.ZipCode.DetailAddress.Length)).Replace(Environment.NewLine, ""); ;
            }
            // With no usable text, StreetName stays null on the UBL address.
            return null;
        }



        /// <summary>
        /// Returns the remainder after the first 200 characters of the same source
        /// GetAddressStreetName uses, so the two fields together hold the whole text. Example: 250
        /// characters gives the last 50; 200 or fewer gives null.
        /// </summary>
        private static string GetAddressAdicionalStreetName(Address address)
        {
            // This test must match the first branch of GetAddressStreetName exactly; otherwise the
            // two helpers could read different sources and the split would not rejoin.
            if (!string.IsNullOrWhiteSpace(address?.StreetName))
            {
                // Text of exactly 200 characters fits entirely in the first field, so no remainder
                // is returned.
                if(address.StreetName.Length <= maxAddressLength)
                {
                    return null;
                }
                // Substring starts at the cut point and takes the rest, e.g. 250 characters yields
                // indexes 200 to 249. Newlines are removed afterwards, as in the first field.
                return address.StreetName.Substring(maxAddressLength, address.StreetName.Length - maxAddressLength).Replace(Environment.NewLine, "");
            }
            else if (!string.IsNullOrWhiteSpace(address?.ZipCode?.DetailAddress))
            {
                // Same length rule for the fallback source: 200 characters or fewer produce no
                // additional street name.
                if (address.ZipCode.DetailAddress.Length <= maxAddressLength)
                {
                    return null;
                }
                // Tail of DetailAddress from index 200, used only when StreetName was blank.
                return address.ZipCode.DetailAddress.Substring(maxAddressLength, address.ZipCode.DetailAddress.Length - maxAddressLength).Replace(Environment.NewLine, ""); ;
            }
            // Reached for a null address, or when both the street name and the detail address are
            // blank.
            return null;
        }
        /// <summary>
        /// Like FillInvoice but also requires an associated document, which is referenced as the
        /// credited invoice. It sets no due date, accounting cost, project, order or contract
        /// references.
        /// </summary>
        public static CreditNoteType FillCreditNote(DocumentHeader header, string attach)
        {
            // AssociatedDocument is checked because the BillingReference below dereferences it
            // directly. A null header again returns null through the null-conditional on the first
            // test.
            if (header?.BillingNumber == null ||
                header.AssociatedDocument == null ||
                header.Organization == null ||
                header.DocumentLines == null ||
                header.Customer == null)
            {
                return null;
            }

            // Same one-initializer construction as FillInvoice, with the same totals rules:
            // PayableAmount is Total minus PrePaidAmount, and the allowance, charge and rounding
            // totals are "0.00". Here the delivery address country uses the Coalesce of
            // CustomerCountry and "PT", like the customer's postal address. Tax subtotals are
            // mapped inline with the same fields as GetInvoiceTax. Lines come from GetCreditLine
            // in DocumentLines order. EletronicBillingInfo is still dereferenced for notes and
            // prepaid amount, so it must be set.
            var xml = new CreditNoteType
            {
                ID = new ID()
                {
                    Value = header.GetSaftID()
                },

                IssueDate = header.DocumentDate.ToString("yyyy-MM-dd"),

                DocumentCurrencyCode = new CodeTextType
                {
                    ListID = "ISO4217",
                    Value = "EUR"
                },
                CreditNoteTypeCode = new CodeTextType
                {
                    ListID = "UNCL1001",
                    Value = header.TypeId.ToString(),
                },
                Note = GenerateNotes(header.DocumentDescription, header.EletronicBillingInfo.Cabimento, header.GetHashStringCode()),
                AccountingSupplierParty = new SupplierPartyType
                {
                    Party = new PartySupplierType
                    {
                        PartyName = new PartyNameType
                        {
                            Name = header.Organization.Name
                        },
                        PostalAddress = new AddressType
                        {
                            StreetName = GetAddressStreetName(header.Organization.Address),
                            AdditionalStreetName = GetAddressAdicionalStreetName(header.Organization.Address),

                            CityName = header.Organization.Address.ZipCode.District.Name,

                            PostalZone = header.Organization.Address.ZipCode.Code + "-" + header.Organization.Address.ZipCode.ZipCodeExtension,

                            CountrySubentity = header.Organization.Address.ZipCode.ZipCodeDesignation,

                            Country = new CountryType
                            {
                                IdentificationCode = new CodeTextType
                                {
                                    ListID = "ISO3166-1:Alpha2",
                                    Value = "PT"
                                }
                            }
                        },
                        PartyTaxScheme = new PartyTaxSchemeType
                        {
                            CompanyID = "PT" + header.Organization.TaxID,
                            TaxScheme = new CodeType
                            {
                                ID = new ID()
                                {
                                    Value = "VAT"
                                }
                            }
                        },
                        PartyLegalEntity = new PartyLegalEntityType
                        {
                            RegistrationName = header.Organization.Name
                        },
                        Contact = GetContactType(header.Organization.Contact)
                    }
                },
                AccountingCustomerParty = new ASSupplierType
                {
                    Party = new ASPartySupplierType
                    {
                        PostalAddress = new AddressType
                        {
                            StreetName = GetAddressStreetName(header.Customer.Address),
                            AdditionalStreetName = GetAddressAdicionalStreetName(header.Customer.Address),

                            CityName = header.Customer.Address.ZipCode.District.Name,

                            PostalZone = header.Customer.Address.ZipCode.Code + "-" + header.Customer.Address.ZipCode.ZipCodeExtension,

                            CountrySubentity = header.Customer.Address.ZipCode.ZipCodeDesignation,

                            Country = new CountryType
                            {
                                IdentificationCode = new CodeTextType
                                {
                                    ListID = "ISO3166-1:Alpha2",
                                    Value = StringExtensions.Coalesce(new[] { header.CustomerCountry, "PT" })
                                }
                            }
                        },

                        PartyTaxScheme = new PartyTaxSchemeType
                        {
                            CompanyID = StringExtensions.Coalesce(new[] { header.CustomerCountry, "PT" }) + header.Customer.TaxRegistrationNumber,
                            TaxScheme = new CodeType
                            {
                                ID = new ID()
                                {
                                    Value = "VAT"
                                }
                            }
                        },

                        PartyLegalEntity = new PartyLegalEntityType
                        {
                            RegistrationName = header.Customer.Name
                        }
                    }
                },
                Delivery = new DeliveryType
                {
                    DeliveryLocation = new LocationType
                    {
                        Address = new AddressType
                        {
                            StreetName = GetAddressStreetName(header.Customer.Address),
                            AdditionalStreetName = GetAddressAdicionalStreetName(header.Customer.Address),

                            PostalZone = header.Customer.Address.ZipCode.Code + "-" + header.Customer.Address.ZipCode.ZipCodeExtension,

                            CityName = header.Customer.Address.ZipCode.County.Name,

                            Country = new CountryType
                            {
                                IdentificationCode = new CodeTextType
                                {
                                    ListID = "ISO3166-1:Alpha2",
                                    Value = StringExtensions.Coalesce(new[] { header.CustomerCountry, "PT" }),
                                }
                            }
                        }
                    }
                },
              BillingReference = new[]
                {
                    new BillingReferenceType
                    {
                        // Points to the credited document by its SAF-T id and issue date.
                        InvoiceDocumentReference = new DocumentReferenceType
                        {
                            ID = new ID
                            {
                                Value = header.AssociatedDocument.GetSaftID()
                            },
                            IssueDate = header.AssociatedDocument.DocumentDate.ToString("yyyy-MM-dd")
                        }
                    }
                },
                AdditionalDocumentReference = GetAdditionalDocumentReference(header, attach),
                InvoicePeriod = new PeriodType
                {
                    StartDate = header.DocumentDate.ToString("yyyy-MM-dd"),
                    EndDate = header.DocumentDate.ToString("yyyy-MM-dd"),
                    Description = $"{header.DocumentDate:F}"
                },
                LegalMonetaryTotal = new MonetaryTotalType
                {
                    LineExtensionAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.AffectedValue.ToString("0.00",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    TaxExclusiveAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.AffectedValue.ToString("0.00",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    TaxInclusiveAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.Total.ToString("0.00",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    AllowanceTotalAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = "0.00"
                    },
                    ChargeTotalAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = "0.00"
                    },
                    PayableRoundingAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = "0.00"
                    },
                    PrepaidAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.EletronicBillingInfo.PrePaidAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                    },
                    PayableAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = (header.Total - header.EletronicBillingInfo.PrePaidAmount).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                    }
                },
                TaxTotal = new TaxTotalType
                {
                    TaxAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = header.VATValue.ToString("0.00",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    TaxSubtotal = header.GetTaxSummaryWithExemptionCodes().Select(t => new TaxSubtotalType
                    {
                        TaxableAmount = new AmountType
                        {
                            CurrencyID = "EUR",

                            Value = t.TaxBase.ToString("0.00",
                                    System.Globalization.CultureInfo.InvariantCulture)
                        },
                        TaxAmount = new AmountType
                        {
                            CurrencyID = "EUR",

                            Value = t.TaxAmount.ToString("0.00",
                                    System.Globalization.CultureInfo.InvariantCulture)
                        },
                        TaxCategory = new TaxCategoryType
                        {
                            ID = new ID()
                            {
                                Value = t.VatCode
                            },

                            Percent = t.TaxCode.ToString(
                                    "0.00",
                                    System.Globalization.CultureInfo.InvariantCulture),

                            TaxExemptionReasonCode = t.ExemptionCode,

                            TaxExemptionReason = t.ExemptionReason,

                            TaxScheme = new CodeType
                            {
                                ID = new ID()
                                {
                                    Value = "VAT"
                                }
                            }
                        }
                    }).ToArray()
                },
                CreditNoteLine = header.DocumentLines.Select(l => GetCreditLine(header, l)).ToArray()
            };

            // The result is passed to CreateXmlFile like an invoice; the runtime type decides
            // which root element is written.
            return xml;
        }

        /// <summary>
        /// Builds one credit note line. The net-price and six-decimal steps match GetInvoiceLine,
        /// so a change to one usually needs the same change in the other. The discount is
        /// subtracted from the line amount, but no AllowanceCharge element is produced.
        /// </summary>
        private static CreditNoteLineType GetCreditLine(DocumentHeader header, DocumentLine l)
        {
            // Start from the stored unit price; it is replaced below only when the header marks
            // prices as tax-inclusive.
            decimal unitPrice = l.UnitPrice;

            // Uses the same header-wide flag as GetDiscountAmountNoTax below, so the price and the
            // discount are both net or both gross.
            if (header.IsTaxIncluded)
            {
                // Same net-price conversion as in invoice lines: a tax-inclusive price is divided
                // by (1 + VATPercentage/100).
                unitPrice = unitPrice / (1 + l.VATPercentage * 0.01m);
            }
            // Six-decimal rounding keeps PriceAmount and the line amount consistent.
            unitPrice = AccountRounding.Round(unitPrice, 6);

            // Id is Id and DeviceId joined by a dot, as in invoice lines. Description is copied to
            // Note without newline removal. LineExtensionAmount is quantity × net price − net
            // discount, e.g. 3 × 5.000000 − 0.00 gives "15.00". PriceAmount uses six decimals
            // against a base quantity of one unit.
            var line = new CreditNoteLineType
            {
                ID = new ID
                {
                    Value = $"{l.Id}.{l.DeviceId}"
                },

                Note = l.Description,

                CreditedQuantity = new AmountType
                {
                    UnitCode = "C62",
                    Value = l.Quantity.ToString(
                            "0.00",
                            System.Globalization.CultureInfo.InvariantCulture)
                },
                LineExtensionAmount = new AmountType
                {
                    CurrencyID = "EUR",
                    Value = ((l.Quantity * unitPrice) - l.GetDiscountAmountNoTax(header.IsTaxIncluded)).ToString(
                            "0.00",
                            System.Globalization.CultureInfo.InvariantCulture)
                },

                Price = new PriceType
                {
                    PriceAmount = new AmountType
                    {
                        CurrencyID = "EUR",
                        Value = unitPrice.ToString("0.000000",
                                System.Globalization.CultureInfo.InvariantCulture)
                    },
                    BaseQuantity = new AmountType
                    {
                        UnitCode = "C62",
                        Value = "1.00"
                    }
                },
                Item = new ItemType
                {
                    Description = l.ProductName,

                    Name = l.ProductName,

                    SellersItemIdentification = new CodeType
                    {
                        ID = new ID
                        {
                            Value = l.ProductCode
                        }
                    },
                    ClassifiedTaxCategory = new TaxCategoryType
                    {
                        ID = new ID()
                        {
                            Value = l.VatCode
                        },

                        Percent = l.VATPercentage.ToString("0.00",
                             System.Globalization.CultureInfo.InvariantCulture),
                        TaxExemptionReasonCode = l.VatExceptionCode,

                        TaxExemptionReason = l.VatExceptionReason,

                        TaxScheme = new CodeType
                        {
                            ID = new ID
                            {
                                Value = "VAT"
                            }
                        }
                    }
                }
            };
            // Collected by FillCreditNote into CreditNoteLine, one per document line.
            return line;
        }
    }
}
