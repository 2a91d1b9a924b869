/*
 * Defines the argument type and delegate that the control uses to report how an edit session
 * ended, along with static flags and byte buffers shared by every instance of the control.
 */
namespace WPFPriviRel
{
    using System;
    using System.IO.Ports;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using System.Collections.Generic;
    using System.Net.Sockets;
    using System.Windows.Resources;
    using System.IO.Compression;

    using Microsoft.Win32;
    using HidSharp;


    /// <summary>
    /// PositionEditControl.xaml 的交互逻辑
    /// </summary>
    public partial class PositionEditControl : UserControl
    {
        public class ExitEventArgs : EventArgs
        {
            public readonly Int32 Type;
            public readonly double[] Positions;
            public readonly int Speed;
            public readonly int Delay;
            public readonly int MusicState;
            public readonly int MusicNumber;

            /// <summary>
            /// With only a type given, Positions stays null and the numeric fields stay zero, so
            /// handlers must check Positions before reading it.
            /// </summary>
            public ExitEventArgs(int exitType)
            {
                Type = exitType;
            }

            public ExitEventArgs(int exitType, double[] exitPositions, int exitSpeed, int exitDelay,
                                int exitMusicState, int exitMusicNumber)
            {
                Type = exitType;
                // A fresh 24-slot array is filled, so later changes to the caller's array never
                // reach handlers. A longer or null source makes CopyTo throw, and a shorter one
                // leaves trailing zeros.
                Positions = new double[24];
                exitPositions.CopyTo(Positions, 0);
                Speed = exitSpeed;
                Delay = exitDelay;
                MusicState = exitMusicState;
                MusicNumber = exitMusicNumber;
            }
        }

        public delegate void ExitEventHandler(object sender, ExitEventArgs e);

        /// <summary>
        /// These fields are static, so every instance of the control reads and writes the same
        /// state.
        /// </summary>
        private static bool Is_Connected = false;
        private static bool Is_Conntinue = true;
        private static bool Is_Free_Mode = false;
        private static int FreeCmd = -1;

        public static bool Is_To_Write = false;

        public static byte[] Adaptor_Positions = new byte[27];

        public static byte[] _defauts = new byte[26];

        private static byte[] outputData = new byte[24];

        private static bool stopping = true;
    }
}
