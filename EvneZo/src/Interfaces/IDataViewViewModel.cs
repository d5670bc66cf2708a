/*
 * A view model holding a DataView of rows and replaceable callbacks that set up its columns and
 * data source.
 */
using System.Data;

namespace EvneZo.Interfaces
{
    public interface IDataViewViewModel
    {
        DataView Items { get; set; }
        Action InitColumns { get; set; }
        Action InitDataSource { get; set; }
    }
}
