using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using EvneZo.Models;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// Flyout for closing the current working cash desk, entering the closing balance, opening the
    /// drawer and printing the closing report.
    /// </summary>
    public sealed class PopupWorkingCashDeskOperationsViewModel : MVVM.FlyoutViewModelBase
    {
        private Device selectedDevice;
        private WorkingCashDesk workingCashDesk;
        private bool askUserForCloseDeskValue;
        private bool printRollPaper = true;        
        private bool printOnlyThisPOS = true;

        public PopupWorkingCashDeskOperationsViewModel()
        {
            OpenCashDrawerCommand = new RelayCommand(OnOpenCashDrawer);
            SetAmountCommand = new RelayCommand(OnSetAmount);
            CloseWorkingCashDeskCommand = new AsyncRelayCommand(OnCloseWorkingCashDesk, CanCloseWorkingCashDesk);            
            CloseWorkingCashDeskShutDownCommand = new AsyncRelayCommand(OnCloseWorkingCashDeskShutDown, CanCloseWorkingCashDeskShutDown);
        }
        
        /// <summary>
        /// Ação que será definida na dialog para desbloquear a página de menu do utilizador.
        /// </summary>
        public Action OnCashDeskClosed { get; set; }

        /// <summary>
        /// Dispositivo POS selecionado.      
        /// </summary>
        public Device SelectedDevice
        {
            get => selectedDevice;
            set => SetProperty(ref selectedDevice, value);
        }

        /// <summary>
        /// Caixa de Abertura/Fecho a utilizar.
        /// </summary>
        public WorkingCashDesk WorkingCashDesk
        {
            get => workingCashDesk;
            set => SetProperty(ref workingCashDesk, value);
        }

        /// <summary>
        /// Imprime papel de rolo.
        /// </summary>
        public bool PrintRollPaper
        {
            get => printRollPaper;
            set => SetProperty(ref printRollPaper, value);
        }

        /// <summary>
        /// Imprime apenas DevicePOS selecionado.
        /// </summary>
        public bool PrintOnlyThisPOS
        {
            get => printOnlyThisPOS;
            set => SetProperty(ref printOnlyThisPOS, value);
        }

        /// <summary>
        /// Caso a configuração do sistema seja para perguntar por Valor de Fecho na pop-up, esta binding será usada para a dialog de confirmação.
        /// </summary>
        public bool AskUserForCloseDeskValue
        {
            get => askUserForCloseDeskValue;
            set => SetProperty(ref askUserForCloseDeskValue, value);
        }

        public ICommand OpenCashDrawerCommand { get; }
        private void OnOpenCashDrawer() => PrintingService.OpenCashDrawer();


        public AsyncRelayCommand CloseWorkingCashDeskCommand { get; }
        /// <summary>
        /// Both close commands share this rule: a desk must exist and must not already have an
        /// EndDate.
        /// </summary>
        private bool CanCloseWorkingCashDesk() => WorkingCashDesk != null && !WorkingCashDesk.EndDate.HasValue;
        private async Task OnCloseWorkingCashDesk()
        {
            AskUserForCloseDeskValue = false;
            await CloseCurrentWorkingCashDesk(notifyCashDeskClosed: true);
        }

        public AsyncRelayCommand CloseWorkingCashDeskShutDownCommand { get; }
        private bool CanCloseWorkingCashDeskShutDown() => WorkingCashDesk != null && !WorkingCashDesk.EndDate.HasValue;
        private async Task OnCloseWorkingCashDeskShutDown()
        {
            AskUserForCloseDeskValue = false;
            await CloseCurrentWorkingCashDesk(notifyCashDeskClosed: false);
            // ShutDown runs whatever the close result, including when the desk was already closed
            // or the database call returned false.
            MainNotificationService.ShutDown();
        }


        public RelayCommand SetAmountCommand { get; }
        private void OnSetAmount()
        {
            // Simple mode asks for one closing value. Otherwise each payment type is counted.
            // Cancelling either dialog leaves ClosingBalance and CountingInfo unchanged.
            if(CacheService.CurrentUser.SimpleOpenCloseCashDesk)
            {
                var dialog = new DialogKeypadPageViewModel
                {
                    WindowCustomTitle = Resources.Strings.AppResources.ClosingBalanceCash,
                    Value = WorkingCashDesk.ClosingBalance
                };
                MainWindow.ShowDialog(dialog, true);
                if(dialog.DialogCanceled)
                {
                    return;
                }
                // Simple mode does not touch CountingInfo, so a count stored earlier by the
                // detailed dialog stays on the desk.
                WorkingCashDesk.ClosingBalance = dialog.Value;
            }
            else
            {
                var dialog = new DialogCloseCashDeskViewModel();
                dialog.Init(WorkingCashDesk);
                MainWindow.ShowDialog(dialog, true);
                if(dialog.DialogCanceled)
                {
                    return;
                }

                //O valor de fecho do total que existe na gaveta;
                WorkingCashDesk.ClosingBalance = dialog.Total;
                //Info de como foi contado a Gaveta;
                WorkingCashDesk.CountingInfo = JsonConvert.SerializeObject(dialog.Payments);
            }
        }

        //Para ADMs/Gestores, notifyCashDeskClosed, serve para ao fechar a caixa da barra de ferramentas o parametro será true e informará a view que a caixa foi fechada.
        //Quando for a face do PowerOff então a caixa é fechada e não é necessário informar a view de nada, pois existe um ShutDown que vai fazer a UI e App fecharem.
        //Não usar bindings para esse efeito pois a view está com outro contexto para a página OpenCloseDeskPage.
        private async Task CloseCurrentWorkingCashDesk(bool notifyCashDeskClosed)
        {
            //Verificar se existe caixa;
            if (WorkingCashDesk == null) return;
            //Caixa já está fechada, termina;
            if (WorkingCashDesk.EndDate.HasValue) return;

            //Regista o Fecho na Base de Dados;
            if (await DatabaseRepository.CloseWorkingCaskDeskAsync(WorkingCashDesk))
            {
                // The flyout closes, the view is notified and the report prints only when the
                // database close succeeds. On false, nothing else happens.
                CloseMe();
                //Informa a view que a caixa foi fechada.
                if (notifyCashDeskClosed)
                {
                    // OnCashDeskClosed must be set by the caller before this path runs with notify
                    // true. Invoke on a null action throws.
                    OnCashDeskClosed.Invoke();
                }

                //A impressão dos dados da caixa é feita para o POS que abriu a caixa.
                //Verificar se imprime apenas o POS da caixa, ou o da caixa + POS selecionado
                if (!PrintOnlyThisPOS)
                {
                    // Clearing the selection sends a null device Id and Name to the print call and
                    // also clears the bound SelectedDevice.
                    SelectedDevice = null;
                }
                // Printing is awaited after CloseMe, so the report is produced after the flyout
                // has already closed.
                await PrintingService.PrintWorkingCashDeskAsync(
                    WorkingCashDesk.Id,
                    WorkingCashDesk.DeviceId,
                    SelectedDevice?.Id,
                    SelectedDevice?.Name,
                    printRollPaper: PrintRollPaper);
            }
        }

    }
}
