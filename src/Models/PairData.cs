/*
 * Holds a unit string that is fixed at construction and two float values, RealValue and
 * ConfigValue. Each setter calls CallBack with no argument, and only when the new value differs
 * from the stored one.
 */
namespace ObriRa.NozzlePage.Models
{
    public class PairData : Inner_Common.ConfigHelper
    {
        public PairData(string unitString)
        {
            this.UnitString = unitString;
        }

        public string UnitString { get; }

        private float _realValue;
        /// <summary>
        /// 显示的真实值
        /// </summary>
        public float RealValue
        {
            get { return _realValue; }
            set
            {
                // With float, NaN != NaN is true, so assigning NaN always calls CallBack.
                if (_realValue != value)
                {
                    _realValue = value;
                    CallBack();
                }
            }
        }

        /// <summary>
        /// The field is public, so writing it directly skips the change check and CallBack.
        /// </summary>
        public float _configValue;
        /// <summary>
        /// 真实要写入的值
        /// </summary>
        public float ConfigValue
        {
            get { return _configValue; }
            set
            {
                if (_configValue != value)
                {
                    _configValue = value;
                    CallBack();
                }
            }
        } 
    }
}
