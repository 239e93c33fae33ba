/*
 * A Zenject installer that creates and initializes the shared native ad SDK while bindings
 * install; it binds nothing.
 */
using Zenject;

namespace Acme.NativeAdvertising.Installer
{
    public class NativeInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            NativeAdvertise.Initialize();
        }
    }
}
