// Stand-in for the Unity IAP package: the store data of a product.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductMetadata metadata { get; }

        public Product(ProductMetadata metadata)
        {
            this.metadata = metadata;
        }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; }
        public string isoCurrencyCode { get; }

        public ProductMetadata(decimal localizedPrice, string isoCurrencyCode)
        {
            this.localizedPrice = localizedPrice;
            this.isoCurrencyCode = isoCurrencyCode;
        }
    }
}

// Imported by src (NoAdsStore.cs) but nothing in it is used; a namespace exists in an assembly only through a type in it.
namespace UnityEngine.Purchasing.Security
{
    internal static class NamespaceHolder { }
}
