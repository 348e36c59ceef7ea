using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Text;
using Inner_Common;
using Newtonsoft.Json;
using ObriRa.NozzlePage.ViewModels;
using ObriRa.NozzlePage.ViewModels.Epson;
using ObriRa.Service;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ObriRa.NozzlePage.Tests
{
    /// <summary>
    /// The page's view model composed as NozzlePage's constructor composes it, against the stand-ins.
    /// Dispose raises the host's application close, which ends the monitor's poll loop.
    /// </summary>
    public class Page : IDisposable
    {
        public readonly BoardSDK Board;
        public readonly GlobalStatus Status = new GlobalStatus();
        public readonly GlobalDelegate Delegate = new GlobalDelegate();
        public readonly EventAggregator Events = new EventAggregator();
        public readonly NozzlePageViewModel ViewModel = new NozzlePageViewModel();
        private readonly CompositionContainer container = new CompositionContainer();

        public Page(string board = null)
        {
            Board = board == null ? new BoardSDK() : new BoardSDK(board);
            container.ComposeExportedValue<Core.ISDK>(Board);
            container.ComposeExportedValue<Core.IGlobalStatus>(Status);
            container.ComposeExportedValue<Core.IGlobalDelegate>(Delegate);
            container.ComposeExportedValue<Core.IEventAggregator>(Events);
            container.ComposeExportedValue<Core.ILanguage>(new Language());
            container.ComposeExportedValue(container);
            container.ComposeParts(ViewModel);
            ViewModel.ContainerLoad();
        }

        public SprayCarViewModel SprayCar => ViewModel.SprayCarVm;

        /// <summary>
        /// What SprayCarViewModel.LoadProject does; its block on the UI thread (Application.Current)
        /// cannot run here, so the heads are built as that block builds them. AbsHead.CreateHead
        /// cannot run either: its scan of the page's types meets the WPF views.
        /// </summary>
        public void LoadProject()
        {
            var data = new StringBuilder();
            Board.GetPrintheadModuleInfo_SDK(data);
            var info = JsonConvert.DeserializeObject<PrintProjectInfo>(data.ToString());
            SprayCar.ProjectInfo = info;
            SprayCar.CalibrationModel.HeadNumber = info.PrintHeadNumber;
            SprayCar.CalibrationModel.HeadColumn = info.NozzleLineNumber;
            SprayCar.Vol_TemMonitorVm.LoadConfigs();
            var headVector = new AbsHead[info.Row][];
            for (int i = 0; i < info.Row; i++)
            {
                headVector[i] = new AbsHead[info.Column];
            }
            foreach (var item in info.HeadInfo)
            {
                var head = CreateHead(info, item);
                head.SetSprayCarViewModel(SprayCar);
                headVector[item.Row][item.Column] = head;
                SprayCar.HeadList.Add(head);
                container.ComposeParts(head);
            }
            Board.GetProfile_SDK("m_ChannelColor", data);
            Delegate.RaiseUpgradeChannelColor(JsonConvert.DeserializeObject<int[]>(data.ToString()));
            SprayCar.HeadVector = headVector;
            SprayCar.WaveControlVm = new WaveControlViewModel(SprayCar);
            container.ComposeParts(SprayCar.WaveControlVm);
            SprayCar.WaveControlVm.LoadConfigs();
        }

        /// <summary>
        /// The head class named by PrintHeadType, built as AbsHead.CreateHead builds it.
        /// </summary>
        public static AbsHead CreateHead(PrintProjectInfo info, PrintHeadInfo item)
        {
            return (AbsHead)Activator.CreateInstance(typeof(AbsHead).Assembly.GetType(typeof(AbsHead).Namespace + "." + info.PrintHeadType), info, item);
        }

        /// <summary>
        /// What CalibrationModel.LoadConfigs does before its block on the UI thread, which cannot
        /// run here: the pass list, the stored settings (DataUpdate) and the tables of index 2.
        /// </summary>
        public CalibrationModel LoadCalibration()
        {
            var calibration = SprayCar.CalibrationModel;
            calibration.FeedpassList = new ObservableCollection<string> { "齿轮比校正", "1", "2", "3", "4", "6", "8", "12" };
            calibration.DataUpdate();
            calibration.CurSelectedPrintDPIIndex = 2;
            return calibration;
        }

        public void Dispose()
        {
            Delegate.RaiseApplicationClose();
        }
    }
}
