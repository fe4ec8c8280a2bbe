/*
 * Form for taking a credit. Initialize finds the sum field, the months spin box, the rate and
 * payment texts and the buttons, then sets a 20% rate and 12 months and computes the payment.
 * UpdateMounthPay recalculates the payment and enables the get button only when the sum parses.
 * GetIt builds a credit from the same inputs, hands it to the manager and hides the window.
 */
using BusinessLogic.Credits;
using UnityEngine;
using UnityEngine.UI;

public class NewCreditWindowVM : MonoBehaviour
{
    private CreditManager _creditManager;
    private Button _getItButton;
    private Text _mounthPayText;
    private Assets.Scripts.SpinBox _numberOfMounthsSpinbox;
    private Text _rateText;
    private InputField _sumOfCreditInput;

    public void GetIt()
    {
        // decimal.Parse throws on unparsable text, so GetIt relies on UpdateMounthPay having
        // disabled the button for such input.
        var sum = decimal.Parse(_sumOfCreditInput.text);
        var rate = GetRate();
        _creditManager.AddCredit(new Credit(sum, rate, _numberOfMounthsSpinbox.Value));
        GetComponent<ClosableWindow>().Hide();
    }

    public void Initialize(CreditManager creditManager, bool canBeClosed = true)
    {
        var closeButton = Assets.Scripts.Utils.FindDeepChild(transform, "CloseButton").GetComponent<Button>();
        // When canBeClosed is false the close button is disabled, which leaves GetIt as this
        // window's own way of closing.
        closeButton.interactable = canBeClosed;
        
        _sumOfCreditInput = Assets.Scripts.Utils.FindDeepChild(transform, "SumInputField").GetComponent<InputField>();
        _numberOfMounthsSpinbox = Assets.Scripts.Utils.FindDeepChild(transform, "NumberOfMounthsSpinBox").GetComponent<Assets.Scripts.SpinBox>();
        _numberOfMounthsSpinbox.Initialize();
        _rateText = Assets.Scripts.Utils.FindDeepChild(transform, "RateText").GetComponent<Text>();
        _mounthPayText = Assets.Scripts.Utils.FindDeepChild(transform, "MounthPayText").GetComponent<Text>();
        _getItButton = Assets.Scripts.Utils.FindDeepChild(transform, "GetItButton").GetComponent<Button>();
        _creditManager = creditManager;

        _rateText.text = "20%";
        _numberOfMounthsSpinbox.Value = 12;
        UpdateMounthPay();
    }

    public void UpdateMounthPay()
    {
        decimal sum;
        if (!decimal.TryParse(_sumOfCreditInput.text, out sum))
        {
            BadInput();
            return;
        }
        var rate = GetRate();

        // The payment formula lives in Credit, which by default gets the parsed sum, a rate of 20
        // and 12 months.
        var mounthPayment = Credit.CalculateMounthPayment(sum, rate, _numberOfMounthsSpinbox.Value);
        _mounthPayText.text = mounthPayment.ToString("N");
        _getItButton.interactable = true;

    }

    private void BadInput()
    {
        _mounthPayText.text = "-";
        _getItButton.interactable = false;
    }

    private decimal GetRate()
    {
        // Strips the percent sign from the displayed text, so "20%" becomes 20, and the rate is
        // passed on as a whole percentage rather than 0.20.
        return decimal.Parse(_rateText.text.Replace("%", string.Empty));
    }

    // Use this for initialization
    void Start()
    {

    }
}
