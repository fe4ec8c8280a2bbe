/*
 * Lists every credit held by a CreditManager and shows the sum of their MounthPayment values.
 * Initialize sets the manager's CreditsChanged callback with =, which replaces any previous
 * handler. It then caches the total label and builds the list. Each rebuild clears the list, adds
 * and binds one CreditItemVM row per credit, forces a layout pass, and recomputes the total.
 */
using BusinessLogic.Commands;
using BusinessLogic.Credits;
using Assets.Scripts;
using Assets.Scripts.Guild;
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class CreditsWindowVM : MonoBehaviour
    {
        private Commander _commander;
        private CreditManager _creditManager;
        private Text _mounthlyPaymentText;

        public void AddCredit()
        {
            var window = FindObjectOfType<NewCreditWindowVM>();
            // Passes true, whereas GameManager passes false when it opens the new-credit window it
            // cannot close.
            window.Initialize(_creditManager, true);
            window.GetComponent<ClosableWindow>().Show();
        }

        public void Initialize(CreditManager creditManager, Commander commander)
        {
            _creditManager = creditManager;
            _creditManager.CreditsChanged = (sender, args) =>
                                            {
                                                RefreshCredits();
                                            };
            _commander = commander;
            _mounthlyPaymentText = Utils.FindDeepChild(transform, "MounthlyText").GetComponent<Text>();
            RefreshCredits();
        }

        private void RefreshCredits()
        {
            // Looked up on every refresh, not cached.
            var listController = Utils.FindDeepChild(transform, "CreditsList").GetComponent<ListController>();
            listController.Clear();

            foreach (var credit in _creditManager.Credits)
            {
                var item = listController.AddItem();
                var itemVM = item.GetComponent<CreditItemVM>();
                itemVM.Initialize(credit, _commander);
            }

            listController.UpdateLayout();

            // With no credits the sum is 0, so the label shows 0.00 followed by the currency.
            _mounthlyPaymentText.text = _creditManager.Credits.Sum(c => c.MounthPayment).ToString("N") + BusinessLogic.Names.Currency;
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
