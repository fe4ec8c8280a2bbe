/*
 * Amount entry for one product. Initialize finds the input field and infinite toggle, sets the
 * product image and name, and resets the controls to 10 and not infinite. Each frame, Update
 * copies the controls into IsInfinite and Amount, and the owning windows poll those values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class OrderProductSetVM : MonoBehaviour
    {
        private InputField _amountInputField;
        private Toggle _infiniteToggle;
        private string _productName;

        /// <summary>
        /// Null when the text is not a valid int. Amount keeps its last value while infinite is on,
        /// because Update returns before parsing.
        /// </summary>
        public int? Amount { get; private set; }

        public bool IsInfinite { get; private set; }

        public void Initialize(string productName)
        {
            _amountInputField = Utils.FindDeepChild(transform, "AmountInputField")
                                        .GetComponent<InputField>();
            _infiniteToggle = Utils.FindDeepChild(transform, "InfiniteToggle")
                                        .GetComponent<Toggle>();
            _productName = productName;
            ProductSpriteMapper.SetSprite(transform, "ProductImage", _productName);
            Utils.SetDeepChildText(gameObject, "ProductNameText", _productName);
            _amountInputField.text = "10";
            _infiniteToggle.isOn = false;
        }

        private void Update()
        {
            // _productName is set only by Initialize, so this skips frames that run before the
            // control lookups exist.
            if (_productName == null) return;
            IsInfinite = _infiniteToggle.isOn;
            if (IsInfinite)
            {
                _amountInputField.interactable = false;
                return;
            }
            _amountInputField.interactable = true;
            int amount;
            // Any int is accepted, including zero or negatives, so "-5" gives -5, while "abc" or
            // empty text gives null.
            if (int.TryParse(_amountInputField.text, out amount))
            {
                Amount = amount;
            }
            else
            {
                Amount = null;
            }
        }
    }
}
