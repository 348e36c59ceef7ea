using System.Windows.Controls;

namespace ObriRa.NozzlePage.Views
{
    /// <summary>
    /// 温度电压：读数与设定值
    /// </summary>
    public partial class TemperatureVoltageView : UserControl
    {
        public TemperatureVoltageView()
        {
            InitializeComponent();
        }
    }
}
