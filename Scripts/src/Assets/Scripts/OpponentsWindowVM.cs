/*
 * Rebuilds the opponent list by clearing its children, then adding one prefab panel per opponent
 * under the list and handing that opponent to the panel.
 */
using System.Linq;
using BusinessLogic.Opponents;
using UnityEngine;

namespace Assets.Scripts
{
    public class OpponentsWindowVM : MonoBehaviour
    {
        public GameObject OpponentList;
        public GameObject OpponentPanelPrefab;
        private Opponent[] _opponents;

        public void Initialize(Opponent[] opponents)
        {
            _opponents = opponents;

            foreach (Transform child in OpponentList.transform)
            {
                Destroy(child.gameObject);
            }
            // OrderBy on !Bankrupt sorts false before true, so bankrupt opponents come first, and
            // the stable sort keeps input order within each group.
            var orderedOpponents = _opponents.OrderBy(x => !x.Bankrupt).ToArray();
            foreach (var opponent in orderedOpponents)
            {
                var opponentPanel = Instantiate(OpponentPanelPrefab);
                var opponentVm = opponentPanel.GetComponent<OpponentVM>();
                opponentVm.transform.SetParent(OpponentList.transform);
                opponentVm.Initialize(opponent);
            }
        }
    }
}
