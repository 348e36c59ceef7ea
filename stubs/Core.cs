// Replacement for the host application's library ObriRa.Core (not available here): the contracts
// of the services that the host hands to the page, and the load events, written from the page's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Inner_Common;

namespace ObriRa.Core
{
    public enum ViewType
    {
        Nozzle,
    }

    public interface IView
    {
        ViewType GetViewType();
    }

    /// <summary>
    /// The printer control board's SDK. Get calls replace the whole content of the builder.
    /// </summary>
    public interface ISDK
    {
        bool GetPrintheadModuleInfo_SDK(StringBuilder data);
        bool GetProfile_SDK(string key, StringBuilder data);
        bool SetProfile_SDK(string key, string value);
        bool GetPrintHeadVoltage_SDK(StringBuilder data);
        bool GetPrintHeadTemperature_SDK(StringBuilder data);
        bool SetPrintHeadVoltage_SDK(string voltage);
        bool SetPrintHeadTemperature_SDK(string temperature);
        bool GetWaveformInfo_SDK(StringBuilder data);
        bool SetPrintHeadWaveform_SDK(string waveSelect);
        bool DownloadPrintHeadWavePack_SDK(int icBoard, ref WaveInfoEdit info, StringBuilder result);
        bool RefCalculateYMotorRatio_SDK(float ratio);
        bool PrintHeadCalibration_SDK(PRINT_INFO info, int dpiIndex, int headFilter, int chartType = 0);
        bool PrintBidirectionalCalibration_SDK(PRINT_INFO info, int dpiIndex);
        bool PrintFeedpassCalibration_SDK(PRINT_INFO info, int dpiIndex);
    }

    public interface IGlobalStatus
    {
        bool IsConnect { get; }
        int PrintSpeedSelect { get; }
        double TemperatureTip { get; set; }
    }

    public interface IGlobalDelegate
    {
        event Action ApplicationCloseEvent;
        event Action<int> RealDirectionValueUpdataEvent;
        event Action<float> RealFeedPassValueUpdataEvent;
        event Action SpeedSwitchChange;
        event Action SwitchTemperatureViewHandle;
        event Action<int[]> UpgradeChannelColorEvent;
        event Action UpgradeProfileEvent;

        void GetPrintCalibration(ref PRINT_INFO info);
        void NozzleInfoUpdata(List<string> nozzleNames);
        void SwitchTempAlarmFunc(bool isAlarm);
        void ArmProfileUpdataFunc();
    }

    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : new();
    }

    public interface ILanguage
    {
        string Nozzle { get; }
        string Nozzle_CoarseAdjustment { get; }
        string Nozzle_FineTuning { get; }
        string Nozzle_WavePathSelect { get; }
        string WaveFile { get; }
        string WaveLoading { get; }
        string DownloadSucceeded { get; }
        string WaveDownloadFailed { get; }
        string GearRatioAdjustment { get; }
    }

    public struct PRINT_INFO
    {
        /// <summary>
        /// The page passes an empty name; the host's print settings are filled in by GetPrintCalibration.
        /// </summary>
        public PRINT_INFO(string fileName)
        {
            PrintDirction = 0;
        }

        public int PrintDirction;
    }

    public delegate bool LoadedEventHandler(ref bool bRet);

    /// <summary>
    /// Publish hands one result flag to every subscriber in turn.
    /// </summary>
    public abstract class LoadedEvent
    {
        private readonly List<LoadedEventHandler> handlers = new List<LoadedEventHandler>();

        public void Subscribe(LoadedEventHandler handler)
        {
            handlers.Add(handler);
        }

        public void Publish(bool bRet)
        {
            foreach (var handler in handlers.ToList())
            {
                handler(ref bRet);
            }
        }
    }

    public class ParamLoadedEvent : LoadedEvent { }

    public class ProjectLoadedEvent : LoadedEvent { }
}
