/*
 * Console harness for the gateway: it prints each query result, using args[0] and args[1] as
 * cashier number and password. It then loads args[2] as the rounding step, prints the rounded
 * value of every further argument and opens the about box. With fewer than three arguments, the
 * indexing throws.
 */
using System;

namespace MELDADEX.APP.GateWay.Example
{
    #region Program

    // The host's part: example NUMBER PASSWORD STEP AMOUNT...
    public static class Program
    {
        public static void Main(string[] args)
        {
            GatewayAccess gateway = new GatewayAccess();
            Console.WriteLine(string.Join(Environment.NewLine,
                "GetConnectionString: " + gateway.GetConnectionString(),
                "IsValidLogin: " + gateway.IsValidLogin(args[0], args[1]),
                "GetVersion: " + gateway.GetVersion(),
                "IsRegistered: " + gateway.IsRegistered(),
                "IsPDATerminalRegistered: " + gateway.IsPDATerminalRegistered(),
                "GetPicturePath: " + gateway.GetPicturePath(),
                "GetResourceString: " + gateway.GetResourceString("Server"),
                "GetWindows_Settings: " + gateway.GetWindows_Settings()));
            gateway.LoadConfiguration(args[2]);
            for (int i = 3; i < args.Length; i++)
            {
                // Amounts are parsed with the current culture, so the decimal separator typed must
                // match the machine's, unlike the step.
                Console.WriteLine("finalCalculatedAmount(" + args[i] + "): " + gateway.finalCalculatedAmount(decimal.Parse(args[i]), false));
            }
            gateway.ShowAbout("Gateway example");
        }
    }

    #endregion
}
