// The link between PRC Manager and the PRC over a serial port.
//
// Wire format: 9600 baud, 8N1, ASCII lines "ID=VALUE" ending in CR LF, the id = value pairs of the
// configuration file (spaces around both are trimmed).
//   PRC to PC, a report about once a second, one line per item:
//     1..5 call texts; 10..93 configuration values as ConfigData stores them (50 and 51 as the
//     blocked and disabled bit fields, 83 serial commands on/off); 100 voltage in tenths of a
//     volt; 101 firmware version in tenths; 102 PC configuration allowed; 103 configuration by
//     the PRC's buttons active; 104 DTMF configuration active; 105 low battery; 106 1750 Hz;
//     107 CTCSS; 108 squelch open; 109 TX time-out; 110 TX; 111 CW being sent (0 none, 1 call,
//     2 beacon, 3 roger); 112 sub Rx DTMF overload, 113 its level in %; 114 main Rx DTMF overload,
//     115 its level; 116 main Rx CTCSS overload, 117 its level. Flags are 0 or 1.
//   PC to PRC: each pending configuration item as ID=VALUE (50: 1 blocked; 51: 0 disabled; the
//     PRC applies these to bit 0 of its bit field).
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace prcManager
{
    /// <summary>
    /// SerialComms class
    /// opens the serial port to the PRC, hands the PRC's reports to DataManager and writes the
    /// pending items of ConfigData into the PRC.
    /// </summary>
    public class SerialComms
    {
        private ConfigData cd;
        private DataManager dm;
        private String portName = "";
        private SerialPort port;
        private Timer timer;
        private String received = "";               // characters of a line not yet complete
        private DateTime lastLineTime;
        private object commLock = new object();

        public SerialDataState CommState { get; private set; } = SerialDataState.NotConnected;

        /// <summary>
        /// Creates the program's models and joins them: the DataManager, its ConfigData and this
        /// link share one another, and the port chosen in the window reaches the link. The program
        /// and the tests both start here.
        /// </summary>
        public static DataManager JoinModels()
        {
            ConfigData cd = new ConfigData();
            SerialComms sc = new SerialComms();
            DataManager dm = new DataManager();
            dm.ConnectToModels(cd, sc);
            sc.cd = cd;
            sc.dm = dm;
            dm.SelectedSerialPortChanged += (sender, e) => sc.portName = dm.SelectedSerialPort;
            return dm;
        }

        public static IList<String> GetSerialPortNames()
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// Opens the chosen port and waits for the PRC's reports. A port that cannot be opened
        /// leaves the link not connected and says why in ComStatusText.
        /// </summary>
        public void OpenCommsToPrc()
        {
            lock (commLock)
            {
                try
                {
                    port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
                    port.NewLine = "\r\n";
                    port.DataReceived += DataReceived;
                    port.Open();
                }
                catch (Exception ex)
                {
                    port = null;
                    SetState(SerialDataState.NotConnected, "Cannot open port " + portName + ": " + ex.Message);
                    return;
                }
                received = "";
                lastLineTime = DateTime.UtcNow;
                timer = new Timer(TimerTick, null, 1000, 1000);
                SetState(SerialDataState.Idle, portName + ": waiting for data");
            }
        }

        /// <summary>
        /// Closes the port and drops what is still pending, so the next connection starts from the
        /// PRC's own values.
        /// </summary>
        public void CloseCommsToPrc()
        {
            SerialPort closing;
            lock (commLock)
            {
                closing = port;
                port = null;
                if (timer != null)
                    timer.Dispose();
                timer = null;
                cd.ResetAllChangedItems();
                SetState(SerialDataState.NotConnected, "Not connected");
            }
            // Closed outside the lock, so a reader waiting for the lock is not waited for.
            if (closing != null)
                closing.Close();
        }

        private void SetState(SerialDataState state, String text)
        {
            CommState = state;
            dm.ComStatusText = text;
            dm.ConnectionStatusChanged();
        }

        private void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            lock (commLock)
            {
                if (port == null)
                    return;             // closed meanwhile
                received += port.ReadExisting();
                int end;
                while ((end = received.IndexOf('\n')) >= 0)
                {
                    ProcessLine(received.Substring(0, end));
                    received = received.Substring(end + 1);
                }
            }
        }

        /// <summary>
        /// Once a second: the time-out check, and while data arrives the pending items are written.
        /// </summary>
        private void TimerTick(object state)
        {
            lock (commLock)
            {
                if (port == null)
                    return;
                if (CommState != SerialDataState.TimeOut && (DateTime.UtcNow - lastLineTime).TotalSeconds >= 3)
                    SetState(SerialDataState.TimeOut, portName + ": no data from PRC");
                else if (CommState == SerialDataState.ReceivingData && cd.AnyChangedItem())
                {
                    // A sent item stays pending, and is written again, until the PRC's report
                    // answers it.
                    for (int id = cd.NextChangedItem(); id < 100; ++id)
                    {
                        if (cd.ItemChanged(id) == false)
                            continue;
                        if (id <= 5)
                            port.WriteLine(id + "=" + cd.GetCfgTextValueForSendingToPrc(id));
                        else
                            port.WriteLine(id + "=" + cd.GetCfgSettingsValueForSendingToPrc(id));
                    }
                }
            }
        }

        private void ProcessLine(String line)
        {
            lastLineTime = DateTime.UtcNow;
            if (CommState != SerialDataState.ReceivingData)
                SetState(SerialDataState.ReceivingData, portName + ": receiving data");

            String[] parts = line.Split(new char[] { '=' }, 2);
            int id, value = 0;
            if (parts.Length != 2 || Int32.TryParse(parts[0], out id) == false || (id > 5 && Int32.TryParse(parts[1], out value) == false))
                return;
            // The PRC's report answers an item that was sent (ResetTransmission ignores ids past 99).
            cd.ResetTransmission(id);

            switch (id)
            {
                case 1: case 2: case 3: case 4: case 5: dm.SetCfgTextValue(id, parts[1].Trim()); break;
                case 10: dm.SetCfg10CallOnOffValue(value); break;
                case 11: dm.SetCfg11CallValue(value); break;
                case 12: dm.SetCfg12CallToneValue(value); break;
                case 13: dm.SetCfg13CallIntervalValue(value); break;
                case 14: dm.SetCfg14CallSpeedValue(value); break;
                case 15: dm.SetCfg15CallLowLevel(value); break;
                case 20: dm.SetCfg20BeaconOnOffValue(value); break;
                case 21: dm.SetCfg21BeaconCallValue(value); break;
                case 22: dm.SetCfg22BeaconToneValue(value); break;
                case 23: dm.SetCfg23BeaconCallIntervalValue(value); break;
                case 24: dm.SetCfg24BeaconSpeedValue(value); break;
                case 30: dm.SetCfg30RogerOnOffValue(value); break;
                case 31: dm.SetCfg31RogerCharacterValue(value); break;
                case 32: dm.SetCfg32RogerToneValue(value); break;
                case 40: dm.SetCfg401750OnOffValue(value); break;
                case 41: dm.SetCfg41CtcssFrequencyValue(value); break;
                case 42: dm.SetCfg42CtcssRxEnabledValue(value); break;
                case 43: dm.SetCfg43CtcssFrequencyValue(value); break;
                case 44: dm.SetCfg44CtcssTxOnOffValue(value); break;
                case 45: dm.SetCfg45CtcssTxBcnOnOffValue(value); break;
                case 46: dm.SetCfg46TimeOutOnOffValue(value); break;
                case 47: dm.SetCfg47TimeOutValue(value); break;
                case 48: dm.SetCfg48OffDelayValue(value); break;
                case 50: dm.SetBlockedStatusValue(value); break;
                case 51: dm.SetDisabledStatusValue(value); break;
                case 52: dm.SetCfg52DisableHourValue(value); break;
                case 53: dm.SetCfg53DisableMinValue(value); break;
                case 54: dm.SetCfg54EnableHourValue(value); break;
                case 55: dm.SetCfg55EnableMinValue(value); break;
                case 56: dm.SetCfg56ClockHourValue(value); break;
                case 57: dm.SetCfg57ClockMinValue(value); break;
                case 58: dm.SetCfg58DisableTimerValue(value); break;
                case 59: dm.SetCfg59EnableTimerValue(value); break;
                case 60: dm.Setcfg60VolRxMainValue(value); break;
                case 61: dm.Setcfg61VolRxSubValue(value); break;
                case 62: dm.Setcfg62VolMixValue(value); break;
                case 63: dm.Setcfg63VolTxValue(value); break;
                case 70: dm.SetCfg70LowBatteryValuesValue(value); break;
                case 71: dm.SetCfg71LowBatteryActionValue(value); break;
                case 72: dm.SetCfg72LcdBacklightValue(value); break;
                case 73: dm.SetCfg73SquelchValue(value); break;
                case 74: dm.SetCfg74Aux1Value(value); break;
                case 75: dm.SetCfg75Aux2Value(value); break;
                case 80: dm.SetCfg80CmdAddressValue(value); break;
                case 81: dm.SetCfg81CmdRxMainValue(value); break;
                case 82: dm.SetCfg82CmdRxSubValue(value); break;
                case 83: dm.Cfg83SerCommsEnabled = (value != 0); break;
                case 91: dm.SetCfg91TestValueValue(value); break;
                case 92: dm.SetCfg92Aux1OnOffValue(value); break;
                case 93: dm.SetCfg93Aux2OnOffValue(value); break;
                case 100: dm.SetRptVoltageRawValue(value); break;
                case 101: dm.SetRptFirmwareRawValue(value); break;
                case 102: dm.PcConfigAllowed = (value != 0); break;
                case 103: dm.ConfigLocalButtonsActive = (value != 0); break;
                case 104: dm.ConfigDtmfActive = (value != 0); break;
                case 105: dm.RptLowBatStatus = (value != 0); break;
                case 106: dm.Rpt1750Status = (value != 0); break;
                case 107: dm.RptCtcssStatus = (value != 0); break;
                case 108: dm.RptSquelchStatus = (value != 0); break;
                case 109: dm.RptTimeOutStatus = (value != 0); break;
                case 110: dm.RptTxStatus = (value != 0); break;
                case 111: dm.RptTxCwStatus = value; break;
                // Each overload flag comes before its level, whose setter refreshes the text.
                case 112: dm.RptDtmfLevelSubOverload = (value != 0); break;
                case 113: dm.RptSubRxDtmfLevelPercentage = (ushort)value; break;
                case 114: dm.RptDtmfLevelMainOverload = (value != 0); break;
                case 115: dm.RptMainRxDtmfLevelPercentage = (ushort)value; break;
                case 116: dm.RptCtcssLevelMainOverload = (value != 0); break;
                case 117: dm.RptMainRxCtcssLevelPercentage = (ushort)value; break;
                default: break;
            }
        }
    }
}
