using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.ComponentModel;       

namespace prcManager
{
    /// <summary>
    /// DataManager class
    /// handles most data of the PRC Manager.
    /// Uses the classes SerialComms and ConfigData
    /// Realizes INotity events of interface INotifyPropertyChanged to support data binding on WPF interface
    /// </summary>

    public class DataManager : INotifyPropertyChanged, IDisposable
    {

        #region "Events for property changing notification to support data binding"

        /// <summary>
        /// Subscribed by WPF bindings; every notification in this class goes through
        /// RaisePropertyChanged with this instance as sender.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property names are passed as plain strings, so renaming a property without changing
        /// every string that names it leaves its binding without updates. A null name, as used by
        /// ConnectionStatusChanged, ResetAllCallEditing and LoadConfigFromFile, is the WPF
        /// convention for "all properties changed", which makes every binding re-read.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no subscriber the event field is null and invoking it would throw a
            // NullReferenceException, so the check has to come before the call.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Placeholder returned by the status, volume, firmware and command texts whenever
        /// sc.CommState is anything other than SerialDataState.ReceivingData, so the window shows
        /// "?" instead of the last known reading while the link is down or idle.
        /// </summary>
        private String commErrorText = "?";              // standard text used for ComStatusText

        // Object defined for configuration and communication with PRC
        public SerialComms sc = new SerialComms();          // serial port processing
        /// <summary>
        /// Both this field and sc above are public and created by their initializers, but
        /// ConnectToModels can replace them. Every property reads through the current field on each
        /// access, so after a swap the window only shows the new objects' data once a change
        /// notification is raised.
        /// </summary>
        public ConfigData cd = new ConfigData();            // processing of configuration data and general status information

        // global properties and variables of DataManager class
        private double windowZoomFactor = 1.0;
        /// <summary>
        /// Built on every read from RptFirmwareVersionText, so the version part shows "?" until
        /// data is being received. SetRptFirmwareRawValue raises WindowTitle alongside the version
        /// text so that the title follows version changes. Example: raw version 12 while receiving
        /// gives "PRC Manager version 1.0 - PRC firmware version 1.2 [90]".
        /// </summary>
        public String WindowTitle
        {
            get
            {
                return "PRC Manager version 1.0 - PRC firmware version " + this.RptFirmwareVersionText + " [90]";
            }
        }

        /// <summary>
        /// A new array is built on each read. Its six entries line up by position with the cases in
        /// the WindowZoomIndex setter, so an entry added here needs a matching case there or it
        /// falls to the 1.0 default.
        /// </summary>
        public IList<String> WinZoomFactors
        {
            get
            {
                return new String[] { "75%", "100%", "125%", "150%", "175%", "200%" };
            }
        }

        /// <summary>
        /// Scale factor for the window. It is normally driven by WindowZoomIndex, and the setter
        /// raises a notification even when the value is unchanged.
        /// </summary>
        public double WindowZoomFactor
        {
            get
            {
                return windowZoomFactor;
            }
            set
            {
                windowZoomFactor = value;
                RaisePropertyChanged("WindowZoomFactor");
            }
        }

        /// <summary>
        /// Starts at 1 so the zoom list first selects "100%", which matches the initial
        /// windowZoomFactor of 1.0.
        /// </summary>
        private int windowZoomIndex = 1;    // index into zoroom array WinZoomFactors
        public int WindowZoomIndex
        {
            get
            {
                return windowZoomIndex;
            }
            set
            {
                windowZoomIndex = value;

                // The raw index is kept exactly as given, even outside 0..5, while the factor
                // falls back to 1.0 for such values. The factor is assigned through the
                // WindowZoomFactor property rather than its field so that its notification fires;
                // no notification is raised for WindowZoomIndex itself. Example: index 3 gives
                // 1.5, the "150%" entry.
                switch (windowZoomIndex)
                {
                    case 0: WindowZoomFactor = 0.75; break;
                    case 1: WindowZoomFactor = 1.0; break;
                    case 2: WindowZoomFactor = 1.25; break;
                    case 3: WindowZoomFactor = 1.5; break;
                    case 4: WindowZoomFactor = 1.75; break;
                    case 5: WindowZoomFactor = 2.0; break;
                    default: WindowZoomFactor = 1.0; break;
                }

            }
        }

        /// <summary>
        /// True only while all three conditions hold: the port is open, it has not timed out, and
        /// PcConfigAllowed is set; Idle therefore counts as enabled. Only PcConfigAllowed raises
        /// this name directly, so CommState changes reach it through the full refresh in
        /// ConnectionStatusChanged.
        /// </summary>
        public Boolean CfgItemsEnabled
        {
            get
            {
                return (this.sc.CommState != SerialDataState.NotConnected                       // port not open
                        && this.sc.CommState != SerialDataState.TimeOut                         // communication timeout
                        && this.PcConfigAllowed);                                               // klocal programming allowed (not blocked from PRC End)
            }
        }

        private Boolean pcConfigAllowed = false;
        /// <summary>
        /// The setter raises CfgItemsEnabled instead of its own name because that flag is derived
        /// from this one. Equal values are ignored, so repeated identical status reports cause no
        /// redraw.
        /// </summary>
        public Boolean PcConfigAllowed
        {
            get
            {
                return pcConfigAllowed;
            }
            set
            {
                if (value != pcConfigAllowed)
                {
                    pcConfigAllowed = value;
                    RaisePropertyChanged("CfgItemsEnabled");
                }

            }
        }
        private Boolean cfg83SerCommsEnabled = false;
        /// <summary>
        /// Stores and notifies only on a real change, then refreshes the command status text and
        /// its colour. Switching it off also ends any call text editing through
        /// ResetAllCallEditing, dropping unsaved edit buffers; switching it on leaves editing state
        /// alone.
        /// </summary>
        public Boolean Cfg83SerCommsEnabled
        {
            get
            {
                return cfg83SerCommsEnabled;
            }
            set
            {
                if (value != cfg83SerCommsEnabled)
                {
                    cfg83SerCommsEnabled = value;
                    RaisePropertyChanged("CmdStatusText");
                    RaisePropertyChanged("CmdStatusTextBackgroundColor");
                    // Editing is reset on the false edge here but on the true edge for the two
                    // flags below, because each of those flags marks another command source taking
                    // over.
                    if (cfg83SerCommsEnabled == false)
                        ResetAllCallEditing();
                }
            }
        }

        private Boolean configLocalButtonsActive = false;
        /// <summary>
        /// Becoming true ends any call text edit in progress without saving it, through
        /// ResetAllCallEditing; becoming false only refreshes the command status text and colour.
        /// </summary>
        public Boolean ConfigLocalButtonsActive
        {
            get
            {
                return configLocalButtonsActive;
            }
            set
            {
                if (value != configLocalButtonsActive)
                {
                    configLocalButtonsActive = value;
                    RaisePropertyChanged("CmdStatusText");
                    RaisePropertyChanged("CmdStatusTextBackgroundColor");
                    if (configLocalButtonsActive == true)
                        ResetAllCallEditing();
                }
            }
        }

        private Boolean configDtmfActive = false;
        /// <summary>
        /// Same rule as ConfigLocalButtonsActive: becoming true resets call editing and discards
        /// unsaved call buffers, becoming false only refreshes the command status text and colour.
        /// </summary>
        public Boolean ConfigDtmfActive
        {
            get
            {
                return configDtmfActive;
            }
            set
            {
                if (value != configDtmfActive)
                {
                    configDtmfActive = value;
                    RaisePropertyChanged("CmdStatusText");
                    RaisePropertyChanged("CmdStatusTextBackgroundColor");
                    if (configDtmfActive == true)
                        ResetAllCallEditing();
                }
            }
        }

