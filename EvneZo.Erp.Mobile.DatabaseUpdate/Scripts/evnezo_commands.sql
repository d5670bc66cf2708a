-- Source of Scripts/evnezo_commands.db, made by the build (tools/MakeDb).
-- Rows are read by the app as SELECT Sql FROM SqlCommand WHERE Code = 'SQLite.<name>'.
CREATE TABLE [SqlCommand] (
    [Code] VARCHAR(100) PRIMARY KEY,
    [Sql] TEXT NOT NULL
);

-- SAF-T PT 1.04_01 queries (DatabaseService.41/.42/.Documents), run on the main database on a connection
-- with ROUND_ACCOUNTING and CONCAT bound. Every query takes @start, @end (dates; documents are taken by
-- the day of DocumentDate) and @deviceId (NULL = all devices); the others take what their caller passes.
-- Columns carry the SaftV4 property names. Conventions, as the app's own SAF-T code writes them
-- (SaftPtFileV1_04_01 GetTransport*, HashService):
-- * document number = '<type code> <series code>/<number>'; ids of customers/suppliers = CONCAT(DeviceId, Id);
-- * TypeId = DocumentType: invoices 1-5 (FT FS FR ND NC), working 6 14 16 17 (OR CM FC CC),
--   goods 7-11 (GT GR GA GC GD), payments 12 21 (RG RC); Status 2 = cancelled, 6 = billed;
-- * totals are the stored header values (Total is the value the hash was made from);
-- * self-billing series (BillingNumber.SelfBillingIndicator = 1) have their own files and are left out of
--   the normal one;
-- * lines: the stored price without VAT and after both line discounts; NC, GD and CC lines are debits;
-- * Customer/Supplier name and tax id are stored encrypted and decrypted by the caller (key of DeviceId), so are
--   the customer's address detail and zip code id when encrypted (AddressDetailEcp, ZipCodeIdEcp; key of AddressDeviceId);
-- * money and quantities go through ROUND_ACCOUNTING (text) or CAST AS REAL: a NUMERIC column holds INTEGER or REAL
--   row by row, and Dapper reads every row with the type of the first.
INSERT INTO [SqlCommand] ([Code], [Sql]) VALUES

