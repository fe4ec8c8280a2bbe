/*
 * Shows one opponent's name and product once at setup, then redraws last-month profit and money
 * every frame, and replaces the money text with a bankrupt label once the opponent goes bankrupt.
 */
using BusinessLogic.Opponents;
using UnityEngine;

namespace Assets.Scripts
{
    public class OpponentVM : MonoBehaviour
    {
        private Opponent _opponent;

        public void Initialize(Opponent opponent)
        {
            _opponent = opponent;
            Utils.SetDeepChildText(gameObject, "NameText", _opponent.Name);
            Utils.SetDeepChildText(gameObject, "ProductionText", "Makes:" + _opponent.Recipe.ResultProductSet.ProductName);
        }

        void Update()
        {
            // Update can run before Initialize, and without this guard the property reads below
            // would hit a null opponent.
            if (_opponent == null) return;

            Utils.SetDeepChildText(gameObject, "PrevMounthProfitText", "Last mounth profit: " + Sign(_opponent.PrevMounthProfit) + _opponent.PrevMounthProfit.ToString("F"));
            if (!_opponent.Bankrupt)
            {
                Utils.SetDeepChildText(gameObject, "MoneyText",
                    "Money: " + Sign(_opponent.Money) + _opponent.Money.ToString("F"));
            }
            else
            {
                Utils.SetDeepChildText(gameObject, "MoneyText", "BANKRUPT!");
            }
        }

        private static string Sign(decimal number)
        {
            // Only positive values get a plus, since negatives already get a minus from ToString
            // and zero shows no sign.
            return number > 0 ? "+" : string.Empty;
        }
    }
}
