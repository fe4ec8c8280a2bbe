/*
 * Dialog for ordering a recipe's product. Initialize binds the recipe, the order keeper, the
 * embedded amount control and the OK button. Update enables OK only while the amount is infinite
 * or parses. OkClick then adds an infinite or fixed order for the product to the keeper and hides
 * the window.
 */
using UnityEngine;
using UnityEngine.UI;
using BusinessLogic.Orders;

namespace Assets.Scripts
{
    public class OrderProductSetWindowVM : MonoBehaviour
    {
        private Button _okButton;
        private OrderKeeper _orderKeeper;
        private OrderProductSetVM _orderProductSet;
        private BusinessLogic.Recipe _recipe;

        public void Initialize(BusinessLogic.Recipe recipe, OrderKeeper orderKeeper)
        {
            _recipe = recipe;
            _orderKeeper = orderKeeper;
            _orderProductSet = Utils.FindDeepComponent<OrderProductSetVM>(transform);
            _orderProductSet.Initialize(recipe.ResultProductSet.ProductName);
            _okButton = Utils.FindDeepChild(transform, "OkButton")
                                        .GetComponent<Button>();
        }

        public void OkClick()
        {
            // Amount.Value in the fixed branch throws if Amount is null, and Update guards against
            // that by keeping OK disabled.
            if (_orderProductSet.IsInfinite)
            {
                _orderKeeper.AddInfiniteOrder(_recipe.ResultProductSet.ProductName);
            }
            else
            {
                _orderKeeper.AddOrder(_recipe.ResultProductSet.ProductName,
                    _orderProductSet.Amount.Value);
            }
            GetComponent<ClosableWindow>().Hide();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // Waits for Initialize, because the OK button and the amount control are found only
            // there.
            if (_orderProductSet == null) return;
            _okButton.interactable = _orderProductSet.IsInfinite || _orderProductSet.Amount.HasValue;
        }
    }
}
