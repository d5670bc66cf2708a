using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EvneZo.Models.Saft;

/// <summary>
/// Result file the AT returns after processing a submitted SAF-T of transport documents
/// (read by PopupTransportDocumentsLogViewModel.OnImportSaft): the AT code given to each
/// document, and the errors by line of the submitted file.
/// </summary>
[Serializable]
[XmlType(AnonymousType = true)]
[XmlRoot(Namespace = "", IsNullable = false)]
public class FileProcResult
{
    [XmlElement("DocumentInfo", Form = XmlSchemaForm.Unqualified)]
    public FileProcResultDocumentInfo[] DocumentInfo { get; set; }

    [XmlElement("Error", Form = XmlSchemaForm.Unqualified)]
    public ErrorType[] Error { get; set; }
}

[Serializable]
[XmlType(AnonymousType = true)]
public class FileProcResultDocumentInfo
{
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string DocumentNumber { get; set; }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string ATDocCodeID { get; set; }
}

[Serializable]
public class ErrorType
{
    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string LineNumber { get; set; }

    [XmlElement(Form = XmlSchemaForm.Unqualified)]
    public string ErrorMessage { get; set; }
}
