using ObriRa.NozzlePage.ViewModels;
using System;
using System.Windows.Controls;

namespace ObriRa.NozzlePage.Views
{
    /// <summary>
    /// 校准：精度、方向、校准图打印、双向与步进校准、校准表
    /// </summary>
    public partial class CalibrationView : UserControl
    {
        public CalibrationView()
        {
            InitializeComponent();
        }

        private void Feedpass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The Text binding writes FeedpassSelect only after this event, so the command runs
            // once it has.
            int index = ((ComboBox)sender).SelectedIndex;
            CalibrationModel model = ((NozzlePageViewModel)DataContext).SprayCarVm.CalibrationModel;
            Dispatcher.BeginInvoke(new Action(() => model.Command_SelectionChanged.Execute(index)));
        }
    }
}
