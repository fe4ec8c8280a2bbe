/*
 * Window for one machine's production. It lists the machine's recipes alphabetically, and each
 * recipe can place orders into the machine's order keeper. It also keeps a list of current orders,
 * which is rebuilt whenever that keeper raises Changed.
 */
using System;
using System.Linq;
using Assets.Scripts.Guild;
using BusinessLogic;
using BusinessLogic.Machines;
using BusinessLogic.Orders;
using UnityEngine;


public class ProductionWindowVM : MonoBehaviour
{
    private Machine _machine;

    public void Initialize(Machine machine)
    {
        // Unsubscribing from the previous machine's keeper stops that machine's changes from
        // rebuilding this window after it switches machines.
        if (_machine != null)
        {
            _machine.OrdersKeeper.Changed -= OrdersKeeperChanged;
        }

        _machine = machine;
        // _machine must be assigned before this call, because RefreshOrders reads it.
        RefreshOrders();
        _machine.OrdersKeeper.Changed += OrdersKeeperChanged;

        var recipesList = Assets.Scripts.Utils.FindDeepChild(transform, "RecipesList").GetComponent<ListController>();
        recipesList.Clear();
        var orderedRecipes = machine.Recipes.OrderBy(p => p.ResultProductSet.ProductName);
        foreach (var recipe in orderedRecipes)
        {
            var recipeItem = recipesList.AddItem().GetComponent<RecipeItemVM>();
            recipeItem.Initialize(recipe, _machine.OrdersKeeper);
        }
        recipesList.UpdateLayout();
    }

    private void OrdersKeeperChanged(object sender, EventArgs args)
    {
        RefreshOrders();
    }

    private void RefreshOrders()
    {
        var currentOrdersList = Assets.Scripts.Utils.FindDeepChild(transform, "CurrentOrdersList")
            .GetComponent<ListController>();
        currentOrdersList.Clear();
        // Fixed orders are listed before infinite ones, in the order GetFixedBeforeInfinite
        // returns them.
        foreach (var order in _machine.OrdersKeeper.GetFixedBeforeInfinite())
        {
            var orderItem = currentOrdersList.AddItem().GetComponent<ProductionOrderVM>();
            orderItem.Initialize(order);
        }
        currentOrdersList.UpdateLayout();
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
