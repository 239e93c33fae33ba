using System;

namespace Acme.Market
{
    /// <summary>
    /// The validation server's answer on a receipt.
    /// </summary>
    [Serializable]
    public class ResponseJson
    {
        public bool Valid;
    }
}
