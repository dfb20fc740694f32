// Stand-in for the outside licence library: Validate always refuses.
using System;

namespace RR.ProdLicense.Rules
{
    #region KeyManager

    public class KeyManager
    {
        public int SoftwareID;
        public string SoftwareKey;

        public bool Validate(string connectionString, ref DateTime expirationDate, ref Byte edition, ref Byte type, ref int machines)
        {
            return false;
        }
    }

    #endregion
}
