/*
 * Sets a progress rectangle's width to a fraction of its container's width and keeps its height.
 * StartProgress or SetProgress stores the origin value, which the decrease and expire variants use
 * as the denominator.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class ProgressBar : MonoBehaviour
    {
        public RectTransform RectTransformContainer;
        public RectTransform RectTransformProgress;
        private float _originValue;

        public void SetDecreaseProgress(float value)
        {
            // With origin 10 and value 4, this gives 1 - 0.4 = 0.6 of the container width.
            var ratio = 1f - value / _originValue;
            UpdateWidth(ratio);
        }

        public void SetExpireProgress(float value)
        {
            var ratio = value / _originValue;
            UpdateWidth(ratio);
        }

        public void SetIncreaseProgress(float endValue, float currentValue)
        {
            UpdateWidth(currentValue / endValue);
        }

        public void SetProgress(float originValue, float currentValue)
        {
            _originValue = originValue;
            SetDecreaseProgress(currentValue);
        }

        public void StartProgress(float originValue)
        {
            _originValue = originValue;
            // Starts the bar at zero width, so it stays empty until a set method resizes it.
            RectTransformProgress.sizeDelta = new Vector2(0, RectTransformProgress.rect.height);
        }

        private void UpdateWidth(float ratio)
        {
            var width = RectTransformContainer.rect.width * ratio;
            RectTransformProgress.sizeDelta = new Vector2(width, RectTransformProgress.rect.height);
        }
    }
}
