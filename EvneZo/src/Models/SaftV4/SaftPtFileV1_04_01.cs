using Newtonsoft.Json;
using EvneZo.Converters;
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models.Saft;
using EvneZo.Models.WebServiceAT;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace EvneZo.Models.SaftV4
{
    // EvneZo.Models.TransportDocument (enclosing namespace) would hide the AT transport data the callers pass.
    using TransportDocument = EvneZo.Models.WebServiceAT.TransportDocument;

    /// <summary>
    /// Classe para gerar o ficheiro SAFT-PT
    /// </summary>     
    public sealed class SaftPtFileV1_04_01 : SaftPtFileBase
    {
        /// <summary>
        /// Repositório de dados
        /// </summary>
        private readonly ISaftRepository dataRep;
        /// <summary>
        /// Service Hashes
        /// </summary>
        private readonly IHashService hashService;
        /// <summary>
        /// Nome de dispositivo
        /// </summary>
        private readonly string deviceName;
        /// <summary>
        /// Guarda temporariamente os dados dos impostos
        /// </summary>
        private TaxTableEntry[] _taxes = null;
        /// <summary>
        /// Ficheiro SAFT-PT Audit File gerado
        /// </summary>
        private AuditFile auditFile;
        /// <summary>
        /// Retorna o ficheiro SAFT-PT Audit
        /// </summary>
        public AuditFile GetAuditFile()
        {
            // Returns the file built by the latest Generate call. It is null before any call and
            // is cleared at the start of each call. It stays null when building throws. After a
            // run that flagged errors it still holds the built but unwritten object, and sections
            // skipped because of the error are null in it.
            return auditFile;
        }
        /// <summary>
        /// Nome do ficheiro gerado
        /// </summary>
        public string FileName { get; set; } = null;

        /// <summary>
        /// Inicializa nova instancia de um objeto do tipo SaftPtFile
        /// </summary>
        /// <param name="beginDate">Data de inicio da geração do saft</param>
        /// <param name="endDate">Data de final da geração do saft</param>
        /// <param name="deviceId">Id do dispositivo para gerar o saft</param>
        /// <param name="deviceName">Nome do dispositivo para gerar o saft</param>
        /// <param name="dataRep">Repositório de dados</param>
        /// <param name="log">Logs da aplicação</param>
        /// <param name="mainWindow">Main Notification Service</param>
        /// <param name="hashService">Main Hash Service</param>
        public SaftPtFileV1_04_01(DateTime beginDate, DateTime endDate, int? deviceId, string deviceName, ISaftRepository dataRep, ILoggerService log, IMainNotificationService mainWindow, IHashService hashService)
            : base(beginDate, endDate, deviceId, log, mainWindow)
        {
            // No argument is checked here. A null repository or hash service only surfaces when
            // the first query or the hash check runs. In four of the five Generate methods that
            // happens inside a try block and comes back as AppResources.Error.
            this.dataRep = dataRep;
            this.hashService = hashService;
            // deviceName is used only as the last part of the period export file names. A null
            // name formats as an empty string, so the name then ends in an underscore right before
            // ".xml".
            this.deviceName = deviceName;
        }

        /// <summary>
        /// Função responsável por gerar o SAFT-PT
        /// </summary>
        /// <param name="validateXML">Validar o XML SAFT-PT</param>
        /// <param name="comment">Comentário a adicionar ao SAFT-PT</param>
        /// <param name="folder">Localização onde gravar o SAFT-PT</param>
        /// <param name="taxID">NIF utilizado para gerar o SAFT</param>
        /// <returns>Objeto task</returns>
        public async Task<string> GenerateSaftPtFile(bool validateXML, string comment, string folder, string taxID)
        {
            // Both fields are cleared before anything else. If this run throws while building,
            // GetAuditFile then reports nothing instead of the file from the previous run.
            FileName = null;
            auditFile = null;

            // File names depend on the span. Within one month the name is year then month, for
            // example SAFT_<nif>_2024_March_<device>.xml. Within one year it uses both month
            // names. Across years it uses month and year for each end. Month names follow the
            // current culture.
            if (beginDate.Month == endDate.Month && beginDate.Year == endDate.Year)
            {
                // Path.Combine throws for a null folder. This runs before the try block, so that
                // exception goes straight to the caller and is not turned into AppResources.Error.
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}.xml", taxID, beginDate.Year, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), deviceName));
            }
            else if (beginDate.Year == endDate.Year)
            {
                // With several months of one year, the two month names stand alone with no year. A
                // March to May export, for example, gives SAFT_<nif>_March_May_<device>.xml under
                // an English culture.
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}.xml", taxID, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), endDate.ToString("MMMM", CultureInfo.CurrentCulture), deviceName));

            }
            else
            {
                // A range that crosses a year boundary puts each month name before its own year,
                // for example SAFT_<nif>_November_<year>_February_<next year>_<device>.xml.
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}_{4}_{5}.xml", taxID, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), beginDate.Year, endDate.ToString("MMMM", CultureInfo.CurrentCulture), endDate.Year, deviceName));
            }

            // Progress goes through the inherited AddInfo, and this first message carries the full
            // target path.
            AddInfo("Start Saft file: " + FileName);

            try
            {
                AddInfo("A iniciar SAFT");

                // Building runs on a pool thread so the synchronous repository queries do not
                // block the caller. Because of ConfigureAwait(false), the rest of this method
                // continues without returning to the caller's synchronization context, and that
                // includes validation and file writing.
                await Task.Run(() =>
                {
                    // Object initializers run in the order written: GetHeader, then
                    // GetMasterFiles, which loads the tax table into _taxes, then
                    // GetSourceDocuments, whose line processing reads _taxes through GetTax. If
                    // SourceDocuments were moved above MasterFiles, _taxes would still be null on
                    // a fresh instance and the first tax lookup would throw.
                    AuditFile audit = new AuditFile
                    {
                        Header = GetHeader(),
                        MasterFiles = GetMasterFiles(),
                        SourceDocuments = GetSourceDocuments()
                    };

                    // The object is only published once all three parts exist. If any builder
                    // throws, auditFile stays null and the catch below returns AppResources.Error.
                    auditFile = audit;
                }).ConfigureAwait(false);

                // Validation only runs when building found no errors. It checks the in-memory file
                // against the bundled schema before anything is written.
                if (validateXML && !ErrorFound)
                {
                    AddInfo("A validar SAFT");

                    // ValidateXml gets the built object and the embedded 1.04_01 schema resource.
                    // Nothing between this call and the next one reads ErrorFound, so the hash
                    // check runs whatever the schema check reported. Both checks feed the same
                    // error state, and that state decides below whether the file is written.
                    ValidateXml(auditFile, Properties.Resources.SAFTPT1_04_01);

                    await Task.Run(() =>
                    {
                        // Only SourceDocuments is handed to the hash service. The check runs on
                        // another pool thread, and any exception it throws is rethrown at this
                        // await and caught below.
                        ValidateSaftHash(auditFile);
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // Every exception from building or validation ends here. FileName still holds the
                // computed path even though nothing was written, so callers must tell success from
                // failure by the returned value and not by FileName.
                AddError(ex);

                return AppResources.Error;
            }

            // The header comment is set after validation, so it is never checked against the
            // schema.
            if (!ErrorFound)
            {
                // A null, empty or whitespace-only comment leaves the header's existing
                // HeaderComment in place.
                if (!string.IsNullOrWhiteSpace(comment))
                {
                    auditFile.Header.HeaderComment = comment;
                }

                // The file is written in Windows-1252, which the encoding declaration in the XML
                // reflects. Characters outside that code page cannot be encoded as-is.
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = Encoding.GetEncoding(1252),
                    Indent = true,
                    Async = true
                };

                // The XmlWriterSettings above are created outside any try block, so an exception
                // from Encoding.GetEncoding reaches the caller. Only creating and serializing the
                // file is turned into AppResources.Error.
                AddInfo("SAFT: a criar ficheiro");

                try
                {
                    // XmlWriter.Create with a path creates the file, or overwrites an existing
                    // file of the same name. The using block disposes the writer, which also
                    // closes the file when serialization throws.
                    using (XmlWriter writer = XmlWriter.Create(FileName, settings))
                    {
                        // The XmlSerializer(Type) constructor reuses a serializer the framework
                        // has already generated and cached for that type. Creating one on each
                        // call therefore does not generate a new assembly each time.
                        XmlSerializer serializer = new XmlSerializer(typeof(AuditFile));
                        serializer.Serialize(writer, auditFile);
                        // FlushAsync is only allowed because the settings set Async to true;
                        // without that, the writer's async methods throw
                        // InvalidOperationException. Serialize writes synchronously, so only this
                        // final flush is asynchronous.
                        await writer.FlushAsync().ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    AddError(ex);

                    return AppResources.Error;
                }
                AddInfo("SAFT: ficheiro criado");
                // On success the full path is returned, the same value that FileName holds.
                return FileName;
            }

            // When errors were found, the accumulated validation messages are returned instead of
            // a path; on an exception the return is AppResources.Error.
            return ValidationsErrors.ToString();
        }

        /// <summary>
        /// Função responsável por gerar o SAFT-PT
        /// </summary>
        /// <param name="validateXML">Validar o XML SAFT-PT</param>
        /// <param name="comment">Comentário a adicionar ao SAFT-PT</param>
        /// <param name="folder">Localização onde gravar o SAFT-PT</param>
        /// <returns>Objeto task</returns>
        public async Task<string> GenerateSaftPtSelfBillingFile(bool validateXML, string comment, string folder, EvneZo.Models.Customer customer, Organization organization)
        {
            // Self-billing export for one customer. The header, product list and invoices are all
            // queried with the customer, the file is named after the customer's
            // TaxRegistrationNumber, and only the SalesInvoices section is produced. The
            // organization is written as the one customer entry in MasterFiles.
            FileName = null;
            auditFile = null;

            // File names follow the same three period cases as in GenerateSaftPtFile, with the
            // customer's TaxRegistrationNumber in place of a tax id argument.
            if (beginDate.Month == endDate.Month && beginDate.Year == endDate.Year)
            {
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}.xml", customer.TaxRegistrationNumber, beginDate.Year, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), deviceName));
            }
            else if (beginDate.Year == endDate.Year)
            {
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}.xml", customer.TaxRegistrationNumber, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), endDate.ToString("MMMM", CultureInfo.CurrentCulture), deviceName));

            }
            else
            {
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}_{4}_{5}.xml", customer.TaxRegistrationNumber, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), beginDate.Year, endDate.ToString("MMMM", CultureInfo.CurrentCulture), endDate.Year, deviceName));
            }

            AddInfo("Start Saft file: " + FileName);

            try
            {
                AddInfo("A iniciar SAFT");

                await Task.Run(() =>
                {
                    // Unlike GenerateSaftPtFile, this assigns auditFile directly. The assignment
                    // still only happens after the whole initializer has been evaluated, so every
                    // builder called inside it still sees auditFile as null. TaxTable is evaluated
                    // inside MasterFiles, before SourceDocuments, so _taxes is filled before any
                    // invoice line needs a tax.
                    auditFile = new AuditFile
                    {
                        Header = GetHeader(customer),
                        MasterFiles = new AuditFileMasterFiles
                        {
                            Customer = new Customer[1]
                            {
                                new Customer()
                                {
                                    // The self-billing file has one customer entry for the
                                    // organization, with placeholder account and address values
                                    // and the self-billing flag set to "1".
                                    AccountID = "Desconhecido",
                                    CompanyName = organization.Name,
                                    CustomerID = organization.Id.ToString(CultureInfo.CurrentCulture),
                                    CustomerTaxID = organization.TaxID,
                                    BillingAddressCountry = "PT",
                                    SelfBillingIndicator = "1",
                                    BillingAddressAddressDetail = "Desconhecido",
                                    BillingAddressCity = "Desconhecido",
                                    BillingAddressPostalCode = "Desconhecido"
                                }
                            },
                            Product = GetProductsSelfBilling(customer),
                            TaxTable = GetTaxTable()
                        },
                        SourceDocuments = GetSourceDocuments(customer, organization.Id)
                    };
                }).ConfigureAwait(false);

                // Validation uses the same order and gating as the full export, including the same
                // 1.04_01 schema, even though only the SalesInvoices section is present.
                if (validateXML && !ErrorFound)
                {
                    AddInfo("A validar SAFT");

                    ValidateXml(auditFile, Properties.Resources.SAFTPT1_04_01);

                    await Task.Run(() =>
                    {
                        ValidateSaftHash(auditFile);
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                AddError(ex);

                return AppResources.Error;
            }

            if (!ErrorFound)
            {
                if (!string.IsNullOrWhiteSpace(comment))
                {
                    auditFile.Header.HeaderComment = comment;
                }

                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = Encoding.GetEncoding(1252),
                    Indent = true,
                    Async = true
                };

                AddInfo("SAFT: a criar ficheiro");

                try
                {
                    using (XmlWriter writer = XmlWriter.Create(FileName, settings))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(AuditFile));
                        serializer.Serialize(writer, auditFile);
                        await writer.FlushAsync().ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    AddError(ex);

                    return AppResources.Error;
                }
                AddInfo("SAFT: ficheiro criado");
                return FileName;
            }

            return ValidationsErrors.ToString();
        }

        /// <summary>
        /// Supplier self-billing export. The header, products and invoices are queried with the
        /// supplier, and the file is named with its SupplierTaxID. MasterFiles still holds only the
        /// organization as a customer entry, and no supplier entry is written for the supplier
        /// itself.
        /// </summary>
        public async Task<string> GenerateSaftPtSelfBillingFile(bool validateXML, string comment, string folder, EvneZo.Models.Supplier supplier, Organization organization)
        {
            FileName = null;
            auditFile = null;

            if (beginDate.Month == endDate.Month && beginDate.Year == endDate.Year)
            {
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}.xml", supplier.SupplierTaxID, beginDate.Year, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), deviceName));
            }
            else if (beginDate.Year == endDate.Year)
            {
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}.xml", supplier.SupplierTaxID, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), endDate.ToString("MMMM", CultureInfo.CurrentCulture), deviceName));

            }
            else
            {
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}_{4}_{5}.xml", supplier.SupplierTaxID, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), beginDate.Year, endDate.ToString("MMMM", CultureInfo.CurrentCulture), endDate.Year, deviceName));
            }

            AddInfo("Start Saft file: " + FileName);

            try
            {
                AddInfo("A iniciar SAFT");

                await Task.Run(() =>
                {
                    auditFile = new AuditFile
                    {
                        Header = GetHeader(supplier),
                        MasterFiles = new AuditFileMasterFiles
                        {
                            Customer = new Customer[1]
                            {
                                new Customer()
                                {
                                    // This placeholder customer has the same fields as the one in
                                    // the customer variant. The invoices built below get the
                                    // organization id as their CustomerID, so they point at this
                                    // entry.
                                    AccountID = "Desconhecido",
                                    CompanyName = organization.Name,
                                    CustomerID = organization.Id.ToString(CultureInfo.CurrentCulture),
                                    CustomerTaxID = organization.TaxID,
                                    BillingAddressCountry = "PT",
                                    SelfBillingIndicator = "1",
                                    BillingAddressAddressDetail = "Desconhecido",
                                    BillingAddressCity = "Desconhecido",
                                    BillingAddressPostalCode = "Desconhecido"
                                }
                            },
                            Product = GetProductsSelfBilling(supplier),
                            TaxTable = GetTaxTable()
                        },
                        SourceDocuments = GetSourceDocuments(supplier, organization.Id)
                    };
                }).ConfigureAwait(false);

                if (validateXML && !ErrorFound)
                {
                    AddInfo("A validar SAFT");

                    ValidateXml(auditFile, Properties.Resources.SAFTPT1_04_01);

                    await Task.Run(() =>
                    {
                        ValidateSaftHash(auditFile);
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                AddError(ex);

                return AppResources.Error;
            }

            if (!ErrorFound)
            {
                if (!string.IsNullOrWhiteSpace(comment))
                {
                    auditFile.Header.HeaderComment = comment;
                }

                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = Encoding.GetEncoding(1252),
                    Indent = true,
                    Async = true
                };

                AddInfo("SAFT: a criar ficheiro");

                try
                {
                    using (XmlWriter writer = XmlWriter.Create(FileName, settings))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(AuditFile));
                        serializer.Serialize(writer, auditFile);
                        await writer.FlushAsync().ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    AddError(ex);

                    return AppResources.Error;
                }
                AddInfo("SAFT: ficheiro criado");
                return FileName;
            }

            return ValidationsErrors.ToString();
        }

        /// <summary>
        /// Organization-wide self-billing export. No customer or supplier filter is passed, and the
        /// file is named with organization.TaxID. The header comes from the plain GetHeader.
        /// Products, invoices, lines and totals come from the repository's dedicated self-billing
        /// queries.
        /// </summary>
        public async Task<string> GenerateSaftPtSelfBillingFile(bool validateXML, string comment, string folder, Organization organization)
        {
            FileName = null;
            auditFile = null;

            if (beginDate.Month == endDate.Month && beginDate.Year == endDate.Year)
            {
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}.xml", organization.TaxID, beginDate.Year, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), deviceName));
            }
            else if (beginDate.Year == endDate.Year)
            {
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}.xml", organization.TaxID, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), endDate.ToString("MMMM", CultureInfo.CurrentCulture), deviceName));

            }
            else
            {
                FileName = Path.Combine(
                    folder,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "SAFT_{0}_{1}_{2}_{3}_{4}_{5}.xml", organization.TaxID, beginDate.ToString("MMMM", CultureInfo.CurrentCulture), beginDate.Year, endDate.ToString("MMMM", CultureInfo.CurrentCulture), endDate.Year, deviceName));
            }

            AddInfo("Start Saft file: " + FileName);

            try
            {
                AddInfo("A iniciar SAFT");

                await Task.Run(() =>
                {
                    // Header, MasterFiles and SourceDocuments are evaluated in that order, and
                    // TaxTable is the last MasterFiles member. So _taxes is loaded before
                    // GetSourceDocumentsSelfBilling looks up line taxes.
                    auditFile = new AuditFile
                    {
                        Header = GetHeader(),
                        MasterFiles = new AuditFileMasterFiles
                        {
                            Customer = new Customer[1]
                            {
                                new Customer()
                                {
                                    AccountID = "Desconhecido",
                                    CompanyName = organization.Name,
                                    CustomerID = organization.Id.ToString(CultureInfo.CurrentCulture),
                                    CustomerTaxID = organization.TaxID,
                                    BillingAddressCountry = "PT",
                                    SelfBillingIndicator = "1",
                                    BillingAddressAddressDetail = "Desconhecido",
                                    BillingAddressCity = "Desconhecido",
                                    BillingAddressPostalCode = "Desconhecido"
                                }
                            },
                            Product = GetProductsSelfBilling(),
                            TaxTable = GetTaxTable()
                        },
                        SourceDocuments = GetSourceDocumentsSelfBilling(organization.Id)
                    };
                }).ConfigureAwait(false);

                if (validateXML && !ErrorFound)
                {
                    AddInfo("A validar SAFT");

                    ValidateXml(auditFile, Properties.Resources.SAFTPT1_04_01);

                    await Task.Run(() =>
                    {
                        ValidateSaftHash(auditFile);
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                AddError(ex);

                return AppResources.Error;
            }

            if (!ErrorFound)
            {
                if (!string.IsNullOrWhiteSpace(comment))
                {
                    auditFile.Header.HeaderComment = comment;
                }

                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = Encoding.GetEncoding(1252),
                    Indent = true,
                    Async = true
                };

                AddInfo("SAFT: a criar ficheiro");

                try
                {
                    using (XmlWriter writer = XmlWriter.Create(FileName, settings))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(AuditFile));
                        serializer.Serialize(writer, auditFile);
                        await writer.FlushAsync().ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    AddError(ex);

                    return AppResources.Error;
                }
                AddInfo("SAFT: ficheiro criado");
                return FileName;
            }

            return ValidationsErrors.ToString();
        }

        /// <summary>
        /// Função responsável por gerar o SAFT-PT
        /// </summary>
        /// <param name="validateXML">Validar o XML SAFT-PT</param>
        /// <param name="comment">Comentário a adicionar ao SAFT-PT</param>
        /// <param name="folder">Localização onde gravar o SAFT-PT</param>
        /// <returns>Objeto task</returns>
        public async Task<string> GenerateTransportSaftPtFile(bool validateXML, string comment, string folder, DocumentHeader document, TransportDocument movement)
        {
            // Transport export for a single document. Unlike the other Generate methods, there is
            // no try block around building or validation. Exceptions from the repository, from the
            // First call in the line tax lookup or from the hash check therefore propagate to the
            // caller. This method also logs no progress messages.
            FileName = null;
            auditFile = null;

            // The file name uses the local time to the second, so two transport files saved in the
            // same second share a name and the second overwrites the first.
            FileName = Path.Combine(
                folder,
                string.Format(
                    CultureInfo.CurrentCulture,
                    "SAFT-transporte_{0:yyyy}{0:MM}{0:dd}_{0:HH}{0:mm}{0:ss}.xml", DateTime.Now));

            // An exception thrown inside the pool-thread work is rethrown at this await and leaves
            // the method, because nothing here catches it.
            await Task.Run(() =>
            {
                // The header is still queried from the repository for the instance's date range.
                // Customers, suppliers, products and the movement come from the document and
                // transport data passed in, and MasterFiles gets no tax table.
                auditFile = new AuditFile
                {
                    Header = GetHeader(),
                    MasterFiles = GetTransportMasterFiles(document),
                    SourceDocuments = GetTransportSourceDocuments(document, movement)
                };
            }).ConfigureAwait(false);

            // The transport builders never set ErrorFound themselves. Only errors recorded before
            // this point, or by validation, stop the write.
            if (validateXML && !ErrorFound)
            {
                ValidateXml(auditFile, Properties.Resources.SAFTPT1_04_01);

                await Task.Run(() => 
                {
                    ValidateSaftHash(auditFile);
                }).ConfigureAwait(false);
            }

            if (!ErrorFound)
            {
                if (!string.IsNullOrWhiteSpace(comment))
                {
                    auditFile.Header.HeaderComment = comment;
                }

                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = Encoding.GetEncoding(1252),
                    Indent = true,
                    Async = true
                };

                try
                {
                    // Writing is the only step in this method whose exceptions are caught and
                    // turned into AppResources.Error.
                    using (XmlWriter writer = XmlWriter.Create(FileName, settings))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(AuditFile));
                        serializer.Serialize(writer, auditFile);
                        await writer.FlushAsync().ConfigureAwait(false);
                    }
                }
                catch (Exception ex)
                {
                    AddError(ex);

                    return AppResources.Error;
                }
                // On success the transport variant returns an empty string instead of the file
                // name.
                return string.Empty;
            }

            // So the caller receives one of three things: an empty string on success,
            // AppResources.Error when writing failed, or the accumulated validation text.
            return ValidationsErrors.ToString();
        }

        /// <summary>
        /// Obtém o cabeçalho do SAFT-PT
        /// </summary>
        private Header GetHeader()
        {
            // The header is queried for the instance's date range. The company address is then
            // fetched by a separate query and placed on it, replacing whatever CompanyAddress the
            // header query supplied.
            AddInfo("SAFT: obter Header");
            var header = dataRep.SaftGetHeaderV4(beginDate, endDate);

            AddInfo("SAFT: obter morada");
            header.CompanyAddress = dataRep.SaftGetHeaderAddressV4();

            return header;
        }

        /// <summary>
        /// Obtém o cabeçalho do SAFT-PT
        /// </summary>
        private Header GetHeader(EvneZo.Models.Customer customer)
        {
            AddInfo("SAFT: obter Header");
            // These are the same two queries as in the plain GetHeader, except that the header
            // query also receives the customer. The address is still the company's own.
            var header = dataRep.SaftGetHeaderV4(beginDate, endDate, customer);

            AddInfo("SAFT: obter morada");
            header.CompanyAddress = dataRep.SaftGetHeaderAddressV4();

            return header;
        }

        private Header GetHeader(EvneZo.Models.Supplier supplier)
        {
            AddInfo("SAFT: obter Header");
            // Supplier version of the header query. The address step is unchanged.
            var header = dataRep.SaftGetHeaderV4(beginDate, endDate, supplier);

            AddInfo("SAFT: obter morada");
            header.CompanyAddress = dataRep.SaftGetHeaderAddressV4();

            return header;
        }

        /// <summary>
        /// Obtém os Master Files do SAFT-PT
        /// </summary>
        private AuditFileMasterFiles GetMasterFiles()
        {
            // TaxTable is listed first so that _taxes is filled before anything else in the file
            // is built. Unlike GetSourceDocuments, none of these four queries is skipped when
            // ErrorFound is set, and null results are not reported as errors.
            return new AuditFileMasterFiles
            {
                TaxTable = GetTaxTable(),
                Customer = GetCustomers(),
                Supplier = GetSuppliers(),
                Product = GetProducts()
            };
        }

        /// <summary>
        /// Obtém os documentos do SAFT-PT
        /// </summary>
        private SourceDocuments GetSourceDocuments()
        {
            // The sections are filled in this order: SalesInvoices, MovementOfGoods, Payments,
            // WorkingDocuments. A builder that returns null leaves its section null on this
            // object.
            SourceDocuments sourceDocuments = new SourceDocuments();

            // Each section is only built while no earlier section has flagged an error, so the
            // first data failure stops the later repository queries.
            if (!ErrorFound)
            {
                sourceDocuments.SalesInvoices = GetSourceDocumentsSalesInvoices();
            }

            if (!ErrorFound)
            {
                sourceDocuments.MovementOfGoods = GetSourceDocumentsMovementOfGoods();
            }

            if (!ErrorFound)
            {
                sourceDocuments.Payments = GetSourceDocumentsPayments();
            }

            if (!ErrorFound)
            {
                sourceDocuments.WorkingDocuments = GetSourceDocumentsWorking();
            }

            return sourceDocuments;
        }

        /// <summary>
        /// Self-billing exports carry only sales invoices. The movement, payment and working
        /// sections stay null.
        /// </summary>
        private SourceDocuments GetSourceDocumentsSelfBilling(int orgId)
        {
            SourceDocuments sourceDocuments = new SourceDocuments();

            if (!ErrorFound)
            {
                sourceDocuments.SalesInvoices = GetSourceDocumentsSalesInvoicesSelfBilling(orgId);
            }

            return sourceDocuments;
        }

        /// <summary>
        /// Customer self-billing source documents. Only SalesInvoices is built, filtered by the
        /// customer and tied to the organization id.
        /// </summary>
        private SourceDocuments GetSourceDocuments(EvneZo.Models.Customer customer, int orgId)
        {
            SourceDocuments sourceDocuments = new SourceDocuments();
            if (!ErrorFound)
            {
                sourceDocuments.SalesInvoices = GetSourceDocumentsSalesInvoices(customer, orgId);
            }

            return sourceDocuments;
        }

        /// <summary>
        /// Supplier self-billing source documents, built the same way as the customer version but
        /// with the supplier filter.
        /// </summary>
        private SourceDocuments GetSourceDocuments(EvneZo.Models.Supplier supplier, int orgId)
        {
            SourceDocuments sourceDocuments = new SourceDocuments();
            if (!ErrorFound)
            {
                sourceDocuments.SalesInvoices = GetSourceDocumentsSalesInvoices(supplier, orgId);
            }

            return sourceDocuments;
        }

        /// <summary>
        /// Builds MasterFiles only from the document passed in: at most one customer, at most one
        /// supplier, and one product for each document line. No tax table is added, and the
        /// repository is not queried.
        /// </summary>
        private AuditFileMasterFiles GetTransportMasterFiles(DocumentHeader document)
        {
            AuditFileMasterFiles masterFiles = new AuditFileMasterFiles();

            if (document.Customer != null)
            {
                // The customer id is the device id followed directly by the customer id, so device
                // 3 and customer 45 give "345". GetTransportSourceDocumentsMovementOfGoodsDocument
                // builds CustomerID the same way, so the movement points at this entry. A missing
                // SelfBillingIndicator is written as "0".
                var customer = new Customer
                {
                    CustomerID = $"{document.CustomerDeviceId}{document.CustomerId}",
                    AccountID = "Desconhecido",
                    CustomerTaxID = document.CustomerTaxID,
                    CompanyName = document.CustomerName.SafeSubstring(0, 100),
                    SelfBillingIndicator = (document.Customer.SelfBillingIndicator.GetValueOrDefault(false)) ? "1" : "0"
                };

                // There are three address cases. With no address, every field is a placeholder. An
                // address without a zip code keeps FullAddress when there is one and uses
                // placeholders for the rest. With a zip code, the district name becomes the city
                // and the country code is used.
                if (document.Customer.Address != null)
                {
                    if (document.Customer.Address.ZipCode != null)
                    {
                        // The postal code is joined from code, hyphen and extension, so code
                        // "4000" and extension "123" give "4000-123". A null extension leaves a
                        // trailing hyphen, as in "4000-".
                        customer.BillingAddress = new AddressStructure
                        {
                            AddressDetail = document.Customer.FullAddress ?? "Desconhecido",
                            City = document.Customer.Address.ZipCode.District?.Name ?? "Desconhecido",
                            PostalCode = document.Customer.Address.ZipCode.Code + "-" + document.Customer.Address.ZipCode.ZipCodeExtension,
                            Country = document.Customer.Address.ZipCode.Country?.Code ?? "Desconhecido"
                        };
                    }
                    else
                    {
                        customer.BillingAddress = new AddressStructure
                        {
                            AddressDetail = document.Customer.FullAddress ?? "Desconhecido",
                            City = "Desconhecido",
                            PostalCode = "Desconhecido",
                            Country = "Desconhecido"
                        };
                    }
                }
                else
                {
                    customer.BillingAddress = new AddressStructure
                    {
                        AddressDetail = "Desconhecido",
                        City = "Desconhecido",
                        PostalCode = "Desconhecido",
                        Country = "Desconhecido"
                    };
                }
                masterFiles.Customer = new Customer[] { customer };
            }

            if (document.Supplier != null)
            {
                // The supplier id follows the same device-then-id rule as the customer. Its tax id
                // and company name are read from the document's CustomerTaxID and CustomerName.
                // The self-billing flag is read from the document's Customer through a
                // null-conditional, so a document with no customer gives "0".
                var supplier = new Supplier
                {
                    SupplierID = $"{document.SupplierDeviceId}{document.SupplierId}",
                    AccountID = "Desconhecido",
                    SupplierTaxID = document.CustomerTaxID,
                    CompanyName = document.CustomerName.SafeSubstring(0, 100),
                    SelfBillingIndicator = (document.Customer?.SelfBillingIndicator).GetValueOrDefault(false) ? "1" : "0"
                };

                // Supplier addresses follow the same three cases as the customer address above,
                // written into a SupplierAddressStructure.
                if (document.Supplier.Address != null)
                {
                    if (document.Supplier.Address.ZipCode != null)
                    {
                        supplier.BillingAddress = new SupplierAddressStructure
                        {
                            AddressDetail = document.Supplier.FullAddress ?? "Desconhecido",
                            City = document.Supplier.Address.ZipCode.District?.Name ?? "Desconhecido",
                            PostalCode = document.Supplier.Address.ZipCode.Code + "-" + document.Supplier.Address.ZipCode.ZipCodeExtension,
                            Country = document.Supplier.Address.ZipCode.Country?.Code ?? "Desconhecido"
                        };
                    }
                    else
                    {
                        supplier.BillingAddress = new SupplierAddressStructure
                        {
                            AddressDetail = document.Supplier.FullAddress ?? "Desconhecido",
                            City = "Desconhecido",
                            PostalCode = "Desconhecido",
                            Country = "Desconhecido"
                        };
                    }
                }
                else
                {
                    supplier.BillingAddress = new SupplierAddressStructure
                    {
                        AddressDetail = "Desconhecido",
                        City = "Desconhecido",
                        PostalCode = "Desconhecido",
                        Country = "Desconhecido"
                    };
                }

                masterFiles.Supplier = new Supplier[] { supplier };
            }

            // Products are not de-duplicated: two lines with the same product code produce two
            // product entries. ProductNumberCode repeats the product code, which goes through
            // SafeSubstring with length 60, and the name goes through it with length 200.
            List<Product> products = new List<Product>();
            foreach (var line in document.DocumentLines)
            {
                var product = new Product
                {
                    ProductCode = line.ProductCode.SafeSubstring(0, 60),
                    ProductDescription = line.ProductName.SafeSubstring(0, 200),
                    ProductNumberCode = line.ProductCode.SafeSubstring(0, 60)
                };

                // With no type id the product is written as P; ids 1 to 5 map to P, S, O, I, E,
                // and any other id also falls back to P.
                if (line.Product.TypeId == null)
                {
                    product.ProductType = ProductType.P;
                }
                else
                {
                    product.ProductType = line.Product.TypeId.Value switch
                    {
                        1 => ProductType.P,
                        2 => ProductType.S,
                        3 => ProductType.O,
                        4 => ProductType.I,
                        5 => ProductType.E,
                        _ => ProductType.P,
                    };
                }

                products.Add(product);
            }

            // An empty DocumentLines still yields a Product array, which is then empty rather than
            // null.
            masterFiles.Product = products.ToArray();

            return masterFiles;
        }

        private SourceDocuments GetTransportSourceDocuments(DocumentHeader document, TransportDocument movement)
        {
            // Transport files contain only the MovementOfGoods section. Sales, payments and
            // working documents stay null.
            SourceDocuments sourceDocuments = new SourceDocuments
            {
                MovementOfGoods = GetTransportSourceDocumentsMovementOfGoods(document, movement)
            };

            return sourceDocuments;
        }

        /// <summary>
        /// Obtém a lista de Clientes
        /// </summary>
        /// <returns>Lista de Clientes</returns>
        private Customer[] GetCustomers()
        {
            AddInfo("SAFT: obter Clientes");

            // One repository query returns the customers for the date range and device, and its
            // result is used as returned.
            return dataRep.SaftGetCustomersV4(beginDate, endDate, deviceId);
        }

        /// <summary>
        /// Obtém a lista de Fornecedores
        /// </summary>
        /// <returns>Lista de Fornecedores</returns>
        private Supplier[] GetSuppliers()
        {
            AddInfo("SAFT: obter Fornecedores");

            // One repository query returns the suppliers for the same range and device, and its
            // result is not checked.
            return dataRep.SaftGetSuppliersV4(beginDate, endDate, deviceId);
        }

        /// <summary>
        /// Obtém a lista de Produtos
        /// </summary>
        /// <returns>Lista de Produtos</returns>
        private Product[] GetProducts()
        {
            AddInfo("SAFT: obter Produtos");

            // One repository query returns the products for the same range and device, and its
            // result is not checked.
            return dataRep.SaftGetProductsV4(beginDate, endDate, deviceId);
        }

        /// <summary>
        /// Self-billing product list filtered by the customer, still bounded by the instance's
        /// dates and device.
        /// </summary>
        private Product[] GetProductsSelfBilling(EvneZo.Models.Customer customer)
        {
            AddInfo("SAFT: obter Produtos");

            return dataRep.SaftGetProductsSelfBillingV4(beginDate, endDate, deviceId, customer);
        }

        /// <summary>
        /// Self-billing product list filtered by the supplier, bounded in the same way.
        /// </summary>
        private Product[] GetProductsSelfBilling(EvneZo.Models.Supplier supplier)
        {
            AddInfo("SAFT: obter Produtos");

            return dataRep.SaftGetProductsSelfBillingV4(beginDate, endDate, deviceId, supplier);
        }

        /// <summary>
        /// Organization-wide self-billing products: the same query with no party filter.
        /// </summary>
        private Product[] GetProductsSelfBilling()
        {
            AddInfo("SAFT: obter Produtos");

            return dataRep.SaftGetProductsSelfBillingV4(beginDate, endDate, deviceId);
        }

        /// <summary>
        /// Obtém a lista de Impostos
        /// </summary>
        /// <returns>Lista de Impostos</returns>
        private TaxTableEntry[] GetTaxTable()
        {
            AddInfo("SAFT: obter Impostos");

            // The tax table is loaded once per instance and reused. Later calls, including the
            // SelectTax lookups, see the same array even if the repository changes.
            if (_taxes == null)
            {
                _taxes = dataRep.SaftGetTaxTableEntriesV4();
            }

            // The same array instance becomes MasterFiles.TaxTable and is also what GetTax
            // searches, so changing an entry through one changes it for the other.
            return _taxes;
        }

        /// <summary>
        /// Obtém o objeto SourceDocumentsSalesInvoices
        /// </summary>
        /// <returns>SourceDocumentsSalesInvoices</returns>
        private SourceDocumentsSalesInvoices GetSourceDocumentsSalesInvoices()
        {
            AddInfo("SAFT: obter Faturas");
            // The section object comes from the repository. Its NumberOfEntries, Invoice,
            // TotalCredit and TotalDebit are replaced below, and only once at least one invoice
            // exists.
            SourceDocumentsSalesInvoices salesInvoices = dataRep.SaftGetSourceDocumentsSalesInvoicesV4();

            List<SourceDocumentsSalesInvoicesInvoice> invoices = new();

            // Totals are loaded once for the whole range and shared by all five document types,
            // and each type picks its own rows by document id and device. A null result sets
            // ErrorFound. After that, each type call returns its headers with no lines or totals,
            // and no file is written.
            var documentTotals = LoadDocumentTotals();

            // Each type is queried separately and the output keeps this order: every FT, then FR,
            // FS, ND and NC. Document types other than these five never reach SalesInvoices.
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.FT, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.FR, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.FS, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.ND, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.NC, documentTotals));

            // Returning null leaves the SalesInvoices element out of the file, rather than writing
            // one with zero entries.
            if (invoices.Count == 0)
            {
                return null;
            }
            salesInvoices.NumberOfEntries = invoices.Count.ToString();
            salesInvoices.Invoice = invoices.ToArray();

            // Cancelled invoices (status A) are left out of the credit and debit totals but still
            // counted in NumberOfEntries.
            salesInvoices.TotalCredit = invoices.Where(l => l.DocumentStatus.InvoiceStatus != InvoiceStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType4.CreditAmount).Sum(l => l.Item);
            // DebitAmount lines are summed the same way. A line adds to at most one of the two
            // totals, chosen by its ItemElementName.
            salesInvoices.TotalDebit = invoices.Where(d => d.DocumentStatus.InvoiceStatus != InvoiceStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType4.DebitAmount).Sum(l => l.Item);

            return salesInvoices;
        }

        private SourceDocumentsSalesInvoices GetSourceDocumentsSalesInvoicesSelfBilling(int orgId)
        {
            AddInfo("SAFT: obter Faturas");
            // The self-billing path reuses the ordinary section query for the container object.
            // Only the documents, lines and totals come from self-billing queries.
            SourceDocumentsSalesInvoices salesInvoices = dataRep.SaftGetSourceDocumentsSalesInvoicesV4();

            List<SourceDocumentsSalesInvoicesInvoice> invoices = new();

            // Totals come from the self-billing totals query and are shared by the five type calls
            // below, with the same null handling as the ordinary path.
            var documentTotals = LoadDocumentTotalsSelfBilling();

            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoiceSelfBilling(DocumentType.FT, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoiceSelfBilling(DocumentType.FR, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoiceSelfBilling(DocumentType.FS, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoiceSelfBilling(DocumentType.ND, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoiceSelfBilling(DocumentType.NC, orgId, documentTotals));

            if (invoices.Count == 0)
            {
                return null;
            }
            salesInvoices.NumberOfEntries = invoices.Count.ToString();
            salesInvoices.Invoice = invoices.ToArray();

            salesInvoices.TotalCredit = invoices.Where(l => l.DocumentStatus.InvoiceStatus != InvoiceStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType4.CreditAmount).Sum(l => l.Item);
            salesInvoices.TotalDebit = invoices.Where(d => d.DocumentStatus.InvoiceStatus != InvoiceStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType4.DebitAmount).Sum(l => l.Item);
            return salesInvoices;
        }

        /// <summary>
        /// Customer variant: the same five document types, with headers, lines and totals all
        /// filtered by the customer.
        /// </summary>
        private SourceDocumentsSalesInvoices GetSourceDocumentsSalesInvoices(EvneZo.Models.Customer customer, int orgId)
        {
            AddInfo("SAFT: obter Faturas");
            SourceDocumentsSalesInvoices salesInvoices = dataRep.SaftGetSourceDocumentsSalesInvoicesV4();

            List<SourceDocumentsSalesInvoicesInvoice> invoices = new();

            var documentTotals = LoadDocumentTotals(customer);

            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.FT, customer, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.FR, customer, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.FS, customer, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.ND, customer, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.NC, customer, orgId, documentTotals));

            if (invoices.Count == 0)
            {
                return null;
            }
            salesInvoices.NumberOfEntries = invoices.Count.ToString();
            salesInvoices.Invoice = invoices.ToArray();

            salesInvoices.TotalCredit = invoices.Where(l => l.DocumentStatus.InvoiceStatus != InvoiceStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType4.CreditAmount).Sum(l => l.Item);
            salesInvoices.TotalDebit = invoices.Where(d => d.DocumentStatus.InvoiceStatus != InvoiceStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType4.DebitAmount).Sum(l => l.Item);

            return salesInvoices;
        }

        /// <summary>
        /// Supplier variant: the same five document types, with headers, lines and totals filtered
        /// by the supplier.
        /// </summary>
        private SourceDocumentsSalesInvoices GetSourceDocumentsSalesInvoices(EvneZo.Models.Supplier supplier, int orgId)
        {
            AddInfo("SAFT: obter Faturas");
            SourceDocumentsSalesInvoices salesInvoices = dataRep.SaftGetSourceDocumentsSalesInvoicesV4();

            List<SourceDocumentsSalesInvoicesInvoice> invoices = new();

            var documentTotals = LoadDocumentTotals(supplier);

            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.FT, supplier, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.FR, supplier, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.FS, supplier, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.ND, supplier, orgId, documentTotals));
            invoices.AddRange(GetSourceDocumentsSalesInvoicesInvoice(DocumentType.NC, supplier, orgId, documentTotals));

            if (invoices.Count == 0)
            {
                return null;
            }
            salesInvoices.NumberOfEntries = invoices.Count.ToString();
            salesInvoices.Invoice = invoices.ToArray();

            salesInvoices.TotalCredit = invoices.Where(l => l.DocumentStatus.InvoiceStatus != InvoiceStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType4.CreditAmount).Sum(l => l.Item);
            salesInvoices.TotalDebit = invoices.Where(d => d.DocumentStatus.InvoiceStatus != InvoiceStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType4.DebitAmount).Sum(l => l.Item);

            return salesInvoices;
        }

        /// <summary>
        /// Obtém as faturas do SAFT-PT
        /// </summary>
        /// <param name="invoiceType">Tipo de fatura a obter</param>
        private SourceDocumentsSalesInvoicesInvoice[] GetSourceDocumentsSalesInvoicesInvoice(DocumentType invoiceType, SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] documentTotals)
        {
            AddInfo($"SAFT: obter Faturas tipo {invoiceType}");

            // LoadInvoices has already set ErrorFound when the query returned null. An empty
            // result is not an error.
            var invoices = LoadInvoices(invoiceType);
            // When the repository returns null, ToArray on it throws ArgumentNullException, which
            // is caught in the Generate method and reported as an error.
            if (ErrorFound)
            {
                // ErrorFound can also come from an earlier step, such as the totals query or a
                // previous document type. In that case the headers are returned as loaded, with no
                // lines, totals or taxes attached.
                return invoices.ToArray();
            }

            if (invoices == null || !invoices.Any())
            {
                // Returning here means LoadInvoicesLines is never called, so a type with no
                // documents cannot trigger the no-lines error.
                return Array.Empty<SourceDocumentsSalesInvoicesInvoice>();
            }

            // One query fetches the lines of every document of this type. Each document then takes
            // its own lines by filtering this set in memory, so the work grows with the number of
            // documents times the number of lines.
            var invoicesLines = LoadInvoicesLines(invoiceType);
            // The withholding query covers the whole date range and device and runs once per
            // document type call, so FT, FR, FS, ND and NC each re-read it.
            var withholdingTaxes = LoadWithholdingValues();

            // These settings are used only to read RappelInfo. They register the custom
            // DateTimeConverter for the dates, and they ignore reference loops and null values.
            JsonSerializerSettings jsonSerializerSettings = new()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                Converters = new List<JsonConverter> { new DateTimeConverter() }
            };

            foreach (SourceDocumentsSalesInvoicesInvoice document in invoices)
            {
                // Once any error is flagged, the remaining documents are left without lines. The
                // same flag also stops the file from being written.
                if (ErrorFound)
                {
                    break;
                }

                // Lines and totals are matched on the pair (Id, DeviceId), because document ids
                // only appear to be unique per device.
                document.Line = invoicesLines.Where(l => l.DocumentId == document.Id && l.DocumentDeviceId == document.DeviceId).ToArray();
                // If no totals row matches, DocumentTotals stays null; schema validation, when it
                // is enabled, is what would catch that.
                document.DocumentTotals = documentTotals.Where(t => t.DocumentId == document.Id && t.DocumentDeviceId == document.DeviceId).FirstOrDefault();

                // Withholding rows are matched on their own Id and DeviceId against the invoice's
                // pair. An invoice with no matching rows gets an empty array.
                document.WithholdingTax = withholdingTaxes.Where(w => w.Id == document.Id && w.DeviceId == document.DeviceId).ToArray();

                // Rappel references are only added to VD and VC invoices that carry rappel JSON.
                // Every line of such an invoice gets the same single reference, which replaces any
                // references loaded from the repository.
                if (!string.IsNullOrWhiteSpace(document.RappelInfo) && (document.InvoiceType == InvoiceType.VD || document.InvoiceType == InvoiceType.VC))
                {
                    // Malformed JSON makes DeserializeObject throw, which ends the whole build.
                    // The Generate method catches it and returns AppResources.Error.
                    RappelInfo rappelInfo = JsonConvert.DeserializeObject<RappelInfo>(document.RappelInfo, jsonSerializerSettings);

                    foreach (var line in document.Line)
                    {
                        line.References = new References[]
                        {
                            new References
                            {
                                // Both dates use the fixed pattern yyyy-MM-dd inside the reason
                                // text, whatever the current culture's date format.
                                Reason = $"Rappel entre as datas {rappelInfo.Start:yyyy-MM-dd} e {rappelInfo.End:yyyy-MM-dd}"
                            }
                        };
                    }
                }

                int lineNumberIndex = 1;
                foreach (SourceDocumentsSalesInvoicesInvoiceLine line in document.Line)
                {
                    if (ErrorFound)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(line.ProductDescription))
                    {
                        // This is only true once auditFile has been assigned. In
                        // GenerateSaftPtFile that happens after the whole Task.Run body finishes,
                        // so on a first run this fallback is skipped. A second run on the same
                        // instance is also skipped, because auditFile is reset to null at the
                        // start.
                        if (auditFile?.MasterFiles?.Product != null)
                        {
                            // FirstOrDefault returns null when no product code matches, and
                            // reading ProductDescription from it would throw.
                            line.ProductDescription = auditFile.MasterFiles.Product.FirstOrDefault(p => string.Equals(p.ProductCode, line.ProductCode, StringComparison.OrdinalIgnoreCase)).ProductDescription;
                        }
                    }

                    // If ProductDescription is still blank after the fallback above, Description
                    // stays blank too.
                    if (string.IsNullOrWhiteSpace(line.Description))
                    {
                        line.Description = line.ProductDescription;
                    }

                    // Repository line numbers are kept; the running index only fills the gaps. For
                    // example, lines "1", "", "5" become "1", "2", "5".
                    if (string.IsNullOrEmpty(line.LineNumber))
                    {
                        line.LineNumber = lineNumberIndex.ToString(CultureInfo.CurrentCulture);
                    }

                    // The tax comes from the cached table, and a tax id of 0 selects the NS entry
                    // in GetTax. When SelectTax reports a missing rate, it returns null and the
                    // flag it sets ends the line and document loops.
                    line.Tax = SelectTax(line.TaxId);

                    // The counter advances on every line, numbered or not, so a filled-in number
                    // always equals the line's 1-based position in the document.
                    ++lineNumberIndex;
                }
            }

            // Lines, totals and taxes were set on the objects the foreach yielded, and ToArray
            // enumerates invoices again. Those changes only appear in the result when the
            // repository returns a materialized collection whose enumeration yields the same
            // instances each time.
            return invoices.ToArray();
        }

        /// <summary>
        /// Self-billing version of the per-type builder. It attaches no withholding taxes and no
        /// rappel references, and it replaces every invoice's CustomerID with the organization id.
        /// </summary>
        private SourceDocumentsSalesInvoicesInvoice[] GetSourceDocumentsSalesInvoicesInvoiceSelfBilling(DocumentType invoiceType, int orgId, SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] documentTotals)
        {
            AddInfo($"SAFT: obter Faturas tipo {invoiceType}");

            var invoices = LoadInvoicesSelfBilling(invoiceType);
            if (ErrorFound)
            {
                return invoices.ToArray();
            }

            if (invoices == null || !invoices.Any())
            {
                return Array.Empty<SourceDocumentsSalesInvoicesInvoice>();
            }

            // Lines come from the self-billing line query. As in the ordinary path, an empty set
            // here fails the whole export.
            var invoicesLines = LoadInvoicesLinesSelfBilling(invoiceType);

            foreach (SourceDocumentsSalesInvoicesInvoice document in invoices)
            {
                if (ErrorFound)
                {
                    break;
                }

                // In the self-billing variants every invoice is pointed at the organization's id,
                // which matches the single customer entry written to MasterFiles.
                document.CustomerID = $"{orgId}";

                document.Line = invoicesLines.Where(l => l.DocumentId == document.Id && l.DocumentDeviceId == document.DeviceId).ToArray();
                document.DocumentTotals = documentTotals.Where(t => t.DocumentId == document.Id && t.DocumentDeviceId == document.DeviceId).FirstOrDefault();

                int lineNumberIndex = 1;

                foreach (SourceDocumentsSalesInvoicesInvoiceLine line in document.Line)
                {
                    if (ErrorFound)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(line.ProductDescription))
                    {
                        if (auditFile?.MasterFiles?.Product != null)
                        {
                            line.ProductDescription = auditFile.MasterFiles.Product.FirstOrDefault(p => string.Equals(p.ProductCode, line.ProductCode, StringComparison.OrdinalIgnoreCase)).ProductDescription;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(line.Description))
                    {
                        line.Description = line.ProductDescription;
                    }

                    if (string.IsNullOrEmpty(line.LineNumber))
                    {
                        line.LineNumber = lineNumberIndex.ToString(CultureInfo.CurrentCulture);
                    }

                    line.Tax = SelectTax(line.TaxId);

                    ++lineNumberIndex;
                }
            }

            return invoices.ToArray();
        }

        /// <summary>
        /// Customer-filtered per-type builder. It differs from the ordinary one in three ways: its
        /// queries take the customer, CustomerID is replaced with the organization id, and no
        /// withholding or rappel data is added.
        /// </summary>
        private SourceDocumentsSalesInvoicesInvoice[] GetSourceDocumentsSalesInvoicesInvoice(DocumentType invoiceType, EvneZo.Models.Customer customer, int orgId, SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] documentTotals)
        {
            AddInfo($"SAFT: obter Faturas tipo {invoiceType}");

            var invoices = LoadInvoices(invoiceType, customer);

            if (ErrorFound)
            {
                return invoices.ToArray();
            }

            if (invoices == null || !invoices.Any())
            {
                return Array.Empty<SourceDocumentsSalesInvoicesInvoice>();
            }

            // Lines are loaded for this type and customer only after at least one header was
            // found.
            var invoicesLines = LoadInvoicesLines(invoiceType, customer);

            foreach (SourceDocumentsSalesInvoicesInvoice document in invoices)
            {
                if (ErrorFound)
                {
                    break;
                }

                document.CustomerID = $"{orgId}";

                document.Line = invoicesLines.Where(l => l.DocumentId == document.Id && l.DocumentDeviceId == document.DeviceId).ToArray();
                document.DocumentTotals = documentTotals.Where(t => t.DocumentId == document.Id && t.DocumentDeviceId == document.DeviceId).FirstOrDefault();

                int lineNumberIndex = 1;

                foreach (SourceDocumentsSalesInvoicesInvoiceLine line in document.Line)
                {
                    if (ErrorFound)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(line.ProductDescription))
                    {
                        if (auditFile?.MasterFiles?.Product != null)
                        {
                            line.ProductDescription = auditFile.MasterFiles.Product.FirstOrDefault(p => string.Equals(p.ProductCode, line.ProductCode, StringComparison.OrdinalIgnoreCase)).ProductDescription;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(line.Description))
                    {
                        line.Description = line.ProductDescription;
                    }

                    if (string.IsNullOrEmpty(line.LineNumber))
                    {
                        line.LineNumber = lineNumberIndex.ToString(CultureInfo.CurrentCulture);
                    }

                    line.Tax = SelectTax(line.TaxId);

                    ++lineNumberIndex;
                }
            }

            return invoices.ToArray();
        }

        /// <summary>
        /// Supplier-filtered per-type builder, identical to the customer one apart from the
        /// supplier filter in its queries.
        /// </summary>
        private SourceDocumentsSalesInvoicesInvoice[] GetSourceDocumentsSalesInvoicesInvoice(DocumentType invoiceType, EvneZo.Models.Supplier supplier, int orgId, SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] documentTotals)
        {
            AddInfo($"SAFT: obter Faturas tipo {invoiceType}");

            var invoices = LoadInvoices(invoiceType, supplier);

            if (ErrorFound)
            {
                return invoices.ToArray();
            }

            if (invoices == null || !invoices.Any())
            {
                return Array.Empty<SourceDocumentsSalesInvoicesInvoice>();
            }

            var invoicesLines = LoadInvoicesLines(invoiceType, supplier);

            foreach (SourceDocumentsSalesInvoicesInvoice document in invoices)
            {
                if (ErrorFound)
                {
                    break;
                }

                document.CustomerID = $"{orgId}";

                document.Line = invoicesLines.Where(l => l.DocumentId == document.Id && l.DocumentDeviceId == document.DeviceId).ToArray();
                document.DocumentTotals = documentTotals.Where(t => t.DocumentId == document.Id && t.DocumentDeviceId == document.DeviceId).FirstOrDefault();

                int lineNumberIndex = 1;

                foreach (SourceDocumentsSalesInvoicesInvoiceLine line in document.Line)
                {
                    if (ErrorFound)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(line.ProductDescription))
                    {
                        if (auditFile?.MasterFiles?.Product != null)
                        {
                            line.ProductDescription = auditFile.MasterFiles.Product.FirstOrDefault(p => string.Equals(p.ProductCode, line.ProductCode, StringComparison.OrdinalIgnoreCase)).ProductDescription;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(line.Description))
                    {
                        line.Description = line.ProductDescription;
                    }

                    if (string.IsNullOrEmpty(line.LineNumber))
                    {
                        line.LineNumber = lineNumberIndex.ToString(CultureInfo.CurrentCulture);
                    }

                    line.Tax = SelectTax(line.TaxId);

                    ++lineNumberIndex;
                }
            }

            return invoices.ToArray();
        }

        /// <summary>
        /// A single query returns all withholding rows for the range and device. Both the invoice
        /// and payment builders filter it by Id and DeviceId, and each of them calls it anew.
        /// </summary>
        private IEnumerable<WithholdingTax> LoadWithholdingValues()
        {
            return dataRep.SaftInvoiceWithholdingTaxes(beginDate, endDate, deviceId);
        }

        /// <summary>
        /// Obtém os movimentos de materiais do SAFT-PT
        /// </summary>
        private SourceDocumentsMovementOfGoods GetSourceDocumentsMovementOfGoods()
        {
            AddInfo("SAFT: obter Documentos transporte");
            // The section container comes from the repository. Its movements, line count and total
            // quantity are filled in below.
            SourceDocumentsMovementOfGoods sourceDocumentsMovementOfGoods = dataRep.SaftGetSourceDocumentsMovementOfGoodsV4();

            // Movement totals are loaded before the documents. A null result sets ErrorFound, so
            // the document builder then returns the headers without lines.
            var movementTotals = LoadMovementTotals();

            var movementOfGoods = GetSourceDocumentsMovementOfGoodsDocument(movementTotals);
            // With no movement documents, the section is dropped by returning null, the same rule
            // the sales invoice section uses.
            if (movementOfGoods.Length == 0)
            {
                return null;
            }

            sourceDocumentsMovementOfGoods.StockMovement = movementOfGoods;
            // NumberOfMovementLines counts the lines of every document, cancelled ones included,
            // while TotalQuantityIssued leaves out status A.
            sourceDocumentsMovementOfGoods.NumberOfMovementLines = movementOfGoods.SelectMany(l => l.Line).Count().ToString();
            sourceDocumentsMovementOfGoods.TotalQuantityIssued = movementOfGoods.Where(d => d.DocumentStatus.MovementStatus != MovementStatus.A).SelectMany(l => l.Line).Sum(l => l.Quantity);

            return sourceDocumentsMovementOfGoods;
        }

        /// <summary>
        /// Obtém os documentos do tipo movimento do SAFT-PT
        /// </summary>
        private SourceDocumentsMovementOfGoodsStockMovement[] GetSourceDocumentsMovementOfGoodsDocument(SourceDocumentsMovementOfGoodsStockMovementDocumentTotals[] movementTotals)
        {
            // Same rule as the invoice builder: a null header set reports an error, and an empty
            // one yields an empty array before any line query runs.
            var movementOfGoods = LoadMovementOfGoods();
            if (ErrorFound)
            {
                return movementOfGoods.ToArray();
            }

            if (movementOfGoods == null || !movementOfGoods.Any())
            {
                return Array.Empty<SourceDocumentsMovementOfGoodsStockMovement>();
            }

            var movementOfGoodsLines = LoadMovementOfGoodsLines();

            // The loop visits documents in MovementType order, but the returned array keeps the
            // original repository order. The ordering only affects the order in which errors are
            // found.
            foreach (SourceDocumentsMovementOfGoodsStockMovement document in movementOfGoods.OrderBy(c => c.MovementType))
            {
                if (ErrorFound)
                {
                    break;
                }

                document.Line = movementOfGoodsLines.Where(l => l.DocumentId == document.Id && l.DocumentDeviceId == document.DeviceId).ToArray();
                // Totals are matched on the same Id and DeviceId pair as the lines. A document
                // with no totals row keeps DocumentTotals null.
                document.DocumentTotals = movementTotals.Where(t => t.DocumentId == document.Id && t.DocumentDeviceId == document.DeviceId).FirstOrDefault();

                int lineNumberIndex = 1;

                foreach (SourceDocumentsMovementOfGoodsStockMovementLine line in document.Line)
                {
                    if (ErrorFound)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(line.ProductDescription))
                    {
                        if (auditFile?.MasterFiles?.Product != null)
                        {
                            line.ProductDescription = auditFile.MasterFiles.Product.FirstOrDefault(p => string.Equals(p.ProductCode, line.ProductCode, StringComparison.OrdinalIgnoreCase)).ProductDescription;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(line.Description))
                    {
                        line.Description = line.ProductDescription;
                    }

                    if (string.IsNullOrEmpty(line.LineNumber))
                    {
                        line.LineNumber = lineNumberIndex.ToString(CultureInfo.CurrentCulture);
                    }

                    // Movement lines need a MovementTax, so SelectMovementTax converts the Tax
                    // found in the cached table.
                    line.Tax = SelectMovementTax(line.TaxId);

                    ++lineNumberIndex;
                }
            }

            return movementOfGoods.ToArray();
        }

        /// <summary>
        /// Wraps the single movement built from the document. The line count and total quantity are
        /// computed from the document's lines before the movement itself is built.
        /// </summary>
        private SourceDocumentsMovementOfGoods GetTransportSourceDocumentsMovementOfGoods(DocumentHeader document, TransportDocument movement)
        {
            // The line count and quantity total come from every document line, whatever the
            // document's status.
            return new SourceDocumentsMovementOfGoods
            {
                NumberOfMovementLines = $"{document.DocumentLines.Count}",
                TotalQuantityIssued = document.DocumentLines.Sum(l => l.Quantity),
                StockMovement = GetTransportSourceDocumentsMovementOfGoodsDocument(document, movement)
            };
        }

        /// <summary>
        /// Builds exactly one StockMovement from a document header and the transport data passed
        /// in. Status, numbering, identifiers, lines and totals come from the document. Start and
        /// end times, the AT code and both addresses come from the movement.
        /// </summary>
        private SourceDocumentsMovementOfGoodsStockMovement[] GetTransportSourceDocumentsMovementOfGoodsDocument(DocumentHeader document, TransportDocument movement)
        {
            // A document counts as cancelled only when its status is Canceled; every other status
            // is written as normal (N).
            var movementStatus = (document.Status == DocumentStatus.Canceled) ? MovementStatus.A : MovementStatus.N;
            // Parsing goes through the enum name. If the document type name is not a MovementType
            // member, the parse fails silently and leaves the enum's default value.
            _ = Enum.TryParse(document.TypeId.ToString(), out MovementType movementType);

            // DocumentNumber joins type, series code and number, so type GT, series A and number
            // 12 give "GT A/12". A blank ATCUD is written as "0". Manual or duplicated series make
            // SourceBilling M, and any other series makes it P. Both source ids lose their hyphens
            // before SafeSubstring with length 30, so a 36-character hyphenated id becomes 32
            // characters and then 30. Missing address parts become placeholders.
            SourceDocumentsMovementOfGoodsStockMovement movimento = new SourceDocumentsMovementOfGoodsStockMovement
            {
                DocumentNumber = $"{document.TypeId} {document.BillingNumber.Code}/{document.Number}",
                ATCUD = string.IsNullOrWhiteSpace(document.ATCUD) ? "0" : document.ATCUD,
                DocumentStatus = new SourceDocumentsMovementOfGoodsStockMovementDocumentStatus
                {
                    MovementStatus = movementStatus,
                    MovementStatusDate = document.SystemModifiedDate.RemoveMilliseconds(),
                    Reason = string.IsNullOrWhiteSpace(document.RevokeReason) ? null : document.RevokeReason.SafeSubstring(0, 50),
                    SourceBilling = (document.BillingNumber.ManualDocuments || document.BillingNumber.DuplicatedDocuments) ? SAFTPTSourceBilling.M : SAFTPTSourceBilling.P,
                    SourceID = document.IssuerUserId.Replace("-", string.Empty).SafeSubstring(0, 30)
                },
                Hash = document.HashString,
                HashControl = document.HashVersion,
                MovementDate = document.DocumentDate,
                MovementType = movementType,
                SystemEntryDate = document.SystemEntryDate.RemoveMilliseconds(),
                CustomerID = (document.CustomerId != null) ? $"{document.CustomerDeviceId}{document.CustomerId}" : null,
                SupplierID = (document.SupplierId != null) ? $"{document.SupplierDeviceId}{document.SupplierId}" : null,
                SourceID = document.CreatorUserId.Replace("-", string.Empty).SafeSubstring(0, 30),
                MovementStartTime = movement.MovementStartTime.RemoveMilliseconds(),
                ATDocCodeID = movement.ATDocCodeID,
                ShipTo = new ShippingPointStructure
                {
                    Address = new AddressStructure
                    {
                        AddressDetail = movement.AddressTo?.AddressDetail?.SafeSubstring(0, 210) ?? "Desconhecido",
                        City = movement.AddressTo?.City ?? "Desconhecido",
                        Country = movement.AddressTo?.Country ?? "Desconhecido",
                        PostalCode = movement.AddressTo?.PostalCode ?? "Desconhecido"
                    }
                },
                ShipFrom = new ShippingPointStructure
                {
                    Address = new AddressStructure
                    {
                        AddressDetail = movement.AddressFrom?.AddressDetail?.SafeSubstring(0, 210) ?? "Desconhecido",
                        City = movement.AddressFrom?.City ?? "Desconhecido",
                        Country = movement.AddressFrom?.Country ?? "Desconhecido",
                        PostalCode = movement.AddressFrom?.PostalCode ?? "Desconhecido"
                    }
                }
            };

            // MovementEndTimeSpecified tells XmlSerializer to write MovementEndTime. The two are
            // set together, so a movement without an end time leaves the element out.
            if (movement.MovementEndTime != null)
            {
                movimento.MovementEndTime = movement.MovementEndTime.Value;
                movimento.MovementEndTimeSpecified = true;
            }

            // This reads the tax table straight from the repository rather than the _taxes cache,
            // because the transport path never calls GetTaxTable.
            var taxes = dataRep.SaftGetTaxTableEntriesV4();

            // Line numbers are assigned here from 1 in document order. No number taken from the
            // document line is kept.
            int lineNumberIndex = 1;

            List<SourceDocumentsMovementOfGoodsStockMovementLine> lines = new();

            foreach (DocumentLine line in document.DocumentLines)
            {
                // The unit of measure falls back to "UN" when there is no product or it has no
                // measure unit code, and the description falls back to the product name. UnitPrice
                // comes from GetAmount with the document's tax-included flag.
                SourceDocumentsMovementOfGoodsStockMovementLine movementLine = new SourceDocumentsMovementOfGoodsStockMovementLine
                {
                    LineNumber = lineNumberIndex.ToString(CultureInfo.CurrentCulture),
                    ProductCode = line.ProductCode.SafeSubstring(0, 60),
                    ProductDescription = line.ProductName.SafeSubstring(0, 200),
                    Quantity = line.Quantity,
                    UnitOfMeasure = string.IsNullOrWhiteSpace(line.Product?.MeasureUnitCode) ? "UN" : line.Product.MeasureUnitCode.SafeSubstring(0, 20),
                    UnitPrice = line.GetAmount(document.IsTaxIncluded),
                    Description = string.IsNullOrWhiteSpace(line.Description) ? line.ProductName.SafeSubstring(0, 200) : line.Description.SafeSubstring(0, 200),
                };

                // Item is the unit price times the quantity, for example 2.50 × 4 = 10.00. GD
                // documents book it as a debit and every other type as a credit.
                movementLine.Item = movementLine.UnitPrice * movementLine.Quantity;
                if (document.TypeId == DocumentType.GD)
                {
                    movementLine.ItemElementName = ItemChoiceType6.DebitAmount;
                }
                else
                {
                    movementLine.ItemElementName = ItemChoiceType6.CreditAmount;
                }

                // A tax block is only added when the document total is positive, so zero-value
                // transport documents carry no tax. First throws when the line's VAT id is not in
                // the tax table.
                if(document.Total > 0)
                {
                    Tax tax = taxes.First(c => c.TaxId == line.VatsHistoryId).GetTax();
                    // This movement tax is built from the freshly read taxes list, in the same
                    // shape SelectMovementTax produces, with TaxType fixed to IVA.
                    movementLine.Tax = new MovementTax
                    {
                        TaxCode = tax.TaxCode,
                        TaxCountryRegion = tax.TaxCountryRegion,
                        TaxPercentage = tax.Item,
                        TaxType = SAFTPTMovementTaxType.IVA
                    };
                }
                
                // The exemption code is only written when a reason exists. Both are cut to the
                // lengths the schema allows: 60 characters for the reason and 3 for the code.
                if (!string.IsNullOrWhiteSpace(line.VatExceptionReason))
                {
                    movementLine.TaxExemptionReason = line.VatExceptionReason.SafeSubstring(0, 60);
                    movementLine.TaxExemptionCode = line.VatExceptionCode.SafeSubstring(0, 3);
                }

                // The counter advances after every line, so the numbers run 1, 2, 3 with no gaps.
                ++lineNumberIndex;
                lines.Add(movementLine);
            }

            movimento.Line = lines.ToArray();

            // Totals are copied from the document header and are not derived from the lines built
            // above.
            movimento.DocumentTotals = new SourceDocumentsMovementOfGoodsStockMovementDocumentTotals
            {
                TaxPayable = document.VATValue,
                NetTotal = document.AffectedValue,
                GrossTotal = document.Total
            };

            // The result always holds this one movement, whatever the document's status.
            return new SourceDocumentsMovementOfGoodsStockMovement[] { movimento };
        }

        /// <summary>
        /// Obtém os recibos do SAFT-PT
        /// </summary>
        private SourceDocumentsPayments GetSourceDocumentsPayments()
        {
            AddInfo("SAFT: obter Recibos");
            // The container comes from the repository. Its count, payments and totals are replaced
            // below, and only when at least one payment exists.
            SourceDocumentsPayments sourceDocumentsPayments = dataRep.SaftGetSourceDocumentsPaymentsV4();

            var paymentTotals = LoadPaymentTotals();
            var payment = GetSourceDocumentsPaymentsDocument(paymentTotals);
            if (payment.Length == 0)
            {
                return null;
            }

            // This counts every payment, cancelled ones included. For example, three receipts of
            // which one has status A give NumberOfEntries 3, while the totals below only add up
            // the lines of the other two.
            sourceDocumentsPayments.NumberOfEntries = payment.Length.ToString();
            sourceDocumentsPayments.Payment = payment;

            sourceDocumentsPayments.TotalCredit = payment.Where(l => l.DocumentStatus.PaymentStatus != PaymentStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType8.CreditAmount).Sum(l => l.Item);
            sourceDocumentsPayments.TotalDebit = payment.Where(d => d.DocumentStatus.PaymentStatus != PaymentStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType8.DebitAmount).Sum(l => l.Item);

            return sourceDocumentsPayments;
        }

        /// <summary>
        /// Obtém os documentos do tipo recibo do SAFT-PT
        /// </summary>
        private SourceDocumentsPaymentsPayment[] GetSourceDocumentsPaymentsDocument(SourceDocumentsPaymentsPaymentDocumentTotals[] paymentTotals)
        {
            // Same null and empty handling as the invoice and movement builders: null flags an
            // error, and empty returns an empty array before lines are loaded.
            var payments = LoadPayments();
            if (ErrorFound)
            {
                return payments.ToArray();
            }

            if (payments == null || !payments.Any())
            {
                return Array.Empty<SourceDocumentsPaymentsPayment>();
            }

            var paymentsLines = LoadPaymentsLines();
            // Payments reuse the withholding query from the invoice path and take their rows by
            // matching Id and DeviceId.
            var withholdingTaxes = LoadWithholdingValues();

            foreach (SourceDocumentsPaymentsPayment document in payments)
            {
                if (ErrorFound)
                {
                    break;
                }

                document.Line = paymentsLines.Where(l => l.DocumentId == document.Id && l.DocumentDeviceId == document.DeviceId).ToArray();
                // A payment with no matching totals row keeps DocumentTotals null, as with
                // invoices.
                document.DocumentTotals = paymentTotals.Where(t => t.DocumentId == document.Id && t.DocumentDeviceId == document.DeviceId).FirstOrDefault();

                document.WithholdingTax = withholdingTaxes.Where(w => w.Id == document.Id && w.DeviceId == document.DeviceId).ToArray();

                int lineNumberIndex = 1;

                foreach (SourceDocumentsPaymentsPaymentLine line in document.Line)
                {
                    if (ErrorFound)
                    {
                        break;
                    }

                    // Payment lines only get the line-number fallback. There is no product or
                    // description fallback for receipts.
                    if (string.IsNullOrEmpty(line.LineNumber))
                    {
                        line.LineNumber = lineNumberIndex.ToString(CultureInfo.CurrentCulture);
                    }

                    // Only RC receipts get a tax block on their lines; other payment types have
                    // their exemption code and reason cleared instead.
                    if (document.PaymentType == PaymentType.RC)
                    {
                        // SelectPaymentTax converts the table's Tax into a PaymentTax that keeps
                        // the tax type and marks the value as a percentage.
                        line.Tax = SelectPaymentTax(line.TaxId);
                    }
                    else 
                    {
                        line.TaxExemptionCode = null;
                        line.TaxExemptionReason = null;
                    }

                    ++lineNumberIndex;
                }
            }

            return payments.ToArray();
        }

        /// <summary>
        /// Obtém os documentos de conferência do SAFT-PT
        /// </summary>
        private SourceDocumentsWorkingDocuments GetSourceDocumentsWorking()
        {
            AddInfo("SAFT: obter Documentos de conferência");
            // This is the only section whose repository container is checked for null. A null
            // result drops working documents without flagging an error.
            SourceDocumentsWorkingDocuments workings = dataRep.SaftGetSourceDocumentsWorkingDocumentsV4();

            if (workings == null)
            {
                return null;
            }

            // Working totals are loaded before the documents. A null result flags an error, so the
            // document builder returns the headers untouched.
            var paymentWorking = LoadWorkingTotals();
            var working = GetSourceDocumentsWorkingDocument(paymentWorking);
            if (working.Length == 0)
            {
                return null;
            }

            workings.NumberOfEntries = working.Length.ToString();
            workings.WorkDocument = working;

            // Cancelled working documents (status A) are counted in NumberOfEntries, but their
            // lines are left out of both totals.
            workings.TotalCredit = working.Where(l => l.DocumentStatus.WorkStatus != WorkStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType7.CreditAmount).Sum(l => l.Item);
            workings.TotalDebit = working.Where(d => d.DocumentStatus.WorkStatus != WorkStatus.A).SelectMany(l => l.Line).Where(l => l.ItemElementName == ItemChoiceType7.DebitAmount).Sum(l => l.Item);

            return workings;
        }

        /// <summary>
        /// Obtém os documentos do tipo conferência do SAFT-PT
        /// </summary>
        private SourceDocumentsWorkingDocumentsWorkDocument[] GetSourceDocumentsWorkingDocument(SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals[] workingTotals)
        {
            var workings = LoadWorkingDocuments();
            if (ErrorFound)
            {
                return workings.ToArray();
            }

            if (workings == null || !workings.Any())
            {
                return Array.Empty<SourceDocumentsWorkingDocumentsWorkDocument>();
            }

            // Working lines are read only when documents exist. An empty line set flags an error
            // in the same way as for invoices.
            var workingLines = LoadWorkingLines();

            foreach (SourceDocumentsWorkingDocumentsWorkDocument document in workings)
            {
                if (ErrorFound)
                {
                    break;
                }

                // Working documents are matched on the pair (Id, DeviceId), like the other document
                // types.
                document.Line = workingLines.Where(l => l.DocumentId == document.Id && l.DocumentDeviceId == document.DeviceId).ToArray();
                document.DocumentTotals = workingTotals.Where(t => t.DocumentId == document.Id && t.DocumentDeviceId == document.DeviceId).FirstOrDefault();

                int lineNumberIndex = 1;

                foreach (SourceDocumentsWorkingDocumentsWorkDocumentLine line in document.Line)
                {
                    if (ErrorFound)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(line.ProductDescription))
                    {
                        if (auditFile?.MasterFiles?.Product != null)
                        {
                            line.ProductDescription = auditFile.MasterFiles.Product.FirstOrDefault(p => string.Equals(p.ProductCode, line.ProductCode, StringComparison.OrdinalIgnoreCase)).ProductDescription;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(line.Description))
                    {
                        line.Description = line.ProductDescription;
                    }

                    if (string.IsNullOrEmpty(line.LineNumber))
                    {
                        line.LineNumber = lineNumberIndex.ToString(CultureInfo.CurrentCulture);
                    }

                    // Working document lines take the same Tax type as invoice lines, so SelectTax
                    // is used with no conversion.
                    line.Tax = SelectTax(line.TaxId);

                    ++lineNumberIndex;
                }
            }

            return workings.ToArray();
        }

        /// <summary>
        /// Carrega as faturas
        /// </summary>
        /// <param name="invoiceType">Tipo de fatura</param>
        /// <returns>Lista com as faturas</returns>
        private IEnumerable<SourceDocumentsSalesInvoicesInvoice> LoadInvoices(DocumentType invoiceType)
        {
            // Only a null result counts as a failure. An empty set just means there are no
            // documents of this type in the range.
            var invoices = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceV4(invoiceType, beginDate, endDate, deviceId);

            if (invoices == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os documentos do tipo {invoiceType}");
            }
            return invoices;
        }

        private IEnumerable<SourceDocumentsSalesInvoicesInvoice> LoadInvoicesSelfBilling(DocumentType invoiceType)
        {
            // The self-billing header query follows the same null-only rule, and the message names
            // the document type.
            var invoices = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceSelfBillingV4(invoiceType, beginDate, endDate, deviceId);

            if (invoices == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os documentos do tipo {invoiceType}");
            }
            return invoices;
        }

        private IEnumerable<SourceDocumentsSalesInvoicesInvoice> LoadInvoices(DocumentType invoiceType, EvneZo.Models.Customer customer)
        {
            var invoices = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceV4(invoiceType, beginDate, endDate, deviceId, customer);

            if (invoices == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os documentos do tipo {invoiceType}");
            }
            return invoices;
        }

        private IEnumerable<SourceDocumentsSalesInvoicesInvoice> LoadInvoices(DocumentType invoiceType, EvneZo.Models.Supplier supplier)
        {
            var invoices = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceV4(invoiceType, beginDate, endDate, deviceId, supplier);

            if (invoices == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os documentos do tipo {invoiceType}");
            }
            return invoices;
        }

        /// <summary>
        /// Carrega as linhas das faturas
        /// </summary>
        /// <param name="invoiceType">Tipo de fatura</param>
        /// <returns>Lista com as linhas das faturas</returns>
        private IEnumerable<SourceDocumentsSalesInvoicesInvoiceLine> LoadInvoicesLines(DocumentType invoiceType)
        {
            var invoicesLines = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceLineV4(invoiceType, beginDate, endDate, deviceId);

            // An empty line set also counts as an error here. So a document type that has headers
            // but no lines in the range fails the whole file, while an empty header set just
            // returns no invoices.
            if (invoicesLines == null || !invoicesLines.Any())
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter as linhas dos documentos do tipo {invoiceType}");
            }
            return invoicesLines;
        }

        private IEnumerable<SourceDocumentsSalesInvoicesInvoiceLine> LoadInvoicesLinesSelfBilling(DocumentType invoiceType)
        {
            var invoicesLines = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceLineSelfBillingV4(invoiceType, beginDate, endDate, deviceId);

            if (invoicesLines == null || !invoicesLines.Any())
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter as linhas dos documentos do tipo {invoiceType}");
            }
            return invoicesLines;
        }

        private IEnumerable<SourceDocumentsSalesInvoicesInvoiceLine> LoadInvoicesLines(DocumentType invoiceType, EvneZo.Models.Customer customer)
        {
            var invoicesLines = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceLineV4(invoiceType, beginDate, endDate, deviceId, customer);

            if (invoicesLines == null || !invoicesLines.Any())
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter as linhas dos documentos do tipo {invoiceType}");
            }
            return invoicesLines;
        }

        private IEnumerable<SourceDocumentsSalesInvoicesInvoiceLine> LoadInvoicesLines(DocumentType invoiceType, EvneZo.Models.Supplier supplier)
        {
            var invoicesLines = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceLineV4(invoiceType, beginDate, endDate, deviceId, supplier);

            if (invoicesLines == null || !invoicesLines.Any())
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter as linhas dos documentos do tipo {invoiceType}");
            }
            return invoicesLines;
        }

        /// <summary>
        /// Carrega os movimentos de materiais
        /// </summary>
        /// <returns>Lista com os movimentos de materiais</returns>
        private IEnumerable<SourceDocumentsMovementOfGoodsStockMovement> LoadMovementOfGoods()
        {
            // A null result flags an error. An empty one is passed on and produces an empty
            // movement array.
            var movementsOfGoods = dataRep.SaftGetSourceDocumentsMovementOfGoodsStockMovementV4(beginDate, endDate, deviceId);

            if (movementsOfGoods == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os documentos de transporte");
            }
            return movementsOfGoods;
        }

        /// <summary>
        /// Carrega as linhas dos movimentos de materiais
        /// </summary>
        /// <returns>Lista com as linhas dos movimentos de materiais</returns>
        private IEnumerable<SourceDocumentsMovementOfGoodsStockMovementLine> LoadMovementOfGoodsLines()
        {
            // As with invoice lines, an empty result is treated the same as a null one and flags
            // an error.
            var movementsOfGoodsLines = dataRep.SaftGetSourceDocumentsMovementOfGoodsStockMovementLineV4(beginDate, endDate, deviceId);

            if (movementsOfGoodsLines == null || !movementsOfGoodsLines.Any())
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter as linhas dos documentos de transporte");
            }
            return movementsOfGoodsLines;
        }

        /// <summary>
        /// Carrega os recibos
        /// </summary>
        /// <returns>Lista com os recibos</returns>
        private IEnumerable<SourceDocumentsPaymentsPayment> LoadPayments()
        {
            // Only null is reported, and the message names RC for every payment query, whatever
            // payment types the result holds.
            var payments = dataRep.SaftGetSourceDocumentsPaymentsPaymentV4(beginDate, endDate, deviceId);

            if (payments == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os documentos do tipo RC");
            }
            return payments;
        }

        /// <summary>
        /// Carrega as linhas dos recibos
        /// </summary>
        /// <returns>Lista com as linhas dos recibos</returns>
        private IEnumerable<SourceDocumentsPaymentsPaymentLine> LoadPaymentsLines()
        {
            // An empty payment line set is reported with the same RC message as a null one.
            var paymentsLines = dataRep.SaftGetSourceDocumentsPaymentsPaymentLineV4(beginDate, endDate, deviceId);

            if (paymentsLines == null || !paymentsLines.Any())
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter as linhas dos documentos do tipo RC");
            }
            return paymentsLines;
        }

        /// <summary>
        /// Carrega os documentos tipo conferência
        /// </summary>
        /// <returns>Lista com os documentos tipo conferência</returns>
        private IEnumerable<SourceDocumentsWorkingDocumentsWorkDocument> LoadWorkingDocuments()
        {
            var workings = dataRep.SaftGetSourceDocumentsWorkingDocumentsWorkDocumentV4(beginDate, endDate, deviceId);

            if (workings == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os documentos do tipo Working");
            }
            return workings;
        }

        /// <summary>
        /// Carrega as linhas dos documentos tipo conferência
        /// </summary>
        /// <returns>Lista com as linhas dos documentos tipo conferência</returns>
        private IEnumerable<SourceDocumentsWorkingDocumentsWorkDocumentLine> LoadWorkingLines()
        {
            var workingsLines = dataRep.SaftGetSourceDocumentsWorkingDocumentsWorkDocumentLineV4(beginDate, endDate, deviceId);

            if (workingsLines == null || !workingsLines.Any())
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter as linhas dos documentos do tipo DC");
            }
            return workingsLines;
        }

        private SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] LoadDocumentTotals()
        {
            // Only null is an error. An empty array is accepted, and documents then find no totals
            // row and keep DocumentTotals null.
            var documentTotals = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsV4(beginDate, endDate, deviceId);

            if (documentTotals == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os totais dos documentos");
            }
            return documentTotals;
        }

        private SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] LoadDocumentTotalsSelfBilling()
        {
            var documentTotals = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsSelfBillingV4(beginDate, endDate, deviceId);

            if (documentTotals == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os totais dos documentos");
            }
            return documentTotals;
        }

        private SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] LoadDocumentTotals(EvneZo.Models.Customer customer)
        {
            var documentTotals = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsV4(beginDate, endDate, deviceId, customer);

            if (documentTotals == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os totais dos documentos");
            }
            return documentTotals;
        }

        private SourceDocumentsSalesInvoicesInvoiceDocumentTotals[] LoadDocumentTotals(EvneZo.Models.Supplier supplier)
        {
            var documentTotals = dataRep.SaftGetSourceDocumentsSalesInvoicesInvoiceDocumentTotalsV4(beginDate, endDate, deviceId, supplier);

            if (documentTotals == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os totais dos documentos");
            }
            return documentTotals;
        }

        /// <summary>
        /// Carrega os totais dos movimentos de materiais
        /// </summary>
        /// <returns>Array com os totais dos movimentos de materiais</returns>
        private SourceDocumentsMovementOfGoodsStockMovementDocumentTotals[] LoadMovementTotals()
        {
            // Same null-only rule for movement totals. An empty array leaves every movement
            // without totals.
            var movementTotals = dataRep.SaftGetSourceDocumentsMovementOfGoodsStockMovementDocumentTotalsV4(beginDate, endDate, deviceId);

            if (movementTotals == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os totais dos documentos de transporte");
            }
            return movementTotals;
        }

        /// <summary>
        /// Carrega os totais dos recibos
        /// </summary>
        /// <returns>Array com os totais dos recibos</returns>
        private SourceDocumentsPaymentsPaymentDocumentTotals[] LoadPaymentTotals()
        {
            // Same null-only rule for receipt totals.
            var paymentTotals = dataRep.SaftGetSourceDocumentsPaymentsPaymentDocumentTotalsV4(beginDate, endDate, deviceId);

            if (paymentTotals == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os totais dos recibos");
            }
            return paymentTotals;
        }

        /// <summary>
        /// Carrega os totais dos documentos tipo conferência
        /// </summary>
        /// <returns>Array com os totais dos documentos tipo conferência</returns>
        private SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals[] LoadWorkingTotals()
        {
            // Same null-only rule for working document totals.
            var workingTotals = dataRep.SaftGetSourceDocumentsWorkingDocumentsWorkDocumentDocumentTotalsV4(beginDate, endDate, deviceId);

            if (workingTotals == null)
            {
                ErrorFound = true;
                AddError($"Erro dados: Não foi possível obter os totais dos documentos de trabalho");
            }
            return workingTotals;
        }

        /// <summary>
        /// Seleciona o imposto consoante a tabela de impostos da AT
        /// </summary>
        /// <param name="taxId">ID do imposto</param>
        /// <returns>Imposto da taxa</returns>
        private Tax SelectTax(int taxId)
        {
            // SelectTax passes the table entry's Tax through unchanged. The flag and message are
            // reached only when GetTax returns null, and the message includes the requested tax
            // id.
            var tax = GetTax(taxId);
            if (tax == null)
            {
                ErrorFound = true;
                AddError(string.Format(CultureInfo.CurrentCulture, "Erro dados: Não está definida a taxa de iva de {0} na configuração.", taxId));
                return null;
            }

            return tax;
        }

        private MovementTax SelectMovementTax(int taxId)
        {
            var tax = GetTax(taxId);
            if (tax == null)
            {
                ErrorFound = true;
                AddError(string.Format(CultureInfo.CurrentCulture, "Erro dados: Não está definida a taxa de iva de {0} na configuração.", taxId));
                return null;
            }

            // The movement tax copies the code, region and rate, and always sets the type to IVA,
            // whatever type the table entry has.
            return new MovementTax
            {
                TaxCode = tax.TaxCode,
                TaxCountryRegion = tax.TaxCountryRegion,
                TaxPercentage = tax.Item,
                TaxType = SAFTPTMovementTaxType.IVA
            };
        }

        private PaymentTax SelectPaymentTax(int taxId)
        {
            var tax = GetTax(taxId);
            if (tax == null)
            {
                ErrorFound = true;
                AddError(string.Format(CultureInfo.CurrentCulture, "Erro dados: Não está definida a taxa de iva de {0} na configuração.", taxId));
                return null;
            }

            // Unlike the movement tax, the payment tax keeps the table entry's TaxType, and its
            // ItemElementName states that Item holds a percentage.
            return new PaymentTax
            {
                TaxCode = tax.TaxCode,
                TaxCountryRegion = tax.TaxCountryRegion,
                Item = tax.Item,
                ItemElementName = ItemChoiceType.TaxPercentage,
                TaxType = tax.TaxType
            };
        }

        private Tax GetTax(int taxId)
        {
            // GetTax reads _taxes directly and does not call GetTaxTable, so GetTaxTable must
            // already have run on this instance. While _taxes is still null, First throws
            // ArgumentNullException.
            Tax tax = null;

            // A tax id of 0 maps to the first entry whose code is "NS" (case-insensitive) with a
            // rate of exactly 0. First throws if there is no such entry, and the exception reaches
            // the catch in the Generate method.
            if (taxId == 0)
            {
                // The rate compared is the entry's Item, which must equal exactly 0M. An NS entry
                // with any other rate is passed over.
                tax = _taxes.First(c => string.Equals(c.TaxCode, "NS", StringComparison.OrdinalIgnoreCase) && c.Item == 0M).GetTax();
            }
            else
            {
                // First throws when the id is not in the table, so the null check in SelectTax
                // only covers GetTax returning a null Tax for an entry that does exist.
                tax = _taxes.First(c => c.TaxId == taxId).GetTax();
            }

            return tax;
        }

        /// <summary>
        /// Valida os Hashs do SAFT
        /// </summary>
        /// <param name="auditFile">Ficheiro SAFT</param>
        private void ValidateSaftHash(AuditFile auditFile)
        {
            // Every message the hash service returns is logged as an error. AddError sets
            // ErrorFound, which then stops the file from being written.
            IEnumerable<string> erros = hashService.ValidateSaftHash(auditFile.SourceDocuments);

            if (erros.Any())
            {
                foreach (var erro in erros)
                {
                    // Each message is reported separately through AddError. An empty result
                    // reports nothing and leaves the error state as it was.
                    AddError(erro);
                }
            }
        }
    }   
}
