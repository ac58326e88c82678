/*
 * Static helpers for JSON conversion via Newtonsoft.Json, for the executable's directory, and for
 * forced termination of processes matched by process name or by executable file name. The kill
 * helpers run on a task and swallow per-process failures, so a process that cannot be killed is
 * skipped while the rest are still attempted.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace VELRALIX
{
    public static class Utils
    {
        public static string ObjectToJson(object o)
        {
            return JsonConvert.SerializeObject(o);
        }

        /// <summary>
        /// Name is matched without extension, as Process.GetProcessesByName expects, e.g. "notepad"
        /// rather than "notepad.exe".
        /// </summary>
        public static async Task KillProcess(string name)
        {
            await Task.Factory.StartNew(() =>
            {
               var processes = Process.GetProcessesByName(name);

                if (processes != null)
                {
                    foreach (Process process in processes)
                    {
                        try
                        {
                            process.Kill();
                        }
                        catch(Exception e)
                        {

                        }
                    }
                }
            });
        }

        /// <summary>
        /// Same matching as KillProcess, but blocks the caller until every kill has been attempted.
        /// </summary>
        public static void KillProcessSync(string name)
        {
           Task.Factory.StartNew(() =>
            {
                var processes = Process.GetProcessesByName(name);

                if (processes != null)
                {
                    foreach (Process process in processes)
                    {
                        try
                        {
                            process.Kill();
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }
            }).Wait() ;
        }
        public static async Task KillProcessByFilename(string fileName)
        {

            await Task.Factory.StartNew(() =>
            {
                // Where is lazy, so each module is read while foreach walks the sequence; reading
                // MainModule can throw for processes the caller may not inspect, and those count
                // as no match.
                var processes = Process.GetProcesses()
                .Where(d =>
                {
                    try
                    {
                        // Compares only the file name, case-sensitively, so "App.exe" does not
                        // match "app.exe".
                        return Path.GetFileName(d.MainModule.FileName) == fileName;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                });

                if(processes!=null)
                {
                    foreach(Process process in processes)
                    {
                        try
                        {
                            process.Kill();
                        }
                        catch(Exception e)
                        {

                        }
                    }
                }
            });
        }
        public static string AppPath()
        {
            // Directory of the running executable, without a trailing separator.
            return Path.GetDirectoryName(Application.ExecutablePath);
        }

        public static T JsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
