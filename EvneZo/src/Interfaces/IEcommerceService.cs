/*
 * Declares an asynchronous contract for reading categories, products, options, stock, employees,
 * customers, addresses and orders from a remote service and for writing stock back. Callers pass a
 * URL and key to SetApiParameters and use CanUseService and CloseService around the awaited
 * queries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvneZo.Models.Ecommerce;

namespace EvneZo.Interfaces
{
    public interface IEcommerceService
    {
        void SetApiParameters(string url, string key);

        bool CanUseService();

        void CloseService();

        Task<IEnumerable<Categories>> GetCategoryList();

        Task<IEnumerable<Product>> GetProductList();

        Task<Product> GetProduct(long id);

        /// <summary>
        /// A call with no arguments binds to the parameterless overload below, because C# prefers a
        /// method that fits in its normal form over one that fits only by expanding params.
        /// </summary>
        Task<IEnumerable<ProductOptionValues>> GetProductOptionsValues(params long[] ids);

        Task<IEnumerable<ProductOptionValues>> GetProductOptionsValues();

        Task<IEnumerable<Categories>> GetProductCategories(long id);

        /// <summary>
        /// params lets callers pass product ids one by one or as an array; if none are given, the
        /// method receives an empty array, not null.
        /// </summary>
        Task<IEnumerable<StockAvailable>> GetStockAvailables(params long[] productId);

        Task<IEnumerable<Combinations>> GetCombinations(params string[] reference);

        /// <summary>
        /// Takes a callback that receives text, so callers can show progress while the returned
        /// Task runs.
        /// </summary>
        Task UpdateStocks(Action<string> progress);

        /// <summary>
        /// Sends one StockAvailable record and yields a string for the caller.
        /// </summary>
        Task<string> UpdateStockAvailables(StockAvailable stock);

        Task<IEnumerable<Employee>> GetEmployees();

        Task<IEnumerable<Order>> GetOrderList();

        Task<IEnumerable<Order>> GetOrderList(DateTime lastOrder);

        Task<Order> GetOrder(long id);

        Task<OrderDetail[]> GetOrderDetail(long orderId);

        Task<IEnumerable<OrderState>> GetOrderStates();

        Task<Customer> GetCustomer(long id);

        Task<IEnumerable<Address>> GetCustomerAddress(long customerId);

        Task<Address> GetAddress(long id);

        Task<OrderState> GetOrderState(long id);
    }
}
