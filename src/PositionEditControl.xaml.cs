using HidSharp;
using HidSharp.Utility;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Media3D;
using System.Windows.Threading;


namespace WPFPriviRel
{
    public partial class PositionEditControl : UserControl
    {
        /// <summary>
        /// A parameterless Matrix3D is the identity matrix, so this camera transform starts as a
        /// no-op.
        /// </summary>
        Matrix3D Default_Camera_Matrix = new Matrix3D();
        private BackgroundWorker PositionWorker;
        private BackgroundWorker FreeModeWorker;
        /// <summary>
        /// Static, so every instance of this control shares one HID stream.
        /// </summary>
        static HidStream iStream;
        #region 线程测试

        /// <summary>
        /// Holds a handler of the Application.Exit delegate type; null until assigned.
        /// </summary>
        ExitEventHandler h = null;
        #endregion
    }
}
