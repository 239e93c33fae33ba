using Acme.AbTest;
using Acme.Analytics;
using Zenject;

namespace Installers
{
    /// <summary>
    /// Binds the services that the scene's installers and objects inject.
    /// </summary>
    public class ProjectInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<AbTestManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<AnalyticsManager>().AsSingle();
        }
    }
}
