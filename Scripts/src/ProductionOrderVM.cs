/*
 * One row in a machine's order queue. It shows the ordered product's result set plus one sub-view
 * per input set of its recipe, updates the done/total count every frame, and destroys itself once
 * the order finishes. Remove force-closes the order.
 */
using BusinessLogic;
using BusinessLogic.Orders;
using UnityEngine;


public class ProductionOrderVM : MonoBehaviour
{
    public GameObject ProductSetPrefub;
    private Order _order;
    private Recipe _recipe;

    public void Initialize(Order order)
    {
        _order = order;
        // The recipe is looked up by the order's product name, so that name must exist in the
        // repository.
        _recipe = RecipesRepository.Get(order.ProductName);
        var recipeProductSet = GetComponentInChildren<RecipeProductSetVM>();
        recipeProductSet.Initialize(_recipe.ResultProductSet);

        foreach (var productSet in _recipe.ProductSets)
        {
            // Each input set gets its own prefab instance, parented under this row.
            var instance = Instantiate(ProductSetPrefub, transform);
            var vm = instance.GetComponent<RecipeProductSetVM>();
            vm.Initialize(productSet);
        }
    }

    public void Remove()
    {
        _order.ForceClose();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_order == null) return;
        // Counts units done against the initial total, so an initial 5 with 2 left reads 3/5.
        var amountStr = _order.Infinite ? "Amount: Infenitely" : "Amount: " + (_order.InitialCount - _order.Count) + "/" + _order.InitialCount;
        Assets.Scripts.Utils.SetDeepChildText(gameObject, "AmountText", amountStr);
        if (_order.Finished) Destroy(gameObject);
    }
}
