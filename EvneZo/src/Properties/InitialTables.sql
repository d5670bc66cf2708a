DELETE FROM ProductsSubCategories;
DELETE FROM SubCategories;
DELETE FROM Product;
DELETE FROM ProductCategories;
DELETE FROM `Table`;
DELETE FROM Room;
DELETE FROM PreparationArea;
DELETE FROM PosConfiguration;
DELETE FROM Customer WHERE IsSystemOwned=1;
DELETE FROM `User`;
DELETE FROM BillingNumber;
DELETE FROM PaymentMechanism;
DELETE FROM TaxExemption;
DELETE FROM VatHistory;
DELETE FROM Vat;
DELETE FROM CountryRegion;
DELETE FROM MeasureUnit;
DELETE FROM StocksMovementsCategories;
DELETE FROM License;
DELETE FROM Device;
DELETE FROM Organization;
INSERT OR REPLACE INTO ZipCode -- the training organization's address, which the SAF-T header requires
(Id, Code, ZipCodeExtension, Name, DetailAddress, CountryId) VALUES (2, '1250', '096', 'Lisboa', 'Avenida da Liberdade', 175);
INSERT OR REPLACE INTO Address (Id, DeviceId, ZipCodeId, CountryId, DetailAddress, BuildingNumber) VALUES (1, 1, 2, 175, 'Avenida da Liberdade 1', '1');
INSERT INTO Organization (Id, Name, BusinessName, TaxID, DecimalPlaces, DecimalPlacesTaxes, CountryId, CashVatSchema, UseWithHoldingTax, UseOfflineStorage, AddressId, AddressDeviceId)
VALUES (1, 'EvneZo Formação', 'EvneZo Formação', '999999990', 2, 2, 175, 0, 0, 0, 1, 1);
INSERT INTO Device (Id, Name, TablesApp) VALUES (1, 'POS Formação', 0);
INSERT INTO License (OrganizationName, OrganizationTaxID, DeviceId) VALUES ('EvneZo Formação', '999999990', 1);
INSERT INTO CountryRegion (Id, CountryId, Region, RegionDescription) VALUES (1, 175, 'PT', 'Portugal Continental');
INSERT INTO Vat (Id, DeviceId, Code, Description, CountryId, RegionId, OrganizationId, IsActive) VALUES
(1, 1, 'NOR', 'Taxa normal', 175, 1, 1, 1),
(2, 1, 'INT', 'Taxa intermédia', 175, 1, 1, 1),
(3, 1, 'RED', 'Taxa reduzida', 175, 1, 1, 1),
(4, 1, 'ISE', 'Isento', 175, 1, 1, 1);
INSERT INTO VatHistory (Id, VatId, Tax, StartDate, EndDate, ExemptionCode, ExemptionDetails) VALUES
(1, 1, 23, '2000-01-01 00:00:00', NULL, NULL, NULL),
(2, 2, 13, '2000-01-01 00:00:00', NULL, NULL, NULL),
(3, 3, 6, '2000-01-01 00:00:00', NULL, NULL, NULL),
(4, 4, 0, '2000-01-01 00:00:00', NULL, 'M07', 'Isento nos termos do artigo 9.º do CIVA');
INSERT INTO TaxExemption (Id, DeviceId, Code, BillingDetail, LegalCode, IsActive)
VALUES (1, 1, 'M07', 'Isento nos termos do artigo 9.º do CIVA', 'Artigo 9.º do CIVA', 1);
INSERT INTO PaymentMechanism (Id, DeviceId, Code, Name, Description, OrganizationId, IsActive) VALUES
(1, 1, 'NU', 'Numerário', 'Numerário', 1, 1),
(2, 1, 'CC', 'Cartão de crédito', 'Cartão de crédito', 1, 1),
(3, 1, 'CD', 'Cartão de débito', 'Cartão de débito', 1, 1),
(4, 1, 'MB', 'Referência MB', 'Referências de pagamento para Multibanco', 1, 1),
(5, 1, 'TB', 'Transferência', 'Transferência bancária', 1, 1),
(6, 1, 'CH', 'Cheque', 'Cheque bancário', 1, 1),
(7, 1, 'CO', 'Cheque ou cartão oferta', 'Cheque ou cartão oferta', 1, 1),
(8, 1, 'DE', 'Dinheiro eletrónico', 'Dinheiro eletrónico', 1, 1);
INSERT INTO MeasureUnit (Id, DeviceId, Code, Description, AskForValue, OrganizationId, IsActive, MarkToUpdate) VALUES
(1, 1, 'UN', 'Unidade', 0, 1, 1, 0),
(2, 1, 'KG', 'Quilograma', 1, 1, 1, 0),
(3, 1, 'H', 'Hora', 0, 1, 1, 0);
INSERT INTO StocksMovementsCategories (Id, Code, Name) VALUES
(1, 'M', 'Mercadorias'),
(2, 'P', 'Matérias-primas, subsidiárias e de consumo'),
(3, 'A', 'Produtos acabados e intermédios'),
(4, 'S', 'Subprodutos, desperdícios e refugos'),
(5, 'T', 'Produtos e trabalhos em curso'),
(6, 'B', 'Ativos biológicos');
INSERT INTO BillingNumber (Id, DeviceId, OrganizationId, DocumentTypeId, Code, Description, ATCode, DemoMode, IsActive, IsPosVisible, CanUseDefaultCustomer, ManualDocuments, DuplicatedDocuments, SelfBillingIndicator, CashVatSchema, IsTaxIncluded, CopyNumber, PaperSizeId, DefaultPaymentMechanismId, StartDate, EndDate) VALUES
(1, 1, 1, 1, 'FTDEMO', 'Fatura (formação)', '0', 1, 1, 1, 1, 0, 0, 0, 0, 1, 1, 1, NULL, '2000-01-01 00:00:00', '2099-12-31 23:59:59'),
(2, 1, 1, 2, 'FSDEMO', 'Fatura simplificada (formação)', '0', 1, 1, 1, 1, 0, 0, 0, 0, 1, 1, 3, 1, '2000-01-01 00:00:00', '2099-12-31 23:59:59'),
(3, 1, 1, 3, 'FRDEMO', 'Fatura-recibo (formação)', '0', 1, 1, 1, 1, 0, 0, 0, 0, 1, 1, 3, 1, '2000-01-01 00:00:00', '2099-12-31 23:59:59'),
(4, 1, 1, 5, 'NCDEMO', 'Nota de crédito (formação)', '0', 1, 1, 1, 1, 0, 0, 0, 0, 1, 1, 1, NULL, '2000-01-01 00:00:00', '2099-12-31 23:59:59'),
(5, 1, 1, 6, 'ORDEMO', 'Orçamento (formação)', '0', 1, 1, 1, 1, 0, 0, 0, 0, 1, 1, 1, NULL, '2000-01-01 00:00:00', '2099-12-31 23:59:59'),
(6, 1, 1, 7, 'GTDEMO', 'Guia de transporte (formação)', '0', 1, 1, 0, 1, 0, 0, 0, 0, 1, 1, 1, NULL, '2000-01-01 00:00:00', '2099-12-31 23:59:59'),
(7, 1, 1, 12, 'RGDEMO', 'Recibo (formação)', '0', 1, 1, 0, 0, 0, 0, 0, 0, 1, 1, 1, NULL, '2000-01-01 00:00:00', '2099-12-31 23:59:59'),
(8, 1, 1, 14, 'CMDEMO', 'Consulta de mesa (formação)', '0', 1, 1, 1, 1, 0, 0, 0, 0, 1, 1, 3, NULL, '2000-01-01 00:00:00', '2099-12-31 23:59:59');
INSERT INTO Customer (Id, DeviceId, OrganizationId, Number, Name, TaxRegistrationNumber, TaxRegistrationNumberCountryId, IsActive, IsSystemOwned, IsFavorite, MarkToUpdate, CreationDate)
VALUES (1, 1, 1, 0, 'Consumidor final', '999999990', 175, 1, 1, 0, 0, '2000-01-01 00:00:00');
INSERT INTO `User` (Id, DeviceId, UserId, UserName, OrganizationId, IsActive, PasswordReset, BlindCashDesk, SimpleOpenCloseCashDesk, `Order`) VALUES
(1, 1, '00000000-0000-0000-0000-000000000000', 'admin', 1, 1, 0, 0, 0, 1),
(2, 1, '00000000-0000-0000-0000-000000000001', 'operador', 1, 1, 0, 0, 0, 2);
INSERT INTO PosConfiguration (Id, DeviceId, OrganizationId, DefaultCustomerId, DefaultCustomerDeviceId, DefaultCategoryId, DefaultCategoryDeviceId, LastUpdateDate)
VALUES (1, 1, 1, 1, 1, 1, 1, '2000-01-01 00:00:00');
