/*
 * Binds one row of the credits list to a Credit. Initialize stores the credit and three commands
 * taken from the Commander, fills the labels, and then makes the credit's Changed callback refresh
 * this row. Because Changed is assigned with = rather than +=, it replaces any earlier handler on
 * that credit, and only the row bound last receives updates. Click hands the same credit and
 * commands to the single early-payment window in the scene and shows it.
 */
using BusinessLogic.Commands;
using BusinessLogic.Credits;
using Assets.Scripts;
using UnityEngine;

namespace Assets.Scripts
{
    public class CreditItemVM : MonoBehaviour
    {
        private CloseCreditCommand _closeCreditCommand;
        private Credit _credit;
        private ExtraPayCreditCommand _extraPayCommand;
        CalculateCreditEndDateCommand _calculateCreditEndDateCommand;

        public void Click()
        {
            // Finds the first such window in the scene, so every row shares one window and
            // re-initializes it.
            var window = FindObjectOfType<EarlyCreditPaymentWindowVM>();
            window.Initialize(_credit, _closeCreditCommand, _extraPayCommand);
            window.GetComponent<ClosableWindow>().Show();
        }

        public void Initialize(Credit credit, Commander commander)
        {
            _credit = credit;
            _closeCreditCommand = commander.CloseCreditCommand;
            _extraPayCommand = commander.ExtraPayCreditCommand;
            _calculateCreditEndDateCommand = commander.CalculateCreditEndDateCommand;
            // Labels are filled once here, before the Changed callback is set, so the row is
            // populated even if the credit never changes.
            Refresh();
            _credit.Changed = (sender, args) =>
                                  {
                                      Refresh();
                                  };
        }

        private void Refresh()
        {
            // The "N" format prints group separators and two decimals in the current culture. The
            // end date comes from running CalculateCreditEndDateCommand each time the row
            // refreshes.
            Utils.SetDeepChildText(
                gameObject,
                "RestText",
                "Rest: " + _credit.RestValue.ToString("N") + BusinessLogic.Names.Currency);
            Utils.SetDeepChildText(
                gameObject,
                "MounthlyPaymentText",
                "Mounthly: " + _credit.MounthPayment.ToString("N") + BusinessLogic.Names.Currency);
            Utils.SetDeepChildText(
                gameObject,
                "EndDateText",
                "End date: " + _calculateCreditEndDateCommand.Execute(_credit));
            Utils.SetDeepChildText(
                gameObject,
                "RateText",
                "Rate: " + _credit.Ratio + "%");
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
}
