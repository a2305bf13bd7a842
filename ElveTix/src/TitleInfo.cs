/*
 * Defines a purchasable SKU record with read-only properties over its cost and purchase-type
 * fields, and an observable collection of SKUs for binding.
 */
using System.Collections.ObjectModel;

namespace Welrano.RCPlugin.Venue
{
    public class Sku
    {
        public int    skuID; 
        public int    purchaseOptionID;
        public string purchaseType;
        public double cost;
        public string PurchaseType
        {
            get { return purchaseType; }
        }
        public double Cost
        {
            get { return cost; }
        }
    }

    public class Skus : ObservableCollection<Sku> { }
}
