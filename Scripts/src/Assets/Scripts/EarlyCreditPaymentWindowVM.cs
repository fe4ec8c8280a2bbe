/*
 * Handles early repayment of a single credit. Initialize stores the credit and its commands, shows
 * the remaining sum and MounthPayment, caches the controls, and previews the result. Each frame,
 * Update enables Pay only when the input parses and ExtraPayCreditCommand allows it, and enables
 * Close through CloseCreditCommand. Start sets the window's Closed callback to null _credit, which
 * makes Update skip until the window is initialized again. That assignment replaces any handler
 * already on Closed.
 */
using BusinessLogic.Commands;
using BusinessLogic.Credits;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class EarlyCreditPaymentWindowVM : MonoBehaviour
    {
        private Button _closeCreditButton;
        private CloseCreditCommand _closeCreditCommand;
        private Credit _credit;
        private ExtraPayCreditCommand _extraPayCommand;
        private Text _newMounthPayText;
        private Button _payButton;
        private InputField _paymentInputField;

        public void CloseCredit()
        {
            _closeCreditCommand.Execute(_credit);
            // Hiding raises Closed, which clears _credit.
            GetComponent<ClosableWindow>().Hide();
        }

        public void Initialize(Credit credit, CloseCreditCommand closeCreditCommand, ExtraPayCreditCommand extraPayCreditCommand)
        {
            _credit = credit;
            _closeCreditCommand = closeCreditCommand;
            _extraPayCommand = extraPayCreditCommand;
            InitializeCreditInfo();
        }

        private void InitializeCreditInfo()
        {
            Utils.SetDeepChildText(gameObject, "RestSumText", _credit.RestValue.ToString("N") + BusinessLogic.Names.Currency);
            Utils.SetDeepChildText(gameObject, "MounthPayText", _credit.MounthPayment.ToString("N") + BusinessLogic.Names.Currency);
            _newMounthPayText = Utils.FindDeepChild(transform, "NewMounthPayText").GetComponent<Text>();
            _paymentInputField = Utils.FindDeepChild(transform, "PaymentInputField").GetComponent<InputField>();
            _payButton = Utils.FindDeepChild(transform, "PayButton").GetComponent<Button>();
            _closeCreditButton = Utils.FindDeepChild(transform, "CloseCreditButton").GetComponent<Button>();
            Refresh();
        }

        public void Pay()
        {
            // decimal.Parse throws on text that does not parse, but Update keeps Pay disabled in
            // that case.
            _extraPayCommand.Execute(_credit, decimal.Parse(_paymentInputField.text));
            // Re-reads the credit so the labels and the preview reflect the payment just made.
            InitializeCreditInfo();
        }

        public void Refresh()
        {
            decimal payment;
            // Parsing follows the current culture. Empty or non-numeric text shows "-" instead of
            // a preview.
            if (!decimal.TryParse(_paymentInputField.text, out payment))
            {
                _newMounthPayText.text = "-";
                return;
            }

            var result = _credit.CalculateNewMounthPay(payment);
            _newMounthPayText.text =  result.ToString("N") + BusinessLogic.Names.Currency;
        }

        private void Update()
        {
            if (_credit == null)
            {
                return;
            }

            decimal payment;
            if (decimal.TryParse(_paymentInputField.text, out payment))
            {
                _payButton.interactable = _extraPayCommand.CanExecute(_credit, payment);
            }
            else
            {
                _payButton.interactable = false;
            }

            _closeCreditButton.interactable = _closeCreditCommand.CanExecute(_credit);
        }

        private void Start()
        {
            GetComponent<ClosableWindow>().Closed = (sender, args) => _credit = null;
        }
    }

}
