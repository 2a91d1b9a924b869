/*
 * Holds the state for a WPF window: a 3D camera matrix, two background workers and a HID stream
 * that every instance of the window shares.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using HidSharp;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Media;

namespace WPFPriviRel
{
    /// <summary>
    /// PrimalJeepPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : Window
    {
        Matrix3D Default_Camera_Matrix;
        BackgroundWorker PositionWorker = new BackgroundWorker();

        BackgroundWorker FreeModeWorker = new BackgroundWorker();

        /// <summary>
        /// Because it is static, one stream serves all open instances of this window, and it stays
        /// null until code assigns it.
        /// </summary>
        static HidStream iStream = null;
    }
}
