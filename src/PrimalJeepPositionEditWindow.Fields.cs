/*
 * Declares the partial window's static state: connection and mode flags plus fixed-size byte
 * buffers, which every instance of the window shares.
 */
using System.Windows;
using System.Windows.Controls;
using HidSharp;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
namespace WPFPriviRel
{
    public partial class PrimalJeepPositionEditWindow : Window
    {
        static byte[] OutputData = new byte[32];
        static bool Is_Connected = false;


        static bool Is_Conntinue = true;
        public static bool Is_To_Write = false;
        public static byte[] Adaptor_Positions = new byte[27];

        public static byte[] _defauts = new byte[26];
        static bool Is_Free_Mode = false;

        /// <summary>
        /// This is a separate array from the 32-byte OutputData above; the two names differ only in
        /// letter case.
        /// </summary>
        private static byte[] outputData = new byte[24];

    }
}
