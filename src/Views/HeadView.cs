using ObriRa.NozzlePage.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace ObriRa.NozzlePage.Views
{
    /// <summary>
    /// 喷头列表：波形组、通道颜色、波形文件
    /// </summary>
    public partial class HeadView : UserControl
    {
        public HeadView()
        {
            InitializeComponent();
        }

        private void ListView_Loaded(object sender, RoutedEventArgs e)
        {
            ((NozzlePageViewModel)DataContext).Command_ListViewLoaded.Execute(sender);
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((NozzlePageViewModel)DataContext).Command_ItemsSelectedChange.Execute(((ListView)sender).SelectedItem);
        }
    }
}
