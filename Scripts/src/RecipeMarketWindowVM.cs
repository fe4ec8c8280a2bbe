/*
 * Fills the recipe market list. It clears the list, adds one position view per market position
 * ordered by product name with every view sharing the same buy command, then refreshes the layout.
 */
using System.Linq;
using BusinessLogic;
using BusinessLogic.Commands;
using UnityEngine;

public class RecipeMarketWindowVM : MonoBehaviour
{
    public void Initialize(RecipeMarket recipeMarket)
    {
        
    }

    public void Initialize(GetRecipeMarketPositionsCommand getRecipeMarketPositionsCommand, BuyRecipeCommand buyRecipeCommand)
    {
        var recipesList = Assets.Scripts.Utils.FindDeepChild(transform, "RecipesList")
            .GetComponent<Assets.Scripts.Guild.ListController>();
        recipesList.Clear();
        var orderedPositions = getRecipeMarketPositionsCommand.Execute().OrderBy(p => p.Recipe.ResultProductSet.ProductName);
        foreach (var position in orderedPositions)
        {
            var recipeMarketPosition = recipesList.AddItem().GetComponent<Assets.Scripts.RecipeMarketPositionVM>();
            recipeMarketPosition.Initialize(position, buyRecipeCommand);
        }
        // The layout is refreshed once after all items are added, not once per item.
        recipesList.UpdateLayout();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
