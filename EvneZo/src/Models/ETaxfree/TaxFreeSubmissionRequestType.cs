using System;
using EvneZo.AT.Client; // ReturnInfoType, TaxFreeCommType, RefundQueryResultsType, IdentityDocType of the same TaxFreeService schema
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvneZo.Models.ETaxfree;

[Serializable]
[GeneratedCode("xsd", "4.7.3081.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
[XmlRoot("TaxFreeSubmissionRequest", Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService", IsNullable=false)]
public class TaxFreeSubmissionRequestType
{
    private RequestHeaderType requestHeaderField;

    private TaxFreeCommType taxFreeCommField;

    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public RequestHeaderType RequestHeader {
        get {
            return requestHeaderField;
        }
        set {
            requestHeaderField = value;
        }
    }
    
    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public TaxFreeCommType TaxFreeComm {
        get {
            return taxFreeCommField;
        }
        set {
            taxFreeCommField = value;
        }
    }
}

[Serializable]
[GeneratedCode("xsd", "4.7.3081.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
public class RequestHeaderType {
    
    private SoftwareProviderType softwareProviderField;
    
    private string requesterTaxIDField;

    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public SoftwareProviderType SoftwareProvider
    {
        get
        {
            return softwareProviderField;
        }
        set
        {
            softwareProviderField = value;
        }
    }
    
    [XmlElement(Form=XmlSchemaForm.Unqualified, DataType="integer")]
    public string RequesterTaxID
    {
        get
        {
            return requesterTaxIDField;
        }
        set
        {
            requesterTaxIDField = value;
        }
    }
}


[Serializable]
[GeneratedCode("xsd", "4.7.3081.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
public class SoftwareProviderType
{
    private string productCompanyTaxIDField;
    
    private string softwareCertificateNumberField;

    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public string ProductCompanyTaxID
    {
        get
        {
            return productCompanyTaxIDField;
        }
        set
        {
            productCompanyTaxIDField = value;
        }
    }
    
    [XmlElement(Form=XmlSchemaForm.Unqualified, DataType="integer")]
    public string SoftwareCertificateNumber
    {
        get
        {
            return softwareCertificateNumberField;
        }
        set
        {
            softwareCertificateNumberField = value;
        }
    }
}

[Serializable]
[GeneratedCode("xsd", "4.7.3081.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
public class InvoiceRefundQueryResultType
{
    
    private string itemField;
    
    private ItemChoiceType2 itemElementNameField;
    
    private object item1Field;


    [XmlElement("ATCUD", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("InvoiceNo", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlChoiceIdentifier("ItemElementName")]
    public string Item
    {
        get
        {
            return itemField;
        }
        set
        {
            itemField = value;
        }
    }

    [XmlIgnore]
    public ItemChoiceType2 ItemElementName
    {
        get
        {
            return itemElementNameField;
        }
        set
        {
            itemElementNameField = value;
        }
    }
    
    [XmlElement("RefundableAmount", typeof(decimal), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("RefundableAmountNotDefined", typeof(InvoiceRefundQueryResultTypeRefundableAmountNotDefined), Form=XmlSchemaForm.Unqualified)]
    public object Item1
    {
        get
        {
            return item1Field;
        }
        set
        {
            item1Field = value;
        }
    }
}


[Serializable]
[GeneratedCode("xsd", "4.7.3081.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
public class CurrentStatusType
{
    private InvoiceStatusType statusField;
    private System.DateTime statusDateTimeField;

    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public InvoiceStatusType Status
    {
        get
        {
            return statusField;
        }
        set
        {
            statusField = value;
        }
    }
    
    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public System.DateTime StatusDateTime
    {
        get
        {
            return statusDateTimeField;
        }
        set
        {
            statusDateTimeField = value;
        }
    }
}


[Serializable]
[GeneratedCode("xsd", "4.7.3081.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace="http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService")]
public class TaxFreeSearchResultType
{
    
    private string taxFreeCommCodeField;
    
    private System.DateTime registrationDateTimeField;
    
    private string identifierField;
    
    private string itemField;
    
    private ItemChoiceType1 itemElementNameField;
    
    private CurrentStatusType currentStatusField;
    
    private IdentityDocType buyerIdentityDocField;
    
    private decimal refundableAmountField;
    
    private string refundCompanyTaxRegistrationNumberField;

    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public string TaxFreeCommCode
    {
        get
        {
            return taxFreeCommCodeField;
        }
        set
        {
            taxFreeCommCodeField = value;
        }
    }
    
    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public System.DateTime RegistrationDateTime
    {
        get
        {
            return registrationDateTimeField;
        }
        set
        {
            registrationDateTimeField = value;
        }
    }
    
    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public string Identifier
    {
        get
        {
            return identifierField;
        }
        set
        {
            identifierField = value;
        }
    }

    [XmlElement("ATCUD", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("InvoiceNo", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlChoiceIdentifier("ItemElementName")]
    public string Item
    {
        get
        {
            return itemField;
        }
        set
        {
            itemField = value;
        }
    }

    [XmlIgnore]
    public ItemChoiceType1 ItemElementName
    {
        get
        {
            return itemElementNameField;
        }
        set
        {
            itemElementNameField = value;
        }
    }

    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public CurrentStatusType CurrentStatus
    {
        get
        {
            return currentStatusField;
        }
        set
        {
            currentStatusField = value;
        }
    }

    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public IdentityDocType BuyerIdentityDoc
    {
        get
        {
            return buyerIdentityDocField;
        }
        set
        {
            buyerIdentityDocField = value;
        }
    }

    [XmlElement(Form=XmlSchemaForm.Unqualified)]
    public decimal RefundableAmount
    {
        get
        {
            return refundableAmountField;
        }
        set
        {
            refundableAmountField = value;
        }
    }

    [XmlElement(Form=XmlSchemaForm.Unqualified, DataType="integer")]
    public string RefundCompanyTaxRegistrationNumber
    {
        get
        {
            return refundCompanyTaxRegistrationNumberField;
        }
        set
        {
            refundCompanyTaxRegistrationNumberField = value;
        }
    }
}
