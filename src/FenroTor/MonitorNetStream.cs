/*
 * Samples total network throughput across all adapters and reports it every half second through
 * NetworkSpeedChanged. The constructor builds received and sent performance counters for each
 * adapter description that getAdapter returns. It then hands both lists to run on a background
 * thread, which loops forever, summing the counters and raising the event. Handlers are therefore
 * called on that background thread, not on the thread that created the monitor.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Timers;
using System.Threading;
using System.Diagnostics;

namespace FenroTor
{
    public class MonitorNetStream
    {
        public event NetworkSpeedChangedEventHandler NetworkSpeedChanged;
        public MonitorNetStream()
        {
            List<PerformanceCounter> receives = new List<PerformanceCounter>();
            List<PerformanceCounter> sends = new List<PerformanceCounter>();
            String[] adapters = getAdapter();
            foreach (string a in adapters)
            {
                try
                {
                    // Parentheses in the adapter description become square brackets to form the
                    // counter instance name. An adapter whose counters throw during construction
                    // is skipped by the empty catch.
                    PerformanceCounter receive = new PerformanceCounter("Network Interface", "Bytes Received/sec", a.Replace('(', '[').Replace(')', ']'), ".");
                    PerformanceCounter sent = new PerformanceCounter("Network Interface", "Bytes Sent/sec", a.Replace('(', '[').Replace(')', ']'), ".");
                    // A rate counter's first NextValue has no earlier sample to compare against,
                    // so this call primes the received counter before the loop reads it.
                    receive.NextValue();
                    receives.Add(receive);
                    sends.Add(sent);
                }
                catch { }
            }
            ParameterizedThreadStart paraStart = new ParameterizedThreadStart(run);
            Thread t = new Thread(paraStart);
            // A background thread, so the endless loop in run does not keep the process alive at
            // exit.
            t.IsBackground = true;
            List<PerformanceCounter>[] p = new List<PerformanceCounter>[2];
            p[0] = receives;
            p[1] = sends;
            t.Start(p);
        }

        public void run(object obj)
        {
            List<PerformanceCounter>[] p = (List<PerformanceCounter>[])obj;
            List<PerformanceCounter> receives = p[0];
            List<PerformanceCounter> sends = p[1];
            while (true)
            {
                long totalReceive = 0;
                long totalSend = 0;
                foreach (PerformanceCounter r in receives)
                {
                    // Each rate is converted to int and then integer-divided by 1000, so 2,999
                    // bytes/s contributes 2. The totals are in thousands of bytes per second.
                    totalReceive += (Convert.ToInt32(r.NextValue()) / 1000);
                }

                foreach (PerformanceCounter s in sends)
                {
                    totalSend += (Convert.ToInt32(s.NextValue()) / 1000);
                }

                if (NetworkSpeedChanged != null)
                {
                    // The send total is passed before the receive total.
                    NetworkSpeedChanged(this, new NetworkSpeedChangedEventArgs(totalSend, totalReceive));
                }
                Thread.Sleep(500);
            }
        }

        public String[] getAdapter()
        {
            NetworkInterface[] adapters=NetworkInterface.GetAllNetworkInterfaces();
            String[] adapterNames = new String[adapters.Length];
            int count=0;
            foreach(NetworkInterface adapter in adapters)
            {
                    adapterNames[count]=adapter.Description;
                    count++;
            }
            return adapterNames;
        }
    }

}
