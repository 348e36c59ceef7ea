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
            Assert.Same(page.Board, ((Inner_Common.ConfigHelper)page.SprayCar).SDKService);
            Assert.Same(vm.SprayCarVm, page.SprayCar.Vol_TemMonitorVm.SprayCarVm);
            Assert.Same(page.Status, page.SprayCar.Vol_TemMonitorVm.GlobalStatus);
            Assert.Same(page.Status, page.SprayCar.CalibrationModel.GlobalStatus);
            Assert.NotNull(page.SprayCar.CalibrationModel.LanguageService);
        }
    }
}
