/*
 * Bindable container for the tooth-count dialog's four inputs. Each setter stores the value and
 * then raises PropertyChanged under its own name through CallerMemberName, even when the value has
 * not changed. The view model saves this object as JSON and copies saved values back into it, and
 * Calculate reads it; Beta is kept in degrees and converted there.
 */
namespace Ixritra.Client.ZaWormWithHelicalGear.CalculateTeethNumber
{
    #region Usings

    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    using Ixritra.Client.Properties;

    #endregion Usings

    /// <summary>
    /// 输入参数视图模型
    /// </summary>
    [Obfuscation]
    public sealed class CalculateTeethNumberDialogInputParameters : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// All four values default to 0 until the user or a saved file sets them. With U at 0,
        /// every wheel count z2 comes out as 0.
        /// </summary>
        private double _aPrime;
        private double _beta;
        private double _u;
        private double _mn;

        #endregion Fields

        #region Events

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        /// <summary>
        ///  中心距
        /// </summary>
        public double APrime
        {
            get => this._aPrime;

            set
            {
                // The value is stored before the notification, so handlers already see the new
                // value.
                this._aPrime = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 螺旋角
        /// </summary>
        public double Beta
        {
            get => this._beta;

            set
            {
                this._beta = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 齿数比
        /// </summary>
        public double U
        {
            get => this._u;

            set
            {
                this._u = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 法面模数
        /// </summary>
        public double Mn
        {
            get => this._mn;

            set
            {
                this._mn = value;
                this.OnPropertyChanged();
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// 属性以更新
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // 向处理程序分发消息以实现绑定
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Methods
    }
}