('SQLite.SaftCustomerV4', 'SELECT c.DeviceId, CONCAT(c.DeviceId, c.Id) AS CustomerID, ''Desconhecido'' AS AccountID
, CAST(c.TaxRegistrationNumber AS TEXT) AS CustomerTaxID, c.Name AS CompanyName
, substr(COALESCE(NULLIF(CASE WHEN COALESCE(a.DetailAddressEcp, 0) = 0 THEN a.DetailAddress END, ''''), NULLIF(TRIM(COALESCE(a.StreetName, '''') || '' '' || COALESCE(a.BuildingNumber, '''')), ''''), ''Desconhecido''), 1, 210) AS BillingAddressAddressDetail
, COALESCE(d.Name, ''Desconhecido'') AS BillingAddressCity
, COALESCE(CONCAT(z.Code, ''-'', z.ZipCodeExtension), ''Desconhecido'') AS BillingAddressPostalCode
, COALESCE(co.Code, ''Desconhecido'') AS BillingAddressCountry
, CASE WHEN c.SelfBillingIndicator = 1 THEN ''1'' ELSE ''0'' END AS SelfBillingIndicator
, a.DeviceId AS AddressDeviceId, CASE WHEN a.DetailAddressEcp = 1 THEN a.DetailAddress END AS AddressDetailEcp, a.ZipCodeIdEcp
FROM Customer c
LEFT JOIN Address a ON a.Id = c.BillingAddressId AND a.DeviceId = c.BillingAddressDeviceId
LEFT JOIN ZipCode z ON z.Id = a.ZipCodeId AND z.Id > 1
LEFT JOIN District d ON d.Id = z.DistrictId
LEFT JOIN Country co ON co.Id = COALESCE(z.CountryId, a.CountryId)
WHERE EXISTS (SELECT 1 FROM DocumentHeader dh WHERE dh.CustomerId = c.Id AND dh.CustomerDeviceId = c.DeviceId
  AND dh.TypeId IN (1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 17, 21)
  AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId))
ORDER BY c.DeviceId, c.Id;'),

('SQLite.SaftSupplierV4', 'SELECT s.DeviceId, CONCAT(s.DeviceId, s.Id) AS SupplierID, ''Desconhecido'' AS AccountID
, s.SupplierTaxID, s.Name AS CompanyName
, substr(COALESCE(NULLIF(CASE WHEN COALESCE(a.DetailAddressEcp, 0) = 0 THEN a.DetailAddress END, ''''), NULLIF(TRIM(COALESCE(a.StreetName, '''') || '' '' || COALESCE(a.BuildingNumber, '''')), ''''), ''Desconhecido''), 1, 210) AS BillingAddressAddressDetail
, COALESCE(d.Name, ''Desconhecido'') AS BillingAddressCity
, COALESCE(CONCAT(z.Code, ''-'', z.ZipCodeExtension), ''Desconhecido'') AS BillingAddressPostalCode
, COALESCE(co.Code, ''Desconhecido'') AS BillingAddressCountry
, CASE WHEN s.SelfBillingIndicator = 1 THEN ''1'' ELSE ''0'' END AS SelfBillingIndicator
FROM Supplier s
LEFT JOIN Address a ON a.Id = s.AddressId AND a.DeviceId = s.AddressDeviceId
LEFT JOIN ZipCode z ON z.Id = a.ZipCodeId AND z.Id > 1
LEFT JOIN District d ON d.Id = z.DistrictId
LEFT JOIN Country co ON co.Id = COALESCE(z.CountryId, a.CountryId)
WHERE EXISTS (SELECT 1 FROM DocumentHeader dh WHERE dh.SupplierId = s.Id AND dh.SupplierDeviceId = s.DeviceId
  AND dh.TypeId IN (1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 17, 21)
  AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId))
ORDER BY s.DeviceId, s.Id;'),

-- Products: one per line product code of the documents in the file (payments have no products).
('SQLite.SaftProductV4', 'SELECT substr(dl.ProductCode, 1, 60) AS ProductCode
, CASE MAX(p.TypeId) WHEN 2 THEN ''S'' WHEN 3 THEN ''O'' WHEN 4 THEN ''I'' WHEN 5 THEN ''E'' ELSE ''P'' END AS ProductType
, substr(MAX(COALESCE(p.Name, dl.ProductName)), 1, 200) AS ProductDescription
, substr(COALESCE(MAX(NULLIF(p.MainBarCode, '''')), dl.ProductCode), 1, 60) AS ProductNumberCode
FROM DocumentLine dl
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
LEFT JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId
WHERE dh.TypeId IN (1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 14, 16, 17) AND COALESCE(bn.SelfBillingIndicator, 0) = 0 AND dl.ProductCode <> ''''
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
GROUP BY substr(dl.ProductCode, 1, 60) ORDER BY 1;'),

('SQLite.SaftProductSelfBillingV4', 'SELECT substr(dl.ProductCode, 1, 60) AS ProductCode
, CASE MAX(p.TypeId) WHEN 2 THEN ''S'' WHEN 3 THEN ''O'' WHEN 4 THEN ''I'' WHEN 5 THEN ''E'' ELSE ''P'' END AS ProductType
, substr(MAX(COALESCE(p.Name, dl.ProductName)), 1, 200) AS ProductDescription
, substr(COALESCE(MAX(NULLIF(p.MainBarCode, '''')), dl.ProductCode), 1, 60) AS ProductNumberCode
FROM DocumentLine dl
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
LEFT JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId
WHERE dh.TypeId IN (1, 2, 3, 4, 5) AND bn.SelfBillingIndicator = 1 AND dl.ProductCode <> ''''
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
GROUP BY substr(dl.ProductCode, 1, 60) ORDER BY 1;'),

('SQLite.SaftProductSelfBillingCustomerV4', 'SELECT substr(dl.ProductCode, 1, 60) AS ProductCode
, CASE MAX(p.TypeId) WHEN 2 THEN ''S'' WHEN 3 THEN ''O'' WHEN 4 THEN ''I'' WHEN 5 THEN ''E'' ELSE ''P'' END AS ProductType
, substr(MAX(COALESCE(p.Name, dl.ProductName)), 1, 200) AS ProductDescription
, substr(COALESCE(MAX(NULLIF(p.MainBarCode, '''')), dl.ProductCode), 1, 60) AS ProductNumberCode
FROM DocumentLine dl
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
LEFT JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId
WHERE dh.TypeId IN (1, 2, 3, 4, 5) AND bn.SelfBillingIndicator = 1 AND dl.ProductCode <> ''''
AND dh.CustomerId = @customerId AND dh.CustomerDeviceId = @customerDeviceId
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
GROUP BY substr(dl.ProductCode, 1, 60) ORDER BY 1;'),

('SQLite.SaftProductSelfBillingSupplierV4', 'SELECT substr(dl.ProductCode, 1, 60) AS ProductCode
, CASE MAX(p.TypeId) WHEN 2 THEN ''S'' WHEN 3 THEN ''O'' WHEN 4 THEN ''I'' WHEN 5 THEN ''E'' ELSE ''P'' END AS ProductType
, substr(MAX(COALESCE(p.Name, dl.ProductName)), 1, 200) AS ProductDescription
, substr(COALESCE(MAX(NULLIF(p.MainBarCode, '''')), dl.ProductCode), 1, 60) AS ProductNumberCode
FROM DocumentLine dl
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
LEFT JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId
WHERE dh.TypeId IN (1, 2, 3, 4, 5) AND bn.SelfBillingIndicator = 1 AND dl.ProductCode <> ''''
AND dh.SupplierId = @supplierId AND dh.SupplierDeviceId = @supplierDeviceId
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
GROUP BY substr(dl.ProductCode, 1, 60) ORDER BY 1;'),

-- Invoices of one type (@invoiceType), in series and number order (HashService checks the chain in this order).
('SQLite.SaftInvoicesDocumentsV4', 'SELECT dh.Id, dh.DeviceId, CONCAT(dt.Code, '' '', bn.Code, ''/'', dh.Number) AS InvoiceNo, COALESCE(NULLIF(dh.ATCUD, ''''), ''0'') AS ATCUD
, CASE WHEN dh.Status = 2 THEN ''A'' ELSE ''N'' END AS DocumentStatusInvoiceStatus, datetime(COALESCE(dh.SystemModifiedDate, dh.SystemEntryDate)) AS DocumentStatusInvoiceStatusDate
, CASE WHEN dh.Status = 2 THEN substr(dh.RevokeReason, 1, 50) END AS DocumentStatusReason, substr(replace(dh.IssuerUserId, ''-'', ''''), 1, 30) AS DocumentStatusSourceID
, CASE WHEN bn.ManualDocuments = 1 OR bn.DuplicatedDocuments = 1 THEN ''M'' ELSE ''P'' END AS DocumentStatusSourceBilling
, dh.HashString AS Hash, dh.HashVersion AS HashControl, date(dh.DocumentDate) AS InvoiceDate, dt.Code AS InvoiceType
, ''0'' AS SpecialRegimesSelfBillingIndicator, CASE WHEN dh.CashVatSchema = 1 THEN ''1'' ELSE ''0'' END AS SpecialRegimesCashVATSchemeIndicator, ''0'' AS SpecialRegimesThirdPartiesBillingIndicator
, substr(replace(dh.CreatorUserId, ''-'', ''''), 1, 30) AS SourceID, datetime(dh.SystemEntryDate) AS SystemEntryDate
, CONCAT(dh.CustomerDeviceId, dh.CustomerId) AS CustomerID, dh.RappelInfo
FROM DocumentHeader dh
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
WHERE dh.TypeId = @invoiceType AND COALESCE(bn.SelfBillingIndicator, 0) = 0
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dh.BillingNumberId, dh.Number;'),

('SQLite.SaftInvoicesDocumentsSelfBillingV4', 'SELECT dh.Id, dh.DeviceId, CONCAT(dt.Code, '' '', bn.Code, ''/'', dh.Number) AS InvoiceNo, COALESCE(NULLIF(dh.ATCUD, ''''), ''0'') AS ATCUD
, CASE WHEN dh.Status = 2 THEN ''A'' ELSE ''S'' END AS DocumentStatusInvoiceStatus, datetime(COALESCE(dh.SystemModifiedDate, dh.SystemEntryDate)) AS DocumentStatusInvoiceStatusDate
, CASE WHEN dh.Status = 2 THEN substr(dh.RevokeReason, 1, 50) END AS DocumentStatusReason, substr(replace(dh.IssuerUserId, ''-'', ''''), 1, 30) AS DocumentStatusSourceID
, CASE WHEN bn.ManualDocuments = 1 OR bn.DuplicatedDocuments = 1 THEN ''M'' ELSE ''P'' END AS DocumentStatusSourceBilling
, dh.HashString AS Hash, dh.HashVersion AS HashControl, date(dh.DocumentDate) AS InvoiceDate, dt.Code AS InvoiceType
, ''1'' AS SpecialRegimesSelfBillingIndicator, CASE WHEN dh.CashVatSchema = 1 THEN ''1'' ELSE ''0'' END AS SpecialRegimesCashVATSchemeIndicator, ''0'' AS SpecialRegimesThirdPartiesBillingIndicator
, substr(replace(dh.CreatorUserId, ''-'', ''''), 1, 30) AS SourceID, datetime(dh.SystemEntryDate) AS SystemEntryDate
, CONCAT(dh.CustomerDeviceId, dh.CustomerId) AS CustomerID, dh.RappelInfo
FROM DocumentHeader dh
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
WHERE dh.TypeId = @invoiceType AND bn.SelfBillingIndicator = 1
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dh.BillingNumberId, dh.Number;'),

('SQLite.SaftInvoicesDocumentsSelfBillingCustomerV4', 'SELECT dh.Id, dh.DeviceId, CONCAT(dt.Code, '' '', bn.Code, ''/'', dh.Number) AS InvoiceNo, COALESCE(NULLIF(dh.ATCUD, ''''), ''0'') AS ATCUD
, CASE WHEN dh.Status = 2 THEN ''A'' ELSE ''S'' END AS DocumentStatusInvoiceStatus, datetime(COALESCE(dh.SystemModifiedDate, dh.SystemEntryDate)) AS DocumentStatusInvoiceStatusDate
, CASE WHEN dh.Status = 2 THEN substr(dh.RevokeReason, 1, 50) END AS DocumentStatusReason, substr(replace(dh.IssuerUserId, ''-'', ''''), 1, 30) AS DocumentStatusSourceID
, CASE WHEN bn.ManualDocuments = 1 OR bn.DuplicatedDocuments = 1 THEN ''M'' ELSE ''P'' END AS DocumentStatusSourceBilling
, dh.HashString AS Hash, dh.HashVersion AS HashControl, date(dh.DocumentDate) AS InvoiceDate, dt.Code AS InvoiceType
, ''1'' AS SpecialRegimesSelfBillingIndicator, CASE WHEN dh.CashVatSchema = 1 THEN ''1'' ELSE ''0'' END AS SpecialRegimesCashVATSchemeIndicator, ''0'' AS SpecialRegimesThirdPartiesBillingIndicator
, substr(replace(dh.CreatorUserId, ''-'', ''''), 1, 30) AS SourceID, datetime(dh.SystemEntryDate) AS SystemEntryDate
, CONCAT(dh.CustomerDeviceId, dh.CustomerId) AS CustomerID, dh.RappelInfo
FROM DocumentHeader dh
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
WHERE dh.TypeId = @invoiceType AND bn.SelfBillingIndicator = 1 AND dh.CustomerId = @customerId AND dh.CustomerDeviceId = @customerDeviceId
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dh.BillingNumberId, dh.Number;'),

('SQLite.SaftInvoicesDocumentsSelfBillingSupplierV4', 'SELECT dh.Id, dh.DeviceId, CONCAT(dt.Code, '' '', bn.Code, ''/'', dh.Number) AS InvoiceNo, COALESCE(NULLIF(dh.ATCUD, ''''), ''0'') AS ATCUD
, CASE WHEN dh.Status = 2 THEN ''A'' ELSE ''S'' END AS DocumentStatusInvoiceStatus, datetime(COALESCE(dh.SystemModifiedDate, dh.SystemEntryDate)) AS DocumentStatusInvoiceStatusDate
, CASE WHEN dh.Status = 2 THEN substr(dh.RevokeReason, 1, 50) END AS DocumentStatusReason, substr(replace(dh.IssuerUserId, ''-'', ''''), 1, 30) AS DocumentStatusSourceID
, CASE WHEN bn.ManualDocuments = 1 OR bn.DuplicatedDocuments = 1 THEN ''M'' ELSE ''P'' END AS DocumentStatusSourceBilling
, dh.HashString AS Hash, dh.HashVersion AS HashControl, date(dh.DocumentDate) AS InvoiceDate, dt.Code AS InvoiceType
, ''1'' AS SpecialRegimesSelfBillingIndicator, CASE WHEN dh.CashVatSchema = 1 THEN ''1'' ELSE ''0'' END AS SpecialRegimesCashVATSchemeIndicator, ''0'' AS SpecialRegimesThirdPartiesBillingIndicator
, substr(replace(dh.CreatorUserId, ''-'', ''''), 1, 30) AS SourceID, datetime(dh.SystemEntryDate) AS SystemEntryDate
, CONCAT(dh.CustomerDeviceId, dh.CustomerId) AS CustomerID, dh.RappelInfo
FROM DocumentHeader dh
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
WHERE dh.TypeId = @invoiceType AND bn.SelfBillingIndicator = 1 AND dh.SupplierId = @supplierId AND dh.SupplierDeviceId = @supplierDeviceId
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dh.BillingNumberId, dh.Number;'),

-- Lines of the documents of one type (@invoiceType). Also read as payment lines (RG/RC: the paid document in
-- SourceDocumentID*) and goods-movement lines; the generator joins them to their document by DocumentId/DocumentDeviceId.
('SQLite.SaftInvoicesDocumentLinesV4', 'SELECT dl.DocumentId, dl.DocumentDeviceId, ROW_NUMBER() OVER (PARTITION BY dl.DocumentDeviceId, dl.DocumentId ORDER BY dl.Id) AS LineNumber
, substr(dl.ProductCode, 1, 60) AS ProductCode, substr(dl.ProductName, 1, 200) AS ProductDescription, CAST(dl.Quantity AS REAL) AS Quantity
, substr(COALESCE(NULLIF(p.MeasureUnitCode, ''''), ''UN''), 1, 20) AS UnitOfMeasure
, ROUND_ACCOUNTING(dl.UnitPrice * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), 6) AS UnitPrice
, date(COALESCE(dl.LineDate, dh.DocumentDate)) AS TaxPointDate
, CASE WHEN dh.TypeId IN (4, 5) THEN CONCAT(adt.Code, '' '', abn.Code, ''/'', ad.Number) END AS ReferencesReference
, CASE WHEN dh.TypeId IN (4, 5) THEN substr(NULLIF(dl.Reason, ''''), 1, 50) END AS ReferencesReason
, substr(COALESCE(NULLIF(dl.Description, ''''), dl.ProductName), 1, 200) AS Description
, ROUND_ACCOUNTING(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), COALESCE(dh.DecimalPlaces, 2)) AS Item
, CASE WHEN dh.TypeId IN (5, 11) THEN ''DebitAmount'' ELSE ''CreditAmount'' END AS ItemElementName
, COALESCE(dl.VatsHistoryId, 0) AS TaxId
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionReason, ''''), 1, 60) END AS TaxExemptionReason
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionCode, ''''), 1, 3) END AS TaxExemptionCode
, CASE WHEN dh.TypeId IN (12, 21) THEN CONCAT(adt.Code, '' '', abn.Code, ''/'', ad.Number) END AS SourceDocumentIDOriginatingON
, CASE WHEN dh.TypeId IN (12, 21) THEN date(ad.DocumentDate) END AS SourceDocumentIDInvoiceDate
FROM DocumentLine dl
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
LEFT JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId
LEFT JOIN DocumentHeader ad ON ad.Id = dl.AssociatedDocId AND ad.DeviceId = dl.AssociatedDocDeviceId
LEFT JOIN BillingDocumentType adt ON adt.Id = ad.TypeId
LEFT JOIN BillingNumber abn ON abn.Id = ad.BillingNumberId
WHERE dh.TypeId = @invoiceType
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dl.DocumentDeviceId, dl.DocumentId, dl.Id;'),

('SQLite.SaftInvoicesDocumentLinesSelfBillingV4', 'SELECT dl.DocumentId, dl.DocumentDeviceId, ROW_NUMBER() OVER (PARTITION BY dl.DocumentDeviceId, dl.DocumentId ORDER BY dl.Id) AS LineNumber
, substr(dl.ProductCode, 1, 60) AS ProductCode, substr(dl.ProductName, 1, 200) AS ProductDescription, CAST(dl.Quantity AS REAL) AS Quantity
, substr(COALESCE(NULLIF(p.MeasureUnitCode, ''''), ''UN''), 1, 20) AS UnitOfMeasure
, ROUND_ACCOUNTING(dl.UnitPrice * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), 6) AS UnitPrice
, date(COALESCE(dl.LineDate, dh.DocumentDate)) AS TaxPointDate
, CASE WHEN dh.TypeId IN (4, 5) THEN CONCAT(adt.Code, '' '', abn.Code, ''/'', ad.Number) END AS ReferencesReference
, CASE WHEN dh.TypeId IN (4, 5) THEN substr(NULLIF(dl.Reason, ''''), 1, 50) END AS ReferencesReason
, substr(COALESCE(NULLIF(dl.Description, ''''), dl.ProductName), 1, 200) AS Description
, ROUND_ACCOUNTING(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), COALESCE(dh.DecimalPlaces, 2)) AS Item
, CASE WHEN dh.TypeId = 5 THEN ''DebitAmount'' ELSE ''CreditAmount'' END AS ItemElementName
, COALESCE(dl.VatsHistoryId, 0) AS TaxId
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionReason, ''''), 1, 60) END AS TaxExemptionReason
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionCode, ''''), 1, 3) END AS TaxExemptionCode
FROM DocumentLine dl
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
LEFT JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId
LEFT JOIN DocumentHeader ad ON ad.Id = dl.AssociatedDocId AND ad.DeviceId = dl.AssociatedDocDeviceId
LEFT JOIN BillingDocumentType adt ON adt.Id = ad.TypeId
LEFT JOIN BillingNumber abn ON abn.Id = ad.BillingNumberId
WHERE dh.TypeId = @invoiceType AND bn.SelfBillingIndicator = 1
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dl.DocumentDeviceId, dl.DocumentId, dl.Id;'),

('SQLite.SaftInvoicesDocumentLinesSelfBillingCustomerV4', 'SELECT dl.DocumentId, dl.DocumentDeviceId, ROW_NUMBER() OVER (PARTITION BY dl.DocumentDeviceId, dl.DocumentId ORDER BY dl.Id) AS LineNumber
, substr(dl.ProductCode, 1, 60) AS ProductCode, substr(dl.ProductName, 1, 200) AS ProductDescription, CAST(dl.Quantity AS REAL) AS Quantity
, substr(COALESCE(NULLIF(p.MeasureUnitCode, ''''), ''UN''), 1, 20) AS UnitOfMeasure
, ROUND_ACCOUNTING(dl.UnitPrice * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), 6) AS UnitPrice
, date(COALESCE(dl.LineDate, dh.DocumentDate)) AS TaxPointDate
, CASE WHEN dh.TypeId IN (4, 5) THEN CONCAT(adt.Code, '' '', abn.Code, ''/'', ad.Number) END AS ReferencesReference
, CASE WHEN dh.TypeId IN (4, 5) THEN substr(NULLIF(dl.Reason, ''''), 1, 50) END AS ReferencesReason
, substr(COALESCE(NULLIF(dl.Description, ''''), dl.ProductName), 1, 200) AS Description
, ROUND_ACCOUNTING(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), COALESCE(dh.DecimalPlaces, 2)) AS Item
, CASE WHEN dh.TypeId = 5 THEN ''DebitAmount'' ELSE ''CreditAmount'' END AS ItemElementName
, COALESCE(dl.VatsHistoryId, 0) AS TaxId
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionReason, ''''), 1, 60) END AS TaxExemptionReason
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionCode, ''''), 1, 3) END AS TaxExemptionCode
FROM DocumentLine dl
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
LEFT JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId
LEFT JOIN DocumentHeader ad ON ad.Id = dl.AssociatedDocId AND ad.DeviceId = dl.AssociatedDocDeviceId
LEFT JOIN BillingDocumentType adt ON adt.Id = ad.TypeId
LEFT JOIN BillingNumber abn ON abn.Id = ad.BillingNumberId
WHERE dh.TypeId = @invoiceType AND bn.SelfBillingIndicator = 1 AND dh.CustomerId = @customerId AND dh.CustomerDeviceId = @customerDeviceId
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dl.DocumentDeviceId, dl.DocumentId, dl.Id;'),

('SQLite.SaftInvoicesDocumentLinesSelfBillingSupplierV4', 'SELECT dl.DocumentId, dl.DocumentDeviceId, ROW_NUMBER() OVER (PARTITION BY dl.DocumentDeviceId, dl.DocumentId ORDER BY dl.Id) AS LineNumber
, substr(dl.ProductCode, 1, 60) AS ProductCode, substr(dl.ProductName, 1, 200) AS ProductDescription, CAST(dl.Quantity AS REAL) AS Quantity
, substr(COALESCE(NULLIF(p.MeasureUnitCode, ''''), ''UN''), 1, 20) AS UnitOfMeasure
, ROUND_ACCOUNTING(dl.UnitPrice * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), 6) AS UnitPrice
, date(COALESCE(dl.LineDate, dh.DocumentDate)) AS TaxPointDate
, CASE WHEN dh.TypeId IN (4, 5) THEN CONCAT(adt.Code, '' '', abn.Code, ''/'', ad.Number) END AS ReferencesReference
, CASE WHEN dh.TypeId IN (4, 5) THEN substr(NULLIF(dl.Reason, ''''), 1, 50) END AS ReferencesReason
, substr(COALESCE(NULLIF(dl.Description, ''''), dl.ProductName), 1, 200) AS Description
, ROUND_ACCOUNTING(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), COALESCE(dh.DecimalPlaces, 2)) AS Item
, CASE WHEN dh.TypeId = 5 THEN ''DebitAmount'' ELSE ''CreditAmount'' END AS ItemElementName
, COALESCE(dl.VatsHistoryId, 0) AS TaxId
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionReason, ''''), 1, 60) END AS TaxExemptionReason
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionCode, ''''), 1, 3) END AS TaxExemptionCode
FROM DocumentLine dl
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
LEFT JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId
LEFT JOIN DocumentHeader ad ON ad.Id = dl.AssociatedDocId AND ad.DeviceId = dl.AssociatedDocDeviceId
LEFT JOIN BillingDocumentType adt ON adt.Id = ad.TypeId
LEFT JOIN BillingNumber abn ON abn.Id = ad.BillingNumberId
WHERE dh.TypeId = @invoiceType AND bn.SelfBillingIndicator = 1 AND dh.SupplierId = @supplierId AND dh.SupplierDeviceId = @supplierDeviceId
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dl.DocumentDeviceId, dl.DocumentId, dl.Id;'),

-- Withholding of invoices and payments (joined by Id/DeviceId of the document): the header's WithholdingValue,
-- described by the name of the retention of its first line that has one.
('SQLite.SaftInvoiceWithholdingTaxes', 'SELECT dh.Id, dh.DeviceId
, COALESCE((SELECT substr(rt.Name, 1, 60) FROM DocumentLine dl INNER JOIN RetentionTax rt ON rt.RetentionCode = dl.RetentionCode
    WHERE dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId AND dl.RetentionValue > 0 ORDER BY dl.Id LIMIT 1), ''Retenção na fonte'') AS WithholdingTaxDescription
, ROUND_ACCOUNTING(dh.WithholdingValue, 2) AS WithholdingTaxAmount
FROM DocumentHeader dh
WHERE dh.WithholdingValue > 0 AND dh.TypeId IN (1, 2, 3, 4, 5, 12, 21)
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);'),

-- Goods-movement documents; transport data (start/end time, AT code, the ship-to and ship-from addresses with a
-- known zip code, as the transport communication reads them) from TransportDocument when there is one.
-- A document with a supplier (GD) names the supplier only: the format takes one of the two.
('SQLite.SaftMovementGoodsDocumentsV4', 'WITH ship AS (SELECT a.Id, a.DeviceId, COALESCE(z.Name, ''Desconhecido'') AS City, COALESCE(CONCAT(z.Code, ''-'', z.ZipCodeExtension), ''Desconhecido'') AS PostalCode, ''PT'' AS Country
, substr(COALESCE(NULLIF(a.DetailAddress, ''''), CONCAT(COALESCE(NULLIF(a.StreetName, ''''), z.DetailAddress), COALESCE(CONCAT('' nº '', a.FloorNumber), '''')), ''Desconhecido''), 1, 210) AS AddressDetail
FROM Address a INNER JOIN ZipCode z ON z.Id = a.ZipCodeId)
SELECT dh.Id, dh.DeviceId, CONCAT(dt.Code, '' '', bn.Code, ''/'', dh.Number) AS DocumentNumber, COALESCE(NULLIF(dh.ATCUD, ''''), ''0'') AS ATCUD
, CASE WHEN dh.Status = 2 THEN ''A'' ELSE ''N'' END AS DocumentStatusMovementStatus, datetime(COALESCE(dh.SystemModifiedDate, dh.SystemEntryDate)) AS DocumentStatusMovementStatusDate
, CASE WHEN dh.Status = 2 THEN substr(dh.RevokeReason, 1, 50) END AS DocumentStatusReason, substr(replace(dh.IssuerUserId, ''-'', ''''), 1, 30) AS DocumentStatusSourceID
, CASE WHEN bn.ManualDocuments = 1 OR bn.DuplicatedDocuments = 1 THEN ''M'' ELSE ''P'' END AS DocumentStatusSourceBilling
, dh.HashString AS Hash, dh.HashVersion AS HashControl, date(dh.DocumentDate) AS MovementDate, dt.Code AS MovementType
, datetime(dh.SystemEntryDate) AS SystemEntryDate
, CASE WHEN dh.SupplierId IS NULL THEN CONCAT(dh.CustomerDeviceId, dh.CustomerId) END AS CustomerID, CONCAT(dh.SupplierDeviceId, dh.SupplierId) AS SupplierID
, substr(replace(dh.CreatorUserId, ''-'', ''''), 1, 30) AS SourceID
, datetime(COALESCE(td.CargoDate, dh.SystemEntryDate)) AS MovementStartTime
, datetime(td.DischargeDate) AS MovementEndTime, td.DischargeDate IS NOT NULL AS MovementEndTimeSpecified
, NULLIF(td.DocumentCode, '''') AS ATDocCodeID
, st.AddressDetail AS ShipToAddressDetail, st.City AS ShipToCity, st.PostalCode AS ShipToPostalCode, st.Country AS ShipToCountry
, sf.AddressDetail AS ShipFromAddressDetail, sf.City AS ShipFromCity, sf.PostalCode AS ShipFromPostalCode, sf.Country AS ShipFromCountry
FROM DocumentHeader dh
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
LEFT JOIN TransportDocument td ON td.DocumentHeaderId = dh.Id AND td.DocumentHeaderDeviceId = dh.DeviceId
LEFT JOIN ship st ON st.Id = td.ShipToAddressId AND st.DeviceId = td.ShipToAddressDeviceId
LEFT JOIN ship sf ON sf.Id = td.ShipFromAddressId AND sf.DeviceId = td.ShipFromAddressDeviceId
WHERE dh.TypeId IN (7, 8, 9, 10, 11)
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dh.TypeId, dh.BillingNumberId, dh.Number;'),

('SQLite.SaftPaymentDocumentsV4', 'SELECT dh.Id, dh.DeviceId, CONCAT(dt.Code, '' '', bn.Code, ''/'', dh.Number) AS PaymentRefNo, COALESCE(NULLIF(dh.ATCUD, ''''), ''0'') AS ATCUD
, date(dh.DocumentDate) AS TransactionDate, dt.Code AS PaymentType
, CASE WHEN dh.Status = 2 THEN ''A'' ELSE ''N'' END AS DocumentStatusPaymentStatus, datetime(COALESCE(dh.SystemModifiedDate, dh.SystemEntryDate)) AS DocumentStatusPaymentStatusDate
, CASE WHEN dh.Status = 2 THEN substr(dh.RevokeReason, 1, 50) END AS DocumentStatusReason, substr(replace(dh.IssuerUserId, ''-'', ''''), 1, 30) AS DocumentStatusSourceID
, CASE WHEN bn.ManualDocuments = 1 OR bn.DuplicatedDocuments = 1 THEN ''M'' ELSE ''P'' END AS DocumentStatusSourcePayment
, substr(replace(dh.CreatorUserId, ''-'', ''''), 1, 30) AS SourceID, datetime(dh.SystemEntryDate) AS SystemEntryDate
, CONCAT(dh.CustomerDeviceId, dh.CustomerId) AS CustomerID
FROM DocumentHeader dh
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
WHERE dh.TypeId IN (12, 21)
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dh.TypeId, dh.BillingNumberId, dh.Number;'),

-- Working documents of one type (@documentType: CM, OR, FC or CC); status 6 (billed) is F.
('SQLite.SaftWorkingDocumentsV4', 'SELECT dh.Id, dh.DeviceId, CONCAT(dt.Code, '' '', bn.Code, ''/'', dh.Number) AS DocumentNumber, COALESCE(NULLIF(dh.ATCUD, ''''), ''0'') AS ATCUD
, CASE dh.Status WHEN 2 THEN ''A'' WHEN 6 THEN ''F'' ELSE ''N'' END AS DocumentStatusWorkStatus, datetime(COALESCE(dh.SystemModifiedDate, dh.SystemEntryDate)) AS DocumentStatusWorkStatusDate
, CASE WHEN dh.Status = 2 THEN substr(dh.RevokeReason, 1, 50) END AS DocumentStatusReason, substr(replace(dh.IssuerUserId, ''-'', ''''), 1, 30) AS DocumentStatusSourceID
, CASE WHEN bn.ManualDocuments = 1 OR bn.DuplicatedDocuments = 1 THEN ''M'' ELSE ''P'' END AS DocumentStatusSourceBilling
, dh.HashString AS Hash, dh.HashVersion AS HashControl, date(dh.DocumentDate) AS WorkDate, dt.Code AS WorkType
, substr(replace(dh.CreatorUserId, ''-'', ''''), 1, 30) AS SourceID, datetime(dh.SystemEntryDate) AS SystemEntryDate
, CONCAT(dh.CustomerDeviceId, dh.CustomerId) AS CustomerID
FROM DocumentHeader dh
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
WHERE dh.TypeId = @documentType
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dh.BillingNumberId, dh.Number;'),

('SQLite.SaftWorkingDocumentLinesV4', 'SELECT dl.DocumentId, dl.DocumentDeviceId, ROW_NUMBER() OVER (PARTITION BY dl.DocumentDeviceId, dl.DocumentId ORDER BY dl.Id) AS LineNumber
, substr(dl.ProductCode, 1, 60) AS ProductCode, substr(dl.ProductName, 1, 200) AS ProductDescription, CAST(dl.Quantity AS REAL) AS Quantity
, substr(COALESCE(NULLIF(p.MeasureUnitCode, ''''), ''UN''), 1, 20) AS UnitOfMeasure
, ROUND_ACCOUNTING(dl.UnitPrice * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), 6) AS UnitPrice
, date(COALESCE(dl.LineDate, dh.DocumentDate)) AS TaxPointDate
, substr(COALESCE(NULLIF(dl.Description, ''''), dl.ProductName), 1, 200) AS Description
, ROUND_ACCOUNTING(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) / (CASE WHEN dh.IsTaxIncluded = 1 THEN 1 + dl.VATPercentage * 0.01 ELSE 1 END), COALESCE(dh.DecimalPlaces, 2)) AS Item
, CASE WHEN dh.TypeId = 17 THEN ''DebitAmount'' ELSE ''CreditAmount'' END AS ItemElementName
, COALESCE(dl.VatsHistoryId, 0) AS TaxId
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionReason, ''''), 1, 60) END AS TaxExemptionReason
, CASE WHEN dl.VATPercentage = 0 THEN substr(NULLIF(dl.VatExceptionCode, ''''), 1, 3) END AS TaxExemptionCode
FROM DocumentLine dl
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
LEFT JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId
WHERE dh.TypeId = @documentType
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId)
ORDER BY dl.DocumentDeviceId, dl.DocumentId, dl.Id;'),

-- Document totals: the stored header values (VATValue, AffectedValue, Total), joined to documents by DocumentId/DocumentDeviceId
-- (working documents: DocumentId only).
('SQLite.SaftWorkingDocumentTotalsV4', 'SELECT dh.Id AS DocumentId, dh.DeviceId AS DocumentDeviceId, ROUND_ACCOUNTING(dh.VATValue, 2) AS TaxPayable, ROUND_ACCOUNTING(dh.AffectedValue, 2) AS NetTotal, ROUND_ACCOUNTING(dh.Total, 2) AS GrossTotal
FROM DocumentHeader dh
WHERE dh.TypeId = @documentType
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);'),

('SQLite.SaftInvoiceDocumentTotalsV4', 'SELECT dh.Id AS DocumentId, dh.DeviceId AS DocumentDeviceId, ROUND_ACCOUNTING(dh.VATValue, 2) AS TaxPayable, ROUND_ACCOUNTING(dh.AffectedValue, 2) AS NetTotal, ROUND_ACCOUNTING(dh.Total, 2) AS GrossTotal
FROM DocumentHeader dh
WHERE dh.TypeId IN (1, 2, 3, 4, 5)
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);'),

('SQLite.SaftInvoiceDocumentTotalsSelfBillingV4', 'SELECT dh.Id AS DocumentId, dh.DeviceId AS DocumentDeviceId, ROUND_ACCOUNTING(dh.VATValue, 2) AS TaxPayable, ROUND_ACCOUNTING(dh.AffectedValue, 2) AS NetTotal, ROUND_ACCOUNTING(dh.Total, 2) AS GrossTotal
FROM DocumentHeader dh
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
WHERE dh.TypeId IN (1, 2, 3, 4, 5) AND bn.SelfBillingIndicator = 1
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);'),

('SQLite.SaftInvoiceDocumentTotalsSelfBillingCustomerV4', 'SELECT dh.Id AS DocumentId, dh.DeviceId AS DocumentDeviceId, ROUND_ACCOUNTING(dh.VATValue, 2) AS TaxPayable, ROUND_ACCOUNTING(dh.AffectedValue, 2) AS NetTotal, ROUND_ACCOUNTING(dh.Total, 2) AS GrossTotal
FROM DocumentHeader dh
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
WHERE dh.TypeId IN (1, 2, 3, 4, 5) AND bn.SelfBillingIndicator = 1 AND dh.CustomerId = @customerId AND dh.CustomerDeviceId = @customerDeviceId
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);'),

('SQLite.SaftInvoiceDocumentTotalsSelfBillingSupplierV4', 'SELECT dh.Id AS DocumentId, dh.DeviceId AS DocumentDeviceId, ROUND_ACCOUNTING(dh.VATValue, 2) AS TaxPayable, ROUND_ACCOUNTING(dh.AffectedValue, 2) AS NetTotal, ROUND_ACCOUNTING(dh.Total, 2) AS GrossTotal
FROM DocumentHeader dh
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId
WHERE dh.TypeId IN (1, 2, 3, 4, 5) AND bn.SelfBillingIndicator = 1 AND dh.SupplierId = @supplierId AND dh.SupplierDeviceId = @supplierDeviceId
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);'),

('SQLite.SaftMovementGoodsTotalsV4', 'SELECT dh.Id AS DocumentId, dh.DeviceId AS DocumentDeviceId, ROUND_ACCOUNTING(dh.VATValue, 2) AS TaxPayable, ROUND_ACCOUNTING(dh.AffectedValue, 2) AS NetTotal, ROUND_ACCOUNTING(dh.Total, 2) AS GrossTotal
FROM DocumentHeader dh
WHERE dh.TypeId IN (7, 8, 9, 10, 11)
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);'),

-- "Transport" documents: goods-movement documents that carry transport data (a TransportDocument row).
('SQLite.SaftMovementGoodsTransportTotalsV4', 'SELECT dh.Id AS DocumentId, dh.DeviceId AS DocumentDeviceId, ROUND_ACCOUNTING(dh.VATValue, 2) AS TaxPayable, ROUND_ACCOUNTING(dh.AffectedValue, 2) AS NetTotal, ROUND_ACCOUNTING(dh.Total, 2) AS GrossTotal
FROM DocumentHeader dh
WHERE dh.TypeId IN (7, 8, 9, 10, 11)
AND EXISTS (SELECT 1 FROM TransportDocument td WHERE td.DocumentHeaderId = dh.Id AND td.DocumentHeaderDeviceId = dh.DeviceId)
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);'),

('SQLite.SaftTransportMovementsGoodsTotalV4', 'SELECT COUNT(dl.Id) AS NumberOfMovementLines, CAST(COALESCE(SUM(CASE WHEN dh.Status = 2 THEN 0 ELSE dl.Quantity END), 0) AS REAL) AS TotalQuantityIssued
FROM DocumentHeader dh
INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId
WHERE dh.TypeId IN (7, 8, 9, 10, 11)
AND EXISTS (SELECT 1 FROM TransportDocument td WHERE td.DocumentHeaderId = dh.Id AND td.DocumentHeaderDeviceId = dh.DeviceId)
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);'),

('SQLite.SaftPaymentDocumentTotalsV4', 'SELECT dh.Id AS DocumentId, dh.DeviceId AS DocumentDeviceId, ROUND_ACCOUNTING(dh.VATValue, 2) AS TaxPayable, ROUND_ACCOUNTING(dh.AffectedValue, 2) AS NetTotal, ROUND_ACCOUNTING(dh.Total, 2) AS GrossTotal
FROM DocumentHeader dh
WHERE dh.TypeId IN (12, 21)
AND date(dh.DocumentDate) BETWEEN date(@start) AND date(@end) AND (@deviceId IS NULL OR dh.DeviceId = @deviceId);');
