/*
 * Dialog for placing market buy or sell orders for one product. Initialize binds a price source
 * and an order keeper and sets up the embedded amount control, and Start finds the two buttons.
 * Each frame, Update shows unit and total prices and enables both buttons when the amount is
 * infinite or parses. Buy and Sell then add an infinite or fixed order to the keeper and hide the
 * window.
 */
using BusinessLogic;
using BusinessLogic.Orders;
using BusinessLogic.Prices;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class SaleOrderWindowVM : MonoBehaviour
    {
        private Button _buyButton;
        private MarketGlass _marketGlass;
        private OrderProductSetVM _orderProductSet;
        private SaleOrderKeeper _saleOrderKeeper;
        private Button _sellButton;

        public void Buy()
        {
            // Amount.Value in the fixed branch throws if the amount text did not parse, and Update
            // disables this button in that case.
            if (_orderProductSet.IsInfinite)
            {
                _saleOrderKeeper.AddInfiniteBuy(_marketGlass.ProductName);
            }
            else
            {
                _saleOrderKeeper.AddFixedBuy(_marketGlass.ProductName,
                    _orderProductSet.Amount.Value);
            }
            Hide();
        }

        public void Initialize(MarketGlass marketGlass, SaleOrderKeeper saleOrderKeeper)
        {
            _marketGlass = marketGlass;
            _saleOrderKeeper = saleOrderKeeper;
            _orderProductSet = Utils.FindDeepComponent<OrderProductSetVM>(transform);
            _orderProductSet.Initialize(_marketGlass.ProductName);
        }

        public void Sell()
        {
            if (_orderProductSet.IsInfinite)
            {
                _saleOrderKeeper.AddInfiniteSell(_marketGlass.ProductName);
            }
            else
            {
                _saleOrderKeeper.AddFixedSell(_marketGlass.ProductName,
                    _orderProductSet.Amount.Value);
            }
            Hide();
        }

        private void Hide()
        {
            var closable = GetComponent<ClosableWindow>();
            closable.Hide();
        }

        // Use this for initialization
        void Start()
        {
            // The buttons are found once at start, apart from Initialize, so reinitializing the
            // window for another product reuses them.
            _buyButton = Utils.FindDeepChild(transform, "BuyButton")
                                        .GetComponent<Button>();
            _sellButton = Utils.FindDeepChild(transform, "SellButton")
                                     .GetComponent<Button>();
        }

        // Update is called once per frame
        void Update()
        {
            if (_marketGlass == null) return;
            // The labels are crossed: the player's buy label shows GetSellPrice and the sell label
            // shows GetBuyPrice.
            Utils.SetDeepChildText(gameObject, "PriceBuyText", _marketGlass.GetSellPrice().ToString("F") + Names.Currency);
            Utils.SetDeepChildText(gameObject, "PriceSellText",
        _marketGlass.GetBuyPrice().ToString("F") + Names.Currency);

            if (_orderProductSet.IsInfinite)
            {
                // An infinite order has no fixed total, so dashes replace both totals.
                Utils.SetDeepChildText(gameObject, "TotalBuyText", "-");
                Utils.SetDeepChildText(gameObject, "TotalSellText", "-");
                _buyButton.interactable = true;
                _sellButton.interactable = true;
            }
            else if (_orderProductSet.Amount.HasValue)
            {
                // Each total is unit price times amount, so a sell price of 2.50 and an amount of
                // 10 show 25.00 under the buy total.
                var sell = (_marketGlass.GetSellPrice() * _orderProductSet.Amount.Value).ToString("F");
                var buy = (_marketGlass.GetBuyPrice() * _orderProductSet.Amount.Value).ToString("F");
                Utils.SetDeepChildText(gameObject, "TotalBuyText", sell + Names.Currency);
                Utils.SetDeepChildText(gameObject, "TotalSellText", buy + Names.Currency);
                _buyButton.interactable = true;
                _sellButton.interactable = true;
            }
            else
            {
                // When the amount does not parse, both buttons are disabled and the totals keep
                // their previous text.
                _buyButton.interactable = false;
                _sellButton.interactable = false;
            }
        }
    }
}
