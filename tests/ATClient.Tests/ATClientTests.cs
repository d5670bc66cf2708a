using Xunit;
using System.ServiceModel;
using System.Xml.Linq;
using EvneZo.AT.Client;
using EvneZo.AT.Client.ETaxFreeWS;
using EvneZo.AT.Client.SeriesWS;
using EvneZo.AT.Client.TransportWS;

namespace ATClient.Tests;

// ATSettings is process-wide, so every test that changes it lives in this one class (run in sequence).
public sealed class ATClientTests
{
    private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

    [Fact]
    public async Task FaturacaoAT_RegisterInvoice_SendsUsernameTokenAndReadsResponse()
    {
        using SoapServer server = new("<d:RegisterInvoiceResponse xmlns:d=\"http://factemi.at.min_financas.pt/documents\"><Response><CodigoResposta>0</CodigoResposta><Mensagem>Registado</Mensagem><DataOperacao>2024-05-02T10:11:12</DataOperacao></Response></d:RegisterInvoiceResponse>");
        ATSettings.FaturasTest = server.Url;

        RegisterInvoiceRequest request = new()
        {
            TaxRegistrationNumber = "599999993",
            InvoiceData = new InvoiceDataType
            {
                InvoiceNo = "FT A/1",
                InvoiceType = InvoiceTypeType.FT,
                LineSummary = new[]
                {
                    new InvoiceDataTypeLineSummary
                    {
                        DebitCreditIndicator = DebitCreditIndicator.Credit,
                        ItemElementName = EvneZo.AT.Client.ItemChoiceType.NetTotal,
                        Item = 15m,
                        AssociatedDocName = "FT A/0",
                        Tax = new Tax { TaxType = TaxType.IVA, ItemElementName = EvneZo.AT.Client.ItemChoiceType1.TaxPercentage, Item = 23m }
                    }
                }
            }
        };

        ResponseType response;
        using (FaturacaoAT client = FaturacaoAT.Create("599999993/1", "secret", true, false))
        {
            response = (await client.RegisterInvoiceAsync(request)).RegisterInvoiceResponse.Response;
        }

        Assert.Equal(0, response.CodigoResposta);
        Assert.Equal("Registado", response.Mensagem);
        Assert.Equal(new DateTime(2024, 5, 2, 10, 11, 12), response.DataOperacao);

        XElement envelope = XElement.Parse(server.Request);
        XElement token = envelope.Descendants(Wsse + "UsernameToken").Single();
        Assert.Equal("599999993/1", token.Element(Wsse + "Username").Value);
        Assert.Equal("secret", token.Element(Wsse + "Password").Value);
        Assert.NotEmpty(token.Element(Wsse + "Nonce").Value);

        XElement line = envelope.Descendants("LineSummary").Single();
        Assert.Equal("C", line.Element("DebitCreditIndicator").Value);
        Assert.Equal("15", line.Element("NetTotal").Value);
        Assert.Equal("23", line.Element("Tax").Element("TaxPercentage").Value);
        Assert.Null(line.Element("AssociatedDocName"));
        Assert.Equal("\"http://factemi.at.min_financas.pt/documents/RegisterInvoice\"", server.SoapAction);
    }

