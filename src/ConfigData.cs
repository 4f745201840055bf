/*
 * Holds a device configuration of five text values and ninety integer settings, addressed by
 * numeric id, and tracks which ids still need transmitting. The setters store a value and, when
 * asked, mark its id changed. The sending getters clear that mark and set a sent mark instead, and
 * an id stays pending while either mark is set, until ResetTransmission or ResetAllChangedItems
 * clears it. Every instance method takes one lock, so calls from different threads don't
 * interleave. Static members supply label texts and generated lists for the list boxes.
 */
namespace prcManager
{
    public class ConfigData
    {
        /// <summary>
        /// Indexed directly by cfgId (1 to 99), so element 0 is never used; the setters set it when
        /// setChangedForComms is true, and it is cleared once the value is taken for sending.
        /// </summary>
        bool[] changedItems = new bool[100];
        /// <summary>
        /// Set when a value is taken for sending; an id with this flag still counts as changed
        /// until ResetTransmission or ResetAllChangedItems clears it.
        /// </summary>
        bool[] sentItems = new bool[100];

        /// <summary>
        /// Text ids 1 to 5 map to index cfgId - 1, so id 3 is element 2.
        /// </summary>
        string[] cfgTextsValues = new string[5];
        /// <summary>
        /// Setting ids 10 to 99 map to index cfgId - 10, so id 51 is element 41; ids 6 to 9 have no
        /// storage at all.
        /// </summary>
        int[] cfgSettingsValues = new int[90];

        // Static values used for labels and list boxes in the main form and the dialog windows
        // NB: Corresponding changes of the labels in MainWindow.xaml are NOT automatically made when the following values are updated !!!
        //     Hence all changes of the following values must be replicated on the corresponding labels in the MainWindow.xaml file !!!
        public static string[] OnOffTexts = { "On", "Off" };
        public static string[] CwTones = { "450 Hz", "500 Hz", "550 Hz", "650 Hz", "750 Hz", "900 Hz", "1100 Hz" };
        public static string[] WpmTexts = { "8 WPM", "10 WPM", "12 WPM", "15 WPM", "17 WPM", "20 WPM", "24 WPM" };
        public static string[] CwVolTexts = { "25%", "50%", "75%", "100%" };
        public static string[] RogerCharactersTexts = { "T", "A", "N", "R", "K" };
        public static string[] CtcssFreqTexts = { "67.0 Hz", "69.3 Hz", "71.9 Hz", "74.4 Hz", "77.0 Hz", "79.7 Hz", "82.5 Hz", "85.4 Hz", "88.5 Hz", "91.5 Hz", "94.8 Hz", "97.4 Hz", "100.0 Hz", "103.5 Hz", "107.2 Hz", "110.9 Hz", "114.8 Hz", "118.8 Hz", "123.0 Hz" };
        public static string[] CtcssRxEnabledTexts = { "Off", "On (open only)", "On (continuous)" };
        public static string[] LcdBacklightTexts = { "On", "10 s timeout", "20 s timeout", "30 s timeout", "60 s timeout", "Off" };
        public static string[] SquelchTexts = { "Internal", "External high", "External low" };
        public static string[] AuxFunctionTexts = { "None", "Dig output<out>", "TX On <out>", "Low bat <out>", "Disabled <out>", "Disable <in>", "PTT block <in>" };
        public static string[] CmdAddressTexts = { "A", "B", "C", "D" };
        public static string[] CallIdTexts = { "1", "2", "3", "4", "5" };
        public static string[] CmdRxTexts = { "Off", "On (silent)", "On (call/BCN)" };
        public static string[] LowBatLevelsValuesTexts = { "7.0 V", "7.5 V", "8.0 V", "8.5 V", "9.0 V", "9.5 V", "10.0 V", "10.5 V", "11.0 V", "11.5 V", "12.0 V", "12.5 V", "13.0 V", "13.5 V", "14.0 V", "14.5 V", "15.0 V", "15.5 V", "16.0 V", "16.5 V", "17.0 V", "17.5 V", "18.0 V", "18.5 V", "19.0 V", "19.5 V", "20.0 V", "20.5 V", "21.0 V", "21.5 V", "22.0 V", "22.5 V", "23.0 V", "23.5 V", "24.0 V" };
        public static string[] LowBatLevelActionTexts = { "None", "Roger B", "Roger BL", "Roger <RC>" };
        public static string[] RepEnableDisableTexts = { "Off", "On (once)", "On (continuous)" };
        /// <summary>
        /// Element i-1 holds i, so index 0 reads "1 min" and index 98 reads "99 min".
        /// </summary>
        public static string[] GetOneToNinetyNineMinutes()
        {
            string[] list = new string[99];
            for(int i=1; i < 100; ++i)
                list[i-1] = i + " min";

            return list;
        }
        public static string[] GetOneToNinetyNineSeconds()
        {
            string[] list = new string[99];
            for (int i = 1; i < 100; ++i)
                list[i - 1] = i + " s";

            return list;
        }
        /// <summary>
        /// Here the index equals the value, unlike the two one-to-ninety-nine lists above.
        /// </summary>
        public static string[] GetZeroToNinetyNine()
        {
            string[] list = new string[100];
            for (int i = 0; i < 100; ++i)
                list[i] = i.ToString();

            return list;
        }
        /// <summary>
        /// Pads single digits with a leading zero, so index 5 yields "05"; the 60 entries run from
        /// "00" to "59".
        /// </summary>
        public static string[] GetMinutes()
        {
            string[] list = new string[60];
            
            for(int i=0; i<10; ++i)
                list[i] = "0" + (i);

            for (int i = 10; i < 60; ++i)
                list[i] = "" + (i);

            return list;
        }
        /// <summary>
        /// Same padding as GetMinutes, giving 24 entries from "00" to "23".
        /// </summary>
        public static string[] GetHours()
        {
            string[] list = new string[24];

            for (int i = 0; i < 10; ++i)
                list[i] = "0" + (i);

            for (int i = 10; i < 24; ++i)
                list[i] = "" + (i);

            return list;
        }

