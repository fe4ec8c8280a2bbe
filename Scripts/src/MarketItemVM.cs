/*
 * One market row. It shows the product name and image once and refreshes the sell and buy prices
 * every frame. On click, it re-initializes the first SaleOrderWindowVM found in the scene for this
 * product and shows it.
 */
using BusinessLogic;
using BusinessLogic.Orders;
using BusinessLogic.Prices;
using UnityEngine;

public class MarketItemVM : MonoBehaviour
{
    private MarketGlass _marketGlass;
    private SaleOrderKeeper _saleOrderKeeper;

    public void Click()
    {
        // FindObjectOfType searches active objects only, so the window object has to be active in
        // the scene for this lookup.
        var window = FindObjectOfType<Assets.Scripts.SaleOrderWindowVM>();
        window.Initialize(_marketGlass, _saleOrderKeeper);
        var closable = window.GetComponentInChildren<ClosableWindow>();
        closable.Show();
    }

    public void Initialize(MarketGlass marketGlass, SaleOrderKeeper saleOrderKeeper)
    {
        _marketGlass = marketGlass;
        _saleOrderKeeper = saleOrderKeeper;
        Assets.Scripts.Utils.SetDeepChildText(gameObject, "NameText", marketGlass.ProductName);
        Assets.Scripts.ProductSpriteMapper.SetSprite(transform, "ImageItem", _marketGlass.ProductName);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Update has no null guard, so Initialize must run before the first frame.
        Assets.Scripts.Utils.SetDeepChildText(gameObject, "SellPriceText", "Sell: " + _marketGlass.GetSellPrice().ToString("F") + Names.Currency);
        Assets.Scripts.Utils.SetDeepChildText(gameObject, "BuyPriceText", "Buy: " + _marketGlass.GetBuyPrice().ToString("F") + Names.Currency);
    }
}
