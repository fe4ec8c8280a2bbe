/*
 * Shows a buy or sell order's product, direction and progress every frame, lets the player
 * force-close the order, and destroys its own row once the order reports it is finished.
 */
using BusinessLogic.Orders;
using UnityEngine;


namespace Assets.Scripts
{
    public class SaleOrderVM : MonoBehaviour
    {
        private SaleOrder _saleOrder;

        public void Initialize(SaleOrder order)
        {
            _saleOrder = order;
            ProductSpriteMapper.SetSprite(transform, "ImageItem", _saleOrder.ProductName);
        }

        public void Remove()
        {
            _saleOrder.ForceClose();
        }

        // Update is called once per frame
        void Update()
        {
            if (_saleOrder == null) return;
            Utils.SetDeepChildText(gameObject, "NameText", _saleOrder.ProductName);
            var statusStr = _saleOrder.Buying ? "Status: Buy" : "Status: Sell";
            Utils.SetDeepChildText(gameObject, "StatusText", statusStr);
            // Shows units done out of the initial total, so an initial 10 with 3 left reads 7/10.
            var amountStr = _saleOrder.Infinite ? "Amount: Infenitely" : "Amount: " + (_saleOrder.InitialCount - _saleOrder.Count) + "/" + _saleOrder.InitialCount;
            Utils.SetDeepChildText(gameObject, "AmountText", amountStr);
            // The row removes itself only when the order reports Finished, whatever finished it.
            if (_saleOrder.Finished) Destroy(gameObject);
        }
    }
}
