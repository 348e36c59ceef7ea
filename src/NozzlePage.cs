/*
 * Exports a WPF view for the nozzle page through MEF. The constructor creates a
 * NozzlePageViewModel, fills its imports from the injected container, sets it as the DataContext
 * and then calls ContainerLoad. The page keeps the NavigationListFactory list and the
 * scrollView_Nozzle sections in sync in both directions. Choosing an entry scrolls to the matching
 * child of sp_Container, and scrolling selects the entry of the last section whose top has reached
 * the viewer's top. Once loaded, the page also listens for the global temperature-view signal,
 * which jumps to the last section.
 */
using ObriRa.Common;
using ObriRa.Core;
using ObriRa.NozzlePage.ViewModels;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObriRa.NozzlePage
{
    /// <summary>
    /// NozzlePage.xaml 的交互逻辑
    /// </summary>
    [Export(typeof(IView))]
    public partial class NozzlePage : UserControl,IView
    {
        [ImportingConstructor]
        public NozzlePage([Import(typeof(CompositionContainer))]CompositionContainer _container)
        {
            this.InitializeComponent();
            this.container = _container;

            //初始化ViewModel
            viewModel = new NozzlePageViewModel();
            // Imports are satisfied before the view model becomes the DataContext and before
            // ContainerLoad runs, so neither bindings nor ContainerLoad see an uncomposed view
            // model.
            AttributedModelServices.ComposeParts(this.container, viewModel);
            this.DataContext = viewModel;
            viewModel.ContainerLoad();

        }

        public CompositionContainer container { get; set; }
        public NozzlePageViewModel viewModel { get; }

        public ViewType GetViewType()
        {
            return ViewType.Nozzle;
        }

        #region 全局导入属性
        [Import(typeof(IGlobalDelegate))]
        public IGlobalDelegate GlobalDelegate { get; set; }

        #endregion

        private void NavigationListFactory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            ListBox box = sender as ListBox;
            // A cleared selection (SelectedIndex -1) or one past the last child must not index
            // sp_Container.
            if (box.SelectedIndex < 0 || box.SelectedIndex + 1 > sp_Container.Children.Count)
            {
                return;
            }

            // The section at the selected index is assumed to match the list entry at that index,
            // so the list order and the sp_Container child order must stay aligned.
            FrameworkElement element = sp_Container.Children[box.SelectedIndex] as FrameworkElement;
            double Offset = scrollView_Nozzle.VerticalOffset;
            Point p = new Point();
            p.X = 0;
            p.Y = Offset;

            //窗口相对于滚动滚动条内部，转换关系
            Point point1 = element.TransformToVisual(scrollView_Nozzle).Transform(p);
            scrollView_Nozzle.ScrollToVerticalOffset(point1.Y);

        }

        /// <summary>
        /// 滚动视图更新修改折射列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrollView_Nozzle_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Transforms between the sections and the viewer are only computed after the control
            // is loaded.
            if (this.IsLoaded)
            {
                // Walks backward so the first hit is the lowest section whose top is at or above
                // the viewer's top. For example, section tops of -200, -10 and 150 select index 1.
                for (int i = sp_Container.Children.Count - 1; i >= 0; i--)
                {
                    if ((sp_Container.Children[i] as UserControl).TransformToVisual(scrollView_Nozzle).Transform(new Point(0, 0)).Y <= 0)
                    {
                        // The handler is detached while SelectedIndex is set, so this selection
                        // does not scroll the view back to the section's top.
                        NavigationListFactory.SelectionChanged -= NavigationListFactory_SelectionChanged;
                        NavigationListFactory.SelectedIndex = i;
                        NavigationListFactory.SelectionChanged += NavigationListFactory_SelectionChanged;
                        return;
                    }
                }
            }

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removed first, so reloading the page keeps a single subscription.
            GlobalDelegate.SwitchTemperatureViewHandle -= GlobalDelegate_SwitchTemperatureViewHandle;
            GlobalDelegate.SwitchTemperatureViewHandle += GlobalDelegate_SwitchTemperatureViewHandle;
        }

        /// <summary>
        /// Selects the last entry and scrolls to the last section using the same offset math. The
        /// selection handler stays attached, so when the index actually changes it also runs and
        /// scrolls to the same place.
        /// </summary>
        private void GlobalDelegate_SwitchTemperatureViewHandle()
        {
            NavigationListFactory.SelectedIndex = sp_Container.Children.Count - 1;

            FrameworkElement element = sp_Container.Children[sp_Container.Children.Count - 1] as FrameworkElement;
            double Offset = scrollView_Nozzle.VerticalOffset;
            Point p = new Point();
            p.X = 0;
            p.Y = Offset;

            //窗口相对于滚动滚动条内部，转换关系
            Point point1 = element.TransformToVisual(scrollView_Nozzle).Transform(p);
            scrollView_Nozzle.ScrollToVerticalOffset(point1.Y);
        }
    }
}
