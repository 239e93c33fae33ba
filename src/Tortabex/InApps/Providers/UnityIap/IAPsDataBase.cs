using UnityEngine;

namespace Tortabex.InApps.Providers.UnityIap
{
    /// <summary>
    /// Store asset that the market installers bind; nothing reads it.
    /// </summary>
    [CreateAssetMenu(menuName = "Tortabex/InApps/IAPs Data Base", fileName = "IAPsDataBase")]
    public class IAPsDataBase : ScriptableObject
    {
    }
}