    [Fact]
    public async Task TransporteAT_Send_WritesChosenTaxIdAndReadsEveryStatus()
    {
        using SoapServer server = new("<t:envioDocumentoTransporteResponseElem xmlns:t=\"https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/\"><ResponseStatus><ReturnCode>-100</ReturnCode><ReturnMessage>A</ReturnMessage></ResponseStatus><ResponseStatus><ReturnCode>-101</ReturnCode><ReturnMessage>B</ReturnMessage></ResponseStatus><DocumentNumber>GT A/1</DocumentNumber></t:envioDocumentoTransporteResponseElem>");
        ATSettings.TransportTest = server.Url;
        StockMovement movement = new()
        {
            DocumentNumber = "GT A/1",
            MovementType = MovementType.GT,
            Item = "999999990",
            ItemElementName = EvneZo.AT.Client.TransportWS.ItemChoiceType.SupplierTaxID,
            MovementDate = new DateTime(2024, 5, 2),
            Line = new[] { new Line { ProductDescription = "Nome", Quantity = 1, UnitOfMeasure = "UN", UnitPrice = 2 } }
        };

        StockMovementResponse response;
        using (TransporteAT client = TransporteAT.Create("599999993/1", "secret", true, false))
        {
            response = (await client.envioDocumentoTransporteAsync(movement)).envioDocumentoTransporteResponseElem;
        }

        Assert.Equal(new[] { "-100", "-101" }, response.ResponseStatus.Select(s => s.ReturnCode));
        Assert.Equal("GT A/1", response.DocumentNumber);
        Assert.Null(response.ATDocCodeID);

        XElement sent = XElement.Parse(server.Request).Descendants(XNamespace.Get("https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/") + "envioDocumentoTransporteRequestElem").Single();
        Assert.Equal("999999990", sent.Element("SupplierTaxID").Value);
        Assert.Null(sent.Element("CustomerTaxID"));
        Assert.Equal("2024-05-02", sent.Element("MovementDate").Value);
        Assert.Null(sent.Element("MovementEndTime"));
    }

