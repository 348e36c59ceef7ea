using System;
using System.IO;
using System.Linq;
using ObriRa.Common;
using ObriRa.Core;
using Xunit;

namespace ObriRa.NozzlePage.Tests
{
    public class CalibrationPrintTests
    {
        [Fact]
        public void EachChartCommandReachesTheBoardWithItsSettings()
        {
            using var page = new Page();
            page.LoadProject();
            var vm = page.ViewModel;
            vm.SprayCarVm.CalibrationModel.CurSelectedPrintDPIIndex = 1;
            vm.SprayCarVm.CalibrationModel.CalibrationDirection = 1;
            vm.SprayCarVm.HeadList[0].IsSelected = false;
            var output = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(output);
            try
            {
                foreach (DelegateCommand command in new[] { vm.Command_VerticalCalibration_Right, vm.Command_VerticalCalibration_Left,
                    vm.Command_TwoWayCalibration, vm.Command_StepCalibration, vm.Command_NozzleMinPosCalibration,
                    vm.Command_NozzleHorPosCalibration, vm.Command_NozzleVerCalibration })
                {
                    command.Execute(null);
                }
            }
            finally
            {
                Console.SetOut(stdout);
            }

            var prints = page.Board.Prints.Select(p => string.Join(" ", p.Select(a => a is PRINT_INFO info ? info.PrintDirction : a))).ToList();
            Assert.Equal(new[]
            {
                "PrintHeadCalibration_SDK 1 2 2 0",
                "PrintHeadCalibration_SDK 2 2 2 0",
                "PrintBidirectionalCalibration_SDK 0 2",
                "PrintFeedpassCalibration_SDK 0 2",
                "PrintHeadCalibration_SDK 2 2 2 1",
                "PrintHeadCalibration_SDK 2 2 2 2",
                "PrintHeadCalibration_SDK 1 2 2 4",
            }, prints);
            Assert.Equal(7, output.ToString().Split('\n').Count(line => line.Contains("打印完成")));
        }
    }
}
