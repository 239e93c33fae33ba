/*
 * A Zenject installer for localization. It declares the language-changed signal and binds the
 * PlainLocalizationData that the A/B test manager picks from _data, the Languages array of the
 * asset it returns, and the language groups. It also binds PlainLocalizationProvider,
 * LanguageDetector and LocalizationManager as singletons under their interfaces and their own
 * types.
 */
using Acme.AbTest;
using Acme.Localization.Controllers;
using Acme.Localization.Enums;
using Acme.Localization.Signals;
using UnityEngine;
using Zenject;

namespace Acme.Localization
{
    public class LocalizationInstaller: MonoInstaller
    {
        [Inject] private AbTestManager _abTest;
        
        [Header("Settings")]
        [SerializeField] private PlainLocalizationData[] _data;
        [SerializeField] private LanguageGroups _groups;
        
        public override void InstallBindings()
        {
            InstallSignals();
            Container.BindInstance(_abTest.GetGroupData(_data));
            Container.BindInstance(_abTest.GetGroupData(_data).Languages);
            Container.BindInstance(_groups);
            Container.BindInterfacesAndSelfTo<PlainLocalizationProvider>().AsSingle();
            Container.BindInterfacesAndSelfTo<LanguageDetector>().AsSingle();
            Container.BindInterfacesAndSelfTo<LocalizationManager>().AsSingle();
        }
        
        private void InstallSignals()
        {
            Container.DeclareSignal<LocalizationSignal.OnLanguageChanged>();
        }
    }
}
