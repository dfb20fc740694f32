using System;

namespace MELDADEX.APP.GateWay.Example
{
    #region Program

    // The host's part: example STEP AMOUNT...
    public static class Program
    {
        public static void Main(string[] args)
        {
            GatewayAccess gateway = new GatewayAccess();
            Console.WriteLine("GetConnectionString: " + gateway.GetConnectionString());
            Console.WriteLine("GetVersion: " + gateway.GetVersion());
            Console.WriteLine("IsRegistered: " + gateway.IsRegistered());
            Console.WriteLine("IsPDATerminalRegistered: " + gateway.IsPDATerminalRegistered());
            Console.WriteLine("GetPicturePath: " + gateway.GetPicturePath());
            Console.WriteLine("GetResourceString(Server): " + gateway.GetResourceString("Server"));
            Console.WriteLine("GetWindows_Settings: " + gateway.GetWindows_Settings());
            gateway.LoadConfiguration(args[0]);
            for (int i = 1; i < args.Length; i++)
            {
                Console.WriteLine("finalCalculatedAmount(" + args[i] + "): " + gateway.finalCalculatedAmount(decimal.Parse(args[i]), false));
            }
            gateway.ShowAbout("Gateway example");
        }
    }

    #endregion
}
