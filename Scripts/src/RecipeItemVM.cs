/*
 * Shows a recipe as its result set followed by one sub-view per input set. On click, it opens the
 * scene's order window for this recipe and order keeper.
 */
using BusinessLogic;
using BusinessLogic.Orders;
using UnityEngine;

public class RecipeItemVM : MonoBehaviour
{
    public GameObject ProductSetPrefub;
    private OrderKeeper _ordersKeeper;
    private Recipe _recipe;

    public void Click()
    {
        // Reuses the first active order window in the scene and re-initializes it on each click.
        var window = FindObjectOfType<Assets.Scripts.OrderProductSetWindowVM>();
        window.Initialize(_recipe, _ordersKeeper);
        var closable = window.GetComponentInChildren<ClosableWindow>();
        closable.Show();
    }

    /// <summary>
    /// RecipeMarketPositionVM calls this without a keeper, and a click then passes a null keeper on
    /// to the order window.
    /// </summary>
    public void Initialize(Recipe recipe, OrderKeeper ordersKeeper = null)
    {
        _recipe = recipe;
        _ordersKeeper = ordersKeeper;
        var recipeProductSet = GetComponentInChildren<RecipeProductSetVM>();
        recipeProductSet.Initialize(recipe.ResultProductSet);

        foreach (var productSet in recipe.ProductSets)
        {
            var instance = Instantiate(ProductSetPrefub, transform);
            var vm = instance.GetComponent<RecipeProductSetVM>();
            vm.Initialize(productSet);
        }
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
