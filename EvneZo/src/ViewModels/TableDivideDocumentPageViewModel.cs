/*
 * Splits an open table bill into separate pending documents, either by moving lines or units into
 * a second bill or by dividing every quantity among a number of persons. OnInit loads the incoming
 * header's lines and customer, then builds an empty companion header with CreateDocument and two
 * observable line lists that the view edits. The add and remove commands shift units between the
 * lists through UpdateLines, and after each change UpdateDocuments puts the lists back on both
 * headers and recomputes their totals. Saving writes deep clones through DatabaseRepository, links
 * each new bill to the original by Id and DeviceId, and returns to the selling page for the loaded
 * table.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.Extensions;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.ViewDialogModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Strings = EvneZo.Resources.Strings;

namespace EvneZo.ViewModels;

public sealed partial class TableDivideDocumentPageViewModel : BasePageViewModel
{
    /// <summary>
    /// Set only by LoadTableInfo and passed on when navigating back to the selling page; it stays
    /// null when the document has no table or the lookup finds none.
    /// </summary>
    private Table? table;

    /// <summary>
    /// The bill being split; UpdateDocuments replaces its DocumentLines with the DocumentLines
    /// list, so edits to that list change this header's totals.
    /// </summary>
    [ObservableProperty]
    private DocumentHeader? document;

    partial void OnDocumentChanged(DocumentHeader? value)
    {
        // Save depends on this header's total, so its enabled state is rechecked whenever the
        // header is replaced.
        SaveDocumentCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Companion bill built by CreateDocument with the same customer, billing, table and room data,
    /// and no lines until UpdateDocuments attaches NewDocumentLines.
    /// </summary>
    [ObservableProperty]
    private DocumentHeader? newDocument;

    [ObservableProperty]
    private ObservableCollection<DocumentLine>? documentLines;

    [ObservableProperty]
    private DocumentLine? selectedDocumentLine;

    partial void OnSelectedDocumentLineChanged(DocumentLine? value)
    {
        // All three commands test the selected original line, so each one is re-evaluated when
        // that selection changes.
        AddToNewDocumentCommand.NotifyCanExecuteChanged();
        RemoveFromNewDocumentCommand.NotifyCanExecuteChanged();
        DivideIntoMultipleLinesCommand.NotifyCanExecuteChanged();
    }

    [ObservableProperty]
    private DocumentLine? selectedNewDocumentLine;

    partial void OnSelectedNewDocumentLineChanged(DocumentLine? value)
    {
        // Remove tests this selection, and Add is refreshed along with it.
        AddToNewDocumentCommand.NotifyCanExecuteChanged();
        RemoveFromNewDocumentCommand.NotifyCanExecuteChanged();
    }

    [ObservableProperty]
    private ObservableCollection<DocumentLine>? newDocumentLines;

    [ObservableProperty]
    private string? tableCardInfo;

    public override void OnInit(object? data)
    {
        if (data is DocumentHeader documentHeader)
        {
            // Lines are fetched only when the header arrives without any; the boolean argument is
            // passed on as given.
            if (documentHeader.DocumentLines is null || !documentHeader.DocumentLines.Any())
                documentHeader.DocumentLines = DatabaseRepository.GetPendingDocumentLines(documentHeader.Id, documentHeader.DeviceId, true);

            // The customer is loaded only when an id is present, and CustomerDeviceId is read with
            // Value, so it must be set whenever CustomerId is.
            if (documentHeader.Customer is null && documentHeader.CustomerId.HasValue)
                documentHeader.Customer = DatabaseRepository.GetCustomerById(documentHeader.CustomerId.Value, documentHeader.CustomerDeviceId!.Value);

            // Every line takes the local device's simple-line setting, the same value that
            // CreateLine gives to new lines.
            if (documentHeader.DocumentLines is not null && documentHeader.DocumentLines.Any())
                foreach (var documentLine in documentHeader.DocumentLines)
                    documentLine.UseSimpleLine = CacheService.LocalDevice.UseSimplePOSLine;

            // Document must be set before CreateDocument runs, because CreateDocument copies its
            // fields.
            Document = documentHeader;
            NewDocument = CreateDocument();
            NewDocumentLines = new ObservableCollection<DocumentLine>();

            // A new observable collection is filled from the header's lines for the view to edit;
            // UpdateDocuments later assigns this list back to the header.
            DocumentLines = new ObservableCollection<DocumentLine>();

            foreach (var documentLine in Document.DocumentLines)
                DocumentLines.Add(documentLine);

            LoadTableInfo();
        }
    }

    [RelayCommand]
    private void OnGoToTablesPage()
    {
        // Returns to the tables page, constructed with a null argument.
        Navigate<TablesPageViewModel>(new TablesPageViewModel(null));
    }

    [RelayCommand]
    private async Task OnDivideNumberPersons()
    {
        var dialog = new DialogKeypadPageViewModel
        {
            WindowCustomTitle = Strings.AppResources.NumberOfPersons
        };
        MainWindow.ShowDialog(dialog, true);
        // A cancel or any value of 1 or less stops here; the value is then truncated to whole
        // persons, so 3.9 becomes 3.
        if (dialog.DialogCanceled || dialog.Value <= decimal.One)
            return;

        var numberPersons = (int)dialog.Value;

        // Lines already moved to the new bill are put back first, so the split covers the whole
        // original bill and the companion bill is emptied.
        foreach (var newLine in NewDocumentLines!)
            DocumentLines!.Add(newLine);
        NewDocumentLines.Clear();
        UpdateDocuments();

        // Each quantity is divided in place and rounded to three decimals, for example 2 / 3 =
        // 0.667; the last bill takes what is left (0.666), so the split bills add up to the original.
        var rest = DocumentLines.ToDictionary(l => l, l => l.Quantity - Math.Round(l.Quantity / numberPersons, 3) * (numberPersons - 1));
        foreach (var documentLine in DocumentLines)
            documentLine.Quantity = Math.Round(documentLine.Quantity / numberPersons, 3);

        // Totals are recomputed from the divided quantities before the original is saved.
        Document!.UpdateTotalsSummary();
        Document.DocumentDate = DateTime.Now;

        // The original, now holding one share, is saved first; if that fails, nothing else is
        // saved and the page stays open.
        var result = await DatabaseRepository.AddPendingDocumentAsync(Document.DeepClone());

        if (!string.IsNullOrWhiteSpace(result))
        {
            MainWindow.ShowMessageBox(Strings.AppResources.Error, result, false, dialogIcon: Icons.PackIconMaterialKind.InformationOutline, alertType: AlertType.Info);
            return;
        }

        // Creates numberPersons - 1 further bills, so 3 persons give two more, each linked to the
        // original by Id and DeviceId.
        for (var i = 1; i < numberPersons; i++)
        {
            var finalDocument = CreateDocument();

            finalDocument.AssociatedDocumentId = Document.Id;
            finalDocument.AssociatedDocumentDeviceId = Document.DeviceId;

            finalDocument.DocumentDate = DateTime.Now;

            // Each extra bill copies the already divided quantities, so every bill holds the same
            // share as the original; the last one holds what is left.
            foreach (var documentLine in Document.DocumentLines)
                finalDocument.DocumentLines.Add(CreateLine(documentLine, i == numberPersons - 1 ? rest[documentLine] : documentLine.Quantity));

            finalDocument.UpdateTotalsSummary();

            // A failure here is shown, but the loop goes on with the remaining bills and
            // navigation still happens.
            result = await DatabaseRepository.AddPendingDocumentAsync(finalDocument.DeepClone());

            if (!string.IsNullOrWhiteSpace(result))
                MainWindow.ShowMessageBox(Strings.AppResources.Error, result, false, dialogIcon: Icons.PackIconMaterialKind.InformationOutline, alertType: AlertType.Info);
        }

        Navigate<PosSellingPageViewModel>(new PosSellingPageViewModel(), table!);
    }

    [RelayCommand(CanExecute = nameof(CanSaveDocument))]
    private async Task OnSaveDocument()
    {
        Document!.DocumentDate = DateTime.Now;
        // The reduced original is saved first; if that fails, the new bill is not saved and the
        // page stays open.
        var result = await DatabaseRepository.AddPendingDocumentAsync(Document.DeepClone());

        if (!string.IsNullOrWhiteSpace(result))
        {
            MainWindow.ShowMessageBox(Strings.AppResources.Error, result, false, dialogIcon: Icons.PackIconMaterialKind.InformationOutline, alertType: AlertType.Info);
            return;
        }

        // The link is set after the first save returns, so it uses the Id the original holds at
        // that point.
        NewDocument!.AssociatedDocumentId = Document.Id;
        NewDocument!.AssociatedDocumentDeviceId = Document.DeviceId;

        NewDocument.DocumentDate = DateTime.Now;
        result = await DatabaseRepository.AddPendingDocumentAsync(NewDocument.DeepClone());

        // An error on the second save is shown, but the page still navigates away.
        if (!string.IsNullOrWhiteSpace(result))
            MainWindow.ShowMessageBox(Strings.AppResources.Error, result, false, dialogIcon: Icons.PackIconMaterialKind.InformationOutline, alertType: AlertType.Info);

        Navigate<PosSellingPageViewModel>(new PosSellingPageViewModel(), table!);
    }

    private bool CanSaveDocument()
    {
        // Save needs a positive total and at least one line left on the original bill.
        return Document is not null && Document.Total > decimal.Zero && DocumentLines is not null && DocumentLines.Any();
    }

    [RelayCommand(CanExecute = nameof(CanAddToNewDocument))]
    private void OnAddToNewDocument()
    {
        // UpdateLines moves one unit and UpdateDocuments recomputes the totals; only after that
        // are lines that reached zero dropped from the original list.
        UpdateLines(SelectedDocumentLine!, DocumentLines!, NewDocumentLines!);
        UpdateDocuments();
        RemoveEmptyLines(DocumentLines!);
    }

    private bool CanAddToNewDocument()
    {
        // The original must hold more than one unit in total, so a bill with a single line of
        // quantity 1 cannot be emptied into the new bill.
        return NewDocumentLines is not null && DocumentLines is not null &&
               DocumentLines.Sum(l => l.Quantity) > decimal.One && SelectedDocumentLine is not null;
    }

    [RelayCommand(CanExecute = nameof(CanRemoveFromNewDocument))]
    private void OnRemoveFromNewDocument()
    {
        // Mirrors the add command with the lists swapped: one unit goes back to the original, and
        // empty lines are dropped from the new bill.
        UpdateLines(SelectedNewDocumentLine!, NewDocumentLines!, DocumentLines!);
        UpdateDocuments();
        RemoveEmptyLines(NewDocumentLines!);
    }

    private bool CanRemoveFromNewDocument()
    {
        return DocumentLines is not null && NewDocumentLines is not null &&
               NewDocumentLines.Count > 0 && SelectedNewDocumentLine is not null;
    }

    [RelayCommand(CanExecute = nameof(CanDivideIntoMultipleLines))]
    private void OnDivideIntoMultipleLines()
    {
        // The user confirms first, and cancelling leaves the line untouched.
        if (!MainWindow.ShowMessageBox(new MessageBoxOptions
           {
               Header = Strings.AppResources.Divide,
               Message = $"Quer dividir o produto {SelectedDocumentLine!.ProductName} em várias linhas?",
               ShowCancel = true
           }))
            return;

        var dialog = new DialogKeypadPageViewModel
        {
            WindowCustomTitle = Strings.AppResources.NumberOfPersons
        };
        MainWindow.ShowDialog(dialog, true);
        if (dialog.DialogCanceled || dialog.Value <= decimal.One)
            return;

        var numberPersons = (int)dialog.Value;

        // The selected line keeps one share and n - 1 copies with the same share are appended, so
        // 3 units for 2 persons give two lines of 1.5; unlike the per-person split, nothing is
        // rounded here.
        SelectedDocumentLine.Quantity /= numberPersons;

        for (var i = 1; i < numberPersons; i++)
            DocumentLines!.Add(CreateLine(SelectedDocumentLine, SelectedDocumentLine.Quantity));
        UpdateDocuments();
    }

    private bool CanDivideIntoMultipleLines()
    {
        return SelectedDocumentLine is not null;
    }

    private void UpdateLines(DocumentLine selectedLine, ObservableCollection<DocumentLine> source, ObservableCollection<DocumentLine> target)
    {
        // A line with a fractional quantity, such as 1.5 (1.5 - 1 > 0), is moved whole as the same
        // object instead of one unit at a time.
        if (selectedLine.Quantity - (int)selectedLine.Quantity > decimal.Zero)
        {
            target.Add(selectedLine);
            source.Remove(selectedLine);

            return;
        }

        // A matching target line is looked for only when both lines are outside a menu (MenuId
        // empty on both), and it must have the same product and product device.
        var existingLine = target.FirstOrDefault(l => selectedLine.MenuId == Guid.Empty && l.MenuId == Guid.Empty &&
                                         l.ProductId == selectedLine.ProductId &&
                                         l.ProductDeviceId == selectedLine.ProductDeviceId);

        if (existingLine is not null)
        {
            // One unit moves from the selected line onto the existing matching line.
            selectedLine.Quantity--;
            existingLine.Quantity++;
        }
        else
        {
            // For a menu line the whole menu moves together, so every line that shares its MenuId
            // is handled.
            if (selectedLine.MenuId != Guid.Empty)
            {
                var menuLines = target.Where(l => l.MenuId == selectedLine.MenuId);

                if (menuLines.Any())
                {
                    // The menu already has lines in the target, so each of them gains one unit.
                    foreach (var line in menuLines)
                        line.Quantity++;
                }
                else
                {
                    // This is the menu's first unit in the target, so each source menu line is
                    // copied with quantity 1.
                    var sourceMenuLines = source.Where(dl => dl.MenuId == selectedLine.MenuId);

                    foreach (var line in sourceMenuLines)
                        target.Add(CreateLine(line, 1));
                }

                // Each source line of the menu loses one unit, which keeps the menu lines on both
                // sides in step.
                foreach (var line in source.Where(l => l.MenuId == selectedLine.MenuId))
                    line.Quantity--;
            }
            else
            {
                selectedLine.Quantity--;
                // A line outside any menu with no match in the target becomes a new target line of
                // quantity 1.
                target.Add(CreateLine(selectedLine, 1));
            }
        }
    }

    private void RemoveEmptyLines(ObservableCollection<DocumentLine> source)
    {
        // ToArray takes a snapshot, so removing items does not change the collection while it is
        // being enumerated; lines at or below zero are dropped.
        var itemsToRemove = source.Where(l => l.Quantity <= decimal.Zero).ToArray();

        if (itemsToRemove.Any())
            foreach (var item in itemsToRemove)
                source.Remove(item);
    }

    /// <summary>
    /// Only header-level data is copied; lines, totals, Id and dates are left for the caller to
    /// set.
    /// </summary>
    private DocumentHeader CreateDocument()
    {
        return new DocumentHeader
        {
            Customer = Document!.Customer,
            CustomerAddress = Document.CustomerAddress,
            CustomerBuildingNr = Document.CustomerBuildingNr,
            CustomerFloorNr = Document.CustomerFloorNr,
            CustomerId = Document.CustomerId,
            CustomerDeviceId = Document.CustomerDeviceId,
            CustomerName = Document.CustomerName,
            CustomerTaxID = Document.CustomerTaxID,
            CustomerZipCodeId = Document.CustomerZipCodeId,
            BillingNumber = Document.BillingNumber,
            BillingNumberId = Document.BillingNumberId,
            CashVatSchema = Document.CashVatSchema,
            DecimalPlaces = Document.DecimalPlaces,
            DecimalPlacesTaxes = Document.DecimalPlacesTaxes,
            IsTaxIncluded = Document.IsTaxIncluded,
            Organization = Document.Organization,
            OrganizationId = Document.OrganizationId,
            TypeId = Document.TypeId,
            WorkingOrganizationId = Document.WorkingOrganizationId,
            TableId = Document.TableId,
            TableDeviceId = Document.TableDeviceId,
            RoomId = Document.RoomId,
            RoomDeviceId = Document.RoomDeviceId
        };
    }

    private DocumentLine CreateLine(DocumentLine baseLine, decimal quantity)
    {
        // Id is the base line's Id negated, so 12 becomes -12; price, discount, VAT and menu data
        // are copied, and the quantity is the one given.
        return new DocumentLine
        {
            Id = -baseLine.Id,
            LineDate = DateTime.Now,
            Product = baseLine.Product,
            ProductId = baseLine.ProductId,
            ProductDeviceId = baseLine.ProductDeviceId,
            ProductCode = baseLine.ProductCode,
            ProductName = baseLine.ProductName,
            UnitPrice = baseLine.UnitPrice,
            Discount = baseLine.Discount,
            Discount2 = baseLine.Discount2,
            VatHistory = baseLine.VatHistory,
            VATPercentage = baseLine.VATPercentage,
            VatExceptionReason = baseLine.VatExceptionReason,
            VatExceptionCode = baseLine.VatExceptionCode,
            VatsHistoryId = baseLine.VatsHistoryId,
            Quantity = quantity,
            DecimalPlaces = baseLine.DecimalPlaces,
            Description = baseLine.Description,
            GroupName = baseLine.GroupName,
            MenuId = baseLine.MenuId,
            MenuParentId = baseLine.MenuParentId,
            MenuParentDeviceId = baseLine.MenuParentDeviceId,
            UseSimpleLine = CacheService.LocalDevice.UseSimplePOSLine
        };
    }

    private void LoadTableInfo()
    {
        // A document with no table (empty TableId, or 0 or less) leaves table unset, and the later
        // navigation passes table with the null-forgiving operator.
        if (Document!.TableId is null || Document.TableId <= 0)
            return;

        // TableDeviceId is read with Value, so it must be set whenever TableId is positive.
        table = DatabaseRepository.TableGet(Document.TableId!.Value, Document.TableDeviceId!.Value);

        if (table is not null)
            TableCardInfo = table.PosDisplayName;
    }

    private void UpdateDocuments()
    {
        // The headers share the observable lists by reference, so later edits to either list also
        // change that header's lines.
        Document!.DocumentLines = DocumentLines!;
        NewDocument!.DocumentLines = NewDocumentLines!;

        Document.UpdateTotalsSummary();
        NewDocument.UpdateTotalsSummary();

        // Quantities and totals have changed, so all four commands recheck whether they can run.
        RemoveFromNewDocumentCommand.NotifyCanExecuteChanged();
        AddToNewDocumentCommand.NotifyCanExecuteChanged();
        SaveDocumentCommand.NotifyCanExecuteChanged();
        DivideIntoMultipleLinesCommand.NotifyCanExecuteChanged();
    }
}
