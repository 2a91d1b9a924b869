/*
 * Declares window state: a 3D camera matrix, two background workers and a HID device stream.
 */
using HidSharp;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Threading;


namespace WPFPriviRel
{
    /// <summary>
    /// PrimalPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalPositionEditWindow : Window
    {
        private Matrix3D Default_Camera_Matrix;
        private BackgroundWorker PositionWorker;
        private BackgroundWorker FreeModeWorker;
        /// <summary>
        /// Static, so every instance of this window shares one stream.
        /// </summary>
        private static HidStream iStream;
    }
}
