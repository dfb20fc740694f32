/*
 * Exposes a COM-visible gateway that lets late-bound clients read the database connection string,
 * check licenses and cashier logins, fetch localized text, the picture path and regional digit
 * settings, and round cash amounts. Settings come from one configuration object that is read on
 * first use and then reused by every accessor on the instance. Cash rounding keeps its rounding
 * object as instance state, so LoadConfiguration must run on the same instance before
 * finalCalculatedAmount.
 */
using System;
using System.Data;
using Microsoft.Win32;
using MELDADEX.APP.Admin.Core;
using MELDADEX.APP.Resources;
using MELDADEX.APP.Core;
using MELDADEX.POP.BO;
using RR.ProdLicense.Rules;
using System.Data.SqlClient;
using System.Globalization;

namespace MELDADEX.APP.GateWay
{
    #region IGateway

    /// <summary>
    /// Dispatch-only COM interface; clients that bind by this GUID or by these DISPIDs stop
    /// resolving members if either changes.
    /// </summary>
    [System.Runtime.InteropServices.Guid("B7BC1273-8753-40C0-860C-98338C52E3FA")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IGateway
    {
        #region Interface Methods

       [System.Runtime.InteropServices.DispId(1)]
       string  GetConnectionString();

        [System.Runtime.InteropServices.DispId(2)]
       bool  IsValidLogin(string UserName,string password);

        [System.Runtime.InteropServices.DispId(3)]
       void ShowAbout(string AppTitle);

        [System.Runtime.InteropServices.DispId(4)]
        string GetVersion();

        [System.Runtime.InteropServices.DispId(5)]
        string GetResourceString(string key);

        [System.Runtime.InteropServices.DispId(6)]
        string GetPicturePath();


        [System.Runtime.InteropServices.DispId(7)]
        bool IsRegistered();

        [System.Runtime.InteropServices.DispId(8)]
        void LoadConfiguration(string sval);

        [System.Runtime.InteropServices.DispId(9)]
        decimal finalCalculatedAmount(decimal cVal, bool Calc);

        [System.Runtime.InteropServices.DispId(28)]
        string GetWindows_Settings();
        #endregion

    }

    #endregion

    #region GatewayAccess

    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach only the IGateway members under this ProgId,
    /// so public methods outside the interface, such as IsPDATerminalRegistered, are callable only
    /// from .NET code.
    /// </summary>
    [System.Runtime.InteropServices.Guid("0EE0D85F-8792-4350-A446-9DB2C23D218A")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("RMHAPP.Gateway")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class GatewayAccess : IGateway
    {
        #region IGateway Members

        public string GetConnectionString()
        {
            return Config.Database.ConnectionString;

        }

        /// <summary>
        /// Cached configuration, filled lazily by Config and null until its first access.
        /// </summary>
        private rrappConfiguration _config;
        /// <summary>
        /// Rounding rules set by LoadConfiguration; null until that call.
        /// </summary>
        private RRound _RRound;

        private rrappConfiguration Config
        {
            get
            {
                // The configuration is read once per instance, and later calls reuse the cached
                // object, so settings saved after that read are not seen by this instance.
                if (_config == null) _config = ConfigurationManagement.Read();
                return _config;
            }
        }

        public string GetVersion()
        {
            return SharedData.Version;
        }

        public bool IsRegistered()
        {
            try
            {
                #region Check if all machines are registerd

                //Instantiate key manager obj
                KeyManager registrationManager = new KeyManager();

                //To get MELDADEX License fill with RMHlicense ID and key
                registrationManager.SoftwareID = 30425;
                registrationManager.SoftwareKey = "<software-key>";
                // An empty connection string counts as unregistered without calling the validator.
                string connectionString = GetConnectionString();
                if (string.IsNullOrEmpty(connectionString)) return false;
                // These ref values receive license details from Validate but are discarded; only
                // the boolean result is returned.
                DateTime expirationDate = DateTime.Now;
                Byte edition = 0;
                Byte type = 0;
                int machines = 0;
                return registrationManager.Validate(connectionString,
                    ref expirationDate,
                    ref edition,
                    ref type,
                    ref machines);

                #endregion
            }

            catch
            {
                // Any exception during the check, including a failure to read the configuration
                // inside GetConnectionString, is reported as not registered rather than
                // propagated.
                return false;
            }

        }

        /// <summary>
        /// Runs the same check as IsRegistered, but with a separate software ID and key.
        /// </summary>
        public bool IsPDATerminalRegistered()
        {
            try
            {
                #region Check if all machines are registerd
                //Instantiate key manager obj
                KeyManager registrationManager = new KeyManager();

                //To get MELDADEX License fill with RMHlicense ID and key
                registrationManager.SoftwareID = 30431;
                registrationManager.SoftwareKey = "<pda-software-key>";
                string connectionString = GetConnectionString();
                if (string.IsNullOrEmpty(connectionString)) return false;
                DateTime expirationDate = DateTime.Now;
                Byte edition = 0;
                Byte type = 0;
                int machines = 0;
                return registrationManager.Validate(connectionString,
                    ref expirationDate,
                    ref edition,
                    ref type,
                    ref machines);

                #endregion
            }

            catch
            {
                return false;
            }

        }

        public void ShowAbout(string AppTitle)
        {
            
            // Passes the configured server and database names, together with the caller's title,
            // to the shared About helper.
            ApplicationHelper.HelpAbout(Config.Database.Server, Config.Database.Name, AppTitle);
        }

        public string GetPicturePath()
        {
            return Config.Register.StorePicture;
        }

        /// <summary>
        /// Looks up the cashier whose Number equals UserName, decrypts that cashier's stored
        /// password and compares it with the supplied one.
        /// </summary>
        public bool IsValidLogin(string UserName, string password)
        {
            using (SqlConnection Conn = new SqlConnection(GetConnectionString()))
            {
                DataSet ds = new DataSet();
                SqlDataAdapter Sqld = new SqlDataAdapter();
                SqlCommand Sqlc = Conn.CreateCommand();
                // UserName is passed as a parameter value rather than spliced into the SQL text.
                Sqlc.CommandText = "SELECT ID,Password from Cashier where Number=@UserName";
                Sqlc.Parameters.AddWithValue("@UserName", UserName);
                Sqld.SelectCommand = Sqlc;
                Sqld.Fill(ds);
                Conn.Close();
                string strPassword = "";
                // If several cashiers share the same Number, only the first returned row is used.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    strPassword = Convert.ToString(ds.Tables[0].Rows[0]["PASSWORD"]);
                }
                else
                {
                    return false; // not authorised User
                }
                string decryptPassword = Cryptographer.Decrypt(strPassword);

                // When both the stored and the entered password are null or empty, the login
                // succeeds; otherwise the match is ordinal, so case and every character must agree
                // exactly.
                return (string.IsNullOrEmpty(password) && string.IsNullOrEmpty(strPassword)) || password.Equals(decryptPassword, StringComparison.Ordinal);
            }

        }


        #endregion

        public string GetWindows_Settings()
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            // Returns currency digits, then number digits, separated by a semicolon; for a culture
            // using two of each, the result is "2;2".
            return ci.NumberFormat.CurrencyDecimalDigits + ";" + ci.NumberFormat.NumberDecimalDigits;
        }


        public string GetResourceString(string key)
        {
            return ResAppText.Text(key);
        }

        #region Cash Rounding

        public void LoadConfiguration(string sval)
        {
            // Each call replaces the previous rounding object, so the last configuration loaded
            // wins.
            _RRound = new RRound();
            _RRound.Load(sval);

        }


        /// <summary>
        /// Throws if LoadConfiguration has not run on this instance, because _RRound is still null.
        /// </summary>
        public decimal finalCalculatedAmount(decimal cVal, bool Calc)
        {
            // Processes pending Windows messages on the calling thread before rounding.
            System.Windows.Forms.Application.DoEvents();

            return _RRound.Calculate(cVal, Calc);

        }



        #endregion



    }

    #endregion
}