        /// <summary>
        /// Guards all four instance arrays, so a flag test and its update can't interleave with
        /// another thread's call.
        /// </summary>
        object cfgChangeLock = new object();

        public ConfigData()
        {
            // Element 41 is setting id 51, so that setting starts at 1 while every other setting
            // starts at 0.
            cfgSettingsValues[41] = 1;
        }

        /// <summary>
        /// Clearing only the sent flag drops the id from the pending set unless it changed again
        /// after being read for sending, in which case changedItems keeps it pending; ids outside 1
        /// to 99 are ignored.
        /// </summary>
        public void ResetTransmission(int cfgId)
        {
            lock (cfgChangeLock)
            {
                if (cfgId >= 1 && cfgId <= 99)
                    sentItems[cfgId] = false;
            }
        }

        /// <summary>
        /// Clears changed and marks sent in one locked step, so a change made after this call sets
        /// changedItems again and is still seen; ids outside 1 to 5 return "" and leave the flags
        /// alone.
        /// </summary>
        public string GetCfgTextValueForSendingToPrc(int cfgId)
        {
            lock (cfgChangeLock)
            {
                if (cfgId >= 1 && cfgId <= 5)
                {
                    changedItems[cfgId] = false;
                    sentItems[cfgId] = true;

                    return cfgTextsValues[cfgId - 1];
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Plain read with no flag changes; ids outside 1 to 5 give "".
        /// </summary>
        public string GetCfgTextValue(int cfgId)
        {
            lock (cfgChangeLock)
            {
                if (cfgId >= 1 && cfgId <= 5)
                    return cfgTextsValues[cfgId - 1];
                else
                    return "";
            }
        }

        /// <summary>
        /// Passing false stores the value without marking it for transmission; ids outside 1 to 5
        /// are ignored.
        /// </summary>
        public void SetCfgTextsValue(int cfgId, string value, bool setChangedForComms)
        {
            lock (cfgChangeLock)
            {
                if (cfgId >= 1 && cfgId <= 5)
                {
                    cfgTextsValues[cfgId - 1] = value;
                    if (setChangedForComms)
                        changedItems[cfgId] = true;
                }
            }
        }

        /// <summary>
        /// Same handshake as the text version, for ids 10 to 99; other ids return 0 with no flag
        /// changes, which looks the same as a stored 0.
        /// </summary>
        public int GetCfgSettingsValueForSendingToPrc(int cfgId)
        {
            lock (cfgChangeLock)
            {
                if (cfgId >= 10 && cfgId <= 99)
                {
                    changedItems[cfgId] = false;
                    sentItems[cfgId] = true;
                    return cfgSettingsValues[cfgId - 10];
                }
                else
                    return 0;
            }
        }

        public int GetCfgSettingsValue(int cfgId)
        {
            lock (cfgChangeLock)
            {
                if (cfgId >= 10 && cfgId <= 99)
                    return cfgSettingsValues[cfgId - 10];
                else
                    return 0;
            }
        }

        /// <summary>
        /// Ids outside 10 to 99 are silently ignored, including 6 to 9.
        /// </summary>
        public void SetCfgSettingsValue(int cfgId, int value, bool setChangedForComms)
        {
            lock (cfgChangeLock)
            {
                if (cfgId >= 10 && cfgId <= 99)
                {
                    cfgSettingsValues[cfgId - 10] = value;
                    if (setChangedForComms)
                        changedItems[cfgId] = true;
                }
            }
        }

        /// <summary>
        /// Has no range check, so cfgId must lie in 0 to 99 or the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        public bool ItemChanged(int cfgId)
        {
            lock (cfgChangeLock)
            {
                return (changedItems[cfgId] || sentItems[cfgId]);
            }
        }

        /// <summary>
        /// Scans ids 1 to 99 and stops at the first id with either flag set.
        /// </summary>
        public bool AnyChangedItem()
        {
            lock (cfgChangeLock)
            {
                for (int i = 1; i < 100; ++i)
                {
                    if (changedItems[i] || sentItems[i])
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the lowest pending id, so with ids 3 and 20 pending it yields 3; 0 means none,
        /// and works as that marker because nothing ever sets element 0.
        /// </summary>
        public int NextChangedItem()
        {
            lock (cfgChangeLock)
            {
                for (int i = 1; i < 100; ++i)
                {
                    if (changedItems[i] || sentItems[i])
                        return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Clears both flags for every id, so any value waiting to be sent or confirmed stops being
        /// pending.
        /// </summary>
        public void ResetAllChangedItems()
        {
            lock (cfgChangeLock)
            {
                for (int i = 1; i < 100; ++i)
                {
                    changedItems[i] = false;
                    sentItems[i] = false;
                }
            }
        }
    }
}
