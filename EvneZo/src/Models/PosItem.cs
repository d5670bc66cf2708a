/*
 * Models one tile of the point-of-sale grid. The tile wraps an action, product, category,
 * subcategory, room or table, with short-press and long-press commands. Each constructor fills
 * exactly one of these subjects and leaves the others null or default. Width and Height come from
 * CommunityToolkit's [ObservableProperty] source generator, which is why the class is partial; the
 * constructors assign the generated properties, which raise PropertyChanged. Only the action
 * constructor sets VerticalLayout and omits a long-press command.
 */
namespace EvneZo.Models
{
    using CommunityToolkit.Mvvm.ComponentModel;
    using System.Windows.Input;

    public sealed partial class PosItem : ObservableObject
    {
        public PosItem() { }

        public PosItem(PosItemAction action, ICommand shortPressCommand = null, int width = 0, int height = 0, bool verticalLayout = false)
        {
            Action = action;
            ShortPressCommand = shortPressCommand;
            Width = width;
            Height = height;
            VerticalLayout = verticalLayout;
        }

        /// <summary>
        /// The product tile takes no width, so Width stays 0. ProductInfo defaults to PRICE here;
        /// tiles from other constructors get the enum's default value.
        /// </summary>
        public PosItem(Product p, ICommand shortPressCommand = null, ICommand longPressCommand = null, int height = 0, PosProductMainInfo posProductMainInfo = PosProductMainInfo.PRICE)
        {
            this.Product = p;
            ShortPressCommand = shortPressCommand;
            LongPressCommand = longPressCommand;
            Height = height; // ao passar 0 automaticamente o grid calcula o comprimento
            ProductInfo = posProductMainInfo;
        }

        public PosItem(ProductCategories c, ICommand shortPressCommand = null, ICommand longPressCommand = null, int width = 0, int height = 0)
        {
            Category = c;
            ShortPressCommand = shortPressCommand;
            LongPressCommand = longPressCommand;
            Width = width;
            Height = height;
        }

        public PosItem(SubCategories c, ICommand shortPressCommand = null, ICommand longPressCommand = null, int width = 0, int height = 0)
        {
            SubCategory = c;
            ShortPressCommand = shortPressCommand;
            LongPressCommand = longPressCommand;
            Width = width;
            Height = height;
        }

        public PosItem(Room c, ICommand shortPressCommand = null, ICommand longPressCommand = null, int width = 0, int height = 0)
        {
            this.Room = c;
            ShortPressCommand = shortPressCommand;
            LongPressCommand = longPressCommand;
            Width = width;
            Height = height;
        }

        public PosItem(Table c, ICommand shortPressCommand = null, ICommand longPressCommand = null, int width = 0, int height = 0)
        {
            this.Table = c;
            ShortPressCommand = shortPressCommand;
            LongPressCommand = longPressCommand;
            Width = width;
            Height = height;
        }

        public PosItemAction Action { get; set; }

        /// <summary>
        /// Only the product constructor sets this value.
        /// </summary>
        public PosProductMainInfo ProductInfo { get; set; }

        public Product Product { get; set; }

        public ProductCategories Category { get; set; }

        public SubCategories SubCategory { get; set; }

        public bool VerticalLayout { get; set; }

        public Room Room { get; set; }

        public Table Table { get; set; }

        public ICommand ShortPressCommand { get; set; }

        public ICommand LongPressCommand { get; set; }

        /// <summary>
        /// The generator emits a public Width property from this field.
        /// </summary>
        [ObservableProperty]
        private int width;

        /// <summary>
        /// The generator emits a public Height property; 0 is passed in when the grid should size
        /// the tile.
        /// </summary>
        [ObservableProperty]
        private int height;
    }
}
