/*
 * Describes one production step: the result set, the ingredient sets, the allowed machines and the
 * laboriousness. GetBasicIngredients walks the ingredients recursively through RecipesRepository.
 * It treats any name without a recipe as a raw material and returns raw amounts per single unit of
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic
{
    public class Recipe
    {
        public Recipe(string name, int count, float laboriousness)
        {
            ProductSets = new List<ProductSet>();
            ResultProductSet = new ProductSet(name, count);
            MachineNames = new HashSet<string>();
            Laboriousness = laboriousness;
        }

        public float Laboriousness { get; }
        public HashSet<string> MachineNames { get; }
        public List<ProductSet> ProductSets { get; }
        public ProductSet ResultProductSet { get; }

        public void AddIngredient(string productName, int count)
        {
            ProductSets.Add(new ProductSet(productName, count));
        }

        public Recipe Copy()
        {
            // New lists are built, but the ingredient ProductSet objects are added by reference,
            // so changing an ingredient's Count in a copy also changes it in the original.
            var recipe = new Recipe(ResultProductSet.ProductName, ResultProductSet.Count, Laboriousness);
            foreach (var productSet in ProductSets)
            {
                recipe.ProductSets.Add(productSet);
            }
            foreach (var item in MachineNames)
            {
                recipe.MachineNames.Add(item);
            }
            return recipe;
        }

        public string IngredientsToString()
        {
            // Each entry goes on its own tab-indented line after the header.
            return ProductSets.Aggregate("Ingredients:", (current, productSet) => current + "\n\t" + productSet.ToString());
        }

        public string MachineNamesToString()
        {
            return MachineNames.Aggregate("Workplace:", (current, machineName) => current + "\n\t" + machineName);
        }

        /// <summary>
        /// Example for Pallet (5 Board and 30 Nail, makes 1): Board needs 1 Wood per 5 boards, so
        /// 0.2 each, and Nail needs 1 Iron per 10 nails, so 0.1 each. The result is Wood 5*0.2 = 1
        /// and Iron 30*0.1 = 3.
        /// </summary>
        public static Dictionary<string, decimal> GetBasicIngredients(Recipe recipe)
        {
            var result = new Dictionary<string, decimal>();

            foreach (var productSet in recipe.ProductSets)
            {
                var ingredient = RecipesRepository.Get(productSet.ProductName);
                if (ingredient == null)
                {
                    if (!result.ContainsKey(productSet.ProductName))
                    {
                        result.Add(productSet.ProductName, 0);
                    }
                    // Dividing by the result count makes the amounts per unit; the decimal cast
                    // keeps 1/5 from truncating to 0.
                    result[productSet.ProductName] += (decimal)productSet.Count / recipe.ResultProductSet.Count;
                }
                else
                {
                    foreach (var item in GetBasicIngredients(ingredient))
                    {
                        if (!result.ContainsKey(item.Key))
                        {
                            result.Add(item.Key, 0);
                        }
                        result[item.Key] += productSet.Count * item.Value / recipe.ResultProductSet.Count;
                    }

                }
            }
            return result;
        }
    }
}
