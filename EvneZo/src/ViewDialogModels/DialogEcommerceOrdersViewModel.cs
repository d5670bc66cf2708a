using System;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Infrastructure;
using EvneZo.Models.Ecommerce;
using EvneZo.MVVM;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Lists the online shop's orders: on opening, the orders changed since the last stored one are
    /// fetched from the shop and stored, then the stored orders are paged, newest first, searchable
    /// by reference. The selected order's lines are read from the shop when first shown.
    /// </summary>
    public sealed class DialogEcommerceOrdersViewModel : DialogViewModelPaggedBase<Order>
    {
        private bool selectionMode;
        private string message;

        /// <summary>
        /// True when the dialog is used to pick an order (confirm needs a selected row); false when
        /// it only shows them.
        /// </summary>
        public bool SelectionMode
        {
            get => selectionMode;
            set => SetProperty(ref selectionMode, value);
        }

        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public void Init(bool selectionMode)
        {
            SelectionMode = selectionMode;
            LoadAsync().SafeFireAndForget();
        }

        /// <summary>
        /// A shop that cannot be reached leaves the stored orders on show, with the error in
        /// Message.
        /// </summary>
        public async Task LoadAsync()
        {
            IsLoading = true;
            Message = null;
            try
            {
                var lastOrder = await Task.Run(DatabaseRepository.GetLastOrderUpdate);
                var orders = await EcommerceService.GetOrderList(lastOrder);
                if (orders != null && orders.Any())
                    await Task.Run(() => DatabaseRepository.UpdateEcommerceOrders(orders));
            }
            catch (Exception ex)
            {
                LoggerService.LogException(ex);
                Message = ex.Message;
            }
            await InitPaggerAsync();
            IsLoading = false;
        }

        public override async Task<int> GetRecordsCountAsync()
        {
            return await Task.Run(() => DatabaseRepository.GetEcommerceOrdersCount(Search));
        }

        public override async Task GetRecordsPageAsync()
        {
            Records = await Task.Run(() => DatabaseRepository.GetEcommerceOrdersRange(Skip, Take, Search));
            SelectedRecord = Records?.FirstOrDefault();
            await base.GetRecordsPageAsync();
        }

        public override void SelectedRecordChanged()
        {
            LoadLinesAsync(SelectedRecord).SafeFireAndForget();
        }

        private async Task LoadLinesAsync(Order order)
        {
            if (order == null || order.Lines != null)
                return;
            try
            {
                order.Lines = await EcommerceService.GetOrderDetail(order.Id);
                // Raised again so the view shows the lines just read.
                OnPropertyChanged(nameof(SelectedRecord));
            }
            catch (Exception ex)
            {
                LoggerService.LogException(ex);
            }
        }

        protected override Task OnSaveDialogAsync()
        {
            if (SelectionMode && SelectedRecord == null)
                return Task.CompletedTask;
            return base.OnSaveDialogAsync();
        }
    }
}
