using UnityEngine;

namespace Acme.Market
{
    /// <summary>
    /// Asset holding the address of the receipt-validation server.
    /// </summary>
    [CreateAssetMenu(menuName = "Acme/Market/Validator Settings", fileName = "ValidatorSettings")]
    public class ValidatorSettingsDataBase : ScriptableObject
    {
        [SerializeField] private string _url;

        public string Url => _url;
    }
}
