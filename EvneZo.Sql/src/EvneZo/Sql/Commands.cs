/*
 * Holds parameterized SQL text for inserting and updating rows in six tables: products, customers,
 * document headers and lines, and their pending counterparts, with an insert only for
 * PendingDocumentLine. Each method returns a fixed string with named @ placeholders, and the
 * caller binds a value to each placeholder before executing it, so data never enters the SQL text
 * itself. Each UPDATE finds its row by the pair Id and DeviceId, and references such as CategoryId
 * or ContactId come paired with a matching DeviceId column. Each update list leaves out some
 * insert columns, which then keep the value written at insert.
 */
namespace EvneZo.Sql {
    /// <summary>
    /// Holds no state: each method returns a constant literal, so repeated calls yield the same
    /// interned string instance. The embedded \r\n breaks are plain whitespace to SQL and only make
    /// the text readable in logs.
    /// </summary>
    public static class Commands {
        
        /// <summary>
        /// Matches a row only when both Id and DeviceId equal the bound values: with Id 7 and
        /// DeviceId 2, a row holding Id 7 and DeviceId 3 is left untouched. If nothing matches, the
        /// statement affects zero rows rather than raising an error, so callers who need to know
        /// must check the affected count. OrganizationId, POSName and SystemEntryDate are not in
        /// the SET list and keep their inserted values.
        /// </summary>
        public static string UpdateProduct() {
            return "UPDATE Product SET \r\nAllergenic=@Allergenic,AllergenicBlob=@AllergenicBlob,AveragePrice=@AveragePrice,\r\nBarcodeTypeId=@BarcodeTypeId,CategoryDeviceId=@CategoryDeviceId,CategoryId=@CategoryId,ChangeStock=@ChangeStock,Code=@Code,\r\nDescription=@Description,HaveSerialNumber=@HaveSerialNumber,InitialQuantity=@InitialQuantity,IsActive=@IsActive,\r\nIsAdjustment=@IsAdjustment,MainBarCode=@MainBarCode,MeasureUnitDeviceId=@MeasureUnitDeviceId,MeasureUnitId=@MeasureUnitId,\r\nMinStockQuantity=@MinStockQuantity,Name=@Name,PurchasePrice=@PurchasePrice,\r\nQuantityToBill=@QuantityToBill,PVP2=@PVP2,PVP3=@PVP3,PVP4=@PVP4,PVP5=@PVP5,PVP6=@PVP6,\r\nStockCalcType=@StockCalcType,StockQuantity=@StockQuantity,StockTypeId=@StockTypeId,\r\nSupplierCode=@SupplierCode,TypeId=@TypeId,UnitPrice=@UnitPrice,VatId=@VatId,ProductClass=@ProductClass,TaxExemptionId=@TaxExemptionId,\r\nCategoryCode=@CategoryCode,MeasureUnitCode=@MeasureUnitCode,PreparationAreaId=@PreparationAreaId,PreparationAreaDeviceId=@PreparationAreaDeviceId \r\nWHERE Id=@Id AND DeviceId=@DeviceId;";
        }
        
        /// <summary>
        /// Every placeholder needs a bound value, including Id and DeviceId, which together form
        /// the key that UpdateProduct later matches on. The column list and VALUES list are kept in
        /// the same order, so adding a column means adding it at the same position in both.
        /// </summary>
        public static string InsertProduct() {
            return "INSERT INTO Product \r\n(Allergenic,AllergenicBlob,AveragePrice,BarcodeTypeId,CategoryDeviceId,CategoryId,\r\nChangeStock,Code,Description,DeviceId,HaveSerialNumber,Id,InitialQuantity,IsActive,IsAdjustment,MainBarCode,\r\nMeasureUnitDeviceId,MeasureUnitId,MinStockQuantity,Name,OrganizationId,POSName,PurchasePrice,\r\nQuantityToBill,PVP2,PVP3,PVP4,PVP5,PVP6,StockCalcType,StockQuantity,StockTypeId,SupplierCode,\r\nSystemEntryDate,TypeId,UnitPrice,VatId,ProductClass,TaxExemptionId,CategoryCode,MeasureUnitCode,\r\nPreparationAreaId,PreparationAreaDeviceId)\r\nVALUES\r\n(@Allergenic,@AllergenicBlob,@AveragePrice,@BarcodeTypeId,@CategoryDeviceId,@CategoryId,\r\n@ChangeStock,@Code,@Description,@DeviceId,@HaveSerialNumber,@Id,@InitialQuantity,@IsActive,@IsAdjustment,@MainBarCode,\r\n@MeasureUnitDeviceId,@MeasureUnitId,@MinStockQuantity,@Name,@OrganizationId,@POSName,@PurchasePrice,\r\n@QuantityToBill,@PVP2,@PVP3,@PVP4,@PVP5,@PVP6,@StockCalcType,@StockQuantity,@StockTypeId,@SupplierCode,\r\n@SystemEntryDate,@TypeId,@UnitPrice,@VatId,@ProductClass,@TaxExemptionId,@CategoryCode,@MeasureUnitCode,\r\n@PreparationAreaId,@PreparationAreaDeviceId);";
        }
        
