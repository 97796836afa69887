/*
 * Development helpers that each act on the local machine or a named Windows service: writing an
 * object as XML to a fixed file, running an external program to completion, and starting a
 * service. They share no state and each call stands alone, blocking until its work is done, except
 * that StartService only issues the start request.
 */
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using System.ServiceProcess;

namespace Zaldazo.Utilities
{
    // ONLY FOR DEBUGGING OR DEVELOPMENT ONLY!!!
    class DebugHelper
    {
        public static void XmlSerializeObject(object o)
        {
            // The file at this fixed path is overwritten on each call rather than appended to.
            StreamWriter wr = new StreamWriter(@"c:\debugTest.xml", false);
            XmlSerializer ser = new XmlSerializer(o.GetType());
            ser.Serialize(wr, o);
            wr.Close();
        }

        /// <summary>
        /// Runs the program directly with no shell, no window and no captured output, blocks until
        /// it exits and returns its exit code.
        /// </summary>
        public static int InvokeProcess(string program, string arguments)
        {
            int exitCode;
            Process myProcess = null;

            myProcess = new Process();
            myProcess.StartInfo.FileName = program;
            myProcess.StartInfo.Arguments = arguments;
            myProcess.StartInfo.UseShellExecute = false;
            myProcess.StartInfo.RedirectStandardOutput = false;
            myProcess.StartInfo.CreateNoWindow = true;

            myProcess.Start();
            myProcess.WaitForExit();
            exitCode = myProcess.ExitCode;

            myProcess.Close();
            myProcess.Dispose();
            myProcess = null;

            return exitCode;

        }

        /// <summary>
        /// If computerName == null, locally starts a service by serviceName,  else tries to start service on a remote machine.
        /// </summary>
        public static void StartService(string serviceName, string computerName = null)
        {
            ServiceController service = null;
            if (computerName != null)
            {
                service = new ServiceController(serviceName, computerName);
            }
            else
            {
                service = new ServiceController(serviceName);
            }
            if (service != null)
            {
                // Refresh re-reads the current status; the service is started only from Stopped,
                // so one that is running, paused or mid-transition is left alone, and Start
                // returns without waiting for Running.
                service.Refresh();
                if (service.Status == ServiceControllerStatus.Stopped)
                    service.Start();
            }
        }
    }
}