    [Fact]
    public async Task SerieAT_ProductionAddress_RegistersSeriesAndSendsNullQueryDatesAsNil()
    {
        ATSettings.SeriesTest = "http://127.0.0.1:1/unused/";
        using (SoapServer server = new("<a:registarSerieResponse xmlns:a=\"http://at.gov.pt/\"><registarSerieResp><infoResultOper><msgResultOper>Operação efetuada</msgResultOper></infoResultOper></registarSerieResp></a:registarSerieResponse>"))
        {
            ATSettings.SeriesProduction = server.Url;
            using SerieAT client = SerieAT.Create("599999993/1", "secret", false, false);
            seriesResp response = (await client.registarSerieAsync("A", "N", "SI", "FT", "1", new DateTime(2024, 5, 2), "9999", "PI")).registarSerieResp;

            Assert.Equal("Operação efetuada", response.infoResultOper.msgResultOper);
            XElement call = XElement.Parse(server.Request).Descendants(XNamespace.Get("http://at.gov.pt/") + "registarSerie").Single();
            Assert.Equal("2024-05-02", call.Element("dataInicioPrevUtiliz").Value);
        }

        using (SoapServer server = new("<a:consultarSeriesResponse xmlns:a=\"http://at.gov.pt/\"><consultarSeriesResp/></a:consultarSeriesResponse>"))
        {
            ATSettings.SeriesProduction = server.Url;
            using SerieAT client = SerieAT.Create("599999993/1", "secret", false, false);
            Assert.NotNull((await client.consultarSeriesAsync("A", null, "SI", "FT", null, new DateTime(2024, 1, 1), null, null, null)).consultarSeriesResp);

            XElement call = XElement.Parse(server.Request).Descendants(XNamespace.Get("http://at.gov.pt/") + "consultarSeries").Single();
            Assert.Equal("2024-01-01", call.Element("dataRegistoDe").Value);
            Assert.Equal("true", call.Element("dataRegistoAte").Attribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "nil").Value);
        }
    }

    [Fact]
    public async Task ETaxFreeAT_Submission_SendsBuyerAndReadsRegistration()
    {
        using SoapServer server = new("<e:TaxFreeSubmissionResponse xmlns:e=\"http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService\"><ReturnInfo><ReturnCode>0</ReturnCode><ReturnMessage>OK</ReturnMessage></ReturnInfo><TaxFreeCommRegistration><TaxFreeCommCode>TF1</TaxFreeCommCode><QRCodeContent>QR</QRCodeContent></TaxFreeCommRegistration></e:TaxFreeSubmissionResponse>");
        ATSettings.ETaxFreeTest = server.Url;
        TaxFreeSubmissionRequest request = new()
        {
            RequestHeader = new RequestHeaderType { RequesterTaxID = "599999993" },
            TaxFreeComm = new TaxFreeCommType
            {
                Item = new BuyerType { Name = "Viajante", IdentityDoc = new IdentityDocType { Type = IdentityDocTypeType.PASSAPORTE, Number = "X1", CountryCode = "BR" } },
                Invoices = new InvoicesType { NumberOfEntries = "1", InvoicesList = new[] { new EvneZo.AT.Client.InvoiceType { InvoiceType1 = "FT", Item = new InvoiceIdentifiersType { InvoiceNo = "FT A/1" } } } }
            }
        };

        TaxFreeSubmissionResponse response;
        using (ETaxFreeAT client = ETaxFreeAT.Create("599999993/1", "secret", true, false))
        {
            response = await client.TaxFreeSubmissionAsync(request);
        }

        Assert.Equal("0", response.ReturnInfo.ReturnCode);
        Assert.Equal("TF1", response.TaxFreeCommRegistration.TaxFreeCommCode);
        Assert.Equal("QR", response.TaxFreeCommRegistration.QRCodeContent);

        XElement comm = XElement.Parse(server.Request).Descendants("TaxFreeComm").Single();
        Assert.Equal("PASSAPORTE", comm.Element("Buyer").Element("IdentityDoc").Element("Type").Value);
        Assert.Equal("FT A/1", comm.Descendants("InvoiceIdentifiers").Single().Element("InvoiceNo").Value);
    }

    [Fact]
    public async Task Dispose_AfterSoapFault_LeavesTheFaultToTheCaller()
    {
        using SoapServer server = new("<s:Fault xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><faultcode>s:Client</faultcode><faultstring>Autenticacao falhou</faultstring></s:Fault>", 500);
        ATSettings.FaturasProduction = server.Url;

        FaultException fault = await Assert.ThrowsAsync<FaultException>(async () =>
        {
            using FaturacaoAT client = FaturacaoAT.Create("599999993/1", "wrong", false, false);
            await client.DeleteInvoiceAsync(new DeleteInvoiceRequest { Item = new ListInvoiceDocumentsType() });
        });

        Assert.Equal("Autenticacao falhou", fault.Message);
    }

    [Fact]
    public async Task Dispose_WhenNoServerListens_LeavesTheConnectionErrorToTheCaller()
    {
        ATSettings.TransportProduction = "http://127.0.0.1:1/at/";

        await Assert.ThrowsAnyAsync<CommunicationException>(async () =>
        {
            using TransporteAT client = TransporteAT.Create("599999993/1", "secret", false, false);
            await client.envioDocumentoTransporteAsync(new StockMovement());
        });
    }

    [Fact]
    public async Task Log_WritesRequestWithoutCredentialsAndReply()
    {
        string folder = Path.Combine(Path.GetTempPath(), "atlog-" + Guid.NewGuid().ToString("N"));
        ATSettings.LogFolder = folder;
        using SoapServer server = new("<e:TaxFreeAnnulmentResponse xmlns:e=\"http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService\"><ReturnInfo><ReturnCode>0</ReturnCode></ReturnInfo><AnnulmentDateTime>2024-05-02T10:00:00</AnnulmentDateTime></e:TaxFreeAnnulmentResponse>");
        ATSettings.ETaxFreeTest = server.Url;

        try
        {
            using (ETaxFreeAT client = ETaxFreeAT.Create("599999993/1", "secret", true, true))
            {
                TaxFreeAnnulmentResponse response = await client.TaxFreeAnnulmentAsync(new TaxFreeAnnulmentRequest { RequesterTaxID = "599999993", TaxFreeCommCode = "TF1" });
                Assert.Equal(new DateTime(2024, 5, 2, 10, 0, 0), response.AnnulmentDateTime);
            }

            string request = File.ReadAllText(Directory.GetFiles(folder, "*_ETaxFree_request.xml").Single());
            string reply = File.ReadAllText(Directory.GetFiles(folder, "*_ETaxFree_response.xml").Single());
            Assert.Contains("TF1", request);
            Assert.DoesNotContain("secret", request);
            Assert.Contains("AnnulmentDateTime", reply);
            Assert.Contains("secret", server.Request);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
