/*
 * Sends a store receipt as a JSON POST to the URL in ValidatorSettingsDataBase and hands the
 * parsed ResponseJson to the caller's callback. The URL is read at each call, and the callback
 * runs when the request's operation completes.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace Acme.Market
{
    public interface IValidationProvider
    {
        void Validate(string receipt, Action<ResponseJson> onComplete);
    }

    /// <summary>
    /// Has the validation server check a store receipt. An answer that does not come reads as
    /// not valid.
    /// </summary>
    public class ValidationProvider : IValidationProvider
    {
        private readonly ValidatorSettingsDataBase _settings;

        public ValidationProvider(ValidatorSettingsDataBase settings)
        {
            _settings = settings;
        }

        public void Validate(string receipt, Action<ResponseJson> onComplete)
        {
            var request = UnityWebRequest.Post(_settings.Url, receipt, "application/json");
            request.SendWebRequest().completed += operation =>
            {
                onComplete(request.result == UnityWebRequest.Result.Success
                    ? JsonUtility.FromJson<ResponseJson>(request.downloadHandler.text)
                    : new ResponseJson());
                // Disposed inside the handler, only after its body was read.
                request.Dispose();
            };
        }
    }
}
