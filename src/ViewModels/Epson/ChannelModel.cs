/*
 * Bindable row for one colour channel of a head: its colour name, RGB text, and the voltage and
 * temperature value objects it displays. Each setter raises a change notice only when the new
 * value differs from the stored one, so assigning an equal string or the same PairData again is
 * silent.
 */
using ObriRa.Common;
using ObriRa.NozzlePage.Models;

namespace ObriRa.NozzlePage.ViewModels.Epson
{
    public class ChannelModel: NotifyHelper
    {
        private string _color;
        public string Color
        {
            get { return this._color; }
            set
            {
                if (this._color != value)
                {
                    this._color = value;
                    this.CallBack("Color");
                }
            }
        }
        private string _colorRGB;
        public string ColorRGB
        {
            get { return this._colorRGB; }
            set
            {
                if (this._colorRGB != value)
                {
                    this._colorRGB = value;
                    this.CallBack("ColorRGB");
                }
            }
        }
        /// <summary>
        /// Head types fill this and Voltage with entries of the head's own TemperatureList and
        /// VoltageList.
        /// </summary>
        private PairData _temperature;
        public PairData Temperature
        {
            get { return this._temperature; }
            set
            {
                if (this._temperature != value)
                {
                    this._temperature = value;
                    this.CallBack("Temperature");
                }
            }
        }
        private PairData _voltage;
        public PairData Voltage
        {
            get { return this._voltage; }
            set
            {
                if (this._voltage != value)
                {
                    this._voltage = value;
                    this.CallBack("Voltage");
                }
            }
        }
    }
}
