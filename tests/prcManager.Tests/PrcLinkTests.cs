/*
 * Runs one connection through its states against PrcStandIn: waiting, receiving the report,
 * writing user changes until the report echoes them, timing out, and disconnecting. Each test
 * instance works in its own temporary folder. The constructor starts socat and waits until both
 * terminal links exist. Dispose closes the program's port, kills socat and deletes the folder.
 * Waits poll because both the reports and the writes are driven by once-a-second timers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using prcManager.Stubs;
using Xunit;

namespace prcManager.Tests
{
    /// <summary>
    /// The PRC link through a real serial port: socat links two pseudo-terminals, the PRC stand-in
    /// runs on one end and the program's own models on the other.
    /// </summary>
    public class PrcLinkTests : IDisposable
    {
        /// <summary>
        /// A unique folder per instance keeps repeated or parallel runs from sharing link paths.
        /// </summary>
        private String folder = Path.Combine(Path.GetTempPath(), "prc-" + Guid.NewGuid().ToString("N"));
        private Process socat;
        private DataManager dm = SerialComms.JoinModels();

        public PrcLinkTests()
        {
            Directory.CreateDirectory(folder);
            // Raw mode with echo off passes characters through unchanged, so each side reads only
            // the other's lines.
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + Path.Combine(folder, "prc") + " pty,raw,echo=0,link=" + Path.Combine(folder, "pc"));
            // socat creates the links in the background, and opening a port before its link exists
            // would fail.
            WaitFor(() => File.Exists(Path.Combine(folder, "prc")) && File.Exists(Path.Combine(folder, "pc")));
        }

        public void Dispose()
        {
            dm.sc.CloseCommsToPrc();
            Process.GetProcessById(socat.Id).Kill();
            socat.WaitForExit();
            Directory.Delete(folder, true);
        }

        private static void WaitFor(Func<Boolean> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (condition() == false)
            {
                // Polls every 50 ms and fails the test after 20 seconds instead of hanging.
                Assert.True(watch.Elapsed.TotalSeconds < 20, "condition not met in time");
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void ShowsThePrcsValuesWritesChangesAndTimesOut()
        {
            dm.SelectedSerialPort = Path.Combine(folder, "pc");
            dm.BtnComConnect.Execute(null);
            // Connect is disabled as soon as the port opens, before any data arrives.
            Assert.False(dm.BtnComConnect.CanExecute(null));
            dm.BtnCall2.Execute(null);                  // a call edit begun while the link waits for data
            PrcStandIn prc = new PrcStandIn();
            prc.Start(Path.Combine(folder, "prc"));

            // Voltage comes from item 100 and Call5 from item 5, so both being set shows a report
            // has been read.
            WaitFor(() => dm.sc.CommState == SerialDataState.ReceivingData && dm.RptVoltageText != "?" && dm.Call5 == "PI2ABC");
            Assert.Equal("Save", dm.Call2ButtonText);   // kept when data starts to arrive
            // PrcStandIn starts item 12 at 1, which shows as index 0.
            WaitFor(() => dm.Cfg12CallToneIndex == 0 && dm.CfgItemsEnabled);
            Assert.Equal("PA3XYZ", dm.Call1);
            // Item 100 is 125 tenths, that is 12.5 V. It is formatted with the current culture's
            // N1 so the expectation matches in any locale.
            Assert.Equal(12.5.ToString("N1") + " V", dm.RptVoltageText);
            Assert.Equal("TX", dm.RptTxText);
            Assert.Equal("PC CMD active", dm.CmdStatusText);

            // Index 3 is stored as 4, as prc[12] == "4" confirms. Both changes stay pending and
            // are written every second while data arrives.
            dm.Cfg12CallToneIndex = 3;
            dm.BtnCall1.Execute(null);
            dm.Call1 = "PA0TST";
            dm.BtnCall1.Execute(null);
            WaitFor(() => prc[12] == "4" && prc[1] == "PA0TST");
            // The pending flags clear only after the report carries the new values back.
            WaitFor(() => dm.cd.AnyChangedItem() == false && dm.Cfg12CallToneIndex == 3 && dm.Call1 == "PA0TST");

            // With no lines for three seconds, the next tick sets TimeOut.
            prc.Stop();
            WaitFor(() => dm.sc.CommState == SerialDataState.TimeOut);
            Assert.Equal("?", dm.RptVoltageText);
            Assert.False(dm.CfgItemsEnabled);
            Assert.Equal("Edit", dm.Call2ButtonText);   // dropped when the link times out

            dm.Cfg13CallIntervalIndex = 9;              // left pending while the PRC is silent
            // Disconnecting drops the pending item 13.
            dm.BtnComDisconnect.Execute(null);
            Assert.Equal(SerialDataState.NotConnected, dm.sc.CommState);
            Assert.Equal("Not connected", dm.ComStatusText);
            Assert.False(dm.cd.AnyChangedItem());
        }

        [Fact]
        public void ConnectWithoutAPortStaysNotConnected()
        {
            // No port was chosen, so opening fails and the status text gives the reason.
            dm.BtnComConnect.Execute(null);
            Assert.Equal(SerialDataState.NotConnected, dm.sc.CommState);
            Assert.StartsWith("Cannot open port", dm.ComStatusText);
            Assert.True(dm.BtnComConnect.CanExecute(null));
        }
    }
}
