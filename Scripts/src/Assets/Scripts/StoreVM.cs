using System.Collections.Generic;
using Assets.Scripts.Guild;
using BusinessLogic;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The house's stock: a row per product, rebuilt when a new product appears.
    /// </summary>
    public class StoreVM : MonoBehaviour
    {
        private readonly Dictionary<ProductSet, GameObject> _rows = new Dictionary<ProductSet, GameObject>();
        private Store _store;

        public void Initialize(Store store)
        {
            _store = store;
            _store.DiversityChanged += (sender, args) => { RefreshProducts(); };
            RefreshProducts();
        }

        private void RefreshProducts()
        {
            var productsList = Utils.FindDeepChild(transform, "ProductsList").GetComponent<ListController>();
            productsList.Clear();
            _rows.Clear();
            foreach (var productSet in _store.ShowAll())
            {
                var row = productsList.AddItem();
                row.GetComponent<RecipeProductSetVM>().Initialize(productSet);
                _rows.Add(productSet, row);
            }
            productsList.UpdateLayout();
        }

        private void Update()
        {
            // The store's own sets are shown, so the counts follow the stock every frame.
            foreach (var row in _rows)
            {
                Utils.SetDeepChildText(row.Value, "ProductSetText", row.Key.ToString());
            }
        }
    }
}
