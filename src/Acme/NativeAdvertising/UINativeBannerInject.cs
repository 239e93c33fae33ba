using Acme.Analytics;
using UnityEngine;
using Zenject;

namespace Acme.NativeAdvertising
{
    public class UINativeBannerInject : MonoBehaviour
    {
        /// <summary>
        /// The banner prefab that NativePrefabInstaller binds.
        /// </summary>
        [Inject] private UINativeBanner _banner;
        [Inject] private AnalyticsManager _analytics;
        private UINativeBanner _bannerInstanced;

        /// <summary>
        /// Places a copy of the injected banner prefab under this object while it is enabled and an
        /// ad is available.
        /// </summary>
        private void OnEnable()
        {
            if (NativeAdvertise.IsAvailable)
            {
                _bannerInstanced = Instantiate(_banner, transform, false);
                _bannerInstanced.transform.localPosition = Vector3.zero;
                // The prefab's root must be a RectTransform for this cast to work. Zero offsets
                // make the copy's edges sit on its anchors.
                var rectTransform = (RectTransform) _bannerInstanced.transform;
                rectTransform.offsetMax = Vector2.zero;
                rectTransform.offsetMin = Vector2.zero;
            }
        }

        private void OnDisable()
        {
            // The Unity bool check is false once the copy has been destroyed, for example by its
            // own OnFailed.
            if (_bannerInstanced)
            {
                Destroy(_bannerInstanced.gameObject);
            }
        }
    }
}
