/*
 * Keeps one ProductSet per product name. Each set is created with count 0 on its first lookup by
 * any method, including Count and Check, and each new name raises DiversityChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic
{
    public class Store
    {
        public EventHandler DiversityChanged;
        private readonly List<ProductSet> _productSets;
        public Store()
        {
            _productSets = new List<ProductSet>();
        }

        public bool Check(Recipe recipe)
        {
            // Requires at least the listed count of each ingredient in stock; a recipe with no
            // ingredients always passes.
            return recipe.ProductSets.All(productSet => Count(productSet.ProductName) >= productSet.Count);
        }

        public int Count(string productName)
        {
            return GetProductSet(productName).Count;
        }

        public void Get(ProductSet productSet)
        {
            var savedProductSet = GetProductSet(productSet.ProductName);
            if (savedProductSet.Count < productSet.Count)
            {
                // On a shortage it throws before changing anything.
                throw new MelranexException(LogMessages.NotEnoughMaterials + productSet);
            }
            savedProductSet.Count -= productSet.Count;
        }

        public void Save(ProductSet productSet)
        {
            GetProductSet(productSet.ProductName).Count += productSet.Count;
        }

        public List<ProductSet> ShowAll()
        {
            // Returns the internal list itself, so callers see later changes, and their edits
            // change the store.
            return _productSets;
        }

        private ProductSet GetProductSet(string productName)
        {
            var productSet = _productSets.FirstOrDefault(ps => ps.ProductName == productName);
            if (productSet != null)
            {
                return productSet;
            }

            var result = new ProductSet(productName, 0);
            _productSets.Add(result);
            DiversityChanged?.Invoke(this, null);
            return result;
        }
    }
}
