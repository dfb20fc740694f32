/*
 * Checks gateway results against rrapp.config, the assembly version, resources, the current
 * culture and a rounding step. xUnit builds a fresh instance per test, so each test has its own
 * gateway. The two tests that touch global state restore the culture or close the window
 * themselves.
 */
using System.Globalization;
using System.Windows.Forms;
using Xunit;

namespace MELDADEX.APP.GateWay.Tests
{
    #region GatewayAccessTests

    public class GatewayAccessTests
    {
        private readonly GatewayAccess _gateway = new GatewayAccess();

        [Fact]
        public void ConfigurationFromRrappConfig()
        {
            Assert.Equal("Pictures", _gateway.GetPicturePath());
            Assert.Equal("Server=127.0.0.1,14330;Database=POS;UID=pos;PWD=pos", _gateway.GetConnectionString());
        }

        [Fact]
        public void VersionIsTheAssemblys()
        {
            Assert.Equal(typeof(GatewayAccess).Assembly.GetName().Version.ToString(), _gateway.GetVersion());
        }

        [Fact]
        public void ResourceStringOrNull()
        {
            Assert.Equal("Server", _gateway.GetResourceString("Server"));
            Assert.Null(_gateway.GetResourceString("NoSuchKey"));
        }

        [Fact]
        public void LoginChecksTheCashiersPassword()
        {
            // A non-ASCII password must match, an unknown cashier number fails, and cashier 3 is
            // accepted with an empty password.
            Assert.True(_gateway.IsValidLogin("2", "Pässwort1"));
            Assert.False(_gateway.IsValidLogin("1", "Secret"));
            Assert.False(_gateway.IsValidLogin("9", "secret"));
            Assert.True(_gateway.IsValidLogin("3", ""));
        }

        [Fact]
        public void LicenceChecksRefuse()
        {
            Assert.False(_gateway.IsRegistered());
            Assert.False(_gateway.IsPDATerminalRegistered());
        }

        [Fact]
        public void RoundsToTheStep()
        {
            _gateway.LoadConfiguration("0.05");
            // 1.025 is exactly 20.5 steps of 0.05 and rounds away from zero to 1.05. The negative
            // case mirrors it to -1.05, and rounding up lifts 1.01 to 1.05.
            Assert.Equal(1.05m, _gateway.finalCalculatedAmount(1.025m, false));
            Assert.Equal(1.00m, _gateway.finalCalculatedAmount(1.02m, false));
            Assert.Equal(1.05m, _gateway.finalCalculatedAmount(1.03m, false));
            Assert.Equal(-1.05m, _gateway.finalCalculatedAmount(-1.025m, false));
            Assert.Equal(1.05m, _gateway.finalCalculatedAmount(1.01m, true));
        }

        [Fact]
        public void WindowsSettingsGivesDecimalDigits()
        {
            CultureInfo saved = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                // The result is currency decimal digits, then number decimal digits, joined by a
                // semicolon; the invariant culture has 2 for both.
                Assert.Equal("2;2", _gateway.GetWindows_Settings());
                CultureInfo.CurrentCulture = new CultureInfo("en-US") { NumberFormat = { CurrencyDecimalDigits = 0, NumberDecimalDigits = 3 } };
                Assert.Equal("0;3", _gateway.GetWindows_Settings());
            }
            finally
            {
                // Restoring the culture keeps later tests on this thread unaffected.
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Fact]
        public void ShowAboutOpensTheBox()
        {
            string title = null;
            Timer timer = new Timer { Interval = 100 };
            // ShowAbout blocks until its window closes, so this tick runs inside its message loop
            // after 100 ms, records the first open form's title and closes it.
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                title = Application.OpenForms[0].Text;
                Application.OpenForms[0].Close();
            };
            timer.Start();
            _gateway.ShowAbout("Till");
            Assert.Equal("Till", title);
        }
    }

    #endregion
}
