/*
 * Central static hub for logger connection state and notifications. Each state method sets
 * eLoggerStatus, may fire a matching delegate and toggle the registered UI objects through
 * LoggerActive or LoggerNotActive, then calls LoggerStatusChanged last. The pass-through methods
 * only forward their cRamka to a delegate when one is assigned, so an unassigned delegate makes
 * the call do nothing. DataRead fans out to registered IData objects, and oMainForm must be set
 * before Enable runs.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Logger
{
    public enum E_LoggerStatus
    {
        UNKNOWN,
        CABLE_USB_DISCONNECTED,
        CABLE_USB_CONNECTED,
        START_READ_CONFIGURATION,
        READ_DATA,
        LOGGER_NOT_RESPONDING
    }

    public static class GM
    {
        public static MainForm oMainForm;

        /// <summary>
        /// eLoggerStatusOld holds the status last reported to delLoggerStatusChanged, not the
        /// previous value of eLoggerStatus.
        /// </summary>
        public static E_LoggerStatus eLoggerStatus = E_LoggerStatus.UNKNOWN;
        public static E_LoggerStatus eLoggerStatusOld = E_LoggerStatus.UNKNOWN;

        public static void LoggerStatusChanged()
        {
            // Two ResponseError calls in a row leave the status at LOGGER_NOT_RESPONDING both
            // times, so listeners are told only once.
            if (eLoggerStatus == eLoggerStatusOld) return;
            
            eLoggerStatusOld = eLoggerStatus;
            if (delLoggerStatusChanged != null) 
                delLoggerStatusChanged();
        }
        
        public static bool bInterfaceConnected = false;
        public static bool bLoggerActive = false;
      
        public delegate void delegateCableUSBDisconnected();
        public static delegateCableUSBDisconnected delCableUSBDisconnected;

        public delegate void delegateCableUSBConnected();
        public static delegateCableUSBConnected delPortCableUSBConnected;

        public delegate void delegateSendCommand (cRamka oRamka);
        public static delegateSendCommand delSendCommand;

        public delegate void delegateReadBlock (cRamka oRamka);
        public static delegateReadBlock delReadBlock;

        public delegate void delegateResponseOk (cRamka oRamka);
        public static delegateResponseOk delResponseOk;

        public delegate void delegateResponseError(cRamka oRamka);
        public static delegateResponseError delResponseError;

        public delegate void delegateLoggerNotActive();
        public static delegateLoggerNotActive delLoggerNotActive;

        public delegate void delegateLoggerActive();
        public static delegateLoggerActive delLoggerActive;

        public delegate void delegateLoggerStatusChanged();
        public static delegateLoggerStatusChanged delLoggerStatusChanged;

        public delegate void delegateFormOdczytProgressBar(cRamka oRamka);
        public static delegateFormOdczytProgressBar delFormOdczytProgressBar;


        /// <summary>
        /// oObjectList receives DataRead calls, and oEnableList holds the controls and menu items
        /// that Enable toggles. Items of any other type are kept but ignored, and neither list is
        /// ever cleared here.
        /// </summary>
        private static List<object> oObjectList = new List<object>();
        private static List<object> oEnableList = new List<object>();


        
        public static void CableUSBDisconnected()
        {
            eLoggerStatus = E_LoggerStatus.CABLE_USB_DISCONNECTED;
            bInterfaceConnected = false;
            if (delCableUSBDisconnected != null) delCableUSBDisconnected();
            // A disconnect also marks the logger inactive and disables the registered objects
            // before the status notification fires.
            LoggerNotActive();
            LoggerStatusChanged();
        }

        /// <summary>
        /// Connecting does not re-enable the UI; that waits for ReadConfigurationOk.
        /// </summary>
        public static void CableUSBConnected()
        {
            eLoggerStatus = E_LoggerStatus.CABLE_USB_CONNECTED;
            bInterfaceConnected = true;
            if (delPortCableUSBConnected != null) delPortCableUSBConnected();
  
            LoggerStatusChanged();
        }

        public static void StartReadConfiguration()
        {
            eLoggerStatus = E_LoggerStatus.START_READ_CONFIGURATION;
            LoggerStatusChanged();
        }
        
        public static void ReadConfigurationOk()
        {
            // A successful configuration read moves straight to READ_DATA and enables the
            // registered objects.
            eLoggerStatus = E_LoggerStatus.READ_DATA;
            LoggerActive();
            
            LoggerStatusChanged();
        }

        public static void ResponseError(cRamka oRamka)
        {
            eLoggerStatus = E_LoggerStatus.LOGGER_NOT_RESPONDING;
            if (delResponseError != null) delResponseError(oRamka);
            LoggerNotActive();

            LoggerStatusChanged();
        }

        public static void LoggerNotActive()
        {
            bLoggerActive = false;
            if (delLoggerNotActive != null) delLoggerNotActive();
            Enable(false);
        }

        public static void LoggerActive()
        {
            bLoggerActive = true;
            if (delLoggerActive != null) delLoggerActive();
            Enable(true);
        }

        public static void Enable(bool bEnable)
        {
            // When called off the UI thread, the call is queued to the form's thread with
            // BeginInvoke and returns at once, so the enabled state changes later, not before this
            // method returns.
            if (oMainForm.InvokeRequired)
            {
                oMainForm.BeginInvoke((MethodInvoker)delegate { Enable(bEnable); });
                return;
            }

            foreach (object oObjectd in oEnableList)
            {
                Control oControl = oObjectd as Control;
                if (oControl != null) oControl.Enabled = bEnable;

                // ToolStripMenuItem does not derive from Control, so it needs its own cast to be
                // toggled.
                ToolStripMenuItem oToolStripMenuItem = oObjectd as ToolStripMenuItem;
                if (oToolStripMenuItem != null) oToolStripMenuItem.Enabled = bEnable;
            }
        }
        
        public static void AddEnableObject(object oObject)
        {
            oEnableList.Add(oObject);
        }

        public static void SendCommand(cRamka oRamka)
        {
            if (delSendCommand != null) delSendCommand(oRamka);
        }

        public static void ReadBlock(cRamka oRamka)
        {
            if (delReadBlock != null) delReadBlock(oRamka);
        }

        public static void ResponseOk(cRamka oRamka)
        {
            if (delResponseOk != null) delResponseOk(oRamka);
        }

        public static void RepeatCommad(cRamka oRamka)
        {
        
        }

        public static void FormOdczytProgressBar(cRamka oRamka)
        {
            if (delFormOdczytProgressBar != null) delFormOdczytProgressBar(oRamka);
        }

        public static void AddObject(object oObject)
        {
            oObjectList.Add(oObject);
        }

        public static void DataRead()
        {
            // Objects that do not implement IData are skipped.
            foreach (var item in oObjectList)
            {
                IData oIData = item as IData;
                if (oIData != null) oIData.DataRead();
            }
        }
    }
}
