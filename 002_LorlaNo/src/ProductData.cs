namespace LorlaNo
{
    /// <summary>
    /// Names the product shows: the maker (setting "made"), the product name (also the data
    /// folder's name) and the main window's title, "maker product".
    /// </summary>
    internal class ProductData
    {
        public string Manufactor { get; private set; }
        public string ProductName { get; private set; }
        public string Title { get; private set; }

        public static ProductData GetProduct(string made)
        {
            const string name = "Management and Monitoring";
            return new ProductData { Manufactor = made, ProductName = name, Title = made + " " + name };
        }
    }
}
