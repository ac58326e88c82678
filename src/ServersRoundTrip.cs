/*
 * Pings a list of hosts in parallel and reports each successful round-trip time through a static
 * event, tagged with the host's index in the list.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;

namespace VELRALIX
{
    /// <summary>
    /// idx is the host's position in the list; roundTrip is in milliseconds.
    /// </summary>
    public delegate void RoundTripAvailableHandler(object sender, int idx, int roundTrip);
    public static class ServersRoundTrip
    {
        
        public static async Task ComplexPing(List<string> serverList)
        {

            await Task.Factory.StartNew(() =>
            {
                var tasks = new Task[serverList.Count];

                for (int i = 0; i < serverList.Count; i++)
                {
                    var server = serverList[i];
                    // Copies the loop index so each task reports its own position, not the final
                    // value of i.
                    var idx = i;
                    tasks[i] = Task.Run(() =>
                    {
                        using (Ping p = new Ping())
                        {
                            const string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                            byte[] buffer = Encoding.ASCII.GetBytes(data);
                            const int timeout = 10000;
                            var options = new PingOptions(64, true);

                            var reply = p.Send(server, timeout, buffer, options);

                            if (reply.Status == IPStatus.Success)
                            {

                                // Raised on a pool thread with a null sender; failed pings raise
                                // nothing, so handlers can get fewer calls than hosts.
                                OnRoundTrip?.Invoke(null, idx, (int)reply.RoundtripTime);
                            }
                        }
                    });
                }

                // Blocks the outer task until every ping finishes, so awaiting ComplexPing waits
                // for all replies.
                Task.WaitAll(tasks);
            });
        }
        public static event RoundTripAvailableHandler OnRoundTrip;
       
    }

}
