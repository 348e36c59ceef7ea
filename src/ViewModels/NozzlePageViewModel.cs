/*
 * Backs the nozzle page. Its commands read the current calibration print settings through the
 * global delegate, set a print direction and mode, and ask the SDK to print a calibration chart
 * for the chosen DPI and the selected heads. A notification is shown only when the SDK reports
 * success. The page owns a SprayCarViewModel. ContainerLoad must run after MEF has filled the
 * imports: it subscribes to ParamLoadedEvent, composes the child and starts the child's own
 * wiring. When parameters load, configs are reloaded only while connected.
 */
using System;
using System.Linq;
using ObriRa.Core;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;
using ObriRa.Common;
using ObriRa.NozzlePage.ViewModels.Epson;
using ObriRa.Service;
namespace ObriRa.NozzlePage.ViewModels
{
    public class NozzlePageViewModel : NotifyHelper
    {
        #region models
        /// <summary>
        /// Created eagerly so commands and GetHeadFilter can reach it, but its imports stay empty
        /// until ContainerLoad composes it.
        /// </summary>
        public SprayCarViewModel SprayCarVm { get; set; } = new SprayCarViewModel();
        #endregion
        #region Imports
        [Import(typeof(CompositionContainer))]
        public CompositionContainer container { get; set; }
        [Import(typeof(IGlobalStatus))]
        public IGlobalStatus GlobalStatus { get; set; }
        [Import(typeof(ISDK))]
        public ISDK SDKService { get; set; }
        [Import(typeof(IEventAggregator))]
        public IEventAggregator EventAggregator { get; set; }
        [Import(typeof(IGlobalDelegate))]
        public IGlobalDelegate GlobalDelegate { get; set; }
        [Import(typeof(ILanguage))]
        public ILanguage LanguageService { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// Only the commands are built here; every imported service is still null until MEF
        /// composes this object, so no command may run before then.
        /// </summary>
        public NozzlePageViewModel()
        {
            CommandInit();
        }
        #endregion
        #region Command Register
        public DelegateCommand Command_VerticalCalibration_Right { get; private set; }

        public DelegateCommand Command_VerticalCalibration_Left { get; private set; }

        public DelegateCommand Command_TwoWayCalibration { get; private set; }

        public DelegateCommand Command_StepCalibration { get; private set; }

        public DelegateCommand Command_NozzleMinPosCalibration { get; private set; }

        public DelegateCommand Command_NozzleHorPosCalibration { get; private set; }

        public DelegateCommand Command_NozzleVerCalibration { get; private set; }

        public DelegateCommand Command_ItemsSelectedChange { get; private set; }

        public DelegateCommand Command_ListViewLoaded { get; private set; }

        /// <summary>
        /// Each command property is assigned once here and maps to exactly one private handler.
        /// </summary>
        public void CommandInit()
        {
            Command_VerticalCalibration_Right = new DelegateCommand(Command_VerticalCalibration_RightExecuted, null);
            Command_VerticalCalibration_Left = new DelegateCommand(Command_VerticalCalibration_LeftExecuted, null);
            Command_TwoWayCalibration = new DelegateCommand(Command_TwoWayCalibrationExecuted, null);
            Command_StepCalibration = new DelegateCommand(Command_StepCalibrationExecuted, null);
            Command_ItemsSelectedChange = new DelegateCommand(Command_ItemsSelectedChangeExecuted);
            Command_ListViewLoaded = new DelegateCommand(Command_ListViewLoadedExecuted);
            Command_NozzleMinPosCalibration = new DelegateCommand(Command_NozzleMinPosCalibrationExecuted);
            Command_NozzleHorPosCalibration = new DelegateCommand(Command_NozzleHorPosCalibrationExecuted);
            Command_NozzleVerCalibration = new DelegateCommand(Command_NozzleVerCalibrationExecuted);
        }
        /// <summary>
        /// Fills a fresh PRINT_INFO from GlobalDelegate, forces direction 1, then prints a head
        /// calibration chart. The DPI selection is zero-based and the SDK gets it plus one, so
        /// index 0 becomes 1. A false return shows nothing.
        /// </summary>
        private void Command_VerticalCalibration_RightExecuted(object obj)
        {
            PRINT_INFO print_INFO = new PRINT_INFO("");
            GlobalDelegate.GetPrintCalibration(ref print_INFO);
            print_INFO.PrintDirction = 1;
            if(SDKService.PrintHeadCalibration_SDK(print_INFO, SprayCarVm.CalibrationModel.CurSelectedPrintDPIIndex + 1, GetHeadFilter()))
            {
                NotificationHelper.NotificationShowInfo("info", "校准图打印完成!");
            };
            
        }

        /// <summary>
        /// Same flow as the right-hand chart, except the direction is forced to 2.
        /// </summary>
        private void Command_VerticalCalibration_LeftExecuted(object obj)
        {
            PRINT_INFO print_INFO = new PRINT_INFO("");
            GlobalDelegate.GetPrintCalibration(ref print_INFO);
            print_INFO.PrintDirction = 2;
            if (SDKService.PrintHeadCalibration_SDK(print_INFO, SprayCarVm.CalibrationModel.CurSelectedPrintDPIIndex + 1, GetHeadFilter()))
            {
                NotificationHelper.NotificationShowInfo("info", "校准图打印完成!");
            };
        }


        /// <summary>
        /// No direction is set here and no head filter is passed, so the bidirectional chart uses
        /// whatever direction GetPrintCalibration supplied.
        /// </summary>
        private void Command_TwoWayCalibrationExecuted(object obj)
        {
            PRINT_INFO print_INFO = new PRINT_INFO("");
            GlobalDelegate.GetPrintCalibration(ref print_INFO);
            if (SDKService.PrintBidirectionalCalibration_SDK(print_INFO, SprayCarVm.CalibrationModel.CurSelectedPrintDPIIndex + 1))
            {
                NotificationHelper.NotificationShowInfo("info", "双向校准图打印完成!");
            };
            
        }

        /// <summary>
        /// Feed-pass chart: like the two-way chart, it uses the fetched settings unchanged and
        /// passes no head filter.
        /// </summary>
        private void Command_StepCalibrationExecuted(object obj)
        {
            PRINT_INFO print_INFO = new PRINT_INFO("");
            GlobalDelegate.GetPrintCalibration(ref print_INFO);
            if (SDKService.PrintFeedpassCalibration_SDK(print_INFO, SprayCarVm.CalibrationModel.CurSelectedPrintDPIIndex + 1))
            {
                NotificationHelper.NotificationShowInfo("info", "步进校准图打印完成!");
            };
        }
        private void Command_ItemsSelectedChangeExecuted(object obj)
        {
            // A null or non-head parameter fails the type test and leaves the current selection as
            // it was.
            if(obj is AbsHead)
            {
                SprayCarVm.CurSelectedHeader = obj as AbsHead;
            }
        }

        private void Command_ListViewLoadedExecuted(object obj)
        {
            // The cast throws InvalidCastException unless the parameter is a ListView; the first
            // item is then selected and the view refreshed.
            var listView = (System.Windows.Controls.ListView)obj;
            listView.SelectedIndex = 0;
            listView.Items.Refresh();
        }

        private void Command_NozzleMinPosCalibrationExecuted(object obj)
        {
            PRINT_INFO print_INFO = new PRINT_INFO("");
            GlobalDelegate.GetPrintCalibration(ref print_INFO);
            // CalibrationDirection is zero-based, so 0 maps to direction 1 and 1 maps to 2,
            // matching the values the right and left handlers use.
            print_INFO.PrintDirction = SprayCarVm.CalibrationModel.CalibrationDirection + 1;
            // The trailing argument 1 is the only thing, besides the message, that separates this
            // call from the horizontal (2) and vertical (4) variants.
            if (SDKService.PrintHeadCalibration_SDK(print_INFO, SprayCarVm.CalibrationModel.CurSelectedPrintDPIIndex + 1, GetHeadFilter(),1))
            {
                NotificationHelper.NotificationShowInfo("info", "喷孔微调校准图打印完成!");
            };
        }

        private void Command_NozzleHorPosCalibrationExecuted(object obj)
        {
            PRINT_INFO print_INFO = new PRINT_INFO("");
            GlobalDelegate.GetPrintCalibration(ref print_INFO);
            // Same direction mapping as the fine-tune chart, with mode value 2 passed to the SDK.
            print_INFO.PrintDirction = SprayCarVm.CalibrationModel.CalibrationDirection + 1;
            if (SDKService.PrintHeadCalibration_SDK(print_INFO, SprayCarVm.CalibrationModel.CurSelectedPrintDPIIndex + 1, GetHeadFilter(), 2))
            {
                NotificationHelper.NotificationShowInfo("info", "喷头水平位置校准图打印完成!");
            };
        }

        private void Command_NozzleVerCalibrationExecuted(object obj)
        {
            PRINT_INFO print_INFO = new PRINT_INFO("");
            GlobalDelegate.GetPrintCalibration(ref print_INFO);
            // Unlike the other two variants, direction is fixed at 1 here, whatever the model's
            // CalibrationDirection is, and mode 4 is passed.
            print_INFO.PrintDirction = 1;
            if (SDKService.PrintHeadCalibration_SDK(print_INFO, SprayCarVm.CalibrationModel.CurSelectedPrintDPIIndex + 1, GetHeadFilter(), 4))
            {
                NotificationHelper.NotificationShowInfo("info", "喷头垂直位置校准图打印完成!");
            };
        }
        #endregion
        private bool _IsTemperatureVoltageSelected;
        public bool IsTemperatureVoltageSelected
        {
            get { return _IsTemperatureVoltageSelected; }
            // Change notification is raised on every set, even when the value is unchanged.
            set { _IsTemperatureVoltageSelected = value;CallBack("IsTemperatureVoltageSelected"); }
        }


        #region method
        /// <summary>
        /// Builds a bitmask where bit n is set when the nth head in HeadList is selected. Example:
        /// heads [selected, unselected, selected] give 1 | 4 = 5. An empty list, or a null
        /// SprayCarVm, gives 0. ToList iterates over a snapshot of the list.
        /// </summary>
        public int GetHeadFilter()
        {
            int sel = 0;
            if (SprayCarVm != null)
            {
                int index = 0;
                foreach (var item in SprayCarVm.HeadList.ToList())
                {
                    sel |= item.IsSelected ? 1 << index : 0;
                    index++;
                }
            }

            return sel;
        }

        #endregion

        #region delegate
        /// <summary>
        /// Subscribed to ParamLoadedEvent. The outcome goes back through bRet via LoadConfig, and
        /// the method itself always returns true.
        /// </summary>
        private bool ParamLoadedCallBack(ref bool bRet)
        {
            LoadConfig(ref bRet);
            return true;
        }

        /// <summary>
        /// The order matters: composing SprayCarVm fills its imports, and ContainerLoaded then
        /// relies on them to compose its children and hook events.
        /// </summary>
        public void ContainerLoad()
        {
            EventAggregator.GetEvent<ParamLoadedEvent>().Subscribe(ParamLoadedCallBack);
            container.ComposeParts(SprayCarVm);
            SprayCarVm.ContainerLoaded();
        }

        /// <summary>
        /// bRet is ANDed, so a false from either load, or a false already passed in, stays false.
        /// When not connected, bRet is left untouched.
        /// </summary>
        public void LoadConfig(ref bool bRet)
        {
            if (this.GlobalStatus.IsConnect)// 已经连接上
            {
                bRet &= SprayCarVm.LoadConfigs();
                bRet &= SprayCarVm.CalibrationModel.LoadConfigs();
            }
        }
        #endregion
    }
}
