/*
 * Displays one purchasable recipe with its machine names, laboriousness and price. The buy button
 * is enabled each frame only while the buy command reports it can run, and buying executes the
 * command by product name and removes this entry.
 */
using BusinessLogic;
using BusinessLogic.Commands;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class RecipeMarketPositionVM : MonoBehaviour
    {
        private Button _buyButton;
        private BuyRecipeCommand _buyRecipeCommand;
        private RecipeMarketPosition _recipePosition;

        public void Buy()
        {
            _buyRecipeCommand.Execute(_recipePosition.Recipe.ResultProductSet.ProductName);
            // Removes the bought entry from the list right after the command runs.
            Destroy(gameObject);
        }

        internal void Initialize(RecipeMarketPosition recipePosition, BuyRecipeCommand buyRecipeCommand)
        {
            _recipePosition = recipePosition;
            _buyRecipeCommand = buyRecipeCommand;
            var recipeItem = transform.GetComponentInChildren<RecipeItemVM>();
            recipeItem.Initialize(recipePosition.Recipe);
            Utils.SetDeepChildText(gameObject, "WorkplaceText", _recipePosition.Recipe.MachineNamesToString());
            Utils.SetDeepChildText(gameObject, "LaboriousnessText",
                "Laboriousness: " + _recipePosition.Recipe.Laboriousness);
            // Transform.Find searches direct children only, unlike the deep lookups used for the
            // texts.
            _buyButton = transform.Find("BuyButton").GetComponent<Button>();
            _buyButton.GetComponentInChildren<Text>().text = _recipePosition.Price + Names.Currency;
        }

        void Update()
        {
            // _buyButton is assigned last in Initialize, so a non-null value here means the
            // command and position are set as well.
            if (_buyButton != null)
            {
                _buyButton.interactable = _buyRecipeCommand.CanExecute(_recipePosition.Recipe.ResultProductSet.ProductName);
            }
        }
    }
}
