using System.Collections.Generic;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Simplified login, used when the device is set to it: the user is picked from the active
    /// users and only the password (or POS PIN) is typed. The check is the normal login's.
    /// </summary>
    public sealed class LoginSimplePageViewModel : LoginPageViewModel
    {
        private IEnumerable<User> users;
        private User selectedUser;

        public IEnumerable<User> Users
        {
            get => users;
            set => SetProperty(ref users, value);
        }

        public User SelectedUser
        {
            get => selectedUser;
            set
            {
                SetProperty(ref selectedUser, value);
                Username = value?.UserName;
            }
        }

        public override void OnInit(object data)
        {
            Users = DatabaseRepository.GetUsersActive();
        }
    }
}
