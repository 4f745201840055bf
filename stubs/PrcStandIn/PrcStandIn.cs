// Stand-in for the PRC device (Portable Repeater Controller): not the device, only enough of it
// for PRC Manager to run against. It holds every item of the link's wire format (see SerialComms.cs
// in src/), writes its report once a second and applies every ID=VALUE line it receives.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace prcManager.Stubs
{
    public class PrcStandIn
    {
        private SortedDictionary<int, String> items = new SortedDictionary<int, String>();
        private SerialPort port;
        private Timer timer;
        private String received = "";

        /// <summary>
        /// Starts from values that are valid for PRC Manager's lists: 1-based items at 1, PC
        /// configuration allowed and serial commands on.
        /// </summary>
        public PrcStandIn()
        {
            String[] calls = { "PA3XYZ", "PA3XYZ/P", "PA3XYZ/M", "PI1ABC", "PI2ABC" };
            for (int id = 1; id <= 5; ++id)
                items[id] = calls[id - 1];
            foreach (int id in new int[] { 10, 20, 30, 40, 42, 44, 45, 46, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63,
                                           71, 72, 73, 81, 82, 91, 92, 93, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117 })
                items[id] = "0";
            foreach (int id in new int[] { 11, 12, 13, 14, 15, 21, 22, 23, 24, 31, 32, 41, 43, 47, 48, 74, 75, 80, 83, 102 })
                items[id] = "1";
            items[70] = "20";
            items[100] = "125";
            items[101] = "10";
        }

        /// <summary>
        /// The item's value as the stand-in holds it now.
        /// </summary>
        public String this[int id]
        {
            get { lock (items) return items[id]; }
        }

        public void Start(String portName)
        {
            port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
            port.NewLine = "\r\n";
            port.DataReceived += DataReceived;
            port.Open();
            timer = new Timer(Report, null, 0, 1000);
        }

        public void Stop()
        {
            lock (items)
            {
                timer.Dispose();
                port.Close();
            }
        }

        private void Report(object state)
        {
            lock (items)
            {
                if (port.IsOpen == false)
                    return;
                foreach (KeyValuePair<int, String> item in items)
                    port.WriteLine(item.Key + "=" + item.Value);
            }
        }

        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            lock (items)
            {
                if (port.IsOpen == false)
                    return;
                received += port.ReadExisting();
                int end;
                while ((end = received.IndexOf('\n')) >= 0)
                {
                    Apply(received.Substring(0, end).Split('=', 2));
                    received = received.Substring(end + 1);
                }
            }
        }

        private void Apply(String[] parts)
        {
            int id, value;
            if (parts.Length != 2 || Int32.TryParse(parts[0], out id) == false)
                return;
            if (id == 50 || id == 51)
            {
                // The PC sends 50 as 1 for blocked and 51 as 0 for disabled; both set bit 0.
                if (Int32.TryParse(parts[1], out value) == false)
                    return;
                int bit = (id == 50 ? value : 1 - value) & 0x01;
                items[id] = ((Int32.Parse(items[id]) & 0xFE) | bit).ToString();
            }
            else
                items[id] = parts[1].Trim();
        }

        public static void Main(String[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: PrcStandIn PORT");
                return;
            }
            PrcStandIn prc = new PrcStandIn();
            prc.Start(args[0]);
            Console.WriteLine("PRC stand-in on " + args[0] + ". Press Enter to stop.");
            Console.ReadLine();
            prc.Stop();
        }
    }
}
