/*
 * Reads categories, products, option values, stock rows, combinations, employees, orders,
 * customers and addresses from the shop, and writes local stock quantities back to it. The address
 * and key come from SetApiParameters or, if those were never set, from the stored store
 * configuration loaded by CanUseService. GetClient builds one HttpClient that carries the key.
 * That client is reused until CloseService or a new SetApiParameters disposes it. Every read goes
 * through GetAsync, and list methods turn a missing element into an empty array. FillOrders
 * completes orders with batched lookups, and UpdateStocks maps local item codes to shop stock rows
 * before writing each one through UpdateStockAvailables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models.Ecommerce;

namespace EvneZo.Services;

/// <summary>
/// Client of the online shop's web service (a PrestaShop-style XML interface under {Url}/api/).
/// Every reply is a "prestashop" envelope (PrestaShopMainContainer) holding the elements of the
/// requested resource; the API key is sent as the user name of Basic authentication, with an
/// empty password. Lists are asked with display=full and narrowed with filter[field]=[a|b] or
/// filter[field]=>[value].
/// </summary>
public sealed class EcommerceService : IEcommerceService
{
    /// <summary>
    /// Shared by every instance: reads deserialise the envelope type, while the stock write
    /// serialises the update wrapper type.
    /// </summary>
    private static readonly XmlSerializer containerSerializer = new(typeof(PrestaShopMainContainer));
    private static readonly XmlSerializer updateSerializer = new(typeof(PrestaShopXmlSerialization));

    private readonly IDatabaseRepository databaseRepository;
    /// <summary>
    /// Null until the first request needs it; apiUrl stays null while no usable address is set.
    /// </summary>
    private HttpClient client;
    private string apiUrl;
    private string apiKey;

    public EcommerceService(IDatabaseRepository databaseRepository)
    {
        this.databaseRepository = databaseRepository;
    }

    /// <inheritdoc />
    public void SetApiParameters(string url, string key)
    {
        // Disposing the old client first means the next request builds a new one whose
        // Authorization header carries the new key.
        CloseService();
        // Example: " .../shop/ " becomes ".../shop/api", and an address already ending in "/API"
        // is kept as it is. A blank url gives null, so CanUseService will try the stored
        // configuration again.
        apiUrl = string.IsNullOrWhiteSpace(url) ? null : url.Trim().TrimEnd('/');
        if (apiUrl != null && !apiUrl.EndsWith("/api", StringComparison.OrdinalIgnoreCase))
        {
            apiUrl += "/api";
        }

        apiKey = key?.Trim();
    }

    /// <summary>
    /// True when an address and a key are set. Callers that never set them (the stock sync) get
    /// the stored store configuration loaded here first.
    /// </summary>
    public bool CanUseService()
    {
        // A stored configuration with a blank Url leaves apiUrl null, so it is read again on every
        // call.
        if (apiUrl == null)
        {
            var settings = databaseRepository?.GetStoreConfiguration();
            if (settings is not null)
            {
                SetApiParameters(settings.Url, settings.ApiKey);
            }
        }

        return !string.IsNullOrWhiteSpace(apiUrl) && !string.IsNullOrWhiteSpace(apiKey);
    }

    public void CloseService()
    {
        client?.Dispose();
        client = null;
    }

    /// <summary>
    /// Children is built from ParentId; every category of the shop is returned.
    /// </summary>
    public async Task<IEnumerable<Categories>> GetCategoryList()
    {
        // Each category's Children are the categories whose ParentId equals its Id, leaving out
        // the category itself, so a category naming itself as parent is not its own child.
        var categories = (await GetAsync("categories").DiscardContext()).Categories ?? Array.Empty<Categories>();
        foreach (var category in categories)
        {
            category.Children = categories.Where(c => c.ParentId == category.Id && c.Id != category.Id).ToList();
        }

        return categories;
    }

    public async Task<IEnumerable<Product>> GetProductList()
    {
        return (await GetAsync("products").DiscardContext()).Products ?? Array.Empty<Product>();
    }

    public async Task<Product> GetProduct(long id)
    {
        return (await GetAsync($"products/{id}").DiscardContext()).Product;
    }

    public Task<IEnumerable<ProductOptionValues>> GetProductOptionsValues()
    {
        // No ids gives no filter, so the shop's whole option value list is returned.
        return GetProductOptionsValues(Array.Empty<long>());
    }

    public async Task<IEnumerable<ProductOptionValues>> GetProductOptionsValues(params long[] ids)
    {
        return (await GetAsync("product_option_values", Filter("id", ids)).DiscardContext()).ProductOptionValues ?? Array.Empty<ProductOptionValues>();
    }

    /// <summary>
    /// The product's default category.
    /// </summary>
    public async Task<IEnumerable<Categories>> GetProductCategories(long id)
    {
        // Two requests: the product first, then its default category filtered by id.
        var product = await GetProduct(id).DiscardContext();
        if (product is null)
        {
            return Array.Empty<Categories>();
        }

        return (await GetAsync("categories", Filter("id", product.CategoryDefaultId)).DiscardContext()).Categories ?? Array.Empty<Categories>();
    }

    public async Task<IEnumerable<StockAvailable>> GetStockAvailables(params long[] productId)
    {
        return (await GetAsync("stock_availables", Filter("id_product", productId)).DiscardContext()).StockAvailables ?? Array.Empty<StockAvailable>();
    }

    public async Task<IEnumerable<Combinations>> GetCombinations(params string[] reference)
    {
        return (await GetAsync("combinations", Filter("reference", reference)).DiscardContext()).Combinations ?? Array.Empty<Combinations>();
    }

    /// <summary>
    /// Sends the stock of every local product changed since the last push: the item code is the
    /// shop's product reference, or a combination's reference. Codes the shop does not know are
    /// reported and skipped; the push time is stored only when every quantity was accepted.
    /// </summary>
    public async Task UpdateStocks(Action<string> progress)
    {
        progress?.Invoke("A obter os stocks alterados");
        // A null result from the repository counts as nothing to update; rows with a blank code
        // are dropped before any request.
        var updates = (await databaseRepository.GetEcommerceStockMovementsToUpdate().DiscardContext())?
            .Where(u => !string.IsNullOrWhiteSpace(u.Code)).ToList();
        if (updates is null || updates.Count == 0)
        {
            progress?.Invoke("Sem stocks para atualizar");
            return;
        }

        // Duplicate codes are removed, and one filtered request is made for products and one for
        // combinations.
        var codes = updates.Select(u => u.Code).Distinct().ToArray();
        progress?.Invoke("A obter os artigos da loja");
        var products = (await GetAsync("products", Filter("reference", codes)).DiscardContext()).Products ?? Array.Empty<Product>();
        var combinations = (await GetCombinations(codes).DiscardContext()).ToList();

        // Item code -> (product id, combination id); a plain product has combination id 0.
        var targets = new Dictionary<string, (long ProductId, long AttributeId)>();
        foreach (var product in products.Where(p => !string.IsNullOrEmpty(p.Reference)))
        {
            // TryAdd keeps the first entry, so a product reference wins over a combination with
            // the same reference because products are added first.
            targets.TryAdd(product.Reference, (product.Id, 0));
        }

        foreach (var combination in combinations.Where(c => !string.IsNullOrEmpty(c.Reference)))
        {
            targets.TryAdd(combination.Reference, (combination.ProductId, combination.Id));
        }

        var productIds = targets.Values.Select(t => t.ProductId).Distinct().ToArray();
        // The request is skipped when nothing matched, because an empty id list would give no
        // filter and fetch every stock row.
        var stocks = productIds.Length == 0 ? new List<StockAvailable>() : (await GetStockAvailables(productIds).DiscardContext()).ToList();

        var failed = false;
        foreach (var update in updates)
        {
            StockAvailable stock = null;
            if (targets.TryGetValue(update.Code, out var target))
            {
                // A plain product's row has attribute id 0, matching the 0 stored for products
                // above.
                stock = stocks.FirstOrDefault(s => s.ProductId == target.ProductId && s.ProductAttributeId == target.AttributeId);
            }

            // Unknown codes do not set failed, so the push time is still stored when the only
            // problems were skipped codes.
            if (stock is null)
            {
                progress?.Invoke($"{update.Code}: artigo sem stock na loja");
                continue;
            }

            // The shop holds whole units; a fractional local quantity is rounded down.
            stock.Quantity = decimal.ToInt32(Math.Floor(update.StockQuantity));
            progress?.Invoke($"{update.Code}: {stock.Quantity}");
            var error = await UpdateStockAvailables(stock).DiscardContext();
            if (!string.IsNullOrEmpty(error))
            {
                failed = true;
                progress?.Invoke($"{update.Code}: {error}");
            }
        }

        // The exception comes only after every row was tried, so one rejected row does not stop
        // the rest. Because the push time is not stored, the next run reads the same changes
        // again.
        if (failed)
        {
            throw new InvalidOperationException("Não foi possível atualizar todos os stocks da loja");
        }

        databaseRepository.UpdateEcommerceStockLastUpdate();
        progress?.Invoke("Stocks atualizados");
    }

    /// <summary>
    /// Writes one stock row back (PUT stock_availables/{id}). Returns an empty string when the shop
    /// accepted it, otherwise the status and the shop's reply.
    /// </summary>
    public async Task<string> UpdateStockAvailables(StockAvailable stock)
    {
        using var body = new MemoryStream();
        // The row goes back as read from the shop, with only Quantity changed, inside the update
        // wrapper.
        updateSerializer.Serialize(body, new PrestaShopXmlSerialization { StockAvailable = stock });
        using var content = new ByteArrayContent(body.ToArray());
        content.Headers.ContentType = new MediaTypeHeaderValue("application/xml") { CharSet = "utf-8" };
        // GetClient throws InvalidOperationException when no address or key can be found.
        using var response = await GetClient().PutAsync($"{apiUrl}/stock_availables/{stock.Id}", content).DiscardContext();
        if (response.IsSuccessStatusCode)
        {
            return string.Empty;
        }

        // Trim removes the trailing space when the reply body is empty.
        return $"{(int)response.StatusCode} {response.ReasonPhrase} {await response.Content.ReadAsStringAsync().DiscardContext()}".Trim();
    }

    public async Task<IEnumerable<Employee>> GetEmployees()
    {
        return (await GetAsync("employees").DiscardContext()).Employees ?? Array.Empty<Employee>();
    }

    public async Task<IEnumerable<Order>> GetOrderList()
    {
        return await FillOrders((await GetAsync("orders").DiscardContext()).Orders).DiscardContext();
    }

    /// <summary>
    /// Orders changed after lastOrder (filter on date_upd).
    /// </summary>
    public async Task<IEnumerable<Order>> GetOrderList(DateTime lastOrder)
    {
        // ">[value]" asks for orders whose date_upd is later than lastOrder. The date=1 pair is
        // sent next to the filter.
        var filter = new[] { ("filter[date_upd]", $">[{lastOrder:yyyy-MM-dd HH:mm:ss}]"), ("date", "1") };
        return await FillOrders((await GetAsync("orders", filter).DiscardContext()).Orders).DiscardContext();
    }

    public async Task<Order> GetOrder(long id)
    {
        // Filtering by id rather than reading orders/{id} means an unknown id gives an empty list,
        // so the result is null.
        return (await FillOrders((await GetAsync("orders", Filter("id", id)).DiscardContext()).Orders).DiscardContext()).FirstOrDefault();
    }

    public async Task<OrderDetail[]> GetOrderDetail(long orderId)
    {
        return (await GetAsync("order_details", Filter("id_order", orderId)).DiscardContext()).OrderDetails ?? Array.Empty<OrderDetail>();
    }

    public async Task<IEnumerable<OrderState>> GetOrderStates()
    {
        return (await GetAsync("order_states").DiscardContext()).OrderStates ?? Array.Empty<OrderState>();
    }

    public async Task<OrderState> GetOrderState(long id)
    {
        return (await GetAsync("order_states", Filter("id", id)).DiscardContext()).OrderStates?.FirstOrDefault();
    }

    public async Task<Customer> GetCustomer(long id)
    {
        return (await GetAsync("customers", Filter("id", id)).DiscardContext()).Customers?.FirstOrDefault();
    }

    public async Task<IEnumerable<Address>> GetCustomerAddress(long customerId)
    {
        return (await GetAsync("addresses", Filter("id_customer", customerId)).DiscardContext()).Addresses ?? Array.Empty<Address>();
    }

    public async Task<Address> GetAddress(long id)
    {
        return (await GetAsync("addresses", Filter("id", id)).DiscardContext()).Addresses?.FirstOrDefault();
    }

    /// <summary>
    /// Fills the parts an order's XML does not carry (lines, customer, addresses, state) with one
    /// request per resource for all the orders.
    /// </summary>
    private async Task<IList<Order>> FillOrders(Order[] orders)
    {
        // Null or empty input makes no requests.
        if (orders is null || orders.Length == 0)
        {
            return Array.Empty<Order>();
        }

        // Four requests in total, however many orders: lines, customers and addresses each
        // filtered by the collected ids, plus the full state list.
        var details = (await GetAsync("order_details", Filter("id_order", orders.Select(o => o.Id).ToArray())).DiscardContext()).OrderDetails ?? Array.Empty<OrderDetail>();
        var customers = (await GetAsync("customers", Filter("id", orders.Select(o => o.CustomerId).ToArray())).DiscardContext()).Customers ?? Array.Empty<Customer>();
        // Delivery and invoice address ids are asked for together; Filter removes the duplicate
        // when both are the same address.
        var addresses = (await GetAsync("addresses", Filter("id", orders.SelectMany(o => new[] { o.AddressDeliveryId, o.AddressInvoiceId }).ToArray())).DiscardContext()).Addresses ?? Array.Empty<Address>();
        var states = (await GetOrderStates().DiscardContext()).ToList();
        foreach (var order in orders)
        {
            // A line, customer, address or state the shop did not return leaves the property empty
            // or null.
            order.Lines = details.Where(d => d.OrderId == order.Id).ToArray();
            order.Customer = customers.FirstOrDefault(c => c.Id == order.CustomerId);
            order.DeliveryAddress = addresses.FirstOrDefault(a => a.Id == order.AddressDeliveryId);
            order.InvoiceAddress = addresses.FirstOrDefault(a => a.Id == order.AddressInvoiceId);
            order.OrderState = states.FirstOrDefault(s => s.Id == order.CurrentState);
        }

        return orders;
    }

    /// <summary>
    /// filter[field]=[a|b|c]; no values means no filter (the whole list).
    /// </summary>
    private static (string, string)[] Filter<T>(string field, params T[] values)
    {
        // No values gives no filter pair, so the resource's whole list is requested.
        if (values is null || values.Length == 0)
        {
            return Array.Empty<(string, string)>();
        }

        // Example: ids 3, 5, 3 give filter[id]=[3|5]; GetAsync escapes both the name and the
        // value.
        return new[] { ($"filter[{field}]", "[" + string.Join("|", values.Distinct()) + "]") };
    }

    private async Task<PrestaShopMainContainer> GetAsync(string resource, params (string Name, string Value)[] query)
    {
        // display=full makes each element carry all its fields, not just its id.
        var address = new StringBuilder($"{apiUrl}/{resource}?display=full");
        foreach (var (name, value) in query)
        {
            address.Append('&').Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value));
        }

        using var response = await GetClient().GetAsync(address.ToString()).DiscardContext();
        // A non-success status throws HttpRequestException, so the list methods throw rather than
        // return an empty list.
        response.EnsureSuccessStatusCode();
        await using var stream = await response.Content.ReadAsStreamAsync().DiscardContext();
        // An empty envelope leaves every resource property null, which callers turn into empty
        // arrays or null.
        return (PrestaShopMainContainer)containerSerializer.Deserialize(stream) ?? new PrestaShopMainContainer();
    }

    private HttpClient GetClient()
    {
        // CanUseService may load the stored store configuration here before the check.
        if (!CanUseService())
        {
            throw new InvalidOperationException("Loja online sem endereço ou chave");
        }

        if (client is null)
        {
            client = new HttpClient();
            // The Basic value is the key followed by ":", which is the key as user name with an
            // empty password.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(apiKey + ":")));
        }

        return client;
    }
}