        /// <summary>
        /// Name and NameHash, and TaxRegistrationNumber and TaxRegistrationNumberHash, are all
        /// written by this statement, so a caller changing a name or tax number binds the matching
        /// hash in the same call. BillingAddressId, BillingAddressDeviceId, CreationDate and
        /// OrganizationId are absent and stay as inserted.
        /// </summary>
        public static string UpdateCustomer() {
            return "UPDATE Customer SET \r\nComissionPercent=@ComissionPercent,ContactDeviceId=@ContactDeviceId,ContactId=@ContactId,\r\nDateOfBirth=@DateOfBirth,DiscountPercent=@DiscountPercent,IsActive=@IsActive,IsFavorite=@IsFavorite,\r\nIsSystemOwned=@IsSystemOwned,MaxCurrentAccount=@MaxCurrentAccount,Name=@Name,NameHash=@NameHash,Notes=@Notes,\r\nNumber=@Number,RetentionTax=@RetentionTax,SellerId=@SellerId,ShipToAddressDeviceId=@ShipToAddressDeviceId,\r\nShipToAddressId=@ShipToAddressId,TaxExemptionId=@TaxExemptionId,TaxRegistrationNumber=@TaxRegistrationNumber,\r\nTaxRegistrationNumberCountryId=@TaxRegistrationNumberCountryId,TaxRegistrationNumberHash=@TaxRegistrationNumberHash,\r\nUsePrice=@UsePrice,Currency=@Currency,InvoiceLanguage=@InvoiceLanguage\r\nWHERE Id=@Id AND DeviceId=@DeviceId;";
        }
        
        /// <summary>
        /// Unlike UpdateCustomer, this sets the billing address pair and CreationDate, which no
        /// update here touches afterwards. Id and DeviceId are bound as ordinary values and become
        /// the row's two-column key.
        /// </summary>
        public static string InsertCustomer() {
            return "INSERT INTO Customer \r\n(BillingAddressDeviceId,BillingAddressId,ComissionPercent,ContactDeviceId,ContactId,\r\nCreationDate,DateOfBirth,DeviceId,DiscountPercent,Id,IsActive,IsFavorite,IsSystemOwned,MaxCurrentAccount,\r\nName,NameHash,Notes,Number,OrganizationId,RetentionTax,SellerId,ShipToAddressDeviceId,ShipToAddressId,\r\nTaxExemptionId,TaxRegistrationNumber,TaxRegistrationNumberCountryId,TaxRegistrationNumberHash,UsePrice,\r\nCurrency,InvoiceLanguage)\r\nVALUES\r\n(@BillingAddressDeviceId,@BillingAddressId,@ComissionPercent,@ContactDeviceId,@ContactId,\r\n@CreationDate,@DateOfBirth,@DeviceId,@DiscountPercent,@Id,@IsActive,@IsFavorite,@IsSystemOwned,@MaxCurrentAccount,\r\n@Name,@NameHash,@Notes,@Number,@OrganizationId,@RetentionTax,@SellerId,@ShipToAddressDeviceId,@ShipToAddressId,\r\n@TaxExemptionId,@TaxRegistrationNumber,@TaxRegistrationNumberCountryId,@TaxRegistrationNumberHash,@UsePrice,\r\n@Currency,@InvoiceLanguage);";
        }
        
