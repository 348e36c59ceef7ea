/*
 * Polls the device once a second for each head's measured voltages and temperatures. It copies
 * them into the matching head objects of the shared car view model and drives the global
 * temperature alarm and temperature readout. Saved per-head voltage and temperature offsets are
 * kept as nested lists, one inner list per head in row-major order, and each head reads them when
 * it is linked to the car model. LoadConfigs starts the background poll and registers the close
 * handler, which stops the loop and waits for the task to end.
 */
using Inner_Common;
using ObriRa.Common;
using ObriRa.Core;
using ObriRa.Service;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ObriRa.NozzlePage.ViewModels
{
    /// <summary>
    /// 电压温度监控
    /// </summary>
    public class Vol_TemMonitorModel : ConfigHelper
    {
        private Task BackUpdateThread;
        /// <summary>
        /// Static, so every instance shares it. The constructor clears it, the close handler sets
        /// it, and setting it stops the loop of any running poll task.
        /// </summary>
        private static bool IsThreadComplited = false;

        /// <summary>
        /// The outer index is the flattened head position row * Column + column; the inner index is
        /// the voltage or temperature channel.
        /// </summary>
        private ObservableCollection<ObservableCollection<float>> m_RealVoltage = new ObservableCollection<ObservableCollection<float>>();

        private ObservableCollection<ObservableCollection<float>> m_VoltageOffset = new ObservableCollection<ObservableCollection<float>>();

        private ObservableCollection<ObservableCollection<float>> m_RealTemperture = new ObservableCollection<ObservableCollection<float>>();

        private ObservableCollection<ObservableCollection<float>> m_TemperatureOffset = new ObservableCollection<ObservableCollection<float>>();

        [Import(typeof(SprayCarViewModel))]
        public SprayCarViewModel SprayCarVm { get; set; }
        [Import(typeof(IGlobalStatus))]
        public IGlobalStatus GlobalStatus { get; set; }
        [Import(typeof(ISDK))]
        public ISDK SDKService { get; set; }
        [Import(typeof(IGlobalDelegate))]
        public IGlobalDelegate GlobalDelegate { get; set; }

        public Vol_TemMonitorModel()
        {
            IsThreadComplited = false;
        }
        public ObservableCollection<ObservableCollection<float>> RealVoltage
        {
            get { return m_RealVoltage; }
            set
            {
                if (m_RealVoltage != value)
                {
                    m_RealVoltage = value;
                    this.CallBack("RealVoltage");
                }
            }
        }
        [ConfigsKey("m_VoltageOffset")]
        public ObservableCollection<ObservableCollection<float>> VoltageOffset
        {
            get { return m_VoltageOffset; }
            set
            {
                // A null value is replaced by a zero-filled grid with one inner list per print
                // head, so readers never get a null outer list from this property.
                m_VoltageOffset = value;
                if(m_VoltageOffset == null)
                {
                    m_VoltageOffset = new ObservableCollection<ObservableCollection<float>>();
                    for (int i = 0; i < SprayCarVm.ProjectInfo.PrintHeadNumber; i++)
                    {
                        m_VoltageOffset.Add(new ObservableCollection<float>());
                        for (int j = 0; j < SprayCarVm.ProjectInfo.TemperatureNumber; j++)
                        {
                            m_VoltageOffset[i].Add(0);
                        }
                    }
                }
                this.CallBack("VoltageOffset");
            }
        }

        public ObservableCollection<ObservableCollection<float>> RealTemperture
        {
            get { return m_RealTemperture; }
            set
            {
                // Assigned from the poll task with deserialized JSON. A null result is replaced by
                // a zero grid, and the change notice is raised on that task's thread.
                m_RealTemperture = value;
                if (m_RealTemperture == null)
                {
                    m_RealTemperture = new ObservableCollection<ObservableCollection<float>>();
                    for (int i = 0; i < SprayCarVm.ProjectInfo.PrintHeadNumber; i++)
                    {
                        m_RealTemperture.Add(new ObservableCollection<float>());
                        for (int j = 0; j < SprayCarVm.ProjectInfo.TemperatureNumber; j++)
                        {
                            m_RealTemperture[i].Add(0);
                        }
                    }
                }
                this.CallBack("RealTemperture");
            }
        }
        [ConfigsKey("m_TemperatureOffset")]
        public ObservableCollection<ObservableCollection<float>> TemperatureOffset
        {
            get { return m_TemperatureOffset; }
            set 
            {
                m_TemperatureOffset = value;
                if(m_TemperatureOffset == null)
                {
                    m_TemperatureOffset = new ObservableCollection<ObservableCollection<float>>();
                    for (int i = 0; i < SprayCarVm.ProjectInfo.PrintHeadNumber; i++)
                    {
                        m_TemperatureOffset.Add(new ObservableCollection<float>());
                        for (int j = 0; j < SprayCarVm.ProjectInfo.TemperatureNumber; j++)
                        {
                            m_TemperatureOffset[i].Add(0);
                        }
                    }
                }
                this.CallBack("TemperatureOffset");
            }
        }

        /// <summary>
        /// Loads the saved offsets, fills empty grids with zeros, then starts the poll task once
        /// and hooks application close once.
        /// </summary>
        public override bool LoadConfigs()
        {
            // The base load result is returned unchanged, even though defaults are filled in
            // afterwards.
            var rst = base.LoadConfigs();
            if (m_VoltageOffset == null) { m_VoltageOffset = new ObservableCollection<ObservableCollection<float>>(); }
            // Defaults are filled only when no heads were loaded; a loaded list with a different
            // number of heads is kept as is.
            if (m_VoltageOffset.Count == 0)
            {
                for (int i = 0; i < SprayCarVm.ProjectInfo.PrintHeadNumber; i++)
                {
                    m_VoltageOffset.Add(new ObservableCollection<float>());
                    for (int j = 0; j < SprayCarVm.ProjectInfo.TemperatureNumber; j++)
                    {
                        m_VoltageOffset[i].Add(0);
                    }
                }
            }

            if (m_TemperatureOffset == null) { m_TemperatureOffset = new ObservableCollection<ObservableCollection<float>>(); }
            if (m_TemperatureOffset.Count == 0)
            {
                for (int i = 0; i < SprayCarVm.ProjectInfo.PrintHeadNumber; i++)
                {
                    m_TemperatureOffset.Add(new ObservableCollection<float>());
                    for (int j = 0; j < SprayCarVm.ProjectInfo.TemperatureNumber; j++)
                    {
                        m_TemperatureOffset[i].Add(0);
                    }
                }
            }

            // The task is created once per instance, so a second call to LoadConfigs leaves the
            // running poll alone.
            if (BackUpdateThread == null)
            {
                BackUpdateThread = new Task(() => { UpdateFunc(); });
                BackUpdateThread.Start();
            }
            // Removing before adding keeps exactly one subscription, however many times
            // LoadConfigs runs.
            GlobalDelegate.ApplicationCloseEvent -= GlobalDelegate_ApplicationCloseEvent;
            GlobalDelegate.ApplicationCloseEvent += GlobalDelegate_ApplicationCloseEvent;
            return rst;
        }

        /// <summary>
        /// Blocks until the poll loop sees the flag, which can take as long as the current SDK
        /// calls plus the one-second sleep.
        /// </summary>
        private void GlobalDelegate_ApplicationCloseEvent()
        {
            IsThreadComplited = true;
            if (BackUpdateThread != null)
            {
                BackUpdateThread.Wait();
            }
        }

        private void UpdateFunc()
        {
            while (!IsThreadComplited)
            {
                // While disconnected, the loop only sleeps and the last values stay shown.
                if (GlobalStatus.IsConnect)
                {
                    try
                    {
                        StringBuilder strRst = new StringBuilder(1024);
                        // Each SDK call writes its answer into strRst as JSON. A false return
                        // aborts this round through the catch below.
                        if (!SDKService.GetPrintHeadVoltage_SDK(strRst)) { throw new Exception("GetPrintHeadVoltage 加载失败!"); }
                        RealVoltage = JsonConvert.DeserializeObject<ObservableCollection<ObservableCollection<float>>>(strRst.ToString());

                        if (!SDKService.GetPrintHeadTemperature_SDK(strRst)) { throw new Exception("GetPrintHeadTemperature 加载失败!"); }
                        RealTemperture = JsonConvert.DeserializeObject<ObservableCollection<ObservableCollection<float>>>(strRst.ToString());

                        // Limits are reread every round, so profile changes take effect within
                        // about a second.
                        SDKService.GetProfile_SDK("m_UpperTemperatureLimit", strRst);
                        MaxTemp = JsonConvert.DeserializeObject<float>(strRst.ToString());
                        SDKService.GetProfile_SDK("m_LowerTemperatureLimit", strRst);
                        MinTemp = JsonConvert.DeserializeObject<float>(strRst.ToString());

                        RealTemperature_VolUpdate();
                    }
                    catch(Exception exp)
                    {
                        // Any failure is logged and the loop moves on to the next round. This
                        // includes a parse error or a head grid smaller than the project expects.
                        LogHelper.Instance.WriteErrorLog("Error", exp);
                    }
                }
                // Sleeps even after an error, so failures are retried at most once a second.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Filled from the device profile on each poll; both are 0 until the first successful read.
        /// </summary>
        private float MaxTemp;
        private float MinTemp;
        private double currTemperature;
        private bool IsTempAlarm;
        private void RealTemperature_VolUpdate() 
        {
            // Voltages and temperatures update independently, so a null temperature grid does not
            // block voltage updates.
            if (RealVoltage != null && SprayCarVm != null && SprayCarVm.HeadVector != null)
            {
                for (int ri = 0; ri < SprayCarVm.ProjectInfo.Row; ri++)
                {
                    for (int ci = 0; ci < SprayCarVm.ProjectInfo.Column; ci++)
                    {
                        for (int vi = 0; vi < SprayCarVm.ProjectInfo.VoltageNumber; vi++)
                        {
                            // Requires RealVoltage to hold Row * Column heads with VoltageNumber
                            // values each. A shorter grid throws, and UpdateFunc catches it.
                            SprayCarVm.HeadVector[ri][ci].VoltageList[vi].RealValue = RealVoltage[ri * SprayCarVm.ProjectInfo.Column + ci][vi];
                        }
                    }
                }
            }
            if (RealTemperture != null && SprayCarVm != null && SprayCarVm.HeadVector != null)
            {
                // The readout starts at 0 and only rises, so it shows the highest reading across
                // all heads, or 0 if every reading is below 0.
                currTemperature = 0;
                IsTempAlarm = false;
                for (int ri = 0; ri < SprayCarVm.ProjectInfo.Row; ri++)
                {
                    for (int ci = 0; ci < SprayCarVm.ProjectInfo.Column; ci++)
                    {
                        for (int ti = 0; ti < SprayCarVm.ProjectInfo.TemperatureNumber; ti++)
                        {
                            float mtemperatureValue = RealTemperture[ri * SprayCarVm.ProjectInfo.Column + ci][ti];
                            SprayCarVm.HeadVector[ri][ci].TemperatureList[ti].RealValue = mtemperatureValue;
                            // Any single reading outside the limits sets the alarm. With limits 20
                            // and 45, a reading of 50 or 15 triggers it, while 45 itself does not.
                            if (mtemperatureValue > MaxTemp || mtemperatureValue < MinTemp)
                            {
                                IsTempAlarm = true;
                            }
                            if (currTemperature < mtemperatureValue)
                            {
                                currTemperature = mtemperatureValue;
                            }
                        }
                    }
                }
                // The alarm state is pushed every round, so it clears once all readings are back
                // in range.
                GlobalDelegate.SwitchTempAlarmFunc(IsTempAlarm);
                GlobalStatus.TemperatureTip = currTemperature;
            }
        }
    }
}
