/*
 * Shows a log window and, once it is shown, pings the servers given as command-line arguments,
 * logging each reported round trip as "server: N ms".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELRALIX
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var servers = new List<string>(args);

            LogForm.logform = new LogForm();
            // The handler's idx is a position in the list passed to ComplexPing, so servers[idx]
            // names the measured server.
            ServersRoundTrip.OnRoundTrip += (sender, idx, roundTrip) =>
            {
                LogForm.logform.log(servers[idx] + ": " + roundTrip + " ms");
            };
            LogForm.logform.Shown += (sender, e) => ServersRoundTrip.ComplexPing(servers);

            Application.Run(LogForm.logform);
        }
    }
}
