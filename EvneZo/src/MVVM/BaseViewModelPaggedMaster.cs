/*
 * Binds the generic paged master base to Organization, adding no members.
 */
using EvneZo.Models;

namespace EvneZo.MVVM
{
    public class BaseViewModelPaggedMaster : BaseViewModelPaggedMaster<Organization>
    {
        public BaseViewModelPaggedMaster(): base()
        {
        }
    }
}
