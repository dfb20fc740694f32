/*
 * Looks up localized strings by key in this assembly's ResAppText resources for the current UI
 * culture, returning null when a key is missing.
 */
using System.Resources;

namespace MELDADEX.APP.Resources
{
    #region ResAppText

    public static class ResAppText
    {
        private static readonly ResourceManager Manager = new ResourceManager("MELDADEX.APP.GateWay.ResAppText", typeof(ResAppText).Assembly);

        public static string Text(string key)
        {
            return Manager.GetString(key);
        }
    }

    #endregion
}
