/*
 * A UI banner that shows one native ad. NativePrefabInstaller binds the banner prefab for
 * injection. At Start the banner asks NativeAdvertise for an ad and runs its Load coroutine, which
 * sends the text to SetData and the image to SetTexture. A failure destroys the banner. Showing
 * the image reports visibility, and a pointer press reports a click.
 */
using Acme.NativeAdvertising;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using Debug = UnityEngine.Debug;

[CreateAssetMenu(menuName = "Acme/Native", fileName = "NativePrefabInstaller")]
public class NativePrefabInstaller : ScriptableObjectInstaller<NativePrefabInstaller>
{
    [SerializeField] private UINativeBanner _banner;
    public override void InstallBindings()
    {
        Container.Bind<UINativeBanner>().FromInstance(_banner);
    }
}

namespace Acme.NativeAdvertising
{
    public class UINativeBanner : MonoBehaviour, IPointerDownHandler
    {
        [SerializeField] private RawImage _image;
        [SerializeField] private Text _title;
        [SerializeField] private Text _description;

        private NativeAdvertise _advertise;

        void Start()
        {
            // When the SDK was never initialized, Get calls OnFailed, which destroys this object,
            // and then throws.
            _advertise = NativeAdvertise.Get(SetData, SetTexture, OnFailed);
            StartCoroutine(_advertise.Load());
        }

        private void SetData(NativeAdvertiseData data)
        {
            _title.text = data.Title;
            _description.text = data.Description;
        }

        private void SetTexture(Texture2D texture)
        {
            _image.texture = texture;
            _image.enabled = true;
            // Reported only after the image appears. NativeAdvertise passes it on once per ad, and
            // only in Android builds.
            ItVisible();
        }

        public void ItVisible()
        {
            _advertise.ItVisible();
        }

        private void OnFailed()
        {
            DestroyImmediate(gameObject);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _advertise.Click();
        }
    }
}
