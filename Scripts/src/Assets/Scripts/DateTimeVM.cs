/*
 * Shows the TimeManager's current time string in this object's Text each frame, and does nothing
 * until Initialize supplies the manager.
 */
using Assets.Scripts;
using BusinessLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class DateTimeVM : MonoBehaviour
    {
        private Text _textTime;
        private TimeManager _timeManager;

        public void Initialize(TimeManager timeManager)
        {
            _timeManager = timeManager;
            _textTime = GetComponent<Text>();
        }

        private void Update()
        {
            if (_timeManager != null)
            {
                _textTime.text = _timeManager.GetCurrentTimeString();
            }
        }
    }
}
