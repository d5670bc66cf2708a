using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using EvneZo.Interfaces;
using EvneZo.Models.SaftV4;

namespace EvneZo.Models.Saft;

[Serializable]
[GeneratedCode("xsd", "4.7.3081.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(AnonymousType = true)]
[XmlRoot(Namespace = "", IsNullable = false)]
public class response
{
    private object[] itemsField;

    private ItemsChoiceType[] itemsElementNameField;

    private string codeField;

    [XmlElement("createdDate", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("errors", typeof(errorType), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("idFicheiro", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("nomeFicheiro", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("totalCreditos", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("totalDebitos", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("totalFaturas", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlElement("warning", typeof(string), Form=XmlSchemaForm.Unqualified)]
    [XmlChoiceIdentifier("ItemsElementName")]
    public object[] Items
    {
        get
        {
            return itemsField;
        }
        set
        {
            itemsField = value;
        }
    }

    [XmlElement("ItemsElementName")]
    [XmlIgnore]
    public ItemsChoiceType[] ItemsElementName
    {
        get
        {
            return itemsElementNameField;
        }
        set
        {
            itemsElementNameField = value;
        }
    }

    [XmlAttribute]
    public string code
    {
        get
        {
            return codeField;
        }
        set
        {
            codeField = value;
        }
    }
}


[Serializable]
[GeneratedCode("xsd", "4.7.3081.0")]
[DebuggerStepThrough]
[DesignerCategory("code")]
public class errorType
{
    private string[] errorField;

    [XmlElement("error", Form=XmlSchemaForm.Unqualified)]
    public string[] error
    {
        get
        {
            return errorField;
        }
        set
        {
            errorField = value;
        }
    }
}

public class SaftPtFileBase
{
    private readonly ILoggerService _log;
    private readonly IMainNotificationService _mainWindow;

    public StringBuilder ValidationsErrors { get; set; }

    protected int SchemaErrorsCount;

    protected DateTime beginDate;
    protected DateTime endDate;
    protected int? deviceId;
    protected bool ErrorFound { get; set; }

    public SaftPtFileBase(DateTime beginDate,DateTime endDate, int? deviceId,ILoggerService log, IMainNotificationService mainWindow)
    {
        _log = log;
        _mainWindow = mainWindow;

        this.beginDate = beginDate;
        this.endDate = endDate;
        this.deviceId = deviceId;

        ValidationsErrors = new StringBuilder();
    }

    protected  void AddError(string message)
    {
        if (string.IsNullOrWhiteSpace(message)) return;

        _log.LogInfo(message);

        ValidationsErrors.AppendLine(message);
        ErrorFound = true;
    }

    protected void AddError(Exception message)
    {
        if (message == null) return;

        _log.LogException(message);
    }


    protected void AddInfo(string message)
    {
        if (string.IsNullOrWhiteSpace(message)) return;

        _log.LogInfo(message);

        _mainWindow.SetStatusMessage(message);
    }


    protected void ValidateXml(AuditFile auditFile,string xsd)
    {
        try
        {
            var schemaSet = new XmlSchemaSet();
            schemaSet.Add(null, XmlReader.Create(new System.IO.StringReader(xsd)));

            var sb = new StringBuilder();
            var writer = XmlWriter.Create(sb);
            var serializer = new XmlSerializer(typeof(AuditFile));

            serializer.Serialize(writer, auditFile );

            var xdoc = XDocument.Parse(sb.ToString());

            xdoc.Validate(schemaSet, (o, e) =>
            {
                AddError($"Erro dados: {e.Message}");
                SchemaErrorsCount++;
            });
        }
        catch (Exception e)
        {
            SchemaErrorsCount++;
            AddError($"Erro dados: {e.Message}");
        }
    }
}
