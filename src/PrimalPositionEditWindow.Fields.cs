/*
 * Holds static state for the position edit window: byte buffers of 24, 32, 27 and 26 bytes, plus
 * connection, loop, write and mode flags. Every instance of the window shares these fields.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WPFPriviRel
{
    /// <summary>
    /// PrimalPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalPositionEditWindow : Window
    {
        private static byte[] outputData = new byte[24];
        private static byte[] OutputData = new byte[32];
        private static bool Is_Connected = false;
        private static bool Is_Conntinue = true;
        public static bool Is_To_Write = false;
        public static byte[] Adaptor_Positions = new byte[24 + 3];
        public static byte[] _defauts = new byte[3 + 23];
        private static bool Is_Free_Mode = false;
    }
}
