// The host application's part, and no more: composes the page against the stand-ins of stubs/
// (the board's state comes from board.json), shows it in a window, and publishes the load events
// as the host does once the board is connected.
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using ObriRa.Core;
using ObriRa.Service;

namespace ObriRa.NozzlePage.Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            // Only the page is taken from its assembly: it composes its own view models, and the spray
            // car it composes is the one export of SprayCarViewModel that its monitor imports.
            var catalog = new AggregateCatalog(new TypeCatalog(typeof(NozzlePage)), new AssemblyCatalog(typeof(BoardSDK).Assembly));
            var container = new CompositionContainer(catalog);
            container.ComposeExportedValue(container);
            var page = container.GetExportedValue<IView>();

            ((GlobalStatus)container.GetExportedValue<IGlobalStatus>()).IsConnect = true;
            var events = container.GetExportedValue<IEventAggregator>();
            events.GetEvent<ProjectLoadedEvent>().Publish(true);
            events.GetEvent<ParamLoadedEvent>().Publish(true);

            var window = new Window { Title = "喷头", Content = page, Width = 1200, Height = 800 };
            window.Closed += (sender, e) => ((GlobalDelegate)container.GetExportedValue<IGlobalDelegate>()).RaiseApplicationClose();
            app.Run(window);
        }
    }
}
