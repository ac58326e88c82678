/*
 * Tests for the log form, server pinging, the JSON helpers, killing processes by name and the
 * application path. Static state such as the OnRoundTrip event, temporary executables and running
 * processes is set up and then removed in finally blocks, so a failing assertion does not affect
 * other tests. The process tests run copies of /bin/sleep under unique names, so only those copies
 * can match a kill by name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace VELRALIX.Tests
{
    public class Tests
    {
        [Fact]
        public void LogPutsEveryLineAfterALineBreakFromAnyThread()
        {
            LogForm form = null;
            // The test thread calls the form through Invoke only after Shown fires; the 30-second
            // wait makes the test fail rather than hang if the form never appears.
            var shown = new ManualResetEventSlim();
            var ui = new Thread(() =>
            {
                form = new LogForm();
                form.log("own thread");
                form.Shown += (sender, e) => shown.Set();
                Application.Run(form);
            });
            // The form runs its message loop on its own thread, which must be single-threaded
            // apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.Wait(30000));

            form.log("other thread");
            // Lines is read on the form's UI thread through Invoke.
            var lines = (string[])form.Invoke((Func<string[]>)(() => form.logEdit.Lines));
            // Closing the form on its UI thread ends Application.Run, which lets Join return.
            form.Invoke((MethodInvoker)form.Close);
            ui.Join();

            // The first line is empty because text that starts with a line break splits into an
            // empty line followed by the logged lines.
            Assert.Equal(new[] { "", "own thread", "other thread" }, lines);
        }

        [Fact]
        public async Task ComplexPingReportsEachServerOnceBeforeItCompletes()
        {
            // ConcurrentBag is used because the handler may be called from more than one thread.
            var trips = new ConcurrentBag<int>();
            RoundTripAvailableHandler handler = (sender, idx, roundTrip) =>
            {
                Assert.True(roundTrip >= 0);
                trips.Add(idx);
            };
            ServersRoundTrip.OnRoundTrip += handler;
            try
            {
                await ServersRoundTrip.ComplexPing(new List<string> { "127.0.0.1", "localhost" });
            }
            finally
            {
                // OnRoundTrip is static, so the handler is removed to keep it from running during
                // other tests.
                ServersRoundTrip.OnRoundTrip -= handler;
            }

            var reported = trips.ToArray();
            Array.Sort(reported);
            // Sorting ignores the order of the reports, and matching exactly { 0, 1 } rules out a
            // repeated index, which would leave three entries.
            Assert.Equal(new[] { 0, 1 }, reported);
        }

        public class Sample
        {
            public string Name;
            public int Count;
            public List<double> Values;
        }

        [Fact]
        public void JsonRoundTripKeepsEveryField()
        {
            // The embedded quotes and the negative value check escaping and signs in the JSON
            // text.
            var sample = new Sample { Name = "ping \"x\"", Count = 3, Values = new List<double> { 1.5, -2 } };

            var back = Utils.JsonToObject<Sample>(Utils.ObjectToJson(sample));

            Assert.Equal(sample.Name, back.Name);
            Assert.Equal(sample.Count, back.Count);
            Assert.Equal(sample.Values, back.Values);
        }

        static Process StartSleeper(string fileName)
        {
            var path = Path.Combine(Path.GetTempPath(), fileName);
            // Passing true overwrites a leftover copy with the same name instead of throwing.
            File.Copy("/bin/sleep", path, true);
            return Process.Start(path, "60");
        }

        static void End(Process process)
        {
            if (!process.HasExited)
            {
                process.Kill();
            }
            File.Delete(process.StartInfo.FileName);
        }

        static string UniqueName()
        {
            // A new GUID makes the name unique, for example "vx" followed by 10 hex digits, so it
            // matches no other running process.
            return "vx" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        [Fact]
        public async Task KillProcessEndsOnlyProcessesOfThatName()
        {
            var name = UniqueName();
            var sleeper = StartSleeper(name);
            var other = StartSleeper(UniqueName());
            try
            {
                Utils.KillProcessSync(name);
                Assert.True(sleeper.WaitForExit(10000));

                sleeper = StartSleeper(name);
                await Utils.KillProcess(name);
                Assert.True(sleeper.WaitForExit(10000));

                // Names that match no running process must complete without error and must leave
                // the other sleeper running.
                await Utils.KillProcess(UniqueName());
                Utils.KillProcessSync(UniqueName());
                Assert.False(other.HasExited);
            }
            finally
            {
                End(other);
                End(sleeper);
            }
        }

        [Fact]
        public async Task KillProcessByFilenameMatchesTheCaseExactly()
        {
            // The "Vx" prefix adds capitals, so the lowercased name differs from the real one.
            var name = "Vx" + UniqueName();
            var sleeper = StartSleeper(name);
            try
            {
                await Utils.KillProcessByFilename(name.ToLowerInvariant());
                Assert.False(sleeper.WaitForExit(500));

                await Utils.KillProcessByFilename(name);
                Assert.True(sleeper.WaitForExit(10000));
            }
            finally
            {
                End(sleeper);
            }
        }

        [Fact]
        public void AppPathIsTheExecutablesFolderWithoutTrailingSeparator()
        {
            var path = Utils.AppPath();

            Assert.True(Directory.Exists(path));
            Assert.Equal(Path.GetDirectoryName(Application.ExecutablePath), path);
            // For an executable in /app/bin, the expected result is "/app/bin" and not
            // "/app/bin/".
            Assert.False(path.EndsWith(Path.DirectorySeparatorChar.ToString()));
        }
    }
}
