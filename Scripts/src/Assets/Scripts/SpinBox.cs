using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    /// <summary>
    /// A whole number of at least 1, shown in the child text and changed by two arrow buttons.
    /// </summary>
    public class SpinBox : MonoBehaviour
    {
        private int _value;
        private Text _valueText;

        public int Value
        {
            get { return _value; }
            set
            {
                _value = value;
                _valueText.text = _value.ToString();
            }
        }

        public void Decrease()
        {
            if (Value > 1)
            {
                Value--;
            }
        }

        public void Increase()
        {
            Value++;
        }

        public void Initialize()
        {
            _valueText = Utils.FindDeepComponent<Text>(transform);
            Value = 1;
        }
    }
}