        /// <summary>
        /// Changes only status, description, payment, receipt, corrective and credit fields plus
        /// SystemModifiedDate. Totals, customer data, Number and the hash columns are not in the
        /// SET list, so they stay as written by InsertDocumentHeader. AssociatedDocumentId,
        /// AssociatedDocumentDeviceId and RevokeReason appear here but not in the insert, so this
        /// statement is the only one shown that fills them.
        /// </summary>
        public static string UpdateDocumentHeader() {
            return "UPDATE DocumentHeader SET AssociatedDocumentDeviceId=@AssociatedDocumentDeviceId,AssociatedDocumentId=@AssociatedDocumentId,\r\nCorrectiveTotal=@CorrectiveTotal,CreditUsedValue=@CreditUsedValue,DocumentDescription=@DocumentDescription,\r\nPaymentCustomer=@PaymentCustomer,PaymentCustomerDate=@PaymentCustomerDate,PaymentGiftCard=@PaymentGiftCard,\r\nPaymentGiftCardDate=@PaymentGiftCardDate,PaymentLoyaltyCard=@PaymentLoyaltyCard,PaymentLoyaltyDate=@PaymentLoyaltyDate,\r\nPaymentMechanismCustomerId=@PaymentMechanismCustomerId,PaymentMechanismGiftCardId=@PaymentMechanismGiftCardId,\r\nPaymentMechanismLoyaltyCardId=@PaymentMechanismLoyaltyCardId,\r\nReceiptTotal=@ReceiptTotal,RevokeReason=@RevokeReason,Status=@Status,SystemModifiedDate=@SystemModifiedDate \r\nWHERE Id=@Id AND DeviceId=@DeviceId;";
        }
        
        /// <summary>
        /// Writes the document's totals, customer snapshot, numbering and hash columns (HashString,
        /// HashVersion, SystemHashDate, HashLog) in one statement; none of these are changed by
        /// UpdateDocumentHeader. The column and VALUES lists follow the same order and must stay
        /// aligned.
        /// </summary>
        public static string InsertDocumentHeader() {
            return "INSERT INTO DocumentHeader \r\n(AffectedValue,BillingNumberId,CashVatSchema,CorrectiveTotal,CreatorUserId,CreditUsedValue,CustomerAddress,CustomerBuildingNr,CustomerDeviceId\r\n,CustomerFloorNr,CustomerId,CustomerName,CustomerTaxID,CustomerNameHash,CustomerTaxIDHash,CustomerZipCodeId,DecimalPlaces,DecimalPlacesTaxes\r\n,DeviceId,Discount,DocumentDate,DocumentDescription,EACCode,HashString,HashVersion,Id,IssuerUserId,IsTaxIncluded,MarkToInsert,MarkToUpdate,Number\r\n,OrganizationId,PaymentCustomer,PaymentCustomerDate,PaymentGiftCard,PaymentGiftCardDate,PaymentLoyaltyCard,PaymentLoyaltyDate,PaymentMechanismCustomerId\r\n,PaymentMechanismGiftCardId,PaymentMechanismLoyaltyCardId,ReceiptTotal,Status,SupplierDeviceId,SupplierId,SystemEntryDate,SystemHashDate,SystemModifiedDate\r\n,Total,TotalToPay,TotalToPayDescription,TypeId,VATValue,WithholdingValue,WorkingOrganizationId,SellerId,SellerCommission,ATCUD,ATQrCode,CustomerCountry\r\n,HashLog,RappelInfo,ExtraProperties)\r\nVALUES\r\n(@AffectedValue,@BillingNumberId,@CashVatSchema,@CorrectiveTotal,@CreatorUserId,@CreditUsedValue,@CustomerAddress,@CustomerBuildingNr,@CustomerDeviceId\r\n,@CustomerFloorNr,@CustomerId,@CustomerName,@CustomerTaxID,@CustomerNameHash,@CustomerTaxIDHash,@CustomerZipCodeId,@DecimalPlaces,@DecimalPlacesTaxes\r\n,@DeviceId,@Discount,@DocumentDate,@DocumentDescription,@EACCode,@HashString,@HashVersion,@Id,@IssuerUserId,@IsTaxIncluded,@MarkToInsert,@MarkToUpdate,@Number\r\n,@OrganizationId,@PaymentCustomer,@PaymentCustomerDate,@PaymentGiftCard,@PaymentGiftCardDate,@PaymentLoyaltyCard,@PaymentLoyaltyDate,@PaymentMechanismCustomerId\r\n,@PaymentMechanismGiftCardId,@PaymentMechanismLoyaltyCardId,@ReceiptTotal,@Status,@SupplierDeviceId,@SupplierId,@SystemEntryDate,@SystemHashDate,@SystemModifiedDate\r\n,@Total,@TotalToPay,@TotalToPayDescription,@TypeId,@VATValue,@WithholdingValue,@WorkingOrganizationId,@SellerId,@SellerCommission,@ATCUD,@ATQrCode,@CustomerCountry\r\n,@HashLog,@RappelInfo,@ExtraProperties);";
        }
        
