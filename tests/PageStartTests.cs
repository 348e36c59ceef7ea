/*
 * Checks how the Page helper's composition hands the host services to the page view model and its
 * child models. It also checks what a profile upgrade publishes before the project load fails on
 * the WPF assembly.
 */
using System.Collections.Generic;
using System.IO;
using ObriRa.Core;
using Xunit;

namespace ObriRa.NozzlePage.Tests
{
    public class PageStartTests
    {
        [Fact]
        public void ComposesEveryModelAgainstTheHostServices()
        {
            var page = new Page();
            var vm = page.ViewModel;

            Assert.Same(page.Board, vm.SDKService);
            Assert.Same(page.Delegate, vm.GlobalDelegate);
            Assert.Same(page.Board, page.SprayCar.SDKService);
            // Reading the property through the ConfigHelper type shows that the member seen
            // through that base type is filled as well.
            Assert.Same(page.Board, ((Inner_Common.ConfigHelper)page.SprayCar).SDKService);
            Assert.Same(vm.SprayCarVm, page.SprayCar.Vol_TemMonitorVm.SprayCarVm);
            Assert.Same(page.Status, page.SprayCar.Vol_TemMonitorVm.GlobalStatus);
            Assert.Same(page.Status, page.SprayCar.CalibrationModel.GlobalStatus);
            Assert.NotNull(page.SprayCar.CalibrationModel.LanguageService);
        }

        [Fact]
        public void ProfileUpgradeRepublishesParameterThenProjectLoad()
        {
            using var page = new Page();
            var published = new List<string>();
            // Records each parameter load event in the order it arrives.
            page.Events.GetEvent<ParamLoadedEvent>().Subscribe((ref bool bRet) => { published.Add("param"); return true; });

            // The project load that follows runs SprayCarViewModel.LoadProject, whose block on the
            // WPF UI thread cannot be compiled here.
            var wpf = Assert.Throws<FileNotFoundException>(() => page.Delegate.RaiseUpgradeProfile());

            // Only the parameter event came through before the project load threw.
            Assert.Equal(new[] { "param" }, published);
            // PresentationFramework is the WPF assembly that the UI-thread block needs.
            Assert.Contains("PresentationFramework", wpf.Message);
        }
    }
}
