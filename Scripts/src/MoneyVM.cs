using BusinessLogic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's money on the Text component on the same object.
/// </summary>
public class MoneyVM : MonoBehaviour
{
    private Text _moneyText;
    private Player _player;

    public void Initialize(Player player)
    {
        _player = player;
        _moneyText = GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Update can run before Initialize, so nothing is drawn until a player is set.
        if (_player == null) return;

        _moneyText.text = _player.Money.ToString("F") + Names.Currency;
    }
}