        // CmdStatusText & CmdStatusTextBackgroundColor
        public String CmdStatusText
        {
            get
            {
                // The checks run in a fixed order and the first match wins: serial commands off,
                // then local buttons, then DTMF, otherwise PC. Example: while receiving, with
                // serial commands enabled and both buttons and DTMF active, the text is "Button
                // CMD active". Any other CommState gives "?".
                if (this.sc.CommState == SerialDataState.ReceivingData)
                {
                    if (this.Cfg83SerCommsEnabled == false)
                        return "Serial CMD off";
                    else if (this.configLocalButtonsActive == true)
                        return "Button CMD active";
                    else if (this.configDtmfActive == true)
                        return "DTMF CMD active";
                    else
                        return "PC CMD active";
                }
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush CmdStatusTextBackgroundColor
        {
            get
            {
                // Yellow for exactly the three non-PC cases of CmdStatusText and only while
                // receiving data; the PC case and every other state use Gainsboro. A case added to
                // the text needs the same change here so the two stay in step.
                if (this.sc.CommState == SerialDataState.ReceivingData && 
                    (this.Cfg83SerCommsEnabled == false || this.configLocalButtonsActive == true || this.configDtmfActive == true))
                    return Brushes.Yellow;
                else
                    return Brushes.Gainsboro;
            }
        }

        // CommStatusText & CommStatusTextBackgroundColor
        public System.Windows.Media.Brush CommStatusTextBackgroundColor
        {
            get
            {
                // Green for Idle as well as ReceivingData, so a port that is open but not yet
                // receiving still shows as connected; every other state is yellow. The matching
                // text is ComStatusText, whose value callers assign.
                if (this.sc.CommState == SerialDataState.Idle || this.sc.CommState == SerialDataState.ReceivingData)
                    return Brushes.LightGreen;
                else
                    return Brushes.Yellow;
            }
        }

        // methods and properties for the call identification texts 1-5
        private string call1Local = "";
        /// <summary>
        /// Each callNLocal string is the edit buffer for call text N. The CallN getter returns it
        /// only while CallNEditing is true, CallNAction fills it when editing starts and writes it
        /// back on save, and the CallN setter reloads it from the stored text when not editing.
        /// </summary>
        private string call2Local = "";
        private string call3Local = "";
        private string call4Local = "";
        private string call5Local = "";

        // this method is used to notify subscribers of property change of call items, which is same as Call1, Call2, etc.
        private void RaisePropertyChangedForCallUsingItems()
        {
            // Both selected-call texts show a call text chosen by items 11 and 21, so any change
            // to a call text must refresh them as well as the CallN property itself.
            RaisePropertyChanged("cfg11SelectedCall");
            RaisePropertyChanged("cfg21SelectedBeaconCall");
        }

        /// <summary>
        /// Toggles call 1 between showing the stored text and editing a private copy. Starting an
        /// edit sets the flag first and then copies the stored text into call1Local, so the Call1
        /// getter switches to the buffer. Saving clears the flag and writes the buffer back with
        /// SetCfgTextsValue and true, then refreshes the selected-call texts. The three
        /// notifications at the end update the text box, the Edit/Save caption and the editing
        /// state in either direction.
        /// </summary>
        public void Call1Action(object obj)
        {
            if (Call1Editing)
            {
                // The flag is cleared before the write, but call1Local still holds the edited
                // text, so the saved value is what the user typed.
                this.Call1Editing = false;
                cd.SetCfgTextsValue(1, call1Local, true);
                this.RaisePropertyChangedForCallUsingItems();
            }
            else
            {
                this.Call1Editing = true;
                // Loading the buffer from stored text each time editing starts means any earlier
                // abandoned edit is discarded.
                call1Local = cd.GetCfgTextValue(1);
            }
            // Raised in both branches; without Call1 the box would keep showing the buffer or
            // stored text of the previous mode.
            this.RaisePropertyChanged("Call1Editing");
            this.RaisePropertyChanged("Call1");
            this.RaisePropertyChanged("Call1ButtonText");
        }

        /// <summary>
        /// Same toggle as Call1Action, applied to call text 2 with call2Local as its buffer and
        /// Call2Editing as its flag.
        /// </summary>
        public void Call2Action(object obj)
        {
            if (Call2Editing)
            {
                this.Call2Editing = false;
                cd.SetCfgTextsValue(2, call2Local, true);
                this.RaisePropertyChangedForCallUsingItems();
            }
            else
            {
                this.Call2Editing = true;
                call2Local = cd.GetCfgTextValue(2);
            }
            this.RaisePropertyChanged("Call2Editing");
            this.RaisePropertyChanged("Call2");
            this.RaisePropertyChanged("Call2ButtonText");
        }

        /// <summary>
        /// Same toggle as Call1Action, applied to call text 3 with call3Local as its buffer.
        /// </summary>
        public void Call3Action(object obj)
        {
            if (Call3Editing)
            {
                this.Call3Editing = false;
                cd.SetCfgTextsValue(3, call3Local, true);
                this.RaisePropertyChangedForCallUsingItems();
            }
            else
            {
                this.Call3Editing = true;
                call3Local = cd.GetCfgTextValue(3);
            }
            this.RaisePropertyChanged("Call3Editing");
            this.RaisePropertyChanged("Call3");
            this.RaisePropertyChanged("Call3ButtonText");
        }

        /// <summary>
        /// Same toggle as Call1Action, applied to call text 4 with call4Local as its buffer.
        /// </summary>
        public void Call4Action(object obj)
        {
            if (Call4Editing)
            {
                this.Call4Editing = false;
                cd.SetCfgTextsValue(4, call4Local, true);
                this.RaisePropertyChangedForCallUsingItems();
            }
            else
            {
                this.Call4Editing = true;
                call4Local = cd.GetCfgTextValue(4);
            }
            this.RaisePropertyChanged("Call4Editing");
            this.RaisePropertyChanged("Call4");
            this.RaisePropertyChanged("Call4ButtonText");
        }

        /// <summary>
        /// Same toggle as Call1Action, applied to call text 5 with call5Local as its buffer.
        /// </summary>
        public void Call5Action(object obj)
        {
            if (Call5Editing)
            {
                this.Call5Editing = false;
                cd.SetCfgTextsValue(5, call5Local, true);
                this.RaisePropertyChangedForCallUsingItems();
            }

            else
            {
                this.Call5Editing = true;
                call5Local = cd.GetCfgTextValue(5);
            }
            this.RaisePropertyChanged("Call5Editing");
            this.RaisePropertyChanged("Call5");
            this.RaisePropertyChanged("Call5ButtonText");
        }

        /// <summary>
        /// Applies a call text from outside the call buttons, storing with false rather than true.
        /// Each case stores only when the text differs from the stored one and ItemChanged for that
        /// id is false; otherwise it returns before any notification. While call N is being edited,
        /// CallN still returns the buffer, so a text stored here shows only after editing ends.
        /// </summary>
        public void SetCfgTextValue(int id, String text)
        {
            switch (id)
            {
                case 1:
                    // Example: stored "ABC" and incoming "ABC" returns at once; incoming "XYZ"
                    // with ItemChanged(1) false is stored, Call1 is raised, and both selected-call
                    // texts are refreshed after the switch.
                    if (text != cd.GetCfgTextValue(1) && cd.ItemChanged(1) == false)
                    {
                        cd.SetCfgTextsValue(1, text, false);
                        this.RaisePropertyChanged("Call1");
                    }
                    else
                        return;
                    break;
                case 2:
                    if (text != cd.GetCfgTextValue(2) && cd.ItemChanged(2) == false)
                    {
                        cd.SetCfgTextsValue(2, text, false);
                        this.RaisePropertyChanged("Call2");
                    }
                    else
                        return;
                    break;
                case 3:
                    if (text != cd.GetCfgTextValue(3) && cd.ItemChanged(3) == false)
                    {
                        cd.SetCfgTextsValue(3, text, false);
                        this.RaisePropertyChanged("Call3");
                    }
                    else
                        return;
                    break;
                case 4:
                    if (text != cd.GetCfgTextValue(4) && cd.ItemChanged(4) == false)
                    {
                        cd.SetCfgTextsValue(4, text, false);
                        this.RaisePropertyChanged("Call4");
                    }
                    else
                        return;
                    break;
                case 5:
                    if (text != cd.GetCfgTextValue(5) && cd.ItemChanged(5) == false)
                    {
                        cd.SetCfgTextsValue(5, text, false);
                        this.RaisePropertyChanged("Call5");
                    }
                    else
                        return;
                    break;
                // An id outside 1..5 stores nothing but still reaches the refresh of the
                // selected-call texts below.
                default: break;
            }
            // Reached only after a case stored a text or through the default case, since every
            // rejected case returns first.
            this.RaisePropertyChangedForCallUsingItems();
        }

        /// <summary>
        /// Plain auto-properties without notification; CallNAction and ResetAllCallEditing raise
        /// the dependent names themselves after changing them.
        /// </summary>
        public Boolean Call1Editing { get; set; }
        public Boolean Call2Editing { get; set; }
        public Boolean Call3Editing { get; set; }
        public Boolean Call4Editing { get; set; }
        public Boolean Call5Editing { get; set; }
        /// <summary>
        /// The call 1 button caption follows the edit flag: "Edit" while the stored text is shown,
        /// "Save" while the buffer is being edited. Call1Action raises it after each press.
        /// </summary>
        public String Call1ButtonText
        {
            get
            {
                if (Call1Editing == false)
                    return "Edit";
                else
                    return "Save";
            }
        }
        /// <summary>
        /// Same caption rule for the call 2 button, driven by Call2Editing.
        /// </summary>
        public String Call2ButtonText
        {
            get
            {
                if (Call2Editing == false)
                    return "Edit";
                else
                    return "Save";
            }
        }
        public String Call3ButtonText
        {
            get
            {
                if (Call3Editing == false)
                    return "Edit";
                else
                    return "Save";
            }
        }
        public String Call4ButtonText
        {
            get
            {
                if (Call4Editing == false)
                    return "Edit";
                else
                    return "Save";
            }
        }
        public String Call5ButtonText
        {
            get
            {
                if (Call5Editing == false)
                    return "Edit";
                else
                    return "Save";
            }
        }
        /// <summary>
        /// Shows the edit buffer while Call1Editing is true and stored text item 1 otherwise.
        /// </summary>
        public String Call1
        {
            get
            {
                if (this.Call1Editing == true)
                    return call1Local;
                else
                    return cd.GetCfgTextValue(1);
            }
            // While editing, typed text goes only into call1Local and nothing is stored until the
            // Save press. Outside editing the incoming value is ignored, the buffer is reloaded
            // from the stored text, and Call1 is raised so the box reverts to the stored value.
            set
            {
                if (this.Call1Editing == true)
                    call1Local = value;
                else
                    call1Local = cd.GetCfgTextValue(1);
                RaisePropertyChanged("Call1");
            }
        }

        /// <summary>
        /// Same buffer-or-stored rule as Call1, for text item 2.
        /// </summary>
        public String Call2
        {
            get
            {
                if (this.Call2Editing == true)
                    return call2Local;
                else
                    return cd.GetCfgTextValue(2);
            }
            set
            {
                if (this.Call2Editing == true)
                    call2Local = value;
                else
                    call2Local = cd.GetCfgTextValue(2);
                RaisePropertyChanged("Call2");
            }
        }
        /// <summary>
        /// Same buffer-or-stored rule as Call1, for text item 3.
        /// </summary>
        public String Call3
        {
            get
            {
                if (this.Call3Editing == true)
                    return call3Local;
                else
                    return cd.GetCfgTextValue(3);
            }
            set
            {
                if (this.Call3Editing == true)
                    call3Local = value;
                else
                    call3Local = cd.GetCfgTextValue(3);
                RaisePropertyChanged("Call3");
            }
        }
        /// <summary>
        /// Same buffer-or-stored rule as Call1, for text item 4.
        /// </summary>
        public String Call4
        {
            get
            {
                if (this.Call4Editing == true)
                    return call4Local;
                else
                    return cd.GetCfgTextValue(4);
            }
            set
            {
                if (this.Call4Editing == true)
                    call4Local = value;
                else
                    call4Local = cd.GetCfgTextValue(4);
                RaisePropertyChanged("Call4");
            }
        }
        /// <summary>
        /// Same buffer-or-stored rule as Call1, for text item 5.
        /// </summary>
        public String Call5
        {
            get
            {
                if (this.Call5Editing == true)
                    return call5Local;
                else
                    return cd.GetCfgTextValue(5);
            }
            set
            {
                if (this.Call5Editing == true)
                    call5Local = value;
                else
                    call5Local = cd.GetCfgTextValue(5);
                RaisePropertyChanged("Call5");
            }
        }

        #region "Call ON/OFF configuration, combobox index 10"

        /// <summary>
        /// Pattern shared by every Set…Value method below: store with false only when the value
        /// differs from the stored one and ItemChanged for that id is false, otherwise store and
        /// raise nothing. The comparison uses the raw number, so 2 against a stored 1 is still
        /// written and the switch then reads on for both.
        /// </summary>
        public void SetCfg10CallOnOffValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(10) && cd.ItemChanged(10) == false)
            {
                cd.SetCfgSettingsValue(10, value, false);
                RaisePropertyChanged("Cfg10CallOnOffState");
            }
        }
        /// <summary>
        /// Any non-zero stored value reads as on, so values other than 0 and 1 still show as a
        /// ticked switch.
        /// </summary>
        public Boolean Cfg10CallOnOffState
        {
            get
            {
                if (cd.GetCfgSettingsValue(10) == 0)
                    return false;
                else
                    return true;
            }
            // The setter writes 1 or 0 with true without comparing to the stored value and always
            // raises, unlike the guarded Set…Value path.
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(10, 1, true);
                }
                else
                {
                    cd.SetCfgSettingsValue(10, 0, true);
                }
                RaisePropertyChanged("Cfg10CallOnOffState");
            }
        }

        #endregion

        #region "Call ID for specific call, combobox index 11"

        /// <summary>
        /// gives the list of call identifiers used for combobox
        /// </summary>
        public IList<String> cfg11CallTexts
        {
            get
            {
                return ConfigData.CallIdTexts;
            }
        }

        /// <summary>
        /// Derives the text chosen by item 11: the index is the stored value minus one, and it must
        /// lie inside CallIdTexts before text item index + 1 is read. Example: stored 3 gives index
        /// 2 and the text of call 3; stored 0 gives index -1 and an empty string.
        /// </summary>
        public String cfg11SelectedCall
        {
            get
            {
                if (Cfg11CallIndex < ConfigData.CallIdTexts.Length && Cfg11CallIndex >= 0)
                    return cd.GetCfgTextValue(Cfg11CallIndex + 1);
                else
                    return "";
            }
        }

        /// <summary>
        /// set Cfg11CallValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg11CallValue(int value)
        {
            // Both names are raised because cfg11SelectedCall is derived from item 11 and would
            // otherwise keep showing the previous call text.
            if (value != cd.GetCfgSettingsValue(11) && cd.ItemChanged(11) == false)
            {
                cd.SetCfgSettingsValue(11, value, false);
                RaisePropertyChanged("Cfg11CallIndex");
                RaisePropertyChanged("cfg11SelectedCall");
            }
        }

        /// <summary>
        /// Cfg11CallIndex property for combobox call identification for call button 1
        /// </summary>
        public int Cfg11CallIndex
        {
            // Stored values run 1..5, as the file loader checks, while the combobox is 0-based,
            // hence the shift of one in both directions: stored 1 shows as index 0, and choosing
            // index 4 stores 5.
            get
            {
                return cd.GetCfgSettingsValue(11) - 1;
            }
            // No range check: an index of -1, which a WPF ComboBox reports when nothing is
            // selected, stores 0, and cfg11SelectedCall then returns an empty text.
            set
            {
                cd.SetCfgSettingsValue(11, value + 1, true);
                RaisePropertyChanged("Cfg11CallIndex");
                RaisePropertyChanged("cfg11SelectedCall");
            }
        }

        #endregion

        #region "Tone for call, combobox index 12"

        /// <summary>
        /// gives the list of tones used for combobox
        /// </summary>
        public IList<String> cfg12CallToneTexts
        {
            get
            {
                // The same tone list serves items 12, 22 and 32, so the three tone settings share
                // one numbering.
                return ConfigData.CwTones;
            }
        }

        /// <summary>
        /// set Cfg12CallToneValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg12CallToneValue(int value)
        {
            // The incoming value is the stored 1-based number, 1..7 in files, compared before any
            // index shift.
            if (value != cd.GetCfgSettingsValue(12) && cd.ItemChanged(12) == false)
            {
                cd.SetCfgSettingsValue(12, value, false);
                RaisePropertyChanged("Cfg12CallToneIndex");
            }
        }

        /// <summary>
        /// Cfg12CallToneIndex property for combobox tone for call
        /// </summary>
        public int Cfg12CallToneIndex
        {
            // Stored 1 shows as entry 0 and stored 7 as entry 6; a stored 0 gives -1, which a WPF
            // ComboBox treats as no selection.
            get
            {
                return cd.GetCfgSettingsValue(12) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(12, value + 1, true);
                RaisePropertyChanged("Cfg12CallToneIndex");
            }
        }

        #endregion

        #region "Interval between 2 calls, combobox index 13"

        /// <summary>
        /// gives the list of intervals used for combobox
        /// </summary>
        public IList<String> cfg13CallIntervalTexts
        {
            get
            {
                // The same list source serves items 13, 23 and 47, each stored 1..99 and shifted
                // by one.
                return ConfigData.GetOneToNinetyNineMinutes();
            }
        }

        /// <summary>
        /// set Cfg13CallIntervalValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg13CallIntervalValue(int value)
        {
            // Guarded in the same way as SetCfg10CallOnOffValue; only the index name is raised
            // because no other property derives from item 13.
            if (value != cd.GetCfgSettingsValue(13) && cd.ItemChanged(13) == false)
            {
                cd.SetCfgSettingsValue(13, value, false);
                RaisePropertyChanged("Cfg13CallIntervalIndex");
            }
        }

        /// <summary>
        /// Cfg13CallIntervalIndex property for combobox interval between 2 calls
        /// </summary>
        public int Cfg13CallIntervalIndex
        {
            get
            {
                // Stored 1 selects entry 0 and stored 99 entry 98; the setter adds the one back.
                return cd.GetCfgSettingsValue(13) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(13, value + 1, true);
                RaisePropertyChanged("Cfg13CallIntervalIndex");
            }
        }

        #endregion

        #region "Call speed in wpm, combobox index 14"

        /// <summary>
        /// gives the list of speed texts used for combobox
        /// </summary>
        public IList<String> cfg14CallSpeedTexts
        {
            get
            {
                // Shared with item 24, so call and beacon speeds use the same list and numbering.
                return ConfigData.WpmTexts;
            }
        }

        /// <summary>
        /// set Cfg14CallSpeedValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg14CallSpeedValue(int value)
        {
            // Value compared against the stored 1-based number, 1..7 in files.
            if (value != cd.GetCfgSettingsValue(14) && cd.ItemChanged(14) == false)
            {
                cd.SetCfgSettingsValue(14, value, false);
                RaisePropertyChanged("Cfg14CallSpeedIndex");
            }
        }

        /// <summary>
        /// Cfg14CallSpeedIndex property for combobox call speed
        /// </summary>
        public int Cfg14CallSpeedIndex
        {
            get
            {
                // Stored 1..7 maps to entries 0..6 by subtracting one.
                return cd.GetCfgSettingsValue(14) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(14, value + 1, true);
                RaisePropertyChanged("Cfg14CallSpeedIndex");
            }
        }

        #endregion

        #region "Low level ID on call, combobox index 15"

        /// <summary>
        /// gives the list of easy-to-read lavel texts used for combobox
        /// </summary>
        public IList<String> cfg15CallLowLevelTexts
        {
            get
            {
                // Level list for item 15, whose stored values run 1..4 in files.
                return ConfigData.CwVolTexts;
            }
        }

        /// <summary>
        /// set Cfg15CallLowLevel based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg15CallLowLevel(int value)
        {
            if (value != cd.GetCfgSettingsValue(15) && cd.ItemChanged(15) == false)
            {
                cd.SetCfgSettingsValue(15, value, false);
                RaisePropertyChanged("Cfg15CallLowLevel");
            }
        }

        /// <summary>
        /// Cfg15CallLowLevel property for combobox call level
        /// </summary>
        public int Cfg15CallLowLevel
        {
            get
            {
                // Stored 1..4 maps to entries 0..3; choosing entry 2 stores 3.
                return cd.GetCfgSettingsValue(15) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(15, value + 1, true);
                RaisePropertyChanged("Cfg15CallLowLevel");
            }
        }

        #endregion

        #region "Beacon ON/OFF configuration, combobox index 20"

        /// <summary>
        /// Same guarded store as the other on/off items; a stored value other than 0 still reads as
        /// on.
        /// </summary>
        public void SetCfg20BeaconOnOffValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(20) && cd.ItemChanged(20) == false)
            {
                cd.SetCfgSettingsValue(20, value, false);
                RaisePropertyChanged("Cfg20BeaconOnOffState");
            }
        }
        /// <summary>
        /// Non-zero reads as on; the setter writes 1 or 0 with true and always raises.
        /// </summary>
        public Boolean Cfg20BeaconOnOffState
        {
            get
            {
                if (cd.GetCfgSettingsValue(20) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(20, 1, true);
                }
                else
                {
                    cd.SetCfgSettingsValue(20, 0, true);
                }
                RaisePropertyChanged("Cfg20BeaconOnOffState");
            }
        }

        #endregion

        #region "Call ID for beacon, combobox index 21"

        /// <summary>
        /// gives the list of call identifiers used for combobox
        /// </summary>
        public IList<String> cfg21BeaconCallTexts
        {
            get
            {
                // Same call list as item 11, so the beacon picks from the same five call texts.
                return ConfigData.CallIdTexts;
            }
        }

        public String cfg21SelectedBeaconCall
        {
            get
            {
                // Same derivation as cfg11SelectedCall, driven by item 21: stored 5 gives index 4
                // and the text of call 5, and a stored 0 gives an empty string.
                if (Cfg21BeaconCallIndex < ConfigData.CallIdTexts.Length && Cfg21BeaconCallIndex >= 0)
                    return cd.GetCfgTextValue(Cfg21BeaconCallIndex + 1);
                else
                    return "";
            }
        }

        /// <summary>
        /// set Cfg21BeaconCallValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg21BeaconCallValue(int value)
        {
            // Raises the derived beacon call text together with the index, because the text would
            // otherwise stay stale.
            if (value != cd.GetCfgSettingsValue(21) && cd.ItemChanged(21) == false)
            {
                cd.SetCfgSettingsValue(21, value, false);
                RaisePropertyChanged("Cfg21BeaconCallIndex");
                RaisePropertyChanged("cfg21SelectedBeaconCall");
            }
        }

        /// <summary>
        /// Cfg21BeaconCallIndex property for combobox call identification for the beacon
        /// </summary>
        public int Cfg21BeaconCallIndex
        {
            get
            {
                // Stored 1..5 maps to entries 0..4; the setter raises cfg21SelectedBeaconCall as
                // well.
                return cd.GetCfgSettingsValue(21) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(21, value + 1, true);
                RaisePropertyChanged("Cfg21BeaconCallIndex");
                RaisePropertyChanged("cfg21SelectedBeaconCall");
            }
        }

        #endregion

        #region "Tone for beacon, combobox index 22"

        /// <summary>
        /// gives the list of tones used for combobox
        /// </summary>
        public IList<String> cfg22BeaconToneTexts
        {
            get
            {
                // Same tone list as items 12 and 32.
                return ConfigData.CwTones;
            }
        }

        /// <summary>
        /// set Cfg22BeaconToneValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg22BeaconToneValue(int value)
        {
            // Guarded like SetCfg10CallOnOffValue; the value is the stored 1-based tone number.
            if (value != cd.GetCfgSettingsValue(22) && cd.ItemChanged(22) == false)
            {
                cd.SetCfgSettingsValue(22, value, false);
                RaisePropertyChanged("Cfg22BeaconToneIndex");
            }
        }

        /// <summary>
        /// Cfg22BeaconToneIndex property for combobox tone for beacon
        /// </summary>
        public int Cfg22BeaconToneIndex
        {
            get
            {
                // Stored 1..7 maps to entries 0..6.
                return cd.GetCfgSettingsValue(22) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(22, value + 1, true);
                RaisePropertyChanged("Cfg22BeaconToneIndex");
            }
        }

        #endregion

        #region "Interval between 2 beacon calls, combobox index 23"

        /// <summary>
        /// gives the list of intervals used for combobox
        /// </summary>
        public IList<String> cfg23BeaconCallIntervalTexts
        {
            get
            {
                // Same minute list as items 13 and 47.
                return ConfigData.GetOneToNinetyNineMinutes();
            }
        }

        /// <summary>
        /// set Cfg23BeaconCallIntervalValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg23BeaconCallIntervalValue(int value)
        {
            // Value compared as stored, 1..99 in files.
            if (value != cd.GetCfgSettingsValue(23) && cd.ItemChanged(23) == false)
            {
                cd.SetCfgSettingsValue(23, value, false);
                RaisePropertyChanged("Cfg23BeaconCallIntervalIndex");
            }
        }

        /// <summary>
        /// Cfg23BeaconCallIntervalIndex property for combobox interval between 2 beacon calls
        /// </summary>
        public int Cfg23BeaconCallIntervalIndex
        {
            get
            {
                // Stored 1 selects entry 0, stored 99 entry 98.
                return cd.GetCfgSettingsValue(23) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(23, value + 1, true);
                RaisePropertyChanged("Cfg23BeaconCallIntervalIndex");
            }
        }

        #endregion

        #region "Call speed for beacon, combobox index 24"

        /// <summary>
        /// gives the list of speed texts used for combobox
        /// </summary>
        public IList<String> cfg24BeaconSpeedTexts
        {
            get
            {
                // Same speed list as item 14.
                return ConfigData.WpmTexts;
            }
        }

        /// <summary>
        /// set Cfg24BeaconSpeedValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg24BeaconSpeedValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(24) && cd.ItemChanged(24) == false)
            {
                cd.SetCfgSettingsValue(24, value, false);
                RaisePropertyChanged("Cfg24BeaconSpeedIndex");
            }
        }

        /// <summary>
        /// Cfg24CallSpeedIndex property for combobox beacon speed
        /// </summary>
        public int Cfg24BeaconSpeedIndex
        {
            get
            {
                // Stored 1..7 maps to entries 0..6; choosing entry 0 stores 1.
                return cd.GetCfgSettingsValue(24) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(24, value + 1, true);
                RaisePropertyChanged("Cfg24BeaconSpeedIndex");
            }
        }

        #endregion

        #region "Roger ON/OFF configuration, combobox index 30"

        /// <summary>
        /// Same guarded on/off store as item 10, applied to item 30.
        /// </summary>
        public void SetCfg30RogerOnOffValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(30) && cd.ItemChanged(30) == false)
            {
                cd.SetCfgSettingsValue(30, value, false);
                RaisePropertyChanged("Cfg30RogerOnOffState");
            }
        }
        public Boolean Cfg30RogerOnOffState
        {
            get
            {
                // Non-zero reads as on; the setter writes 1 or 0 with true and always raises.
                if (cd.GetCfgSettingsValue(30) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(30, 1, true);
                }
                else
                {
                    cd.SetCfgSettingsValue(30, 0, true);
                }
                RaisePropertyChanged("Cfg30RogerOnOffState");
            }
        }

        #endregion

        #region "Roger ID character, combobox index 31"

        /// <summary>
        /// gives the list of roger identifiers used for combobox
        /// </summary>
        public IList<String> cfg31RogerCharacterTexts
        {
            get
            {
                // List for item 31, whose stored values run 1..5 in files.
                return ConfigData.RogerCharactersTexts;
            }
        }

        /// <summary>
        /// set Cfg31RogerCharacter based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg31RogerCharacterValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(31) && cd.ItemChanged(31) == false)
            {
                cd.SetCfgSettingsValue(31, value, false);
                RaisePropertyChanged("Cfg31RogerCharacter");
            }
        }

        /// <summary>
        /// Cfg31RogerCharacterIndex property for combobox roger character identification
        /// </summary>
        public int Cfg31RogerCharacter
        {
            get
            {
                // Stored 1..5 maps to entries 0..4. The property name lacks the Index suffix, so
                // its own notifications use "Cfg31RogerCharacter".
                return cd.GetCfgSettingsValue(31) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(31, value + 1, true);
                RaisePropertyChanged("Cfg31RogerCharacter");
            }
        }

        #endregion

        #region "Tone for roger, combobox index 32"

        /// <summary>
        /// gives the list of tones used for combobox
        /// </summary>
        public IList<String> cfg32RogerToneTexts
        {
            get
            {
                // Same tone list as items 12 and 22.
                return ConfigData.CwTones;
            }
        }

        /// <summary>
        /// set Cfg32RogerToneValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg32RogerToneValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(32) && cd.ItemChanged(32) == false)
            {
                cd.SetCfgSettingsValue(32, value, false);
                RaisePropertyChanged("Cfg32RogerToneIndex");
            }
        }

        /// <summary>
        /// Cfg32RogerToneIndex property for combobox tone for roger
        /// </summary>
        public int Cfg32RogerToneIndex
        {
            get
            {
                // Stored 1..7 maps to entries 0..6.
                return cd.GetCfgSettingsValue(32) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(32, value + 1, true);
                RaisePropertyChanged("Cfg32RogerToneIndex");
            }
        }

        #endregion

        #region "1750 tone ON/OFF configuration, combobox index 40"

        /// <summary>
        /// Same guarded on/off store, applied to item 40.
        /// </summary>
        public void SetCfg401750OnOffValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(40) && cd.ItemChanged(40) == false)
            {
                cd.SetCfgSettingsValue(40, value, false);
                RaisePropertyChanged("Cfg401750OnOffState");
            }
        }
        /// <summary>
        /// Non-zero reads as on; the setter writes 1 or 0 with true and always raises.
        /// </summary>
        public Boolean Cfg401750OnOffState
        {
            get
            {
                if (cd.GetCfgSettingsValue(40) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(40, 1, true);
                }
                else
                {
                    cd.SetCfgSettingsValue(40, 0, true);
                }
                RaisePropertyChanged("Cfg401750OnOffState");
            }
        }

        #endregion

        #region "CTCSS frequency for RX, combobox index 41"

        /// <summary>
        /// gives the list of CTCSS frequency texts used for combobox
        /// </summary>
        public IList<String> cfg41CtcssFrequencyTexts
        {
            get
            {
                // The same frequency list serves RX item 41 and TX item 43, both stored 1..19.
                return ConfigData.CtcssFreqTexts;
            }
        }

        /// <summary>
        /// set Cfg41CtcssFrequencyValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg41CtcssFrequencyValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(41) && cd.ItemChanged(41) == false)
            {
                cd.SetCfgSettingsValue(41, value, false);
                RaisePropertyChanged("Cfg41CtcssFrequencyIndex");
            }
        }

        /// <summary>
        /// Cfg41CtcssFrequencyIndex property for CTCSS frequency
        /// </summary>
        public int Cfg41CtcssFrequencyIndex
        {
            get
            {
                // Stored 1 selects entry 0 and stored 19 entry 18.
                return cd.GetCfgSettingsValue(41) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(41, value + 1, true);
                RaisePropertyChanged("Cfg41CtcssFrequencyIndex");
            }
        }

        #endregion

        #region "CTCSS RX enabled, combobox index 42"

        /// <summary>
        /// gives the list of CTCSS RX enabled texts used for combobox
        /// </summary>
        public IList<String> cfg42CtcssRxEnabledTexts
        {
            get
            {
                // List for item 42, whose stored values run 0..2.
                return ConfigData.CtcssRxEnabledTexts;
            }
        }

        /// <summary>
        /// set Cfg42CtcssRxEnabledValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg42CtcssRxEnabledValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(42) && cd.ItemChanged(42) == false)
            {
                cd.SetCfgSettingsValue(42, value, false);
                RaisePropertyChanged("Cfg42CtcssRxEnabledIndex");
            }
        }

        /// <summary>
        /// Cfg42CtcssRxEnabledIndex property for CTCSS RX enabled
        /// </summary>
        public int Cfg42CtcssRxEnabledIndex
        {
            get
            {
                // No index shift here: the stored 0..2 value is the entry position itself, so
                // stored 0 selects the first entry.
                return cd.GetCfgSettingsValue(42);
            }
            set
            {
                // Stores the index as given; unlike the shifted items, index 0 stores 0.
                cd.SetCfgSettingsValue(42, value, true);
                RaisePropertyChanged("Cfg42CtcssRxEnabledIndex");
            }
        }

        #endregion

        #region "CTCSS frequency for TX, combobox index 43"

        /// <summary>
        /// gives the list of CTCSS frequency texts used for combobox
        /// </summary>
        public IList<String> cfg43CtcssFrequencyTexts
        {
            get
            {
                // Same list as item 41.
                return ConfigData.CtcssFreqTexts;
            }
        }

        /// <summary>
        /// set Cfg43CtcssFrequencyValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg43CtcssFrequencyValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(43) && cd.ItemChanged(43) == false)
            {
                cd.SetCfgSettingsValue(43, value, false);
                RaisePropertyChanged("Cfg43CtcssFrequencyIndex");
            }
        }

        /// <summary>
        /// Cfg43CtcssFrequencyIndex property for CTCSS frequency
        /// </summary>
        public int Cfg43CtcssFrequencyIndex
        {
            get
            {
                // Stored 1..19 maps to entries 0..18, as for item 41.
                return cd.GetCfgSettingsValue(43) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(43, value + 1, true);
                RaisePropertyChanged("Cfg43CtcssFrequencyIndex");
            }
        }

        #endregion

        #region "CTCSS TX ON/OFF configuration, combobox index 44"

        /// <summary>
        /// Same guarded on/off store, applied to item 44.
        /// </summary>
        public void SetCfg44CtcssTxOnOffValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(44) && cd.ItemChanged(44) == false)
            {
                cd.SetCfgSettingsValue(44, value, false);
                RaisePropertyChanged("Cfg44CtcssTxOnOffState");
            }
        }
        public Boolean Cfg44CtcssTxOnOffState
        {
            get
            {
                // Non-zero reads as on; the setter writes 1 or 0 with true.
                if (cd.GetCfgSettingsValue(44) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(44, 1, true);
                }
                else
                {
                    cd.SetCfgSettingsValue(44, 0, true);
                }
                RaisePropertyChanged("Cfg44CtcssTxOnOffState");
            }
        }

        #endregion

        #region "CTCSS TX bcn ON/OFF configuration, combobox index 45"

        /// <summary>
        /// Same guarded on/off store, applied to item 45.
        /// </summary>
        public void SetCfg45CtcssTxBcnOnOffValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(45) && cd.ItemChanged(45) == false)
            {
                cd.SetCfgSettingsValue(45, value, false);
                RaisePropertyChanged("Cfg45CtcssTxBcnOnOffState");
            }
        }
        public Boolean Cfg45CtcssTxBcnOnOffState
        {
            get
            {
                // Non-zero reads as on; the setter writes 1 or 0 with true.
                if (cd.GetCfgSettingsValue(45) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(45, 1, true);
                }
                else
                {
                    cd.SetCfgSettingsValue(45, 0, true);
                }
                RaisePropertyChanged("Cfg45CtcssTxBcnOnOffState");
            }
        }

        #endregion

        #region "TX timeour ON/OFF configuration, combobox index 46"

        /// <summary>
        /// Same guarded on/off store, applied to item 46.
        /// </summary>
        public void SetCfg46TimeOutOnOffValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(46) && cd.ItemChanged(46) == false)
            {
                cd.SetCfgSettingsValue(46, value, false);
                RaisePropertyChanged("Cfg46TimeOutOnOffState");
            }
        }
        public Boolean Cfg46TimeOutOnOffState
        {
            get
            {
                // Non-zero reads as on; the setter writes 1 or 0 with true.
                if (cd.GetCfgSettingsValue(46) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(46, 1, true);
                }
                else
                {
                    cd.SetCfgSettingsValue(46, 0, true);
                }
                RaisePropertyChanged("Cfg46TimeOutOnOffState");
            }
        }

        #endregion

        #region "TX timeout, combobox index 47"

        /// <summary>
        /// gives the list of TX timeout texts used for combobox
        /// </summary>
        public IList<String> cfg47TimeOutTexts
        {
            get
            {
                // Same minute list as items 13 and 23.
                return ConfigData.GetOneToNinetyNineMinutes();
            }
        }

        /// <summary>
        /// set Cfg47TimeOutValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg47TimeOutValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(47) && cd.ItemChanged(47) == false)
            {
                cd.SetCfgSettingsValue(47, value, false);
                RaisePropertyChanged("Cfg47TimeOutIndex");
            }
        }

        /// <summary>
        /// Cfg47TimeOutIndex property for TX timeout
        /// </summary>
        public int Cfg47TimeOutIndex
        {
            get
            {
                // Stored 1..99 maps to entries 0..98.
                return cd.GetCfgSettingsValue(47) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(47, value + 1, true);
                RaisePropertyChanged("Cfg47TimeOutIndex");
            }
        }

        #endregion

        #region "Rx off delay time after CTCSS loss, combobox index 48"

        /// <summary>
        /// gives the list of one-to-ninety-nine seconds delay timer texts used for combobox
        /// </summary>
        public IList<String> cfg48OffDelayTexts
        {
            get
            {
                // Second-based list for item 48, stored 1..99 in files.
                return ConfigData.GetOneToNinetyNineSeconds();
            }
        }

        /// <summary>
        /// set Cfg48OffDelayValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg48OffDelayValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(48) && cd.ItemChanged(48) == false)
            {
                cd.SetCfgSettingsValue(48, value, false);
                RaisePropertyChanged("Cfg48OffDelayIndex");
            }
        }

        /// <summary>
        /// Cfg48OffDelayIndex property for RX off delay time in seconds
        /// </summary>
        public int Cfg48OffDelayIndex
        {
            get
            {
                // Stored 1 selects entry 0 and stored 99 entry 98; the setter adds one back.
                return cd.GetCfgSettingsValue(48) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(48, value + 1, true);
                RaisePropertyChanged("Cfg48OffDelayIndex");
            }
        }

        #endregion

        #region "Blocked repeater and its RptTxBlockedText, Cfg50BlockedOnOffState and RptTxBlockedTextColor properties"

        /// <summary>
        /// Bit field read by RptTxBlockedText, where 1, 2 and 3 show as internal, external and
        /// both; only bit 0 is mirrored into item 50.
        /// </summary>
        private int rptBlockedStatus = 0;       // status of blocked

        /// <summary>
        /// Compares with the whole status, not with item 50, so a change in bit 1 alone still
        /// passes the guard and rewrites item 50 with an unchanged bit 0. Example: value 2 stores 0
        /// in item 50, keeps status 2, and the text becomes "Blocked external" on yellow.
        /// </summary>
        public void SetBlockedStatusValue(int value)
        {
            if (value != rptBlockedStatus && cd.ItemChanged(50) == false)
            {
                // Masking with 0x01 keeps only the internal bit: value 3 stores 1, value 2 stores
                // 0.
                cd.SetCfgSettingsValue(50, value & 0x01, false);
                rptBlockedStatus = value;
            
                RaisePropertyChanged("Cfg50BlockedOnOffState");
                RaisePropertyChanged("RptTxBlockedText");
                RaisePropertyChanged("RptTxBlockedTextForegroundColor");
                RaisePropertyChanged("RptTxBlockedTextBackgroundColor");
            }
        }

        /// <summary>
        /// Reads item 50 only; non-zero means checked.
        /// </summary>
        public Boolean Cfg50BlockedOnOffState
        {
            get
            {
                if (cd.GetCfgSettingsValue(50) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(50, 1, true);

                    // Only bit 0 changes, so a status of 2 becomes 3 ("Blocked int+ext") when the
                    // box is checked.
                    rptBlockedStatus = rptBlockedStatus | 0x01;
                }
                else
                {
                    cd.SetCfgSettingsValue(50, 0, true);

                    // Clears bit 0: a status of 3 becomes 2 and the text changes to "Blocked
                    // external".
                    rptBlockedStatus = rptBlockedStatus & 0xFE;
                }

                RaisePropertyChanged("Cfg50BlockedOnOffState");
                RaisePropertyChanged("RptTxBlockedText");
                RaisePropertyChanged("RptTxBlockedTextForegroundColor");
                RaisePropertyChanged("RptTxBlockedTextBackgroundColor");
            }
        }

        public String RptTxBlockedText
        {
            get
            {
                // The status number is shown only while receiving; otherwise the "?" placeholder
                // replaces it.
                if (this.sc.CommState == SerialDataState.ReceivingData)
                {
                    switch (rptBlockedStatus)
                    {
                        case 1: return "Blocked internal";
                        case 2: return "Blocked external";
                        case 3: return "Blocked int+ext";
                        // Status 0 and any value above 3 show the plain word "Blocked"; with 0 it
                        // is drawn dark grey on Gainsboro as an inactive indicator.
                        default: return "Blocked";
                    }
                }
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush RptTxBlockedTextForegroundColor
        {
            get
            {
                // Black while not receiving, so the "?" placeholder stays readable, or whenever
                // any block bit is set; dark grey only for a live unblocked state.
                if ((this.sc.CommState != SerialDataState.ReceivingData) || (rptBlockedStatus != 0))
                    return Brushes.Black;
                else
                    return Brushes.DarkGray;
            }
        }

        public System.Windows.Media.Brush RptTxBlockedTextBackgroundColor
        {
            get
            {
                // Yellow only when receiving and blocked; the not-receiving case stays Gainsboro
                // even though its text is black.
                if (this.sc.CommState == SerialDataState.ReceivingData && rptBlockedStatus != 0)
                    return Brushes.Yellow;
                else
                    return Brushes.Gainsboro;
            }
        }

        #endregion

        #region "Disabled repeater, its Cfg51DisabledOnOffState, RptDisabledText and RptDisabledTextColor properties"

        /// <summary>
        /// Bit field read by RptDisabledText, with the same 1, 2, 3 layout as rptBlockedStatus.
        /// </summary>
        private int rptDisabledStatus = 0;       // status of disable

        /// <summary>
        /// Item 51 is stored inverted relative to bit 0: a set bit writes 0 and a clear bit writes
        /// 1. Example: value 1 stores 0 in item 51, which Cfg51DisabledOnOffState reads as true,
        /// and the text becomes "Disabled internal". As with the blocked status, the guard compares
        /// the whole status.
        /// </summary>
        public void SetDisabledStatusValue(int value)
        {
            if (value != rptDisabledStatus && cd.ItemChanged(51) == false)       // same as Cfg51DisabledOnOffState
            {
                // Bit 0 clear means not internally disabled, which is stored as 1.
                if ((value & 0x01) == 0x00)
                {
                    cd.SetCfgSettingsValue(51, 1, false);
                }
                else
                {
                    cd.SetCfgSettingsValue(51, 0, false);
                }
                rptDisabledStatus = value;

                RaisePropertyChanged("Cfg51DisabledOnOffState");
                RaisePropertyChanged("RptDisabledText");
                RaisePropertyChanged("RptDisabledTextForegroundColor");
                RaisePropertyChanged("RptDisabledTextBackgroundColor");
            }
        }

        public Boolean Cfg51DisabledOnOffState
        {
            get
            {
                // Stored 0 means disabled, so the check returns true for 0 and false for any other
                // value.
                if (cd.GetCfgSettingsValue(51) == 0)
                    return true;
                else
                    return false;
            }
            set
            {
                if (value == true)
                {
                    // Checking the box stores 0 and sets bit 0, leaving the external bit as
                    // received.
                    cd.SetCfgSettingsValue(51, 0, true);

                    rptDisabledStatus = rptDisabledStatus | 0x01;
                }
                else
                {
                    cd.SetCfgSettingsValue(51, 1, true);

                    // Unchecking stores 1 and clears bit 0: status 3 becomes 2, "Disabled
                    // external".
                    rptDisabledStatus = rptDisabledStatus & 0xFE;
                }

                RaisePropertyChanged("Cfg51DisabledOnOffState");
                RaisePropertyChanged("RptDisabledText");
                RaisePropertyChanged("RptDisabledTextForegroundColor");
                RaisePropertyChanged("RptDisabledTextBackgroundColor");
            }
        }

        public String RptDisabledText
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData)
                {
                    // Same mapping as RptTxBlockedText: 1 internal, 2 external, 3 both, anything
                    // else the plain word.
                    switch (rptDisabledStatus)
                    {
                        case 1: return "Disabled internal";
                        case 2: return "Disabled external";
                        case 3: return "Disabled int+ext";
                        default: return "Disabled";
                    }
                }
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush RptDisabledTextForegroundColor
        {
            get
            {
                // Black when not receiving or when any disable bit is set; dark grey only while
                // receiving and fully enabled.
                if ((this.sc.CommState != SerialDataState.ReceivingData) || (rptDisabledStatus != 0))
                    return Brushes.Black;
                else
                    return Brushes.DarkGray;
            }
        }

        public System.Windows.Media.Brush RptDisabledTextBackgroundColor
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData && rptDisabledStatus != 0)
                    return Brushes.Yellow;
                else
                    return Brushes.Gainsboro;
            }
        }

        #endregion

        #region "Repeater disable hour, combobox index 52"

        /// <summary>
        /// gives the list of hours used for combobox
        /// </summary>
        public IList<String> cfg52DisableHourTexts
        {
            get
            {
                // Hour list shared by items 52, 54 and 56, stored 0..23.
                return ConfigData.GetHours();
            }
        }

        /// <summary>
        /// set Cfg52DisableHourValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg52DisableHourValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(52) && cd.ItemChanged(52) == false)
            {
                cd.SetCfgSettingsValue(52, value, false);
                RaisePropertyChanged("Cfg52DisableHourIndex");
            }
        }

        /// <summary>
        /// Cfg52DisableHourIndex property for disable hour
        /// </summary>
        public int Cfg52DisableHourIndex
        {
            get
            {
                // No shift: the stored hour is the entry position, so hour 0 selects the first
                // entry and 23 the last.
                return cd.GetCfgSettingsValue(52);
            }
            set
            {
                cd.SetCfgSettingsValue(52, value, true);
                RaisePropertyChanged("Cfg52DisableHourIndex");
            }
        }

        #endregion

        #region "Repeater disable minute, combobox index 53"

        /// <summary>
        /// gives the list of minutes used for combobox
        /// </summary>
        public IList<String> cfg53DisableMinTexts
        {
            get
            {
                // Minute list shared by items 53, 55 and 57, stored 0..59.
                return ConfigData.GetMinutes();
            }
        }

        /// <summary>
        /// set Cfg53DisableMinValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg53DisableMinValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(53) && cd.ItemChanged(53) == false)
            {
                cd.SetCfgSettingsValue(53, value, false);
                RaisePropertyChanged("Cfg53DisableMinIndex");
            }
        }

        /// <summary>
        /// Cfg53DisableMinIndex property for disable minute
        /// </summary>
        public int Cfg53DisableMinIndex
        {
            get
            {
                // No shift: minute 0 selects the first entry.
                return cd.GetCfgSettingsValue(53);
            }
            set
            {
                cd.SetCfgSettingsValue(53, value, true);
                RaisePropertyChanged("Cfg53DisableMinIndex");
            }
        }

        #endregion

        #region "Repeater enable hour, combobox index 54"

        /// <summary>
        /// gives the list of hours used for combobox
        /// </summary>
        public IList<String> cfg54EnableHourTexts
        {
            get
            {
                // Same hour list as item 52.
                return ConfigData.GetHours();
            }
        }

        /// <summary>
        /// set Cfg54EnableHourValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg54EnableHourValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(54) && cd.ItemChanged(54) == false)
            {
                cd.SetCfgSettingsValue(54, value, false);
                RaisePropertyChanged("Cfg54EnableHourIndex");
            }
        }

        /// <summary>
        /// Cfg54EnableHourIndex property for enable hour
        /// </summary>
        public int Cfg54EnableHourIndex
        {
            get
            {
                // Stored hour used directly as the entry position.
                return cd.GetCfgSettingsValue(54);
            }
            set
            {
                cd.SetCfgSettingsValue(54, value, true);
                RaisePropertyChanged("Cfg54EnableHourIndex");
            }
        }

        #endregion

        #region "Repeater enable minute, combobox index 55"

        /// <summary>
        /// gives the list of minutes used for combobox
        /// </summary>
        public IList<String> cfg55EnableMinTexts
        {
            get
            {
                // Same minute list as item 53.
                return ConfigData.GetMinutes();
            }
        }

        /// <summary>
        /// set Cfg55EnableMinValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg55EnableMinValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(55) && cd.ItemChanged(55) == false)
            {
                cd.SetCfgSettingsValue(55, value, false);
                RaisePropertyChanged("Cfg55EnableMinIndex");
            }
        }

        /// <summary>
        /// Cfg55EnableMinIndex property for enable minute
        /// </summary>
        public int Cfg55EnableMinIndex
        {
            get
            {
                // Stored minute used directly as the entry position.
                return cd.GetCfgSettingsValue(55);
            }
            set
            {
                cd.SetCfgSettingsValue(55, value, true);
                RaisePropertyChanged("Cfg55EnableMinIndex");
            }
        }

        #endregion

        #region "PRC clock hour, combobox index 56"

        /// <summary>
        /// gives the list of hours used for combobox
        /// </summary>
        public IList<String> cfg56ClockHourTexts
        {
            get
            {
                // Same hour list as item 52; the loader accepts items 56 and 57, but
                // SaveConfigToFile does not write them.
                return ConfigData.GetHours();
            }
        }

        /// <summary>
        /// set Cfg56ClockHourValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg56ClockHourValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(56) && cd.ItemChanged(56) == false)
            {
                cd.SetCfgSettingsValue(56, value, false);
                RaisePropertyChanged("Cfg56ClockHourIndex");
            }
        }

        /// <summary>
        /// Cfg56ClockHourIndex property for clock hour
        /// </summary>
        public int Cfg56ClockHourIndex
        {
            get
            {
                // Stored hour used directly as the entry position.
                return cd.GetCfgSettingsValue(56);
            }
            set
            {
                cd.SetCfgSettingsValue(56, value, true);
                RaisePropertyChanged("Cfg56ClockHourIndex");
            }
        }

        #endregion

        #region "PRC clock minute, combobox index 57"

        /// <summary>
        /// gives the list of minutes used for combobox
        /// </summary>
        public IList<String> cfg57ClockMinTexts
        {
            get
            {
                // Same minute list as item 53.
                return ConfigData.GetMinutes();
            }
        }

        /// <summary>
        /// set Cfg57ClockMinValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg57ClockMinValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(57) && cd.ItemChanged(57) == false)
            {
                cd.SetCfgSettingsValue(57, value, false);
                RaisePropertyChanged("Cfg57ClockMinIndex");
            }
        }

        /// <summary>
        /// Cfg57ClockMinIndex property for clock minute
        /// </summary>
        public int Cfg57ClockMinIndex
        {
            get
            {
                // Stored minute used directly as the entry position.
                return cd.GetCfgSettingsValue(57);
            }
            set
            {
                cd.SetCfgSettingsValue(57, value, true);
                RaisePropertyChanged("Cfg57ClockMinIndex");
            }
        }

        #endregion

        #region "Disable timer ON/OFF/ConfigState enable depending on the configuration state"

        /// <summary>
        /// gives the list of disable timers used for combobox
        /// </summary>
        public IList<String> cfg58DisableTimerTexts
        {
            get
            {
                // The same list serves items 58 and 59, each stored 0..2.
                return ConfigData.RepEnableDisableTexts;
            }
        }

        /// <summary>
        /// set Cfg58DisableTimerValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg58DisableTimerValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(58) && cd.ItemChanged(58) == false)
            {
                cd.SetCfgSettingsValue(58, value, false);
                RaisePropertyChanged("Cfg58DisableTimerIndex");
            }
        }

        /// <summary>
        /// Cfg58DisableTimerIndex property for disable timer
        /// </summary>
        public int Cfg58DisableTimerIndex
        {
            get
            {
                // No shift: stored 0..2 is the entry position.
                return cd.GetCfgSettingsValue(58);
            }
            set
            {
                cd.SetCfgSettingsValue(58, value, true);
                RaisePropertyChanged("Cfg58DisableTimerIndex");
            }
        }

        #endregion

        #region "Enable timer ON/OFF/ConfigState depending on the configuration state"

        /// <summary>
        /// gives the list of enable timers used for combobox
        /// </summary>
        public IList<String> cfg59EnableTimerTexts
        {
            get
            {
                // Same list as item 58.
                return ConfigData.RepEnableDisableTexts;
            }
        }

        /// <summary>
        /// set Cfg59EnableTimerValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg59EnableTimerValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(59) && cd.ItemChanged(59) == false)
            {
                cd.SetCfgSettingsValue(59, value, false);
                RaisePropertyChanged("Cfg59EnableTimerIndex");
            }
        }

        /// <summary>
        /// Cfg59EnableTimerIndex property for enable timer
        /// </summary>
        public int Cfg59EnableTimerIndex
        {
            get
            {
                // No shift: stored 0..2 is the entry position.
                return cd.GetCfgSettingsValue(59);
            }
            set
            {
                cd.SetCfgSettingsValue(59, value, true);
                RaisePropertyChanged("Cfg59EnableTimerIndex");
            }
        }

        #endregion

        #region "Volume for Rx main ON/OFF/ConfigState depending on the configuration state, takes control of the PRC Volume control potentiometer"

        /// <summary>
        /// Raises both the raw value and its percentage text, because the text is derived and would
        /// otherwise stay stale.
        /// </summary>
        public void Setcfg60VolRxMainValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(60) && cd.ItemChanged(60) == false)
            {
                cd.SetCfgSettingsValue(60, value, false);
                RaisePropertyChanged("cfg60VolRxMain");
                RaisePropertyChanged("cfg60VolRxMainText");
            }
        }
        public int cfg60VolRxMain
        {
            get
            {
                // Raw value used as is, 0..20 when loaded from a file, with no index shift;
                // cfg60VolRxMainText scales it.
                return cd.GetCfgSettingsValue(60);
            }
            set
            {
                cd.SetCfgSettingsValue(60, value, true);
                RaisePropertyChanged("cfg60VolRxMain");
                RaisePropertyChanged("cfg60VolRxMainText");
            }
        }
        public String cfg60VolRxMainText
        {
            get
            {
                // Each raw step is five percent: 12 shows as "60 %" and 20 as "100 %".
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return (this.cfg60VolRxMain * 5).ToString() + " %";
                else
                    return this.commErrorText;
            }
        }

        #endregion

        #region "Volume for Rx sub ON/OFF/ConfigState depending on the configuration state, takes control of the PRC Volume control potentiometer"

        /// <summary>
        /// Same guarded store as item 60, raising the value and its derived text.
        /// </summary>
        public void Setcfg61VolRxSubValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(61) && cd.ItemChanged(61) == false)
            {
                cd.SetCfgSettingsValue(61, value, false);
                RaisePropertyChanged("cfg61VolRxSub");
                RaisePropertyChanged("cfg61VolRxSubText");
            }
        }
        public int cfg61VolRxSub
        {
            get
            {
                return cd.GetCfgSettingsValue(61);
            }
            set
            {
                cd.SetCfgSettingsValue(61, value, true);
                RaisePropertyChanged("cfg61VolRxSub");
                RaisePropertyChanged("cfg61VolRxSubText");
            }
        }
        public String cfg61VolRxSubText
        {
            get
            {
                // Raw times five, so 7 shows as "35 %"; "?" when not receiving.
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return (this.cfg61VolRxSub * 5).ToString() + " %";
                else
                    return this.commErrorText;
            }
        }

        #endregion

        #region "Volume for Mix (disable) ON/OFF/ConfigState depending on the configuration state, takes control of the PRC Volume control potentiometer"

        /// <summary>
        /// Same guarded store as item 60, raising the value and its derived text.
        /// </summary>
        public void Setcfg62VolMixValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(62) && cd.ItemChanged(62) == false)
            {
                cd.SetCfgSettingsValue(62, value, false);
                RaisePropertyChanged("cfg62VolMix");
                RaisePropertyChanged("cfg62VolMixText");
            }
        }
        public int cfg62VolMix
        {
            get
            {
                return cd.GetCfgSettingsValue(62);
            }
            set
            {
                cd.SetCfgSettingsValue(62, value, true);
                RaisePropertyChanged("cfg62VolMix");
                RaisePropertyChanged("cfg62VolMixText");
            }
        }
        public String cfg62VolMixText
        {
            get
            {
                // Raw times five, so 20 shows as "100 %".
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return (this.cfg62VolMix * 5).ToString() + " %";
                else
                    return this.commErrorText;
            }
        }

        #endregion

        #region "Volume for Tx ON/OFF/ConfigState depending on the configuration state, takes control of the PRC Volume control potentiometer"

        /// <summary>
        /// Same guarded store as item 60, raising the value and its derived text.
        /// </summary>
        public void Setcfg63VolTxValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(63) && cd.ItemChanged(63) == false)
            {
                cd.SetCfgSettingsValue(63, value, false);
                RaisePropertyChanged("cfg63VolTx");
                RaisePropertyChanged("cfg63VolTxText");
            }
        }
        public int cfg63VolTx
        {
            get
            {
                return cd.GetCfgSettingsValue(63);
            }
            set
            {
                cd.SetCfgSettingsValue(63, value, true);
                RaisePropertyChanged("cfg63VolTx");
                RaisePropertyChanged("cfg63VolTxText");
            }
        }
        public String cfg63VolTxText
        {
            get
            {
                // Raw times five, so 0 shows as "0 %".
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return (this.cfg63VolTx * 5).ToString() + " %";
                else
                    return this.commErrorText;
            }
        }

        #endregion

        #region "Low battery levels and values, combobox index 70" 

        /// <summary>
        /// gives the list of low level battery values in volt texts used for combobox
        /// </summary>
        public IList<String> cfg70LowBatLevelsValuesTexts
        {
            get
            {
                // List for item 70, whose stored values run 14..48 in files.
                return ConfigData.LowBatLevelsValuesTexts;
            }
        }

        /// <summary>
        /// set Cfg70LowBatteryValuesValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg70LowBatteryValuesValue(int value)
        {
            // The value compared and stored here is the raw 14..48 number, not the shifted index.
            if (value != cd.GetCfgSettingsValue(70) && cd.ItemChanged(70) == false)
            {
                cd.SetCfgSettingsValue(70, value, false);
                RaisePropertyChanged("Cfg70LowBatteryValuesIndex");
            }
        }

        /// <summary>
        /// Cfg70LowBatteryValuesIndex property for combobox low-level battery values in volts
        /// </summary>
        public int Cfg70LowBatteryValuesIndex
        {
            get
            {
                // Entry 0 corresponds to stored 14, so the index is stored minus 14, and anything
                // below 14, including the initial 0, clamps to entry 0. Example: stored 20 shows
                // entry 6.
                var raw = cd.GetCfgSettingsValue(70);
                if (raw < 14)
                    return 0;
                else
                    return raw - 14;
            }
            set
            {
                // Adds 14 back: choosing entry 6 stores 20, and entry 34 stores 48, the loader's
                // upper limit.
                cd.SetCfgSettingsValue(70, value + 14, true);
                RaisePropertyChanged("Cfg70LowBatteryValuesIndex");
            }
        }

        #endregion

        #region "Low battery RptLowBatText"

        /// <summary>
        /// Write-only: the flag is exposed only through the text and its background, which are
        /// raised on a change only.
        /// </summary>
        public Boolean RptLowBatStatus
        {
            set 
            {
                if (value != rptLowBatStatus)
                {
                    rptLowBatStatus = value;
                    RaisePropertyChanged("RptLowBatText");
                    RaisePropertyChanged("RptLowBatTextBackgroundcolor");
                }
            }
        }

        /// <summary>
        /// Backing flag for the low battery indicator; false until a status update sets it.
        /// </summary>
        private Boolean rptLowBatStatus = false;
        public String RptLowBatText
        {
            get
            {
                // "Low" or "OK" only while receiving; otherwise the "?" placeholder.
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return (rptLowBatStatus ? "Low" : "OK");
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush RptLowBatTextBackgroundcolor
        {
            get
            {
                // Yellow only while receiving and low; "OK" and the not-receiving case use
                // Gainsboro.
                if (this.sc.CommState == SerialDataState.ReceivingData && rptLowBatStatus == true)
                    return Brushes.Yellow;
                else
                    return Brushes.Gainsboro;
            }
        }

        #endregion

        #region "Low battery level actions, combobox index 71"

        /// <summary>
        /// gives the list of low level battery action texts used for combobox
        /// </summary>
        public IList<String> cfg71LowBatLevelsActionTexts
        {
            get
            {
                // List for item 71, stored 0..3.
                return ConfigData.LowBatLevelActionTexts;
            }
        }

        /// <summary>
        /// set Cfg71LowBatteryActionValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg71LowBatteryActionValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(71) && cd.ItemChanged(71) == false)
            {
                cd.SetCfgSettingsValue(71, value, false);
                RaisePropertyChanged("Cfg71LowBatteryActionIndex");
            }
        }

        /// <summary>
        /// Cfg71LowBatteryActionIndex property for low-level battery actions
        /// </summary>
        public int Cfg71LowBatteryActionIndex
        {
            get
            {
                // No shift: stored 0..3 is the entry position.
                return cd.GetCfgSettingsValue(71);
            }
            set
            {
                cd.SetCfgSettingsValue(71, value, true);
                RaisePropertyChanged("Cfg71LowBatteryActionIndex");
            }
        }

        #endregion

        #region "LCD backlight, combobox index 72"

        /// <summary>
        /// gives the list of LCD backlight texts used for combobox
        /// </summary>
        public IList<String> cfg72LcdBacklightTexts
        {
            get
            {
                // List for item 72, stored 0..5 in files.
                return ConfigData.LcdBacklightTexts;
            }
        }

        /// <summary>
        /// set Cfg72LcdBacklightValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg72LcdBacklightValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(72) && cd.ItemChanged(72) == false)
            {
                cd.SetCfgSettingsValue(72, value, false);
                RaisePropertyChanged("Cfg72LcdBacklightIndex");
            }
        }

        /// <summary>
        /// Cfg72LcdBacklightIndex property for LCD backlight
        /// </summary>
        public int Cfg72LcdBacklightIndex
        {
            get
            {
                // No shift: stored 0..5 is the entry position.
                return cd.GetCfgSettingsValue(72);
            }
            set
            {
                cd.SetCfgSettingsValue(72, value, true);
                RaisePropertyChanged("Cfg72LcdBacklightIndex");
            }
        }

        #endregion

        #region "Squelch level, combobox index 73"

        /// <summary>
        /// gives the list of squelch level texts used for combobox
        /// </summary>
        public IList<String> cfg73SquelchTexts
        {
            get
            {
                // List for item 73, stored 0..2 in files.
                return ConfigData.SquelchTexts;
            }
        }

        /// <summary>
        /// set Cfg73SquelchValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg73SquelchValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(73) && cd.ItemChanged(73) == false)
            {
                cd.SetCfgSettingsValue(73, value, false);
                RaisePropertyChanged("Cfg73SquelchIndex");
            }
        }

        /// <summary>
        /// Cfg73SquelchIndex property for squelch level
        /// </summary>
        public int Cfg73SquelchIndex
        {
            get
            {
                // No shift: stored 0..2 is the entry position.
                return cd.GetCfgSettingsValue(73);
            }
            set
            {
                cd.SetCfgSettingsValue(73, value, true);
                RaisePropertyChanged("Cfg73SquelchIndex");
            }
        }

        #endregion

        #region "Auxiliary output 1 with Index 74, auxiliary output 2 index 75"

        /// <summary>
        /// gives the list of auxiliary output function texts used for combobox
        /// </summary>
        public IList<String> cfg74Aux1Texts
        {
            get
            {
                // The same function list serves items 74 and 75.
                return ConfigData.AuxFunctionTexts;
            }
        }

        /// <summary>
        /// set Cfg74Aux1Value based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg74Aux1Value(int value)
        {
            if (value != cd.GetCfgSettingsValue(74) && cd.ItemChanged(74) == false)
            {
                cd.SetCfgSettingsValue(74, value, false);
                RaisePropertyChanged("Cfg74Aux1Index");
            }
        }

        /// <summary>
        /// Cfg74Aux1Index property for auxiliary 1 output
        /// </summary>
        public int Cfg74Aux1Index
        {
            get
            {
                // Stored values run 1..7 with a shift of one, and a stored 0 is clamped to entry 0
                // instead of -1, so 0 and 1 both show the first entry. The loader skips a 0 for
                // this item without reporting it.
                if (cd.GetCfgSettingsValue(74) == 0)
                    return 0;
                else
                    return cd.GetCfgSettingsValue(74) - 1;
            }
            set
            {
                // Choosing entry 0 stores 1, so this setter never writes 0.
                cd.SetCfgSettingsValue(74, value + 1, true);
                RaisePropertyChanged("Cfg74Aux1Index");
            }
        }


        /// <summary>
        /// gives the list of auxiliary output function texts used for combobox
        /// </summary>
        public IList<String> cfg75Aux2Texts
        {
            get
            {
                // Same list as item 74.
                return ConfigData.AuxFunctionTexts;
            }
        }

        /// <summary>
        /// set Cfg75Aux2Value based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg75Aux2Value(int value)
        {
            if (value != cd.GetCfgSettingsValue(75) && cd.ItemChanged(75) == false)
            {
                cd.SetCfgSettingsValue(75, value, false);
                RaisePropertyChanged("Cfg75Aux2Index");
            }
        }

        /// <summary>
        /// Cfg75Aux2Index property for auxiliary 2 output
        /// </summary>
        public int Cfg75Aux2Index
        {
            get
            {
                // Same clamp as Cfg74Aux1Index: stored 0 and 1 both show entry 0, stored 7 entry
                // 6.
                if (cd.GetCfgSettingsValue(75) == 0)
                    return 0;
                else
                    return cd.GetCfgSettingsValue(75) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(75, value + 1, true);
                RaisePropertyChanged("Cfg75Aux2Index");
            }
        }

        #endregion

        #region "Command Address, combobox index 80"

        /// <summary>
        /// gives the list of command address texts used for combobox
        /// </summary>
        public IList<String> cfg80CmdAddressTexts
        {
            get
            {
                // List for item 80, stored 1..4 in files.
                return ConfigData.CmdAddressTexts;
            }
        }

        /// <summary>
        /// set Cfg80CmdAddressValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg80CmdAddressValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(80) && cd.ItemChanged(80) == false)
            {
                cd.SetCfgSettingsValue(80, value, false);
                RaisePropertyChanged("Cfg80CmdAddressIndex");
            }
        }

        public int Cfg80CmdAddressIndex
        {
            get
            {
                // Stored 1..4 maps to entries 0..3; choosing entry 3 stores 4.
                return cd.GetCfgSettingsValue(80) - 1;
            }
            set
            {
                cd.SetCfgSettingsValue(80, value + 1, true);
                RaisePropertyChanged("Cfg80CmdAddressIndex");
            }
        }

        #endregion

        #region "Command Rx Main, combobox index 81"

        /// <summary>
        /// gives the list of low cmd rx main texts used for combobox
        /// </summary>
        public IList<String> cfg81CmdRxMainTexts
        {
            get
            {
                // The same list serves items 81 and 82, each stored 0..2.
                return ConfigData.CmdRxTexts;
            }
        }

        /// <summary>
        /// set cfg81CmdRxMainValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg81CmdRxMainValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(81) && cd.ItemChanged(81) == false)
            {
                cd.SetCfgSettingsValue(81, value, false);
                RaisePropertyChanged("Cfg81CmdRxMainIndex");
            }
        }

        public int Cfg81CmdRxMainIndex
        {
            get
            {
                // No shift: stored 0..2 is the entry position.
                return cd.GetCfgSettingsValue(81);
            }
            set
            {
                cd.SetCfgSettingsValue(81, value, true);
                RaisePropertyChanged("Cfg81CmdRxMainIndex");
            }
        }

        #endregion

        #region "Command Rx Sub, combobox index 82"

        /// <summary>
        /// gives the list of low cmd rx sub texts used for combobox
        /// </summary>
        public IList<String> cfg82CmdRxSubTexts
        {
            get
            {
                // Same list as item 81.
                return ConfigData.CmdRxTexts;
            }
        }

        /// <summary>
        /// set Cfg82CmdRxSubValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg82CmdRxSubValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(82) && cd.ItemChanged(82) == false)
            {
                cd.SetCfgSettingsValue(82, value, false);
                RaisePropertyChanged("Cfg82CmdRxSubIndex");
            }
        }

        public int Cfg82CmdRxSubIndex
        {
            get
            {
                // No shift: stored 0..2 is the entry position.
                return cd.GetCfgSettingsValue(82);
            }
            set
            {
                cd.SetCfgSettingsValue(82, value, true);
                RaisePropertyChanged("Cfg82CmdRxSubIndex");
            }
        }

        #endregion

        #region "Test value, 0 - 255"

        /// <summary>
        /// gives the list of test value texts used for combobox
        /// </summary>
        public IList<String> cfg91TestValueTexts
        {
            get
            {
                // Entries are positions into this list, with no shift applied by the index
                // property below.
                return ConfigData.GetZeroToNinetyNine();
            }
        }

        /// <summary>
        /// set Cfg91TestValueValue based on user input; filter when not changed and when not received from PRC comm processing yet (locked)
        /// </summary>
        /// <param name="value"></param>
        public void SetCfg91TestValueValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(91) && cd.ItemChanged(91) == false)
            {
                cd.SetCfgSettingsValue(91, value, false);
                RaisePropertyChanged("Cfg91TestValueIndex");
            }
        }

        public int Cfg91TestValueIndex
        {
            get
            {
                // No shift: the stored value is the entry position itself.
                return cd.GetCfgSettingsValue(91);
            }
            set
            {
                cd.SetCfgSettingsValue(91, value, true);
                // Raised unconditionally after the store, as for the other bound setters.
                RaisePropertyChanged("Cfg91TestValueIndex");
            }
        }

        #endregion

        #region "Auxiliary 1 ON/OFF, combobox index 92"

        /// <summary>
        /// Same guarded on/off store, applied to item 92.
        /// </summary>
        public void SetCfg92Aux1OnOffValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(92) && cd.ItemChanged(92) == false)
            {
                cd.SetCfgSettingsValue(92, value, false);
                RaisePropertyChanged("Cfg92Aux1OnOffState");
            }
        }
        public Boolean Cfg92Aux1OnOffState
        {
            get
            {
                // Non-zero reads as on; the setter writes 1 or 0 with true.
                if (cd.GetCfgSettingsValue(92) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(92, 1, true);
                }
                else
                {
                    cd.SetCfgSettingsValue(92, 0, true);
                }
                RaisePropertyChanged("Cfg92Aux1OnOffState");
            }
        }

        #endregion

        #region "Auxiliary 2 ON/OFF, combobox index 93"

        /// <summary>
        /// Same guarded on/off store, applied to item 93.
        /// </summary>
        public void SetCfg93Aux2OnOffValue(int value)
        {
            if (value != cd.GetCfgSettingsValue(93) && cd.ItemChanged(93) == false)
            {
                cd.SetCfgSettingsValue(93, value, false);
                RaisePropertyChanged("Cfg93Aux2OnOffState");
            }
        }
        public Boolean Cfg93Aux2OnOffState
        {
            get
            {
                // Non-zero reads as on; the setter writes 1 or 0 with true.
                if (cd.GetCfgSettingsValue(93) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                {
                    cd.SetCfgSettingsValue(93, 1, true);
                }
                else
                {
                    cd.SetCfgSettingsValue(93, 0, true);
                }
                RaisePropertyChanged("Cfg93Aux2OnOffState");
            }
        }

        #endregion

        #region "communications button actions"

        /// <summary>
        /// Handler for BtnComConnect; whether the button is available is decided by CanComConnect.
        /// </summary>
        public void ComConnect(Object obj)
        {
            this.sc.OpenCommsToPrc();
        }
        /// <summary>
        /// Connect is offered only from NotConnected and disconnect from every other state, so
        /// exactly one of the two is available at any time.
        /// </summary>
        public Boolean CanComConnect(Object parameter)
        {
            return (this.sc.CommState == SerialDataState.NotConnected);
        }

        public void ComDisconnect(Object obj)
        {
            this.sc.CloseCommsToPrc();
        }
        /// <summary>
        /// Offered while any connection state other than NotConnected holds, including TimeOut, so
        /// a timed-out link can still be closed.
        /// </summary>
        public Boolean CanComDisconnect(Object parameter)
        {
            return (this.sc.CommState != SerialDataState.NotConnected);
        }

        /// <summary>
        /// Port enumeration happens in the SerialPorts getter, so raising its name is enough to
        /// make a bound list read a fresh set of names.
        /// </summary>
        public void RefreshPorts(Object obj)
        {
            RaisePropertyChanged("SerialPorts");    // tell the combo box to update itself
        }

        /// <summary>
        /// The port list is locked once a connection exists, with the same condition as
        /// CanRefreshPorts.
        /// </summary>
        public Boolean PortListEnabled
        {
            get
            {
                return (this.sc.CommState == SerialDataState.NotConnected);
            }
        }

        public Boolean CanRefreshPorts(Object parameter)
        {
            return (this.sc.CommState == SerialDataState.NotConnected);
        }
        #endregion

        /// <summary>
        /// Assigned once in the constructor; the private setters keep bindings from ever seeing a
        /// replaced command.
        /// </summary>
        public RelayCommand BtnComConnect { get; private set; }
        public RelayCommand BtnComDisconnect { get; private set; }
        public RelayCommand BtnRefreshPorts { get; private set; }
        public RelayCommand BtnLoadConfig { get; private set; }
        public RelayCommand BtnSaveConfig { get; private set; }
        public RelayCommand BtnCall1 { get; private set; }
        public RelayCommand BtnCall2 { get; private set; }
        public RelayCommand BtnCall3 { get; private set; }
        public RelayCommand BtnCall4 { get; private set; }
        public RelayCommand BtnCall5 { get; private set; }

        /// <summary>
        /// Wires each button command to its handler. Only connect, disconnect and refresh get a
        /// can-execute predicate, each keyed on sc.CommState; load, save and the five call commands
        /// are built with the handler alone.
        /// </summary>
        public DataManager()
        {

            this.BtnComConnect = new RelayCommand(ComConnect, CanComConnect);
            this.BtnComDisconnect = new RelayCommand(ComDisconnect, CanComDisconnect);
            this.BtnRefreshPorts = new RelayCommand(RefreshPorts, CanRefreshPorts);
            // Load and save are constructed without a predicate, so their availability does not
            // follow the connection state.
            this.BtnLoadConfig = new RelayCommand(LoadConfig);
            this.BtnSaveConfig = new RelayCommand(SaveConfig);
            this.BtnCall1 = new RelayCommand(Call1Action);
            this.BtnCall2 = new RelayCommand(Call2Action);
            this.BtnCall3 = new RelayCommand(Call3Action);
            this.BtnCall4 = new RelayCommand(Call4Action);
            this.BtnCall5 = new RelayCommand(Call5Action);
        }

        /// <summary>
        /// connects this instance to the given configuration data and serial communication objects
        /// </summary>
        public void ConnectToModels(ConfigData cd, SerialComms cs)
        {
            // Replaces both instances created by the field initializers; the parameter named cs is
            // stored in sc. No notification is raised here, so bindings show the new data only
            // after a later refresh such as ConnectionStatusChanged.
            this.cd = cd;
            this.sc = cs;
        }

        /// <summary>
        /// Starts as "-" until a caller assigns a status.
        /// </summary>
        private String comStatusText = "-";

        /// <summary>
        /// The setter raises on every assignment without comparing to the old text.
        /// </summary>
        public String ComStatusText
        {
            get
            {
                return comStatusText;
            }
            set
            {
                comStatusText = value;
                this.RaisePropertyChanged("ComStatusText");
            }
        }

        /// <summary>
        /// return list of available serial port names to support the serial port selection 
        /// </summary>
        public IList<String> SerialPorts
        {
            // Queried on each read, so the list reflects the ports present at the moment a binding
            // re-reads it.
            get
            {
                return SerialComms.GetSerialPortNames();
            }
        }

        /// <summary>
        /// Empty until a port is chosen; SelectedSerialPort never lets it become null.
        /// </summary>
        private String selectedSerialPort = "";

        /// <summary>
        /// Raised by the SelectedSerialPort setter instead of PropertyChanged.
        /// </summary>
        public event System.EventHandler<System.EventArgs> SelectedSerialPortChanged;

        /// <summary>
        /// property to handle the serial port selection. 
        /// Takes care to handle both, selection from combo box and direct change of the property.
        /// </summary>
        /// 
        public String SelectedSerialPort
        {
            get
            {
                return this.selectedSerialPort;
            }
            set
            {
                // A null value, as a cleared selection can produce, becomes an empty string so
                // readers never get null.
                if (value != null)
                    this.selectedSerialPort = value;                            // note; this property is set based when combo box of serial port is adjusted
                else
                    this.selectedSerialPort = "";

                // Fires on every assignment, even when the same port is set again, and no
                // PropertyChanged is raised for this property.
                if (this.SelectedSerialPortChanged != null)
                    this.SelectedSerialPortChanged(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// method to provide some fixing after status of SerialComms instance has changed. 
        /// </summary>
        public void ConnectionStatusChanged()
        {
            // Call edit mode is cleared when the link is lost (not connected or timed out), then
            // every binding is refreshed because almost all texts depend on CommState.
            if (this.sc.CommState == SerialDataState.NotConnected || this.sc.CommState == SerialDataState.TimeOut)
            {
                this.ResetAllCallEditing();
            }
            RaisePropertyChanged(null); // causes a refresh of all bindings (all items on PRC config pane)
        }

        /// <summary>
        /// private method to restore the CALL1, CALL2 etc buttons after programming mode end
        /// </summary>
        private void ResetAllCallEditing()
        {
            // Drops editing without saving: flags are cleared and the buffers left as they are,
            // since the next Edit press reloads them from stored text. The closing full refresh
            // updates every call text, caption and editing binding at once.
            if (Call1Editing == true)
                Call1Editing = false;
            if (Call2Editing == true)
                Call2Editing = false;
            if (Call3Editing == true)
                Call3Editing = false;
            if (Call4Editing == true)
                Call4Editing = false;
            if (Call5Editing == true)
                Call5Editing = false;
            RaisePropertyChanged(null); // causes a refresh of all bindings (all items on PRC config pane)
        }

        #region "Load and Save configuration"

        public void LoadConfig(Object obj)
        {
            // Uses the Win32 dialog from the WPF framework; the file is read only after the user
            // confirms.
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();

            openFileDialog.Filter = "PRC configuration files (*.txt)|*.txt";
            openFileDialog.Title = "Select configuration file to download into the PRC";
            // ShowDialog returns a nullable bool; only true proceeds, and a cancelled or closed
            // dialog leaves the configuration untouched.
            bool? dlgResult = openFileDialog.ShowDialog();
            if (dlgResult == true)
            {
                this.LoadConfigFromFile(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Reads the file line by line and applies each recognised item at once, so nothing is
        /// staged. If a later line throws, the earlier items stay applied, the full refresh and
        /// result message are skipped, and only the generic error box appears. Range errors do not
        /// stop the load: their ids are collected in errItems and listed in the warning, e.g. ids
        /// 12 and 41 give "Error for item ID(s): 12 41.".
        /// </summary>
        private void LoadConfigFromFile(String fullFileName)
        {
            String line;
            String[] parts;
            StringBuilder errItems = new StringBuilder();
            try
            {
                // The using block closes the reader even when a conversion throws inside the loop.
                using (System.IO.StreamReader fs = new System.IO.StreamReader(fullFileName))
                {
                while ((line = fs.ReadLine()) != null)
                {
                    // Lines starting with '#' and lines without '=', such as blank ones, are
                    // skipped; a '#' later in a line does not make it a comment.
                    if (line.StartsWith("#") == false && line.Contains("="))
                    {
                        // A count of 2 splits only at the first '=', so a text value may itself
                        // contain '=' (it is filtered out later anyway).
                        parts = line.Split(new char[] { '=' }, 2);
                        if (parts.Length == 2)
                        {
                            // Trimming both sides lets the "id = value" lines written by
                            // SaveConfigToFile, with their spaces, parse back.
                            String partAction = parts[0].Trim();
                            String partValue = parts[1].Trim();
                            // Convert.ToUInt16 throws on a non-numeric, negative or over-65535 id,
                            // which aborts the whole load through the catch below.
                            ushort action = Convert.ToUInt16(partAction);

                            // for call identification, action value stays in the range 1 .. 5
                            if (action < 10)
                            {
                                // Ids 0 and 6..9 skip the filter and are written with an empty
                                // text under that id; only ids 1..5 get the filtered value.
                                StringBuilder text = new StringBuilder("");
                                if (action > 0 && action < 6)
                                {
                                    var allChars = partValue.ToCharArray();
                                    // Only the first 15 characters of the raw value are examined,
                                    // before filtering, so dropped characters still count against
                                    // that limit.
                                    for (int i = 0; i < Math.Min(allChars.Length, 15); i++)
                                    {
                                        // Upper-case letters, digits, space and '/' pass
                                        // unchanged; every other character except lower-case
                                        // letters is dropped. Example: "ab1 c/d-e" becomes "AB1
                                        // C/DE".
                                        if (((allChars[i] >= 'A') && (allChars[i] <= 'Z')) ||
                                            ((allChars[i] >= '0') && (allChars[i] <= '9')) || 
                                            (allChars[i] == ' ') || (allChars[i] == '/'))
                                        {
                                            text.Append(allChars[i]);
                                        }
                                        else if (((allChars[i] >= 'a') && (allChars[i] <= 'z')))
                                        {
                                            // Subtracting 32 moves an ASCII lower-case letter to
                                            // its upper-case form, e.g. 'q' (113) to 'Q' (81).
                                            text.Append((char)(allChars[i] - 32));
                                        }
                                    }

                                }
                                // Text items are stored with true, and their value is never
                                // converted to a number, so an empty text is accepted.
                                cd.SetCfgTextsValue(action, text.ToString(), true);
                            }
                            else
                            {
                                // Conversion happens for every id of 10 or more before the switch,
                                // so a non-numeric value even for an unknown id throws and aborts
                                // the load.
                                ushort value = Convert.ToUInt16(partValue);
                                switch (action)
                                {
                                    // Each case checks its range before storing with true; because
                                    // value is unsigned, a "< n" test also covers the lower bound
                                    // of 0.
                                    case 10:    // call enabled, 0, 1
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // Index items such as this one start at 1, matching the
                                    // one-step shift in their index properties; a 0 here is
                                    // reported.
                                    case 11:    // call index,  1 .. 5
                                        if (value >= 1 && value <= 5)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 12:    // call tone in  index 1, .. 7
                                        if (value >= 1 && value <= 7)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // Minute and second counts run 1..99; 0 and 100 are both
                                    // reported as errors.
                                    case 13:    // call interval in index 1 .. 99
                                        if (value >= 1 && value <= 99)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 14:     // call speed in index 1 .. 7
                                        if (value >= 1 && value <= 7)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 15:     // call level in index 1 .. 4
                                        if (value >= 1 && value <= 4)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;

                                    case 20:     // beacon enabled, 0, 1
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 21:    // beacon index,  1 .. 5
                                        if (value >= 1 && value <= 5)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 22:    // beacon tone in  index 1, .. 7
                                        if (value >= 1 && value <= 7)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 23:    // beacon interval in index 1 .. 99
                                        if (value >= 1 && value <= 99)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 24:     // beacon speed in index 1 .. 7
                                        if (value >= 1 && value <= 7)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;

                                    case 30:    // roger enabled, 0, 1
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 31:    // roger index,  1 .. 5
                                        if (value >= 1 && value <= 5)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 32:    // roger tone in  index 1, .. 7
                                        if (value >= 1 && value <= 7)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;

                                    case 40:    // 1750 enabled, 0, 1
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // Range 1..19 matches the shift of one in
                                    // Cfg41CtcssFrequencyIndex and Cfg43CtcssFrequencyIndex.
                                    case 41:    // CTCSS freq in  index 1, .. 19
                                        if (value >= 1 && value <= 19)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // Item 42 keeps 0 as valid because its index property has no
                                    // shift.
                                    case 42:    // CTCSS RX enabled, 0, 1, 2
                                        if (value < 3)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 43:    // CTCSS TX freq in  index 1, .. 19
                                        if (value >= 1 && value <= 19)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 44:    // CTCSS TX enabled, 0, 1
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 45:    // CTCSS TX bcn enabled, 0, 1
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 46:    // TX tmo enabled, 0, 1
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 47:    // TX tmo in index 1 .. 99
                                        if (value >= 1 && value <= 99)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 48: // RX off delay time, in seconds [1-99]
                                        if (value >= 1 && value <= 99)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;

                                    // Item 50 mirrors only the internal bit of the blocked status;
                                    // loading it stores the item without changing
                                    // rptBlockedStatus.
                                    case 50:    // enabled/disabled, 0, 1; default enabled
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // The file holds the raw stored value, so 0 here reads as
                                    // disabled in Cfg51DisabledOnOffState.
                                    case 51:    // disable internal, 0, 1; default disabled
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // Hours 0..23 and minutes 0..59 are stored without shift,
                                    // matching the direct index properties.
                                    case 52:    // disable time, hours
                                        if (value < 24)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 53:    // disable time, minutes
                                        if (value < 60)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 54:    // enable time, hours
                                        if (value < 24)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 55:    // enable time, minutes
                                        if (value < 60)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;


                                    case 56:    // PRC clock time, hours
                                        if (value < 24)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 57:     // PRC clock time, minutes
                                        if (value < 60)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // Items 58 and 59 accept 0..2, the same positions their lists
                                    // use.
                                    case 58:     // disable timer [0-2]
                                        if (value < 3)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 59:     // enable timer [0-2]
                                        if (value < 3)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // Raw 0..20 shows as 0..100 % in the volume texts, five
                                    // percent per step.
                                    case 60:    // RF volume RX main [0-20]; index 0 - 20 (5% steps)
                                        if (value < 21)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 61:    // RF volume RX Sub [0-20]; index 0 - 20 (5% steps)
                                        if (value < 21)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 62:    // RF volume Mix (disabled) [0-20]; index 0 - 20 (5% steps)
                                        if (value < 21)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 63:    // RF volume TX [0-20]; index 0 - 20 (5% steps)
                                        if (value < 21)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;

                                    // Stored as the raw 14..48 value; Cfg70LowBatteryValuesIndex
                                    // subtracts 14 when showing it.
                                    case 70:     // low battery levels in voltage, index 14 - 48
                                        if (value >= 14 && value <= 48)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // The ">= 0" test is always true for an unsigned value, so
                                    // only the upper limit of 3 rejects anything.
                                    case 71:     // low battery level actions, index 0-3
                                        if (value >= 0 && value <= 3)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // Values 0..5 accepted, matching the unshifted
                                    // Cfg72LcdBacklightIndex.
                                    case 72:     // LCD backlight
                                        if (value < 6)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 73:     // squelch level, [0 LOW, 1 MED, 2 HIGH]
                                        if (value < 3)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;

                                    case 74:     // AUX1 output OFF, ACT, TX, 1750, PWR_ON index 1-7
                                        // Value 0 is skipped without storing and without an error,
                                        // so the item keeps its previous value; 1..7 are stored
                                        // and 8 or more reported.
                                        if (value > 0 && value < 8)
                                        {
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        }
                                        else if (value == 0)
                                        {
                                            // ignore this value, item is in the list, but cannot be set
                                        }
                                        else
                                            errItems.Append(" " + action); // within scope
                                        break;
                                    case 75:     // AUX2 output OFF, ACT, TX, 1750, PWR_ON index 1-7
                                        if (value > 0 && value < 8)
                                        {
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        }
                                        else if (value == 0)
                                        {
                                            // ignore this value, item is in the list, but cannot be set
                                        }
                                        else
                                            errItems.Append(" " + action); // within scope
                                        break;

                                       
                                    // Stored 1..4, matching the shift of one in
                                    // Cfg80CmdAddressIndex.
                                    case 80:     // Command Address, [1 FCC, 2 IRCDDC, 3 ONE, 4 ALL]
                                        if ((value >= 1) && (value <= 4))
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;

                                    // Items 81 and 82 accept 0..2, matching their unshifted index
                                    // properties.
                                    case 81:    // DTMF command RX main, [0 OFF, 1 ON, 2 (FCC) Selective]
                                        if (value < 3)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 82:    // DTMF command RX sub, [0 OFF, 1 ON, 2 (FCC) Selective]
                                        if (value < 3)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;

                                    case 91:    // test value, [0 - 255]; out-of-range values are ignored
                                        // Unlike the other cases, a rejected value here adds
                                        // nothing to errItems.
                                        if (value < 256)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        break;
                                    case 92:    // AUX1 state [0, 1] 
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    case 93:    // AUX2 state [0, 1]
                                        if (value < 2)
                                            this.cd.SetCfgSettingsValue(action, value, true);
                                        else
                                            errItems.Append(" " + action);
                                        break;
                                    // Unknown ids, including 90 which SaveConfigToFile writes, are
                                    // skipped without being reported.
                                    default: break;
                                }
                            }
                        }
                    }
                }
                // The refresh runs once after the loop rather than per line, and is not reached
                // when the loop throws.
                this.RaisePropertyChanged(null);
                // An empty errItems means every recognised line was in range; skipped unknown ids
                // and skipped zeros do not count as errors.
                if (errItems.Length == 0)
                {
                    System.Windows.MessageBox.Show("Configuration successfully loaded from file.\n(Data written into the PRC in 4 seconds from now)", "Load configuration", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
                else
                {
                    System.Windows.MessageBox.Show("Configuration loaded from file.\nError for item ID(s):" + errItems.ToString() + ".\n(Data written into the PRC in 4 seconds from now)", "Load configuration (with errors)", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                }
                }
            }
            catch
            {
                // Any exception, from opening the file or from a number conversion, ends here
                // without details of the failing line.
                System.Windows.MessageBox.Show("Error loading configuration from file", "Load configuration", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        public void SaveConfig(Object obj)
        {
            // Same filter as LoadConfig, so saved files show up when loading.
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();

            saveFileDialog.Filter = "PRC configuration files (*.txt)|*.txt";
            saveFileDialog.Title = "Specify configuration file to store the PRC configuration";
            bool? dlgResult = saveFileDialog.ShowDialog();
            if (dlgResult == true)
            {
                this.SaveConfigToFile(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Ids written after the five call texts, in this order. Clock items 56 and 57 are not
        /// listed and so are not saved, though the loader accepts them, and 90 is listed while the
        /// loader has no case for it.
        /// </summary>
        int[] cfgItemsToSave = { 10, 11, 12, 13, 14, 15, 20, 21, 22, 23, 24, 30, 31, 32, 40, 41, 42, 43, 44, 45, 46, 47, 48, 50,
                                 51, 52, 53, 54, 55, 58, 59, 60, 61, 62, 63, 70, 71, 72, 73, 74, 75, 80, 81, 82, 90, 91, 92, 93 };

        /// <summary>
        /// Writes a format the loader reads back: '#' header lines, then "N = text" for calls 1..5,
        /// then "id = value" for each listed item, e.g. "12 = 3". The StreamWriter constructor
        /// overwrites an existing file. Call texts are written as stored and are filtered again
        /// when loaded.
        /// </summary>
        private void SaveConfigToFile(String fullFileName)
        {
            try
            {
                // The using block closes and flushes the writer; an exception from any write lands
                // in the catch below.
                using (System.IO.StreamWriter fs = new System.IO.StreamWriter(fullFileName))
                {
                    fs.WriteLine("# Portable Repeater Controller configuration file");
                    // The timestamp uses the current culture's format; the line starts with '#' so
                    // the loader ignores it.
                    fs.WriteLine("# File created at " + System.DateTime.Now);
                    fs.WriteLine("#");
                    // Ids 1..5 are the call texts; the loader treats ids below 10 as text.
                    for (int item = 1; item <= 5; item++)
                    {
                        fs.WriteLine(item + " = " + cd.GetCfgTextValue(item));
                    }
                    fs.WriteLine("#");
                    // Settings are written as the raw stored numbers, so shifted items such as 70
                    // keep their stored form, e.g. "70 = 20".
                    foreach (int item in cfgItemsToSave)
                    {
                        fs.WriteLine(item + " = " + cd.GetCfgSettingsValue(item));
                    }
                    System.Windows.MessageBox.Show("Configuration saved to file.", "Save configuration", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
            }
            catch
            {
                // Catches every exception type, reporting only a generic message.
                System.Windows.MessageBox.Show("Error saving configuration to file.", "Save configuration", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        #endregion

        #region "Voltage from repeater"

        /// <summary>
        /// RptVoltageText divides this raw value by ten before showing it.
        /// </summary>
        private int rptVoltageRawValue = 0;
        public void SetRptVoltageRawValue(int value)
        {
            // Notifies only on change, so repeated identical readings do not redraw.
            if (value != rptVoltageRawValue )
            {
                rptVoltageRawValue = value;
                this.RaisePropertyChanged("RptVoltageText");
            }
        }

        public String RptVoltageText
        {
            get
            {
                // Raw 125 shows as "12.5 V". "N1" formats with the current culture, so the
                // separators follow the user's settings; in en-US raw 12345 would show as "1,234.5
                // V".
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return ((this.rptVoltageRawValue / 10.0).ToString("N1") + " V");
                else
                    return this.commErrorText;
            }
        }

        #endregion

        #region "Firmware version from repeater"

        /// <summary>
        /// RptFirmwareVersionText divides this raw value by ten, like the voltage.
        /// </summary>
        private int rptFirmwareVersionValue = 0;
        public void SetRptFirmwareRawValue(int value)
        {
            // Also raises WindowTitle, since the title embeds the version text.
            if (value != rptFirmwareVersionValue)
            {
                rptFirmwareVersionValue = value;
                this.RaisePropertyChanged("RptFirmwareVersionText");
                this.RaisePropertyChanged("WindowTitle");
            }
        }

        public String RptFirmwareVersionText
        {
            get
            {
                // Raw 12 gives "1.2"; "?" when not receiving, which also appears in the window
                // title.
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return ((this.rptFirmwareVersionValue / 10.0).ToString("N1"));
                else
                    return this.commErrorText;
            }
        }

        #endregion

        #region "Sub Rx and Main Rx DTMF audio level and strength"

        /// <summary>
        /// Backing value for the sub receiver level; the setter stores it even while not receiving.
        /// </summary>
        private ushort rptDtmfLevelSub = 0;

        public ushort RptSubRxDtmfLevelPercentage
        {
            get
            {
                // Returns 0 when not receiving so a bound level display falls to empty, while the
                // stored level is kept.
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return this.rptDtmfLevelSub;
                else
                    return 0;
            }
            set
            {
                // Raises both the text and the percentage on change only, so an unchanged level
                // leaves the text as it is.
                if (value != rptDtmfLevelSub)
                {
                    rptDtmfLevelSub = value;
                    this.RaisePropertyChanged("RptSubRxDtmfLevelText");
                    this.RaisePropertyChanged("RptSubRxDtmfLevelPercentage");
                }
            }
        }
        public String RptSubRxDtmfLevelText
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData)
                {
                    // Overload takes priority over the percentage. The overload flag is a plain
                    // field with no notification, so setting it alone changes nothing on screen
                    // until this text is raised by a level change or a full refresh.
                    if (this.RptDtmfLevelSubOverload == true)
                        return "Overload";
                    else
                        return this.rptDtmfLevelSub.ToString() + " %";
                }
                else
                    return this.commErrorText;
            }
        }

        private ushort rptDtmfLevelMain = 0;
        /// <summary>
        /// Public field read by RptSubRxDtmfLevelText; writing it raises nothing.
        /// </summary>
        public Boolean RptDtmfLevelSubOverload = false;
        public ushort RptMainRxDtmfLevelPercentage
        {
            get
            {
                // Same rule as the sub level: 0 while not receiving, stored level otherwise.
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return this.rptDtmfLevelMain;
                else
                    return 0;
            }
            set
            {
                if (value != rptDtmfLevelMain)
                {
                    rptDtmfLevelMain = value;
                    this.RaisePropertyChanged("RptMainRxDtmfLevelText");
                    this.RaisePropertyChanged("RptMainRxDtmfLevelPercentage");
                }
            }
        }
        public String RptMainRxDtmfLevelText
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData)
                {
                    // Overload wins over the percentage; RptDtmfLevelMainOverload raises nothing
                    // when written, so the text follows it only on a level change or a full
                    // refresh.
                    if (this.RptDtmfLevelMainOverload == true)
                        return "Overload";
                    else
                        return this.rptDtmfLevelMain.ToString() + " %";
                }
                else
                    return this.commErrorText;
            }
        }
        /// <summary>
        /// Public field read by RptMainRxDtmfLevelText; writing it raises nothing.
        /// </summary>
        public Boolean RptDtmfLevelMainOverload = false;
        #endregion

        #region "Main Rx CTCSS Audio level and presence"

        /// <summary>
        /// Backing value for the main receiver CTCSS level.
        /// </summary>
        private ushort rptCtcssLevelMain = 0;

        public ushort RptMainRxCtcssLevelPercentage
        {
            get
            {
                // 0 while not receiving, stored level otherwise.
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return this.rptCtcssLevelMain;
                else
                    return 0;
            }
            set
            {
                if (value != rptCtcssLevelMain)
                {
                    rptCtcssLevelMain = value;
                    this.RaisePropertyChanged("RptMainRxCtcssLevelText");
                    this.RaisePropertyChanged("RptMainRxCtcssLevelPercentage");
                }
            }
        }
        public String RptMainRxCtcssLevelText
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData)
                {
                    // Overload wins over the percentage; RptCtcssLevelMainOverload raises nothing
                    // when written, so the text follows it only on a level change or a full
                    // refresh.
                    if (this.RptCtcssLevelMainOverload == true)
                        return "Overload";
                    else
                        return this.rptCtcssLevelMain.ToString() + " %";
                }
                else
                    return this.commErrorText;
            }
        }
        /// <summary>
        /// Public field read by RptMainRxCtcssLevelText; writing it raises nothing.
        /// </summary>
        public Boolean RptCtcssLevelMainOverload = false;
        #endregion

        /// <summary>
        /// Write-only flag: it is exposed only through the fixed text and two colours, which the
        /// setter raises on change.
        /// </summary>
        private Boolean rpt1750Status = false;
        public Boolean Rpt1750Status
        {
            set
            {
                if (value != rpt1750Status)
                {
                    rpt1750Status = value;
                    this.RaisePropertyChanged("Rpt1750Text");
                    this.RaisePropertyChanged("Rpt1750TextForegroundColor");
                    this.RaisePropertyChanged("Rpt1750TextBackgroundcolor");
                }
            }
        }

        public String Rpt1750Text
        {
            get
            {
                // The text is fixed; the flag shows only through the colours below.
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return "1750 Hz";
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush Rpt1750TextForegroundColor
        {
            get
            {
                // Black while not receiving, so "?" stays readable, or while the tone is present;
                // dark grey only when receiving without it.
                if ((this.sc.CommState != SerialDataState.ReceivingData) ||
                    (rpt1750Status == true))
                    return Brushes.Black;
                else
                    return Brushes.DarkGray;
            }
        }

        public System.Windows.Media.Brush Rpt1750TextBackgroundcolor
        {
            get
            {
                // Light green only while receiving with the tone present; otherwise Gainsboro.
                if (this.sc.CommState == SerialDataState.ReceivingData && rpt1750Status == true)
                    return Brushes.LightGreen;
                else
                    return Brushes.Gainsboro;
            }
        }

        /// <summary>
        /// Same indicator pattern as rpt1750Status: fixed text, state shown by colour.
        /// </summary>
        private Boolean rptCtcssStatus = false;
        public Boolean RptCtcssStatus
        {
            set
            {
                if (value != rptCtcssStatus)
                {
                    rptCtcssStatus = value;
                    this.RaisePropertyChanged("RptCtcssText");
                    this.RaisePropertyChanged("RptCtcssTextForegroundColor");
                    this.RaisePropertyChanged("RptCtcssTextBackgroundcolor");
                }
            }
        }

        public String RptCtcssText
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return "CTCSS";
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush RptCtcssTextForegroundColor
        {
            get
            {
                if ((this.sc.CommState != SerialDataState.ReceivingData) ||
                    (rptCtcssStatus == true))
                    return Brushes.Black;
                else
                    return Brushes.DarkGray;
            }
        }

        public System.Windows.Media.Brush RptCtcssTextBackgroundcolor
        {
            get
            {
                // Light green only while receiving with CTCSS present.
                if (this.sc.CommState == SerialDataState.ReceivingData && rptCtcssStatus == true)
                    return Brushes.LightGreen;
                else
                    return Brushes.Gainsboro;
            }
        }

        /// <summary>
        /// Same indicator pattern: fixed "SQL" text, state shown by colour.
        /// </summary>
        private Boolean rptSquelchStatus = false;
        public Boolean RptSquelchStatus
        {
            set
            {
                if (value != rptSquelchStatus)
                {
                    rptSquelchStatus = value;
                    this.RaisePropertyChanged("RptSquelchText");
                    this.RaisePropertyChanged("RptSquelchTextForegroundColor");
                    this.RaisePropertyChanged("RptSquelchTextBackgroundcolor");
                }
            }
        }

        public String RptSquelchText
        {
            get
            {
                // The text never changes with the flag; the foreground and background carry the
                // state.
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return "SQL";
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush RptSquelchTextForegroundColor
        {
            get
            {
                if ((this.sc.CommState != SerialDataState.ReceivingData) ||
                    (rptSquelchStatus == true))
                    return Brushes.Black;
                else
                    return Brushes.DarkGray;
            }
        }

        public System.Windows.Media.Brush RptSquelchTextBackgroundcolor
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData && rptSquelchStatus == true)
                    return Brushes.LightGreen;
                else
                    return Brushes.Gainsboro;
            }
        }

        /// <summary>
        /// Same indicator pattern, with yellow instead of green as the active background.
        /// </summary>
        private Boolean rptTimeOutStatus = false;
        public Boolean RptTimeOutStatus
        {
            set
            {
                if (value != rptTimeOutStatus)
                {
                    rptTimeOutStatus = value;
                    this.RaisePropertyChanged("RptTimeOutText");
                    this.RaisePropertyChanged("RptTimeOutTextForegroundColor");
                    this.RaisePropertyChanged("RptTimeOutTextBackgroundcolor");
                }
            }
        }

        public String RptTimeOutText
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return "Time out";
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush RptTimeOutTextForegroundColor
        {
            get
            {
                if ((this.sc.CommState != SerialDataState.ReceivingData) ||
                    (rptTimeOutStatus == true))
                    return Brushes.Black;
                else
                    return Brushes.DarkGray;
            }
        }

        public System.Windows.Media.Brush RptTimeOutTextBackgroundcolor
        {
            get
            {
                // Yellow only while receiving with the time out active.
                if (this.sc.CommState == SerialDataState.ReceivingData && rptTimeOutStatus == true)
                    return Brushes.Yellow;
                else
                    return Brushes.Gainsboro;
            }
        }

        /// <summary>
        /// Same indicator pattern, with tomato as the active background.
        /// </summary>
        private Boolean rptTxStatus = false;
        public Boolean RptTxStatus
        {
            set
            {
                if (value != rptTxStatus)
                {
                    rptTxStatus = value;
                    this.RaisePropertyChanged("RptTxText");
                    this.RaisePropertyChanged("RptTxTextForegroundColor");
                    this.RaisePropertyChanged("RptTxTextBackgroundColor");
                }
            }
        }

        public String RptTxText
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData)
                    return "TX";
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush RptTxTextForegroundColor
        {
            get
            {
                if ((this.sc.CommState != SerialDataState.ReceivingData) ||
                    (rptTxStatus == true))
                    return Brushes.Black;
                else
                    return Brushes.DarkGray;
            }
        }

        public System.Windows.Media.Brush RptTxTextBackgroundColor
        {
            get
            {
                // Tomato only while receiving and transmitting.
                if (this.sc.CommState == SerialDataState.ReceivingData && rptTxStatus == true)
                    return Brushes.Tomato;
                else
                    return Brushes.Gainsboro;
            }
        }

        /// <summary>
        /// Numeric state read by RptTxCwText and the two colours; 0 means inactive.
        /// </summary>
        private int rptTxCwStatus = 0;
        public int RptTxCwStatus
        {
            set
            {
                if (value != rptTxCwStatus)
                {
                    rptTxCwStatus = value;
                    this.RaisePropertyChanged("RptTxCwText");
                    this.RaisePropertyChanged("RptTxCwTextForegroundColor");
                    this.RaisePropertyChanged("RptTxCwTextBackgroundColor");
                }
            }
        }

        public String RptTxCwText
        {
            get
            {
                if (this.sc.CommState == SerialDataState.ReceivingData)
                {
                    // 1, 2 and 3 name the kind of CW being sent; 0 and every other value fall
                    // through to the generic "CW".
                    switch (rptTxCwStatus)
                    {
                        case 1: return "Call";
                        case 2: return "Beacon";
                        case 3: return "Roger";
                        default: break;
                    }
                    return "CW";
                }
                else
                    return this.commErrorText;
            }
        }

        public System.Windows.Media.Brush RptTxCwTextForegroundColor
        {
            get
            {
                // Black when not receiving or for any non-zero state, including values that show
                // as "CW"; dark grey only for 0 while receiving.
                if ((this.sc.CommState != SerialDataState.ReceivingData) ||
                    (rptTxCwStatus != 0))
                    return Brushes.Black;
                else
                    return Brushes.DarkGray;
            }
        }

        public System.Windows.Media.Brush RptTxCwTextBackgroundColor
        {
            get
            {
                // Tomato for any non-zero state while receiving.
                if (this.sc.CommState == SerialDataState.ReceivingData && rptTxCwStatus != 0)
                    return Brushes.Tomato;
                else
                    return Brushes.Gainsboro;
            }
        }
        #endregion

        #region "IDisposable"
        /// <summary>
        /// Empty: calling it has no effect on sc, cd or any subscriptions.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