        /// <summary>
        /// Updates seating and linking data (room, table, admission, associated documents) together
        /// with status flags, matched by Id and DeviceId. AssociatedBillingDocId, its DeviceId
        /// partner, IsActive and RevokeReason are set only here, since InsertPendingDocumentHeader
        /// does not list them.
        /// </summary>
        public static string UpdatePendingDocumentHeader() {
            return "UPDATE PendingDocumentHeader SET \r\nAdmissionDeviceId=@AdmissionDeviceId,AdmissionId=@AdmissionId\r\n,AssociatedBillingDocDeviceId=@AssociatedBillingDocDeviceId,AssociatedBillingDocId=@AssociatedBillingDocId\r\n,AssociatedDocDeviceId=@AssociatedDocDeviceId,AssociatedDocId=@AssociatedDocId\r\n,DocumentDescription=@DocumentDescription,IsActive=@IsActive,MarkAsClosed=@MarkAsClosed,RevokeReason=@RevokeReason\r\n,RoomDeviceId=@RoomDeviceId,RoomId=@RoomId,Status=@Status,SystemModifiedDate=@SystemModifiedDate\r\n,TableDeviceId=@TableDeviceId,TableId=@TableId \r\nWHERE Id=@Id AND DeviceId=@DeviceId;";
        }
        
        /// <summary>
        /// Totals, VATValue, hash columns and customer fields are written only at insert;
        /// UpdatePendingDocumentHeader never rewrites them. Room, table and admission references
        /// are each an Id with a DeviceId partner and can later be changed by the update.
        /// </summary>
        public static string InsertPendingDocumentHeader() {
            return "INSERT INTO PendingDocumentHeader \r\n(AffectedValue,AssociatedDocDeviceId,AssociatedDocId,BillingNumberId,CreatorUserId,CustomerBuildingNr,CustomerDeviceId,CustomerFloorNr,CustomerId,CustomerName\r\n,CustomerTaxID,CustomerNameHash,CustomerTaxIDHash,CustomerZipCodeId,DecimalPlaces,DecimalPlacesTaxes,DeviceId,Discount,DocumentDate,DocumentDescription\r\n,HashString,HashVersion,Id,IssuerUserId,IsTaxIncluded,MarkAsClosed,MarkToInsert,MarkToUpdate,Number,OrganizationId,Status,SystemEntryDate,SystemHashDate\r\n,SystemModifiedDate,TableDeviceId,TableId,Total,TypeId,VATValue,WorkingOrganizationId,CustomerAddress,RoomId,RoomDeviceId,AdmissionId,AdmissionDeviceId,ATCUD\r\n,ATQrCode,CustomerCountry,HashLog)\r\nVALUES\r\n(@AffectedValue,@AssociatedDocDeviceId,@AssociatedDocId,@BillingNumberId,@CreatorUserId,@CustomerBuildingNr,@CustomerDeviceId,@CustomerFloorNr,@CustomerId,@CustomerName\r\n,@CustomerTaxID,@CustomerNameHash,@CustomerTaxIDHash,@CustomerZipCodeId,@DecimalPlaces,@DecimalPlacesTaxes,@DeviceId,@Discount,@DocumentDate,@DocumentDescription\r\n,@HashString,@HashVersion,@Id,@IssuerUserId,@IsTaxIncluded,@MarkAsClosed,@MarkToInsert,@MarkToUpdate,@Number,@OrganizationId,@Status,@SystemEntryDate,@SystemHashDate\r\n,@SystemModifiedDate,@TableDeviceId,@TableId,@Total,@TypeId,@VATValue,@WorkingOrganizationId,@CustomerAddress,@RoomId,@RoomDeviceId,@AdmissionId,@AdmissionDeviceId\r\n,@ATCUD,@ATQrCode,@CustomerCountry,@HashLog);";
        }
        
        /// <summary>
        /// Touches only associations, billed, paid and corrective amounts, description, grouping,
        /// decimal places and VAT exception data. Quantity, UnitPrice, Discount and VATPercentage
        /// are outside the SET list, so the priced content of a line is fixed once inserted. The
        /// row is found by the line's own Id and DeviceId, not by its DocumentId.
        /// </summary>
        public static string UpdateDocumentLine() {
            return "UPDATE DocumentLine SET AssociatedDocDeviceId=@AssociatedDocDeviceId,AssociatedDocId=@AssociatedDocId\r\n,AssociatedDocLineDeviceId=@AssociatedDocLineDeviceId,AssociatedDocLineId=@AssociatedDocLineId\r\n,BilliedQuantity=@BilliedQuantity,CorrectiveQuantity=@CorrectiveQuantity,CorrectiveValue=@CorrectiveValue\r\n,DecimalPlaces=@DecimalPlaces,Description=@Description,GroupName=@GroupName,PaidQuantity=@PaidQuantity\r\n,PaidValue=@PaidValue,VatExceptionCode=@VatExceptionCode,VatExceptionReason=@VatExceptionReason \r\nWHERE Id=@Id AND DeviceId=@DeviceId;";
        }
        
