/*
 * Declares view-model navigation with clearing history, going back and refreshing. Navigate
 * returns bool, and LoadComplete is a settable object callback.
 */
using EvneZo.MVVM;
using System;

namespace EvneZo.Interfaces
{
    public interface INavigationService
   {
      void ClearHistory();
      void GoBack();
      void Refresh();
      bool Navigate<T>(T viewModel, object parameter) where T : BindableBase;
      bool Navigate<T>(T viewModel) where T : BindableBase;
      Action<object> LoadComplete { get; set; }
   }
}
