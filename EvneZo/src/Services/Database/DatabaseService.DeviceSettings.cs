/*
 * Stores this device's own settings: the local device record, label report options, customer
 * display, second screen, roll printer, scales, organization decimals and images, and the report
 * paper format. Five of the savers share one rule: an Id above 0 updates the row with that Id, and
 * anything else inserts a new row with a generated key. Local device and organization values are
 * also written into cacheService after the database call, so the in-memory copies match what was
 * stored.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region LocalDevice
        /// <summary>
        /// The whole device object is serialized to JSON and kept in the single AppSettings row
        /// with Id 1; REPLACE INTO inserts that row the first time and overwrites it afterwards.
        /// </summary>
        public void UpdateLocalDevice(LocalDevice ld)
        {
            if (ld == null) return;

            using (DbConnection connection = InitConnection())
            {
                // Id is set before serializing, so both the stored JSON and the cached object
                // carry 1.
                ld.Id = 1;
                connection.Execute("REPLACE INTO `AppSettings` (Id, `JSON`) VALUES (1, @json);", new { json = JsonConverter.Serialize(ld) });
            }

            // The cache is refreshed only after the write returns without throwing, and it holds
            // the same instance the caller passed.
            cacheService.LocalDevice = ld;
        }

        #endregion //LocalDevice

        #region LabelReportSettings
        /// <summary>
        /// An Id greater than 0 updates that row, otherwise a row is inserted and its new Id written
        /// back, so the next save updates it.
        /// </summary>
        public void UpdateLabelReportSettings(LabelReportSettings labelReportSettings)
        {
            using (DbConnection connection = InitConnection())
            {
                if (labelReportSettings.Id > 0)
                {
                    // DeviceId is among the updated columns, so the value on the object overwrites
                    // the stored one.
                    connection.Execute(@"UPDATE LabelReportSettings SET 
 DeviceId=@DeviceId,DisplayName=@DisplayName,PrintCode=@PrintCode,PrintMainBarCode=@PrintMainBarCode
,PrintMainBarCodeText=@PrintMainBarCodeText,PrintName=@PrintName,PrintUnitPrice=@PrintUnitPrice
,TypeId=@TypeId,PrintProductName=@PrintProductName 
WHERE Id=@Id; ",
                        labelReportSettings
                        );
                }
                else
                {
                    // last_insert_rowid is read in the same command on the same connection, so it
                    // returns the key of this insert, which becomes the object's Id.
                    labelReportSettings.Id = connection.ExecuteScalar<int>(@"INSERT INTO LabelReportSettings 
(DeviceId,DisplayName,PrintCode,PrintMainBarCode,PrintMainBarCodeText,PrintName,PrintUnitPrice,TypeId,PrintProductName)
VALUES
(@DeviceId,@DisplayName,@PrintCode,@PrintMainBarCode,@PrintMainBarCodeText,@PrintName,@PrintUnitPrice,@TypeId,@PrintProductName); SELECT last_insert_rowid();",
                        labelReportSettings
                        );
                }
            }
        }

        #endregion //LabelReportSettings

        #region CustomerDisplay
        /// <summary>
        /// Null is ignored. An Id above 0 updates that row and anything else inserts one, and the
        /// object's Id is left as it was.
        /// </summary>
        public void UpdateLocalCustomerDisplay(CustomerDisplay customerDisplay)
        {
            if (customerDisplay == null) return;

            using (DbConnection connection = InitConnection())
            {
                if (customerDisplay.Id > 0)
                {
                    connection.Execute(@"UPDATE CustomerDisplay SET 
    BaudRate=@BaudRate,CleanOutput=@CleanOutput,CustomerDisplayMessageLine1=@CustomerDisplayMessageLine1,CustomerDisplayMessageLine2=@CustomerDisplayMessageLine2,
    DataBits=@DataBits,MaxColumns=@MaxColumns,Name=@Name,Parity=@Parity,PortName=@PortName,StopBits=@StopBits 
    WHERE Id=@Id; ",
                        customerDisplay);
                }
                else
                {
                    connection.Execute(@"INSERT INTO CustomerDisplay 
(BaudRate,CleanOutput,CustomerDisplayMessageLine1,CustomerDisplayMessageLine2,DataBits,MaxColumns,Name,Parity,PortName,StopBits)
VALUES
(@BaudRate,@CleanOutput,@CustomerDisplayMessageLine1,@CustomerDisplayMessageLine2,@DataBits,@MaxColumns,@Name,@Parity,@PortName,@StopBits);",
                        customerDisplay);
                }
            }
        }
        #endregion //CustomerDisplay


        #region SecondScreen
        /// <summary>
        /// Chooses update or insert by Id in the same way as the customer display, over six
        /// columns.
        /// </summary>
        public void UpdateSecondScreenConfig(SecondScreenConfig screenConfig)
        {
            using (DbConnection connection = InitConnection())
            {
                if (screenConfig.Id > 0)
                {
                    connection.Execute("UPDATE SecondScreenConfig SET ScreenName=@ScreenName,ImagesFolder=@ImagesFolder,DisplayMessage=@DisplayMessage,ImagesTimer=@ImagesTimer,ClosedMessage=@ClosedMessage,ShowDocument=@ShowDocument WHERE Id=@Id;",
                        screenConfig
                        );
                }
                else
                {
                    connection.Execute("INSERT INTO SecondScreenConfig(ScreenName,ImagesFolder,DisplayMessage,ImagesTimer,ClosedMessage,ShowDocument) VALUES (@ScreenName,@ImagesFolder,@DisplayMessage,@ImagesTimer,@ClosedMessage,@ShowDocument);",
                        screenConfig
                        );
                }
            }
        }
        #endregion //SecondScreen

        #region LocalRollPaper
        /// <summary>
        /// Every printer setting is written in one statement, so a field added to RollPrinter is
        /// stored only if it is added to both the UPDATE and the INSERT lists.
        /// </summary>
        public void UpdateLocalRollPaper(RollPrinter rollPaper)
        {
            if (rollPaper == null) return;
            using (DbConnection connection = InitConnection())
            {
                if (rollPaper.Id > 0)
                {
                    connection.Execute(@"UPDATE RollPrinter SET 
CutSequence=@CutSequence,FinalSequence=@FinalSequence,Font=@Font,FontSize=@FontSize,InitialSequence=@InitialSequence,MaxQt=@MaxQt,MaxTax=@MaxTax,
MaxUnit=@MaxUnit,Name=@Name,NumColumns=@NumColumns,OpenCashDrawer=@OpenCashDrawer,ImageWidth=@ImageWidth,ImageHeight=@ImageHeight,
ImagePositionX=@ImagePositionX,ImagePositionY=@ImagePositionY,PortName=@PortName,BaudRate=@BaudRate,DataBits=@DataBits,Parity=@Parity,StopBits=@StopBits,
DoOpenCashDrawer=@DoOpenCashDrawer,DoCutPaper=@DoCutPaper,PrintBarcodeImage=@PrintBarcodeImage,WaitMillisecondsBeforeCut=@WaitMillisecondsBeforeCut,
NumberEmptyLinesBeforeCut=@NumberEmptyLinesBeforeCut,PrinterLanguage=@PrinterLanguage,PrintRawInput=@PrintRawInput,PrintText=@PrintText, 
PrintPosUSB=@PrintPosUSB,PrintPosBluetooth=@PrintPosBluetooth,PrintPosSerial=@PrintPosSerial,PosPrinterBluetoothAddress=@PosPrinterBluetoothAddress,
PosPrinterBluetoothPin=@PosPrinterBluetoothPin,PrintPosLan=@PrintPosLan,PosPrinterLanAddress=@PosPrinterLanAddress,PosPrinterLanPort=@PosPrinterLanPort,
PrinterConfigName=@PrinterConfigName,UsbVID=@UsbVID,UsbPID=@UsbPID,CaracterEmptyLines=@CaracterEmptyLines,
PrintValuesSeparatedLine=@PrintValuesSeparatedLine,SystemName=@SystemName 
WHERE Id=@Id;",
                        rollPaper
                        );
                }
                else
                {
                    connection.Execute(@"INSERT INTO RollPrinter 
(CutSequence,FinalSequence,Font,FontSize,InitialSequence,MaxQt,MaxTax,MaxUnit,Name,NumColumns,OpenCashDrawer,ImageWidth,ImageHeight,CaracterEmptyLines,
ImagePositionX,ImagePositionY,PortName,BaudRate,DataBits,Parity,StopBits,DoOpenCashDrawer,DoCutPaper,PrintBarcodeImage,WaitMillisecondsBeforeCut,
NumberEmptyLinesBeforeCut,PrinterLanguage,PrintRawInput,PrintText,PrintPosUSB,PrintPosBluetooth,PrintPosSerial,
PosPrinterBluetoothAddress,PosPrinterBluetoothPin,PrintPosLan,PosPrinterLanAddress,PosPrinterLanPort,PrinterConfigName,UsbVID,UsbPID,
PrintValuesSeparatedLine,SystemName) VALUES
(@CutSequence,@FinalSequence,@Font,@FontSize,@InitialSequence,@MaxQt,@MaxTax,@MaxUnit,@Name,@NumColumns,@OpenCashDrawer,@ImageWidth,@ImageHeight,@CaracterEmptyLines,
@ImagePositionX,@ImagePositionY,@PortName,@BaudRate,@DataBits,@Parity,@StopBits,@DoOpenCashDrawer,@DoCutPaper,@PrintBarcodeImage,@WaitMillisecondsBeforeCut,
@NumberEmptyLinesBeforeCut,@PrinterLanguage,@PrintRawInput,@PrintText,@PrintPosUSB,@PrintPosBluetooth,@PrintPosSerial,
@PosPrinterBluetoothAddress,@PosPrinterBluetoothPin,@PrintPosLan,@PosPrinterLanAddress,@PosPrinterLanPort,@PrinterConfigName,@UsbVID,@UsbPID,
@PrintValuesSeparatedLine,@SystemName);",
                        rollPaper
                        );
                }
            }
        }

        #endregion //LocalRollPaper

        #region LocalScales
        /// <summary>
        /// Scale settings go to the Scales table, updated by Id when it is positive and inserted
        /// otherwise.
        /// </summary>
        public void UpdateLocalScale(Scale scale)
        {
            if (scale == null) return;
            using (DbConnection connection = InitConnection())
            {
                if (scale.Id > 0)
                {
                    connection.Execute(@"UPDATE Scales SET 
    BaudRate=@BaudRate,CloseSequence=@CloseSequence,ComunitationProtocol=@ComunitationProtocol,
    DataBits=@DataBits,Name=@Name,OpenSequence=@OpenSequence,Parity=@Parity,PortName=@PortName,
    StopBits=@StopBits,LogData=@LogData,RefreshWeightInterval=@RefreshWeightInterval 
WHERE Id=@Id;",
                        scale
                        );
                }
                else
                {
                    connection.Execute(@"INSERT INTO Scales 
(BaudRate,CloseSequence,ComunitationProtocol,DataBits,Name,OpenSequence,Parity,PortName,StopBits,LogData,RefreshWeightInterval)
VALUES
(@BaudRate,@CloseSequence,@ComunitationProtocol,@DataBits,@Name,@OpenSequence,@Parity,@PortName,@StopBits,@LogData,@RefreshWeightInterval);",
                        scale
                        );
                }
            }
        }
        #endregion //LocalScales

        /// <summary>
        /// The UPDATE has no WHERE clause, so every Organization row gets the new decimal places,
        /// and the cached Organization is then changed in place to match.
        /// </summary>
        public void UpdateOrganizationDecimalPlaces(int decimalPlaces, int decimalPlacesTaxes)
        {
            using (DbConnection connection = InitConnection())
            {
                connection.Execute("UPDATE Organization SET DecimalPlaces=@decimalPlaces, DecimalPlacesTaxes=@decimalPlacesTaxes;", new { decimalPlaces, decimalPlacesTaxes });
                cacheService.Organization.DecimalPlaces = decimalPlaces;
                cacheService.Organization.DecimalPlacesTaxes = decimalPlacesTaxes;
            }
        }

        /// <summary>
        /// The new logo goes into BillingLogo on every Organization row and into the cached
        /// organization.
        /// </summary>
        public async Task UpdateOrganizationImage(byte[] image)
        {
            using var connection = InitConnection();
            await connection.ExecuteAsync("UPDATE Organization SET BillingLogo=@image;", new { image }).ConfigureAwait(false);

            cacheService.Organization.BillingLogo = image;
            // The cached PosLogo is cleared so the previous image is not served from the cache.
            cacheService.PosLogo = null;
        }

        /// <summary>
        /// Matches the user by the UserId string and stores the bytes as Logo.
        /// </summary>
        public async Task UserImageUpdate(byte[] image, string userId)
        {
            using var connection = InitConnection();
            await connection.ExecuteAsync("UPDATE User SET Logo=@image WHERE UserId=@userId;", new { image, userId }).ConfigureAwait(false);
        }

        #region Report Settings

        /// <summary>
        /// Reads the first row of the table; when the table is empty,
        /// ReportPaperPrinterFormat.Init() supplies the result instead of null.
        /// </summary>
        public ReportPaperPrinterFormat GetReportPaperPrinterFormat()
        {
            using (DbConnection connection = InitConnection())
            {
                var query = "SELECT * FROM ReportPaperPrinterFormat";

                return connection.QueryFirstOrDefault<ReportPaperPrinterFormat>(query) ?? ReportPaperPrinterFormat.Init();
            }
        }

        #endregion
    }
}