        /// <summary>
        /// DocumentId and DocumentDeviceId carry the Id and DeviceId of the header row the line
        /// belongs to; AssociatedDocLineId with its DeviceId partner points to another line.
        /// Dimension columns such as Length, Width, Height and Radius are bound like any other
        /// value.
        /// </summary>
        public static string InsertDocumentLine() {
            return "INSERT INTO DocumentLine \r\n(AssociatedDocDeviceId,AssociatedDocId,AssociatedDocLineDeviceId,AssociatedDocLineId,BilliedQuantity\r\n,Color,CorrectiveQuantity,CorrectiveValue,DecimalPlaces,Description,DeviceId,Discount,Discount2\r\n,DocumentDeviceId,DocumentId,GroupName,Id,IsCorretionLine,LineDate,ManualDocumentDate,ManualDocumentNumber\r\n,PaidQuantity,PaidValue,ProductCode,ProductDeviceId,ProductId,ProductName,ProductSerialNumber,Quantity\r\n,Reason,Retention,RetentionCode,RetentionType,RetentionValue,Size,UnitPrice,UserId,MenuId,MenuParentId\r\n,MenuParentDeviceId,VatExceptionCode,VatExceptionReason,VATPercentage,VatsHistoryId,ProductLot,MeasureUnit\r\n,Length,Width,Height,Radius,Qt,VatCode,VatCountryId)\r\nVALUES\r\n(@AssociatedDocDeviceId,@AssociatedDocId,@AssociatedDocLineDeviceId,@AssociatedDocLineId,@BilliedQuantity\r\n,@Color,@CorrectiveQuantity,@CorrectiveValue,@DecimalPlaces,@Description,@DeviceId,@Discount,@Discount2\r\n,@DocumentDeviceId,@DocumentId,@GroupName,@Id,@IsCorretionLine,@LineDate,@ManualDocumentDate,@ManualDocumentNumber\r\n,@PaidQuantity,@PaidValue,@ProductCode,@ProductDeviceId,@ProductId,@ProductName,@ProductSerialNumber,@Quantity\r\n,@Reason,@Retention,@RetentionCode,@RetentionType,@RetentionValue,@Size,@UnitPrice,@UserId,@MenuId,@MenuParentId\r\n,@MenuParentDeviceId,@VatExceptionCode,@VatExceptionReason,@VATPercentage,@VatsHistoryId,@ProductLot,@MeasureUnit\r\n,@Length,@Width,@Height,@Radius,@Qt,@VatCode,@VatCountryId);";
        }
        
        /// <summary>
        /// Only an insert exists for pending lines, so a stored pending line is not changed by any
        /// statement shown. The spaces after some commas are ignored by SQL and do not affect
        /// column matching.
        /// </summary>
        public static string InsertPendingDocumentLine() {
            return "INSERT INTO PendingDocumentLine \r\n(DecimalPlaces,DeviceId,Discount,Discount2,DocumentDeviceId,DocumentId,Description,GroupName\r\n, Id,LineDate,ProductCode,ProductDeviceId,ProductId,ProductName,ProductSerialNumber,Quantity\r\n, MenuId,MenuParentId,MenuParentDeviceId,Retention,RetentionValue,UnitPrice,UserId\r\n, VatExceptionCode,VatExceptionReason,VATPercentage,VatsHistoryId,VatCode,VatCountryId)\r\nVALUES\r\n(@DecimalPlaces,@DeviceId,@Discount,@Discount2,@DocumentDeviceId,@DocumentId,@Description,@GroupName\r\n, @Id,@LineDate,@ProductCode,@ProductDeviceId,@ProductId,@ProductName,@ProductSerialNumber,@Quantity\r\n, @MenuId,@MenuParentId,@MenuParentDeviceId,@Retention,@RetentionValue,@UnitPrice,@UserId\r\n, @VatExceptionCode,@VatExceptionReason,@VATPercentage,@VatsHistoryId,@VatCode,@VatCountryId);";
        }
    }
}
